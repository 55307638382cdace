/*
 * Holds EventName, the running exercise's name; empty means none.
 */
using UnityEngine;

public class GlobalVars : MonoBehaviour
{
    public string EventName = "";
    private static string SceneName = "";

}
