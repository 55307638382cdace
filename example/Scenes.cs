// The scenes, built in code in the plainest form in which each script finds what it looks up, as
// Unity would load them from the game's scene files.
using System.Collections.Generic;
using TMPro;
using KoganeUnityLib;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Static and built once, so a level set on the menu survives every scene load, while each
    /// scene's objects are made anew. Program reads SFXvolume from it.
    /// </summary>
    public static readonly AudioMixer Mixer = new AudioMixer();

    // Each story scene: its lines, the scene its last line leads to.
    static readonly Dictionary<string, (int lines, string next)> story = new Dictionary<string, (int, string)>
    {
        // Each entry gives the line count and the next scene. SceneSeven gets Line0 to Line3, and
        // Line3, the last, is tagged SceneChange and leads to SceneEight.
        ["Introduction"] = (14, "SceneTwo"), ["SceneTwo"] = (7, "SceneThree"), ["SceneThree"] = (6, "SceneFour"),
        ["SceneFour"] = (43, "SceneFive"), ["SceneFive"] = (10, "SceneSix"), ["SceneSix"] = (6, "SceneSeven"),
        ["SceneSeven"] = (4, "SceneEight"), ["SceneEight"] = (9, "MainMenu"),
    };

    /// <summary>
    /// Called by Engine.LoadScene after it clears the old objects. Any name other than MainMenu is
    /// treated as a story scene, so it needs an entry in story and a matching events class.
    /// </summary>
    public static void Build(string scene)
    {
        if (scene == "MainMenu") MainMenu();
        else Story(scene);
    }

    static void MainMenu()
    {
        // One root object carries both menu scripts, so the buttons can call the menu and the
        // slider can call the volume script.
        var root = Make("MainMenu", null);
        var menu = root.AddComponent<MainMenu>();
        var volume = root.AddComponent<SetVolume>();
        volume.mixer = Mixer;
        // The options panel starts hidden and is handed to the menu script. Its Volume slider and
        // Close button are inside it, so both are hidden with it.
        menu.options = Make("OptionsPanel", root.transform, false);
        // Every set of the slider's value calls SetLevel with the new value.
        Make("Volume", menu.options.transform).AddComponent<Slider>().onValueChanged.AddListener(volume.SetLevel);
        Button("Close", menu.options.transform).onClick.AddListener(menu.CloseOptions);
        Button("Start", root.transform).onClick.AddListener(menu.StartGame);
        Button("Options", root.transform).onClick.AddListener(menu.Options);
        Button("Quit", root.transform).onClick.AddListener(menu.QuitGame);
    }

    static void Story(string scene)
    {
        var holder = Make("ScriptHolder", null);
        holder.AddComponent<GlobalVars>();
        var enviro = holder.AddComponent<EnviroState>();
        // The events script is found by name in the assembly that holds Dialogue: "Introduction"
        // gives IntroEvents, and "SceneFive" gives SceneFiveEvents.
        var events = holder.AddComponent(typeof(Dialogue).Assembly.GetType(scene == "Introduction" ? "IntroEvents" : scene + "Events"));
        var dialogue = holder.AddComponent<Dialogue>();
        var choice = holder.AddComponent<MultipleChoice>();
        var pause = holder.AddComponent<PauseMenu>();

        var rooms = Make("Rooms", null).transform;
        for (int r = 0; r < 4; r++)
        {
            // Only the room whose index equals roomState at build time starts active: index 0 is
            // Room1, up to 3 for Room4.
            enviro.Rooms[r] = Make("Room" + (r + 1), rooms, r == enviro.roomState);
            enviro.Rooms[r].AddComponent<Animator>();
        }
        Make("CameraSound", null).AddComponent<AudioSource>();

        var canvas = Make("Canvas", null).transform;
        var backgrounds = Make("Background", canvas).transform;
        // Car starts shown and Therapy hidden; the dialogue holds both as current and new
        // background.
        dialogue.currentBG = Make("Car", backgrounds);
        dialogue.newBG = Make("Therapy", backgrounds, false);
        enviro.border = Make("Border", canvas);
        // The border starts in borderempty. The next map moves each fade state to its resting
        // state on a later frame, so after Play("borderfadein") the state reads "border".
        var border = enviro.border.AddComponent<Animator>();
        border.Play("borderempty");
        border.next["borderfadein"] = "border";
        border.next["borderfadeout"] = "borderempty";
        dialogue.fader = Make("Fader", canvas, false);
        dialogue.fader.AddComponent<Animator>();

        var box = Make("Dialogue", canvas).transform;
        var text = Make("Text", box);
        var (count, next) = story[scene];
        for (int n = 0; n < count; n++)
        {
            var line = Line("Line" + n, text.transform, scene + ", line " + n + ".", false);
            if (n == count - 1) line.tag = "SceneChange";
            else if (scene == "Introduction" && n == 5) line.tag = "BackgroundChange";
            else if (scene == "SceneFive" && n % 2 == 1 && n < 8) line.tag = "EnviroChange";
        }
        dialogue.text = text;
        dialogue.arrow = Make("Arrow", box, false);
        dialogue.m_speed = 40;
        dialogue.nextSceneName = next;

        choice.text = text;
        choice.choices = Make("Choices", canvas, false);
        choice.anim = choice.choices.AddComponent<Animator>();
        // Three hidden branches sit beside the main text, each with three lines. Line0 starts
        // active and Line2 is tagged SceneChange; Untagged is set explicitly on the others.
        var branches = new GameObject[3];
        for (int b = 0; b < 3; b++)
        {
            branches[b] = Make("Branch" + (b + 1), box, false);
            for (int n = 0; n < 3; n++)
                Line("Line" + n, branches[b].transform, scene + ", choice " + (b + 1) + ", line " + n + ".", n == 0).tag = n == 2 ? "SceneChange" : "Untagged";
        }
        (choice.branch1, choice.branch2, choice.branch3) = (branches[0], branches[1], branches[2]);
        Button("Choice1", choice.choices.transform).onClick.AddListener(() => choice.ChoiceOne(1));
        Button("Choice2", choice.choices.transform).onClick.AddListener(() => choice.ChoiceTwo(0));
        Button("Choice3", choice.choices.transform).onClick.AddListener(() => choice.ChoiceThree(-1));

        // The note button starts hidden only in Introduction, where IntroEvents is given it below.
        var noteButton = Button("NoteButton", canvas, scene != "Introduction");
        var note = Make("Note", canvas);
        var handler = note.AddComponent<NoteHandler>();
        var breathing = note.AddComponent<BreathingTech>();
        var music = note.AddComponent<MusicTech>();
        var naming = note.AddComponent<NameThingsTech>();
        var journaling = note.AddComponent<JournalTech>();
        var walk = note.AddComponent<WalkTech>();
        noteButton.onClick.AddListener(handler.OpenNote);
        handler.NoteButton = noteButton.gameObject;
        handler.NoteImage = Make("Panel", note.transform, false);
        // Each button passes its own name, since a C# foreach gives every pass its own variable
        // for the lambda to capture.
        foreach (var name in new[] { "breathing", "music", "namethings", "journal" })
            Button(name, handler.NoteImage.transform).onClick.AddListener(() => handler.StartTechnique(name));
        handler.exitButton = Button("ExerciseExit", note.transform, false).gameObject;
        handler.exitButton.GetComponent<Button>().onClick.AddListener(handler.EndTechnique);
        // These fields are reached through dynamic because the five technique classes share field
        // names but not a declared type. Each class gets its own hidden end-text object named
        // after its type, such as BreathingTechEnd, and all share the dialogue's arrow and text.
        foreach (dynamic tech in new object[] { breathing, music, naming, journaling, walk })
        {
            tech.endText = Make(tech.GetType().Name + "End", note.transform, false);
            tech.endText.AddComponent<TextMeshProUGUI>();
            tech.arrow = dialogue.arrow;
            tech.text = text;
        }

        breathing.guideRing = Make("GuideRing", note.transform, false);
        breathing.guideRing.AddComponent<Animator>();
        var ring = Make("PlayerRing", note.transform);
        // The ring object stays active, but its Image starts disabled, so Program reports it
        // hidden until the image is enabled.
        breathing.playerRing = ring.AddComponent<Image>();
        breathing.playerRing.enabled = false;
        ring.AddComponent<Animator>();
        breathing.GuideText = new GameObject[4];
        // Guide0 and Guide1 say "Breathe in...", and Guide2 and Guide3 say "Breathe out...".
        for (int g = 0; g < 4; g++)
            breathing.GuideText[g] = Line("Guide" + g, note.transform, g < 2 ? "Breathe in..." : "Breathe out...", false);
        breathing.m_speed = 40;

        music.MusicButtons = Make("MusicButtons", note.transform, false);
        walk.PhotoButtons = Make("PhotoButtons", note.transform, false);
        var photos = Make("Photos", note.transform).transform;
        // Five pairs are made. Sound1 to Sound5 each get their own AudioSource and play it on
        // click. Spot1 to Spot5 are each tied to a hidden Photo1 to Photo5 with its own Animator.
        for (int s = 1; s <= 5; s++)
        {
            var sound = Button("Sound" + s, music.MusicButtons.transform).gameObject.AddComponent<MusicButton>();
            sound.sound = sound.gameObject.AddComponent<AudioSource>();
            sound.GetComponent<Button>().onClick.AddListener(sound.PlaySound);
            var photo = Button("Spot" + s, walk.PhotoButtons.transform).gameObject.AddComponent<PhotoButton>();
            photo.photo = Make("Photo" + s, photos, false);
            photo.photo.AddComponent<Animator>();
            photo.GetComponent<Button>().onClick.AddListener(photo.ShowPhoto);
        }

        // The input field and five hidden text slots sit under Activator, which starts hidden
        // inside a shown NameThingsExercise.
        var activator = Make("Activator", Make("NameThingsExercise", canvas).transform, false);
        naming.inputField = Make("Input", activator.transform).AddComponent<TMP_InputField>();
        var slots = Make("VisibleTexts", activator.transform).transform;
        for (int s = 1; s <= 5; s++)
            Make("Slot" + s, slots, false).AddComponent<TextMeshProUGUI>();
        // The list holds the twenty words the naming exercise checks against.
        naming.thingsList = new List<string> { "lamp", "book", "bookshelf", "shelf", "cubby", "clothing", "shoes", "pants",
            "window", "door", "desk", "chair", "bed", "pillow", "blanket", "rug", "plant", "poster", "mirror", "clock" };

        var journalButton = Button("JournalButton", canvas);
        var journal = Make("Journal", canvas);
        var journalScript = journal.AddComponent<JournalHandler>();
        journalButton.onClick.AddListener(journalScript.OpenJournal);
        var panel = Make("Panel", journal.transform, false).transform;
        var pages = Make("Pages", panel).transform;
        for (int p = 1; p <= 3; p++)
            Make("Page" + p, pages, false).AddComponent<TextMeshProUGUI>().text = "Journal, page " + p + ".";
        var close = Button("Close", panel);
        close.onClick.AddListener(journalScript.CloseJournal);
        Button("Next", panel).onClick.AddListener(journalScript.NextPage);
        Button("Previous", panel).onClick.AddListener(journalScript.PrevPage);
        journaling.newPage = Make("NewPage", panel, false);
        var confirm = Button("Confirm", journaling.newPage.transform);
        // Confirm starts locked, so a click does nothing until something makes it interactable.
        confirm.interactable = false;
        confirm.onClick.AddListener(journaling.SubmitResponses);
        var dropdowns = Make("Dropdowns", journaling.newPage.transform).transform;
        for (int d = 1; d <= 3; d++)
            Make("Dropdown" + d, dropdowns).AddComponent<TMP_Dropdown>();
        journaling.journalExit = close.gameObject;
        // The note panel's children are the four buttons made above, in order, so child 3 is the
        // "journal" button.
        journaling.journalEventButton = handler.NoteImage.transform.GetChild(3).GetComponent<Button>();

        // The pause menu starts shown, with its buttons, five plain decor objects and a hidden
        // Credits text.
        pause.pauseMenu = Make("PauseMenu", canvas);
        Button("Resume", pause.pauseMenu.transform).onClick.AddListener(pause.Resume);
        Button("CreditsButton", pause.pauseMenu.transform).onClick.AddListener(pause.OpenCredits);
        Button("Quit", pause.pauseMenu.transform).onClick.AddListener(pause.Quit);
        foreach (var name in new[] { "Title", "Border", "Shade", "Icon", "Frame" })
            Make(name, pause.pauseMenu.transform);
        Make("Credits", pause.pauseMenu.transform, false).AddComponent<TextMeshProUGUI>().text = "Credits.";

        // Scene-specific wiring: IntroEvents gets the note button, which also gets EventOpenNote,
        // and SceneFourEvents gets the journal button and journal.
        if (events is IntroEvents intro)
        {
            intro.noteBut = noteButton.gameObject;
            noteButton.gameObject.AddComponent<EventOpenNote>();
        }
        if (events is SceneFourEvents four)
            (four.journalBut, four.journal) = (journalButton.gameObject, journal);
    }

    /// <summary>
    /// Every new object first registers as a root, and SetParent then moves it under the parent.
    /// Activity is set last, once the object sits in its place.
    /// </summary>
    static GameObject Make(string name, Transform parent, bool active = true)
    {
        var made = new GameObject(name);
        if (parent != null) made.transform.SetParent(parent);
        made.SetActive(active);
        return made;
    }

    static Button Button(string name, Transform parent, bool active = true) => Make(name, parent, active).AddComponent<Button>();

    /// <summary>
    /// A story line: a text object with a typewriter to type it out, shown or hidden as asked.
    /// </summary>
    static GameObject Line(string name, Transform parent, string text, bool active)
    {
        var line = Make(name, parent, active);
        line.AddComponent<TextMeshProUGUI>().text = text;
        line.AddComponent<TMP_Typewriter>();
        return line;
    }
}
