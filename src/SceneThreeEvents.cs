/*
 * Starts the scene with room state 0 and the note locked. The lock is reapplied every frame while
 * Dialogue's i is below 4, and released by Space at i of 4 with inProgress false.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;


 public class SceneThreeEvents : MonoBehaviour
{
    GameObject note;
    Dialogue dialScript;

    // Start is called before the first frame update
    void Start()
    {
        dialScript = gameObject.GetComponent<Dialogue>();
        note = GameObject.Find("/Canvas/Note");
        note.GetComponent<NoteHandler>().noteActive = false;
        gameObject.GetComponent<EnviroState>().roomState = 0;
        gameObject.GetComponent<EnviroState>().UpdateState();
    }

    // Update is called once per frame
    void Update()
    {
        // Reapplied each frame because NoteHandler sets noteActive back to true whenever no
        // exercise is named.
        if (dialScript.i < 4)
        {
            note.GetComponent<NoteHandler>().noteActive = false;
        }

        // Reads the Space key directly rather than the Submit button the other scenes use.
        if (dialScript.inProgress == false && dialScript.i == 4 && Input.GetKeyDown(KeyCode.Space))
        {
            note.GetComponent<NoteHandler>().noteActive = true;
        }
    }

}
