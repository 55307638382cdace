/*
 * Runs the listening exercise. MusicTechnique hides the dialogue, shows the sound buttons and sets
 * the shared GlobalVars.EventName to "music". Each click goes through MusicObjectClicked, and the
 * fifth click (or the exit button via NoteHandler) calls EndMusicTechnique. That picks a random
 * closing line, improves the room only on success, and after a one-second Delay shows the end text
 * and clears EventName. Update then waits for Submit on that text before handing control back to
 * Dialogue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

public class MusicTech : MonoBehaviour
{
    public GameObject MusicButtons;
    public bool success;
    public bool soundsOn = true;
    
    private string[] successTexts = {
        "That's... better. Yeah, I think that actually helped.", 
        "Just by listening a little more closely, I feel more connected to everything.",
        "The sound of my own heart is a comfort I didn't realize I needed.", 
        "The world is so alive, so loud. In a good way.", 
        "Listening actually IS different from hearing, I guess.",
    };

    private string[] quitTexts = { 
        "Eh, maybe another time.",
        "I give up, I can't do this right now.",
        "At least I tried, I guess.", 
        "I'll try again later.",
        "Where was I? Oh right...",
    };
    public GameObject endText;
    public GameObject arrow;
    public GameObject text;

    private GameObject exitButton;
    private GameObject scriptHolder;
    private EnviroState enviroScript;
    private static int max = 5;
    /// <summary>
    /// An instance field, so each MusicTech keeps its own count and a new scene starts at 0.
    /// </summary>
    private int counter = 0;

    public void Start() {
        scriptHolder = GameObject.Find("ScriptHolder");
        enviroScript = GameObject.Find("ScriptHolder").GetComponent<EnviroState>();
        exitButton = GameObject.Find("/Canvas/Note/ExerciseExit");
    }

        public void Update()
        {
            // endText only becomes active at the end of Delay, so this Submit check cannot fire
            // while the exercise is still running.
            if (endText.activeSelf == true && Input.GetButtonDown("Submit"))
            {
                endText.SetActive(false);
                ResumeDialogue();
            }
        }

        public void MusicTechnique() {
            Debug.Log("Start music exercise");
            success = false;
            soundsOn = true;
            // Shows the buttons; Delay hides them again when the exercise ends.
            MusicButtons.SetActive(true);  // make visible in the first place

            scriptHolder.GetComponent<GlobalVars>().EventName = "music";

            scriptHolder.GetComponent<Dialogue>().dialogueActive = false;
            text.SetActive(false);
            arrow.SetActive(false);
        }

        public void ResumeDialogue()
        {
            scriptHolder.GetComponent<Dialogue>().dialogueActive = true;
            text.SetActive(true);
        }


        public void MusicObjectClicked()
        {
            // With max at 5, the first four clicks raise counter from 0 to 4. The fifth click
            // finds counter at 4, which is not below 4, so it ends the exercise as a success.
            if (counter < max - 1)
            {
                counter++;
                Debug.Log("Counter:" + counter);
            }
            else
            {
                success = true;
                EndMusicTechnique();
            }
        }

        public void EndMusicTechnique() {
            if (success) {
                enviroScript.AdjustRoom(1);
                // Integer Random.Range excludes its upper bound, so the index is always 0 to 4 and
                // stays inside the five-entry arrays.
                endText.GetComponent<TextMeshProUGUI>().text = successTexts[UnityEngine.Random.Range(0, 5)];
            }
            else {
                endText.GetComponent<TextMeshProUGUI>().text = quitTexts[UnityEngine.Random.Range (0, 5)];
            }
            exitButton.SetActive(false);
            
            // Runs on both outcomes, and after AdjustRoom on success, so it works from the
            // adjusted room state.
            enviroScript.UpdateState();

            // Started by name; the end text, arrow and cleared EventName all wait one second.
            StartCoroutine("Delay");

        }

        public IEnumerator Delay() {
                yield return new WaitForSeconds(1f);
                endText.SetActive(true);
                arrow.SetActive(true);

                soundsOn = false;
                MusicButtons.SetActive(false);

                scriptHolder.GetComponent<GlobalVars>().EventName = "";
            }
}
