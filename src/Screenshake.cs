/*
 * Declares a component whose Start and Update are empty, so attaching it has no effect.
 */
using UnityEngine;
using DG.Tweening;

public class Screenshake : MonoBehaviour
{

    void Start()
    {
        

    }

    void Update() {
        
    }
}
