/*
 * At scene start, sets room state 3 without calling UpdateState. With inProgress false and a
 * Submit press, i at 2 and then at 3 each lowers the room once through WorsenState. i at 5 turns
 * dialogue off and opens the multiple-choice options. Each step has its own flag so it runs only
 * once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;


 public class SceneSixEvents : MonoBehaviour
{
    GameObject text;
    bool toggle = true;
    bool toggle2 = true;
    bool toggle3 = true;
    Dialogue dialScript;
    MultipleChoice choiceScript;
    EnviroState enviroScript;

    // Start is called before the first frame update
    void Start()
    {
        dialScript = gameObject.GetComponent<Dialogue>();
        choiceScript = gameObject.GetComponent<MultipleChoice>();
        enviroScript = gameObject.GetComponent<EnviroState>();
        text = GameObject.Find("/Canvas/Dialogue/Text");
        // UpdateState is not called here; the first WorsenState applies the state after its own
        // change.
        enviroScript.roomState = 3;
    }

    // Update is called once per frame
    void Update()
    {
        // The pointer check returns before the flag is cleared, so a click on UI leaves the step
        // pending for a later Submit.
        if (dialScript.inProgress == false && toggle3 && dialScript.i == 2 && Input.GetButtonDown("Submit")) {

            if (EventSystem.current.IsPointerOverGameObject()) {
                    return;
                }

            StartCoroutine("WorsenState");
            toggle3 = false;
        }

        if (dialScript.inProgress == false && toggle2 && dialScript.i == 3 && Input.GetButtonDown("Submit")) {

            if (EventSystem.current.IsPointerOverGameObject()) {
                    return;
                }

            StartCoroutine("WorsenState");
            toggle2 = false;
        }

        if (dialScript.inProgress == false && toggle && dialScript.i == 5 && Input.GetButtonDown("Submit")) {

            if (EventSystem.current.IsPointerOverGameObject()) {
                    return;
                }
            
            // Sets dialogueActive false, as the exercises do, before the choices appear.
            dialScript.dialogueActive = false;
            choiceScript.ActivateChoices();
            toggle = false;
        }
    }    

    public IEnumerator WorsenState() {
        Debug.Log("worsen that bad boy");
        // AdjustRoom runs at once and UpdateState one second later, so whatever UpdateState does
        // with the new state happens a second after the press.
        enviroScript.AdjustRoom(-1);
        yield return new WaitForSeconds(1f);
        enviroScript.UpdateState();
    }
}
