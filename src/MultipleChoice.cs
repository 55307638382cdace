/*
 * Presents a branching choice in the dialogue. ActivateChoices pauses Dialogue and shows the
 * choice panel. Each Choice method loads one branch's child objects into Dialogue.texts, shifts
 * the room state by its argument and closes the panel. Once DeactivateChoices re-enables Dialogue,
 * the next Submit continues through the chosen branch.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MultipleChoice : MonoBehaviour
{
    public GameObject choices;
    public GameObject branch1;
    public GameObject branch2;
    public GameObject branch3;
    public GameObject text;
    public GameObject promptText;
    private Dialogue dialScript;
    private EnviroState enviroScript;
    public Animator anim;
    public int modifierNum;

    // Start is called before the first frame update
    void Start()
    {
        dialScript = gameObject.GetComponent<Dialogue>();
        enviroScript = gameObject.GetComponent<EnviroState>();
    }

    public void ActivateChoices(){
        
        // Saved so that DeactivateChoices can hide the prompt line after Dialogue.texts has been
        // replaced.
        promptText = dialScript.texts[dialScript.i];
        dialScript.i = -1;

        dialScript.dialogueActive = false;
        choices.SetActive(true);
    }

    public IEnumerator DeactivateChoices(){
        promptText.SetActive(false);
        dialScript.dialogueActive = true;
        anim.Play("ChoicePopOut");
        // Gives ChoicePopOut 0.75 seconds before the panel is hidden.
        yield return new WaitForSeconds(0.75f);
        choices.SetActive(false);
    }

    /// <summary>
    /// The parameter, not the field of the same name, goes to AdjustRoom. AdjustRoom only changes
    /// roomState, so the room itself changes the next time UpdateState is called.
    /// </summary>
    public void ChoiceOne(int modifierNum){
        dialScript.i = 0;
        branch1.SetActive(true);
        int size = branch1.transform.childCount;
        // Replacing the array drops the main dialogue lines; the new order follows the branch's
        // child order.
        dialScript.texts = new GameObject[branch1.transform.childCount];
        Debug.Log(size);
        for (int x = 0; x < size; x++)
        {
            dialScript.texts[x] = branch1.transform.GetChild(x).gameObject;
        }
        enviroScript.AdjustRoom(modifierNum);

        StartCoroutine("DeactivateChoices");
    }

    public void ChoiceTwo(int modifierNum){
        dialScript.i = 0;
        branch2.SetActive(true);
        int size = branch2.transform.childCount;
        dialScript.texts = new GameObject[branch2.transform.childCount];
        for (int x = 0; x < size; x++)
        {
            dialScript.texts[x] = branch2.transform.GetChild(x).gameObject;
        }
        enviroScript.AdjustRoom(modifierNum);
        StartCoroutine("DeactivateChoices");
    }

    public void ChoiceThree(int modifierNum){
        dialScript.i = 0;
        branch3.SetActive(true);
        int size = branch3.transform.childCount;
        dialScript.texts = new GameObject[branch3.transform.childCount];
        for (int x = 0; x < size; x++)
        {
            dialScript.texts[x] = branch3.transform.GetChild(x).gameObject;
        }
        enviroScript.AdjustRoom(modifierNum);
        StartCoroutine("DeactivateChoices");
    }


}
