// Plays the example's scenes through its own commands, as a player would.
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play
{
    protected Play()
    {
        Time.timeScale = 1f;
        EventSystem.current.pointerOverUI = false;
    }

    protected static void Open(string scene) => Program.Open(scene);

    protected static void Do(params string[] commands)
    {
        foreach (var command in commands) Program.Do(command);
    }

    // Reads the shown line and moves on, as many times.
    protected static void Next(int times = 1)
    {
        for (int n = 0; n < times; n++) Do("wait 1", "press Return");
        Do("wait 1");
    }

    protected static GameObject Find(string path) => GameObject.Find(path);
    protected static bool Shown(string path) => Find(path).activeInHierarchy;
    protected static T Script<T>() where T : class => Find("ScriptHolder").GetComponent<T>();
}
