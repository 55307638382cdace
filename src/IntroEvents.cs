using UnityEngine;
using UnityEngine.EventSystems;

public class IntroEvents : MonoBehaviour
{
    public GameObject text;
    private Dialogue dialScript;
    private MultipleChoice choiceScript;
    private bool toggle = true;
    public GameObject noteBut;

    public void Start(){
        dialScript = gameObject.GetComponent<Dialogue>();
        choiceScript = gameObject.GetComponent<MultipleChoice>();
        // State 1 is below 2, so UpdateState also fades the border in.
        gameObject.GetComponent<EnviroState>().roomState = 1;
        gameObject.GetComponent<EnviroState>().UpdateState();
    }
    
    public void Update()
    {
        if (dialScript.inProgress == false && toggle == true && dialScript.i == 11 && Input.GetButtonDown("Submit"))
            {
                if (EventSystem.current.IsPointerOverGameObject())
                    return;
                noteBut.SetActive(true);
                dialScript.dialogueActive = false;
                toggle = false;
            }
    }

}
