/*
 * At scene start, sets the room state to 2, hides the journal button and turns off JournalHandler.
 * Both come back when Submit is pressed while Dialogue's i is 41.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;


 public class SceneFourEvents : MonoBehaviour
{
    public GameObject journalBut;
    public GameObject journal;
    Dialogue dialScript;
    MultipleChoice choiceScript;

    // Start is called before the first frame update
    void Start()
    {
        dialScript = gameObject.GetComponent<Dialogue>();
        choiceScript = gameObject.GetComponent<MultipleChoice>();
        gameObject.GetComponent<EnviroState>().roomState = 2;
        gameObject.GetComponent<EnviroState>().UpdateState();
        journal.GetComponent<JournalHandler>().journalActive = false;
        journalBut.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (dialScript.i == 41 && Input.GetButtonDown("Submit"))
        {
            // Ignores a press over a UI element so a click on a button does not also reveal the
            // journal.
            if (EventSystem.current.IsPointerOverGameObject()) {
                    return;
                }
            
            // Runs on every qualifying press while i stays 41, setting the same values again.
            journalBut.SetActive(true);
            journal.GetComponent<JournalHandler>().journalActive = true;
        }
    }
}
