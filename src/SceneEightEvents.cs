/*
 * Starts the walk exercise once, on a Submit press while Dialogue's i is 6 and inProgress is false.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SceneEightEvents : MonoBehaviour
{
    GameObject text;
    Dialogue dialScript;
    WalkTech walkScript;
    public bool toggle = true;

    // Start is called before the first frame update
    void Start()
    {
        toggle = true;
        dialScript = gameObject.GetComponent<Dialogue>();
        walkScript = GameObject.Find("/Canvas/Note").GetComponent<WalkTech>();
        text = GameObject.Find("/Canvas/Dialogue/Text");
    }

    // Update is called once per frame
    void Update()
    {
        // toggle is cleared after the first start, so later Submit presses at the same point do
        // nothing.
        if (dialScript.inProgress == false && toggle && dialScript.i == 6 && Input.GetButtonDown("Submit"))
        {
            // A press over a UI element returns before toggle is cleared, leaving the start
            // pending for a later press.
            if (EventSystem.current.IsPointerOverGameObject())
                return;

            walkScript.WalkTechnique();
            toggle = false;
        }
    }
}
