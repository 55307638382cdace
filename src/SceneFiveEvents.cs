/*
 * Opens a scene with room state 3 and the note locked. Each Submit press while inProgress is false
 * and Dialogue's i is 1, 3, 5 or 7 lowers the room by one step through AdjustRoom(-1).
 */
using UnityEngine;

public class SceneFiveEvents : MonoBehaviour
{
    GameObject note;
    Dialogue dialScript;
    EnviroState enviroScript;
    // Start is called before the first frame update
    void Start()
    {
        dialScript = gameObject.GetComponent<Dialogue>();
        enviroScript = gameObject.GetComponent<EnviroState>();
        note = GameObject.Find("/Canvas/Note");
        // Set once here; NoteHandler's Update sets it true again while no exercise is named.
        note.GetComponent<NoteHandler>().noteActive = false;
        enviroScript.roomState = 3;
        enviroScript.UpdateState();
    }

    // Update is called once per frame
    void Update()
    {
        // Reaching all four values from state 3 calls AdjustRoom(-1) four times.
        if (dialScript.inProgress == false)
        {
            if(dialScript.i == 1 && Input.GetButtonDown("Submit"))
            {
                enviroScript.AdjustRoom(-1);
            }

            if(dialScript.i == 3 && Input.GetButtonDown("Submit"))
            {
                enviroScript.AdjustRoom(-1);
            }

            if(dialScript.i == 5 && Input.GetButtonDown("Submit"))
            {
                enviroScript.AdjustRoom(-1);
            }
            
            if(dialScript.i == 7 && Input.GetButtonDown("Submit"))
            {
                enviroScript.AdjustRoom(-1);
            }
        }
    }
}
