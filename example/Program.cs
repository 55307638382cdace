// The start: does Unity's part for the game's scripts. It builds the scenes (Scenes.cs), plays them on
// the commands read from standard input, one a line, and after each prints what the player would see
// or hear change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Last reported state of each object, replaced by the new states after every Report. Building
    /// a scene clears it, so each object of the new scene reports as newly shown.
    /// </summary>
    static Dictionary<GameObject, string> seen = new Dictionary<GameObject, string>();
    /// <summary>
    /// Last SFX level printed, starting at 0. A level of exactly 0 is therefore not printed until
    /// another level has been printed first.
    /// </summary>
    static float volume;

    public static void Main(string[] args)
    {
        bool quit = false;
        // The loop checks quit before reading the next line, so a command that quits the game ends
        // the run after its report.
        Application.quitting += () =>
        {
            quit = true;
            Console.WriteLine("== the game quits");
        };
        // An optional first argument picks the scene to start in.
        Open(args.Length > 0 ? args[0] : "MainMenu");
        Report();
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            // A failing command prints "? " and the message, for example an unknown key name or a
            // missing word. The loop goes on, and Report still runs.
            try { Do(line); }
            catch (Exception e) { Console.WriteLine("? " + e.Message); }
            Report();
        }
    }

    // Builds the scenes through Scenes.Build, starting with this one.
    public static void Open(string scene)
    {
        Engine.Builder = name =>
        {
            Console.WriteLine("== scene " + name);
            seen.Clear();
            Scenes.Build(name);
        };
        Engine.LoadScene(scene);
    }

    public static void Do(string command)
    {
        // At most three parts, so the text of a type command keeps its spaces: "type /A/B hello
        // world" gives "type", "/A/B" and "hello world". An empty line gives no words, the case
        // null.
        var words = command.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case null: return;
            // Key and wait commands run their own frames, so they return before the extra frame
            // below. A hold runs round(seconds / 0.02) frames.
            case "press": Engine.Run(0, Key(words[1])); return;
            case "hold": Engine.Run(Number(words[2]), Key(words[1])); return;
            case "wait": Engine.Run(Number(words[1])); return;
            case "click": Find(words[1]).GetComponent<Button>().Click(); break;
            case "type": Find(words[1]).GetComponent<TMP_InputField>().text = words.Length > 2 ? words[2] : ""; break;
            case "pick":
                var dropdown = Find(words[1]).GetComponent<TMP_Dropdown>();
                // Picking on a locked or hidden dropdown changes nothing, as with a real pointer.
                if (dropdown.interactable && dropdown.gameObject.activeInHierarchy) dropdown.value = int.Parse(words[2]);
                break;
            case "slide": Find(words[1]).GetComponent<Slider>().value = Number(words[2]); break;
            default:
                Console.WriteLine("? commands: press KEY, hold KEY SECONDS, wait SECONDS, click PATH, type PATH TEXT, pick PATH N, slide PATH VALUE");
                return;
        }
        // After a UI change, one frame with no keys lets the scripts react before the report.
        Engine.Run(0);
    }

    static KeyCode Key(string name) => Enum.Parse<KeyCode>(name, true);
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);
    static GameObject Find(string path) => GameObject.Find(path) ?? throw new ArgumentException("nothing at " + path);

    // Prints each object shown (+), hidden (-) or changed (~), with what it says or plays; of a part shown
    // or hidden whole, its top and what is in it to read or hear.
    static void Report()
    {
        var now = Engine.All().ToDictionary(o => o, State);
        foreach (var (o, state) in now)
        {
            var old = seen.GetValueOrDefault(o, "-");
            var parent = o.transform.parent?.gameObject;
            // True when the parent's first character, shown or hidden, changed in this report.
            bool withParent = parent != null && seen.GetValueOrDefault(parent, "-")[0] != now[parent][0];
            // Under a parent that just flipped, a bare "-" and a bare "+" with children are left
            // out. Anything with text, sound or animation state is still printed. For example, a
            // shown panel prints itself and its text lines but not an empty holder of more
            // children.
            if (state == old || withParent && state.Length == 1 && (state == "-" || o.transform.childCount > 0)) continue;
            // The mark is "~" when visibility is unchanged, else the new "+" or "-". An unseen
            // object counts as "-", so it appears as "+".
            Console.WriteLine((old[0] == state[0] ? "~" : state.Substring(0, 1)) + " " + Path(o) + state.Substring(1));
        }
        seen = now;
        // Printed only once the mixer holds SFXvolume and only when it differs from the last
        // printed level.
        if (Scenes.Mixer.GetFloat("SFXvolume", out var level) && level != volume)
            Console.WriteLine("SFX volume " + (volume = level).ToString("0.#", CultureInfo.InvariantCulture) + " dB");
    }

    static string State(GameObject o)
    {
        // An active object whose Image is disabled also counts as hidden.
        if (!o.activeInHierarchy || o.GetComponent<Image>()?.enabled == false) return "-";
        var text = o.GetComponent<TextMeshProUGUI>()?.text ?? o.GetComponent<TMP_InputField>()?.text;
        var state = "+" + (text != null ? " \"" + text + "\"" : "");
        if (o.GetComponent<TMP_Dropdown>() is TMP_Dropdown d) state += " option " + d.value + (d.interactable ? "" : " locked");
        if (o.GetComponent<Button>()?.interactable == false) state += " locked";
        if (o.GetComponent<AudioSource>() is AudioSource a) state += a.isPlaying ? " playing" : " silent";
        if (o.GetComponent<Animator>()?.state is string s && s != "") state += " [" + s + "]";
        return state;
    }

    /// <summary>
    /// Gives paths such as "/Canvas/Dialogue/Arrow", the rooted form that Find accepts.
    /// </summary>
    static string Path(GameObject o) => (o.transform.parent == null ? "" : Path(o.transform.parent.gameObject)) + "/" + o.name;
}
