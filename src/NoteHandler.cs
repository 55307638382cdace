/*
 * Drives the note of exercises. Update keeps the note button's interactable flag in step with
 * noteActive, and turns noteActive off while GlobalVars.EventName names an exercise and back on
 * when EventName is empty. StartTechnique, called from a button with an event name, shows the exit
 * button, closes the note, remembers the name and starts the matching exercise component on the
 * same object. EndTechnique uses that remembered name to stop the exercise early. Scene scripts
 * also set noteActive directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class NoteHandler : MonoBehaviour
{
    public GameObject NoteImage;
    public GameObject NoteButton;
    public GameObject exitButton;
    public bool noteActive = true;

    private GameObject scriptHolder;

    private string currentEvent;
    // Start is called before the first frame update
    public void Start()
    {
        scriptHolder = GameObject.Find("ScriptHolder");
    }

    // Update is called once per frame
    public void Update()
    {
        // These first two branches copy noteActive onto the button. The next pair reads the
        // button, so a change made by either pair shows up through the other one frame later.
        if (!noteActive && NoteButton.GetComponent<Button>().interactable)
        {
            NoteButton.GetComponent<Button>().interactable = false;

        }
        else if (noteActive && !(NoteButton.GetComponent<Button>().interactable))
        {
            NoteButton.GetComponent<Button>().interactable = true;
        }
        
        // When EventName is empty and the button is disabled, noteActive is set back to true. A
        // lock set by another script therefore lasts only while that script keeps reapplying it.
        if (scriptHolder.GetComponent<GlobalVars>().EventName != "" && NoteButton.GetComponent<Button>().interactable) 
        {
            noteActive = false;
        }
        else if (scriptHolder.GetComponent<GlobalVars>().EventName == "" && !(NoteButton.GetComponent<Button>().interactable)) 
        {
            noteActive = true;
        }
    }

    public void OpenNote()
    {
        NoteImage.SetActive(true);
    }
    
    public void CloseNote()
    {
        NoteImage.SetActive(false);
    }

    // Starts script that begins technique. Used on the button press
    public void StartTechnique(string eventname) {
        exitButton.SetActive(true);
        CloseNote();
        
        // Kept so EndTechnique knows which component to stop.
        currentEvent = eventname;

        // An unmatched name starts nothing, though by this point the exit button is already shown
        // and the note closed.
        switch (eventname) {
            case "breathing":
                Debug.Log("Starting Breathing tech...");
                this.gameObject.GetComponent<BreathingTech>().Breathing();
                break;
            
            case "music":
                Debug.Log("Starting Music tech...");
                this.gameObject.GetComponent<MusicTech>().MusicTechnique();
                break;
            
            case "namethings":
                Debug.Log("Starting Name Things tech...");
                this.gameObject.GetComponent<NameThingsTech>().NameTechnique();
                break;

            case "journal":
                Debug.Log("Starting Journal tech...");
                this.gameObject.GetComponent<JournalTech>().JournalTechnique();
                break;
        }
    }

    // Ends the current technique the player is doing
    public void EndTechnique() {
        // The exit button is hidden whatever currentEvent holds. An unmatched or never-set name
        // stops nothing. The End methods see success still false here, so they show a quit line.
        exitButton.SetActive(false);
                
        switch (currentEvent) {
            case "breathing":
                Debug.Log("Stopping Breathing tech...");
                this.gameObject.GetComponent<BreathingTech>().EndBreathing();
                break;
            
            case "music":
                Debug.Log("Stopping Music tech...");
                this.gameObject.GetComponent<MusicTech>().EndMusicTechnique();
                break;
            
            case "namethings":
                Debug.Log("Stopping Name Things tech...");
                this.gameObject.GetComponent<NameThingsTech>().EndNameTechnique();
                break;
            
            case "journal":
                Debug.Log("Stopping Journal tech...");
                this.gameObject.GetComponent<JournalTech>().EndJournalTechnique();
                break;
        }
    }
}
