using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

public class NameThingsTech : MonoBehaviour
{
    /// <summary>
    /// Entries must be lowercase and in the exact form singular returns, because submitWord
    /// compares with Contains. Matched entries are removed during play, so the list shrinks as the
    /// player succeeds.
    /// </summary>
    public List<string> thingsList = new List<string>();
    public bool success;

    /// <summary>
    /// Refilled by NameTechnique from the first five children of VisibleTexts; slot index follows
    /// counter.
    /// </summary>
    public GameObject[] shownTexts = new GameObject[5];
    
    private GameObject exitButton;
    private string playerWord = "";
    private string[] successTexts = { 
        "That's... better. Yeah, I think that actually helped.", 
        "The floor under my feet, the slight staleness in the air... somehow help.",
        "Just simply noticing the world around me made it feel more real.", 
        "Nothing like fighting derealization with a little I spy.", 
        "That actually made a difference. Maybe temporary- but it's something.",
    };

    private string[] quitTexts = { 
        "Eh, maybe another time.",
        "I give up, I can't do this right now.",
        "At least I tried, I guess.", 
        "I'll try again later.",
        "It probably wouldn't have helped anyway.",
    };

    public TMPro.TMP_InputField inputField;
    private GameObject textparent;
    private GameObject activator;

    public GameObject arrow;
    public GameObject text;
    public GameObject endText;
    private GameObject scriptHolder;
    private EnviroState enviroScript;
    private static int max = 5;
    /// <summary>
    /// Static, so it is shared across instances and scene loads; EndNameTechnique sets it back to
    /// 0.
    /// </summary>
    private static int counter = 0;

    public void Start() {
        scriptHolder = GameObject.Find("ScriptHolder");
        enviroScript = GameObject.Find("ScriptHolder").GetComponent<EnviroState>();
        activator = GameObject.Find("/Canvas/NameThingsExercise/Activator");
        textparent = GameObject.Find("/Canvas/NameThingsExercise/Activator/VisibleTexts");
        exitButton = GameObject.Find("/Canvas/Note/ExerciseExit");
    }

        public void Update() {
            // Checking EventName keeps Return from submitting words while this exercise is not
            // running.
            if(scriptHolder.GetComponent<GlobalVars>().EventName == "namethings" && Input.GetKeyDown(KeyCode.Return)){
                submitWord();
            }
            
            if (endText.activeSelf == true && Input.GetButtonDown("Submit"))
            {
                endText.SetActive(false);
                ResumeDialogue();
            }

        }

        public void NameTechnique() {
            activator.SetActive(true);

            // VisibleTexts must have at least five children, since GetChild with an index past the
            // last child throws.
            for(int i = 0; i < max; i++)
            {
                shownTexts[i] = textparent.transform.GetChild(i).gameObject;
            }

            Debug.Log("Start name things exercise");
            success = false;

            scriptHolder.GetComponent<GlobalVars>().EventName = "namethings";

            scriptHolder.GetComponent<Dialogue>().dialogueActive = false;
            text.SetActive(false);
            arrow.SetActive(false);
        }

        /// <summary>
        /// Irregular plurals are handled by lookup: "shelves" becomes "shelf" and "cubbies" becomes
        /// "cubby", while "shoes" and "pants" come back unchanged. Other words ending in "s" lose
        /// one trailing character, and words without a trailing "s" pass through as they are.
        /// </summary>
        public string singular(string word)
        {
            if(word.EndsWith("s"))
            {
                if(word == "clothes")
                {
                    return "clothing";
                }
                else if(word == "shelves")
                {
                    return "shelf";
                }
                else if(word == "bookshelves")
                {
                    return "bookshelf";
                }
                else if(word == "cubbies")
                {
                    return "cubby";
                }
                else if(word == "shoes")
                {
                    return "shoes";
                }
                else if(word == "pants")
                {
                    return "pants";
                }
                else
                {
                    // For example, "lamps" becomes "lamp" and "books" becomes "book".
                    return word.Remove(word.Length - 1);
                }
            }
            else
            {
                return word;
            }
        }

        public void submitWord()
        {
            // Lowercasing comes first, so "Shelves" still hits the lowercase "shelves" case in
            // singular and matches the same list entry.
            playerWord = inputField.text.ToLower();
            playerWord = singular(playerWord);
            Debug.Log("The word is " + playerWord);

            if(thingsList.Contains(playerWord))
            {
                // The slot is chosen before counter advances, so the first word fills slot 0 and
                // the fifth fills slot 4.
                shownTexts[counter].SetActive(true);
                shownTexts[counter].GetComponent<TextMeshProUGUI>().text = playerWord;
                // Removing the matched word means typing it again neither fills another slot nor
                // advances counter.
                thingsList.Remove(playerWord);
                // After the fourth accepted word counter is 4; the fifth fills slot 4, and because
                // counter is no longer below 4 the exercise ends as a success.
                if (counter < max - 1)
                {
                    counter++;
                }
                else
                {
                    success = true;
                    EndNameTechnique();
                }

            }
            // The field is cleared whether or not the word matched.
            inputField.text = "";
        }

        public void EndNameTechnique() {
            // Reset here rather than on success only, so quitting midway also makes the next
            // attempt start at slot 0.
            counter = 0;
            
            if (success) {
                endText.GetComponent<TextMeshProUGUI>().text = successTexts[UnityEngine.Random.Range(0, 5)];

                enviroScript.AdjustRoom(1);
            }
            else {
                endText.GetComponent<TextMeshProUGUI>().text = quitTexts[UnityEngine.Random.Range (0, 5)];
            }
            // Hidden straight away, so the exercise cannot be exited again during the one-second wait.
            exitButton.SetActive(false);
            enviroScript.UpdateState();

            StartCoroutine("Delay");

        }

        public IEnumerator Delay() {
                yield return new WaitForSeconds(1f);
                activator.SetActive(false);
                // Hides every slot so the next attempt starts with an empty panel.
                for(int i = 0; i < max; i++)
                {
                    shownTexts[i].SetActive(false);
                }
                exitButton.SetActive(false);
                endText.SetActive(true);
                arrow.SetActive(true);

                scriptHolder.GetComponent<GlobalVars>().EventName = "";
            }
            
        public void ResumeDialogue()
        {
            scriptHolder.GetComponent<Dialogue>().dialogueActive = true;
            text.SetActive(true);
        }
}
