/*
 * Handles one photo spot in the walk. A click plays the camera sound, shows the photo, counts the
 * spot on WalkTech and disables the button so it counts only once. After one second, Submit spins
 * the photo out. If that was the fifth photo, it marks the walk a success and ends it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PhotoButton : MonoBehaviour
{
    private AudioSource sound;
    private GameObject note;
    private Animator anim;
    public GameObject photo;
    private WalkTech walkScript;
    private bool photoUp;    
    public void Start() {
        note = GameObject.Find("/Canvas/Note");
        sound = GameObject.Find("CameraSound").GetComponent<AudioSource>();
        anim = photo.GetComponent<Animator>();
        walkScript = note.GetComponent<WalkTech>();
    }


    public void Update() {
        if (photoUp && Input.GetButtonDown("Submit")) {
            photoUp = false;
            anim.Play("PhotoSpinOut");
            StartCoroutine("ByePhoto");

            // Checked when a photo is dismissed, so the walk ends only after the fifth photo is
            // closed. WalkObjectClicked stops counter at 5, so the equality holds.
            if (walkScript.counter == 5) {
                walkScript.success = true;
                walkScript.EndWalkTechnique();
            }
        }
    }

    public void ShowPhoto() {
        sound.Play();
        photo.SetActive(true);
        note.GetComponent<WalkTech>().WalkObjectClicked();

        gameObject.GetComponent<Button>().interactable = false;

        // photoUp turns on a second later, so the photo cannot be dismissed the moment it appears.
        StartCoroutine("Delay");

    }

    public IEnumerator Delay() {
                yield return new WaitForSeconds(1f);
                 photoUp = true;

                }

    public IEnumerator ByePhoto() {
                yield return new WaitForSeconds(1f);
                // Deactivation waits one second so the spin-out animation can play first.
                photo.SetActive(false); 

                }
}
