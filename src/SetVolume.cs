/*
 * Maps a linear slider value onto the mixer's exposed "SFXvolume" parameter in decibels.
 */
using UnityEngine;
using UnityEngine.Audio;

public class SetVolume : MonoBehaviour
{
    public AudioMixer mixer;

    public void SetLevel(float sliderValue)
    {
        // 20 times log10 converts amplitude to decibels: 1 gives 0 dB, 0.5 about -6 dB and 0.1
        // gives -20 dB.
        mixer.SetFloat("SFXvolume", Mathf.Log10(sliderValue)*20);
    }
}
