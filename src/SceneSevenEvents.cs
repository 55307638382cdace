/*
 * Sets the room state to 0 at scene start and applies it with UpdateState; nothing happens after
 * that.
 */
using UnityEngine;

public class SceneSevenEvents : MonoBehaviour
{
    EnviroState enviroScript;
    // Start is called before the first frame update
    void Start()
    {
        enviroScript = gameObject.GetComponent<EnviroState>();
        enviroScript.roomState = 0;
        enviroScript.UpdateState();
    }


}
