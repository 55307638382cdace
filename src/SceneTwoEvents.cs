/*
 * Sets the room state to 2 at scene start. A Submit press at Dialogue's i of 6 with inProgress
 * false turns dialogue off and activates the multiple-choice options.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;


 public class SceneTwoEvents : MonoBehaviour
{
    public GameObject text;
    public Dialogue dialScript;
    MultipleChoice choiceScript;

    // Start is called before the first frame update
    void Start()
    {
        // Overwrites any assigned dialScript with the Dialogue on this same object.
        dialScript = gameObject.GetComponent<Dialogue>();
        choiceScript = gameObject.GetComponent<MultipleChoice>();
        gameObject.GetComponent<EnviroState>().roomState = 2;
        gameObject.GetComponent<EnviroState>().UpdateState();
    }

    // Update is called once per frame
    void Update()
    {
        // No one-time flag here, so each qualifying press calls ActivateChoices again while i
        // stays 6.
        if (dialScript.inProgress == false && dialScript.i == 6 && Input.GetButtonDown("Submit"))
        {
            if (EventSystem.current.IsPointerOverGameObject()) {
                    return;
                }

            dialScript.dialogueActive = false;
            choiceScript.ActivateChoices();
        }
    }
}
