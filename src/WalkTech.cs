/*
 * Runs the photo walk. WalkTechnique hides the dialogue, shows the photo buttons and sets
 * EventName to "walk". Each PhotoButton click calls WalkObjectClicked, and PhotoButton itself sets
 * success and calls EndWalkTechnique when counter is 5 and that photo is dismissed.
 * EndWalkTechnique picks a random closing line, then after one second shows it and clears
 * EventName; Submit on that text resumes dialogue. Unlike the other exercises, it calls neither
 * AdjustRoom nor UpdateState.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

public class WalkTech : MonoBehaviour
{
    public GameObject PhotoButtons;
    /// <summary>
    /// Public so PhotoButton can read it, but kept out of serialization. It is an instance field
    /// here, so each WalkTech keeps its own count.
    /// </summary>
    [System.NonSerialized]
    public int counter;
    public bool success;
    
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

    public void Start() {
        scriptHolder = GameObject.Find("ScriptHolder");
        enviroScript = GameObject.Find("ScriptHolder").GetComponent<EnviroState>();
        exitButton = GameObject.Find("/Canvas/Note/ExerciseExit");
    }

        public void Update()
        {
            if (endText.activeSelf == true && Input.GetButtonDown("Submit"))
            {
                endText.SetActive(false);
                ResumeDialogue();
            }
        }

        public void WalkTechnique() {
            Debug.Log("Start walk exercise");
            success = false;
            counter = 0;
            // Shows the photo buttons; Delay hides them when the walk ends.
            PhotoButtons.SetActive(true);  // make visible in the first place

            scriptHolder.GetComponent<GlobalVars>().EventName = "walk";

            scriptHolder.GetComponent<Dialogue>().dialogueActive = false;
            text.SetActive(false);
            arrow.SetActive(false);
        }

        public void ResumeDialogue()
        {
            scriptHolder.GetComponent<Dialogue>().dialogueActive = true;
            text.SetActive(true);
        }


        public void WalkObjectClicked()
        {
            // Compared with max itself, so counter stops at 5, the exact value PhotoButton checks
            // for.
            if (counter < max )
            {
                counter++;
                Debug.Log("Counter:" + counter);
            }
        }

        public void EndWalkTechnique() {
            if (success) {
                // Integer Random.Range excludes 5, so the index stays within the five entries.
                endText.GetComponent<TextMeshProUGUI>().text = successTexts[UnityEngine.Random.Range(0, 5)];
            }
            else {
                endText.GetComponent<TextMeshProUGUI>().text = quitTexts[UnityEngine.Random.Range (0, 5)];
            }
            // Hidden straight away, so the walk cannot be exited again during the one-second wait.
            exitButton.SetActive(false);

            StartCoroutine("Delay");

        }

        public IEnumerator Delay() {
                yield return new WaitForSeconds(1f);
                endText.SetActive(true);
                arrow.SetActive(true);
                PhotoButtons.SetActive(false);
                // Clearing EventName lets NoteHandler re-enable the note button.
                scriptHolder.GetComponent<GlobalVars>().EventName = "";
            }
}
