/*
 * Runs the journal exercise. JournalTechnique opens the journal on a new page of dropdowns, sets
 * the GlobalVars event to "journal" and pauses dialogue. Update enables the confirm button only
 * while each of the first three dropdowns has a value above 0. SubmitResponses forces success and
 * calls EndJournalTechnique. That method picks a success or quit line, locks the page after a
 * success, refreshes the room and closes the journal. Delay shows the line a second later, and
 * Update then waits for Submit to resume dialogue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class JournalTech : MonoBehaviour
{
    public GameObject endText;
    private GameObject journal;
    public GameObject newPage;
    private GameObject confirmButton;
    /// <summary>
    /// Filled from the dropdown container's children. Update reads the first three, so it needs at
    /// least three.
    /// </summary>
    private GameObject[] ddArray = new GameObject[3];
    private GameObject dropdowns;
    private bool success;
    public UnityEngine.UI.Button journalEventButton;
    
    public GameObject journalExit;
    public GameObject arrow;
    public GameObject text;
    public GameObject exitButton;
    private GameObject scriptHolder;
    private EnviroState enviroScript;
    private JournalHandler journalScript;

    private string[] successTexts = new string[5] 
    {
        "That's... better. Yeah, I think that actually helped.", 
        "Just putting my thoughts on paper, I feel more connected to everything.",
        "Remembering the day, making it physical, that helped.",
        "I should try writing in my journal more, I think that worked.",
        "That was more helpful than I expected."
    };

    private string[] quitTexts = new string[5] 
    {
        "Eh, maybe another time.", 
        "I give up, I can't do this right now.",
        "At least I tried, I guess.",
        "I'll try again later.",
        "Blame it on writer's block."
    };

    public void Start() {

        journal = GameObject.Find("/Canvas/Journal");
        scriptHolder = GameObject.Find("ScriptHolder");
        enviroScript = GameObject.Find("ScriptHolder").GetComponent<EnviroState>();
        journalScript = journal.GetComponent<JournalHandler>();

        // Depends on hierarchy order: newPage's child 0 is the confirm button and child 1 holds
        // the dropdowns.
        confirmButton = newPage.transform.GetChild(0).gameObject;
        dropdowns = newPage.transform.GetChild(1).gameObject;

        exitButton = GameObject.Find("/Canvas/Note/ExerciseExit");

        int size = dropdowns.transform.childCount;
        // Replaces the default three-slot array with one sized to the container's children, in
        // hierarchy order.
        ddArray = new GameObject[dropdowns.transform.childCount];
        for (int x = 0; x < size; x++) {
            ddArray[x] = dropdowns.transform.GetChild(x).gameObject;
        }
    }

    public void Update() {
        // The interactable checks make each branch run only on a change. success follows the
        // button's state, so it is true only while all three values are above 0.
        if (ddArray[0].GetComponent<TMP_Dropdown>().value > 0 && ddArray[1].GetComponent<TMP_Dropdown>().value > 0 && ddArray[2].GetComponent<TMP_Dropdown>().value > 0 && !confirmButton.GetComponent<UnityEngine.UI.Button>().interactable)
        {
            success = true;
            confirmButton.GetComponent<UnityEngine.UI.Button>().interactable = true;
        }
        if (ddArray[0].GetComponent<TMP_Dropdown>().value == 0 || ddArray[1].GetComponent<TMP_Dropdown>().value == 0 || ddArray[2].GetComponent<TMP_Dropdown>().value == 0)
        {
            if (confirmButton.GetComponent<UnityEngine.UI.Button>().interactable)
            {
                success = false;
                confirmButton.GetComponent<UnityEngine.UI.Button>().interactable = false;
            }
        }

        // Delay is what shows endText, so this press dismisses the closing line.
        if (endText.activeSelf && Input.GetButtonDown("Submit"))
        {
            endText.SetActive(false);
            ResumeDialogue();
        }
    }

    public void JournalTechnique()
    {   
        Debug.Log("Start journal exercise");
        journalScript.OpenJournal();
        newPage.SetActive(true);
        success = false;
        // The journal's own exit button stays hidden until EndJournalTechnique shows it again.
        journalExit.SetActive(false);
        // A non-empty event name makes JournalHandler disable the journal button while the
        // exercise runs.
        scriptHolder.GetComponent<GlobalVars>().EventName = "journal";
        scriptHolder.GetComponent<Dialogue>().dialogueActive = false;
        text.SetActive(false);
        arrow.SetActive(false);
        
    }

    public void ResumeDialogue(){
        scriptHolder.GetComponent<Dialogue>().dialogueActive = true;
        text.SetActive(true);
    }

    public void SubmitResponses(){
        // Sets success directly, so the outcome does not depend on Update's dropdown check.
        success = true;
        EndJournalTechnique();
    }

    public void EndJournalTechnique()
    {
        if (success)
        {
            // A success locks the event button, dropdowns and confirm button and leaves newPage
            // active. Only a quit hides newPage.
            nonrepeatable();
            enviroScript.AdjustRoom(1);
            endText.GetComponent<TextMeshProUGUI>().text = successTexts[UnityEngine.Random.Range(0, 5)];
        } else
        {
            endText.GetComponent<TextMeshProUGUI>().text = quitTexts[UnityEngine.Random.Range(0, 5)];
            newPage.SetActive(false);
        }
        exitButton.SetActive(false);
        journalExit.SetActive(true);
        enviroScript.UpdateState();
        // Hides the journal panel, the same child 0 that JournalHandler uses as JournalImage.
        journal.transform.GetChild(0).gameObject.SetActive(false);
        StartCoroutine("Delay");
    }

    public void nonrepeatable(){
        journalEventButton.interactable = false;
        for (int i = 0; i < ddArray.Length; i ++) {
            ddArray[i].GetComponent<TMP_Dropdown>().interactable = false;
        }
        
        confirmButton.SetActive(false);
    }

    public IEnumerator Delay()
    {
        // The event name stays set during this second, so the journal button stays disabled until
        // the closing line appears.
        yield return new WaitForSeconds(1);
        endText.SetActive(true);
        arrow.SetActive(true);
        scriptHolder.GetComponent<GlobalVars>().EventName = "";
    }


        
}
