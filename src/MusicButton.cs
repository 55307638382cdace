/*
 * When clicked, plays this button's sound, tells the note's MusicTech about the click and disables
 * the button. Update stops the sound when MusicTech's soundsOn turns false.
 */
using UnityEngine;

public class MusicButton : MonoBehaviour
{

    public AudioSource sound;
    /// <summary>
    /// True while this button's sound is playing, so Update stops it only once.
    /// </summary>
    public bool toggle = false;
    private GameObject note;


    public void Start(){
        note = GameObject.Find("/Canvas/Note");
    }

    public void PlaySound()
     {
         
         sound.Play(0);
         toggle = true;
         note.GetComponent<MusicTech>().MusicObjectClicked();
         gameObject.GetComponent<UnityEngine.UI.Button>().interactable = false;

     }

    public void Update(){
        if (note.GetComponent<MusicTech>().soundsOn == false && toggle == true)
        {
            Debug.Log("Stop Sounds");
            sound.Stop();
            toggle = false;
        }
    }

}
