/*
 * Plays each note exercise in SceneSeven, and the photo walk in SceneEight, through Play's command
 * strings. After each step it checks which UI objects are shown, which buttons are locked and what
 * EnviroState.roomState holds. Start opens the scene and picks an exercise from the note panel,
 * and Breathe and Listen finish the breathing and music exercises. Room reads roomState afresh on
 * each call. The tests expect it to be 1 after each success and 0 after the first music quit.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ExerciseTests : Play
{
    /// <summary>
    /// Each prefix ends in a slash so names append directly: Note + "Panel/" + "music" gives
    /// /Canvas/Note/Panel/music. Page is the NewPage folder inside Journal's panel.
    /// </summary>
    const string Note = "/Canvas/Note/", Journal = "/Canvas/Journal/Panel/", Page = "/Canvas/Journal/Panel/NewPage/";

    static void Start(string exercise)
    {
        Open("SceneSeven");
        Do("wait 1", "click /Canvas/NoteButton", "click " + Note + "Panel/" + exercise, "wait 0.1");
    }

    static int Room => Script<EnviroState>().roomState;
    /// <summary>
    /// If GameObject.Find can't resolve the path it returns null, and the GetComponent call then
    /// throws, so the test fails instead of getting false.
    /// </summary>
    static bool Locked(string path) => !Find(path).GetComponent<Button>().interactable;

    // Holds Submit while the guide says breathe in and lets go while it says breathe out.
    static void Breathe()
    {
        // The loop runs at most 200 half-second steps, about 100 seconds of play. It stops as soon
        // as EventName is no longer breathing, so a finished exercise ends it early.
        for (int n = 0; n < 200 && Script<GlobalVars>().EventName == "breathing"; n++)
            Do(Shown(Note + "Guide0") || Shown(Note + "Guide1") ? "hold Return 0.5" : "wait 0.5");
    }

    static void Listen()
    {
        // Clicks Sound1 to Sound5 once each, in order, with no wait between clicks. A test that
        // already clicked a sound repeats that click here.
        for (int s = 1; s <= 5; s++) Do("click " + Note + "MusicButtons/Sound" + s);
    }

    [Fact]
    public void TheNoteStartsAnExerciseAndTheExitButtonEndsItAsAQuit()
    {
        Start("music");
        Assert.False(Shown(Note + "Panel"));
        Assert.True(Shown(Note + "ExerciseExit"));
        Assert.True(Shown(Note + "MusicButtons"));
        Assert.True(Locked("/Canvas/NoteButton"));

        Do("click " + Note + "ExerciseExit", "wait 1.1");
        Assert.Equal(0, Room);
        Assert.False(Shown(Note + "ExerciseExit"));
        Assert.True(Shown(Note + "MusicTechEnd"));
        Assert.False(Locked("/Canvas/NoteButton"));
    }

    [Fact]
    public void TheJournalOpensAtItsPageTurnsHidingEachButtonAtItsEndAndIsLockedDuringAnExercise()
    {
        Open("SceneSeven");
        Do("click /Canvas/JournalButton");
        Assert.True(Shown(Journal + "Pages/Page1"));
        Assert.False(Shown(Journal + "Previous"));
        Do("click " + Journal + "Next", "click " + Journal + "Next");
        Assert.True(Shown(Journal + "Pages/Page3"));
        Assert.False(Shown(Journal + "Pages/Page2"));
        Assert.False(Shown(Journal + "Next"));
        // Closing and reopening the journal shows Page2, the page left open, rather than Page1.
        Do("click " + Journal + "Previous", "click " + Journal + "Close", "click /Canvas/JournalButton");
        Assert.True(Shown(Journal + "Pages/Page2"));

        Do("click " + Journal + "Close", "click /Canvas/NoteButton", "click " + Note + "Panel/music", "wait 0.1");
        Assert.True(Locked("/Canvas/JournalButton"));
        Do("click " + Note + "ExerciseExit", "wait 1.1");
        Assert.False(Locked("/Canvas/JournalButton"));
    }

    [Fact]
    public void BreathingInTimeWithTheGuideIsASuccessAndSubmitResumesTheDialogue()
    {
        Start("breathing");
        Assert.True(Shown(Note + "GuideRing"));
        Assert.False(Shown("/Canvas/Dialogue/Text"));
        Breathe();
        Assert.Equal(1, Room);
        Assert.True(Shown(Note + "BreathingTechEnd"));
        Do("press Return");
        Assert.True(Shown("/Canvas/Dialogue/Text"));
        Assert.True(Script<Dialogue>().dialogueActive);
    }

    [Fact]
    public void BreathingLeftByTheExitButtonAfterASuccessIsAQuit()
    {
        Start("breathing");
        Breathe();
        // Return resumes the dialogue, then the note reopens breathing in the same scene. No wait
        // follows the exit click, so the room is read at once and must still be 1 from the earlier
        // success.
        Do("press Return", "wait 1", "click /Canvas/NoteButton", "click " + Note + "Panel/breathing", "wait 2");
        Do("click " + Note + "ExerciseExit");
        Assert.Equal(1, Room);
    }

    [Fact]
    public void FiveSoundsPlayedOnceEachAreASuccessAndTheEndStopsThem()
    {
        Start("music");
        Do("click " + Note + "MusicButtons/Sound1");
        Assert.True(Find(Note + "MusicButtons/Sound1").GetComponent<AudioSource>().isPlaying);
        // The button locks as soon as its sound starts, yet Listen clicks Sound1 again. Room must
        // still be 1 right after Listen, before the 1.1 second wait that brings up MusicTechEnd.
        Assert.True(Locked(Note + "MusicButtons/Sound1"));
        Listen();
        Assert.Equal(1, Room);
        Do("wait 1.1");
        Assert.True(Shown(Note + "MusicTechEnd"));
        Assert.False(Find(Note + "MusicButtons/Sound1").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void ListeningCountsAfreshInALaterScene()
    {
        Start("music");
        Listen();
        // The second Start reloads SceneSeven. One click after a completed listening then leaves
        // room 0, with the event still music.
        Start("music");
        Do("click " + Note + "MusicButtons/Sound1");
        Assert.Equal(0, Room);
        Assert.Equal("music", Script<GlobalVars>().EventName);
    }

    [Fact]
    public void ASecondListeningInTheSameSceneKeepsItsSoundsPlaying()
    {
        Start("music");
        Do("click " + Note + "ExerciseExit", "wait 1.1", "click /Canvas/NoteButton", "click " + Note + "Panel/music");
        Do("click " + Note + "MusicButtons/Sound2", "wait 0.1");
        Assert.True(Find(Note + "MusicButtons/Sound2").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void NamedThingsOnTheListFillTheSlotsInTheSingularAndFiveAreASuccess()
    {
        Start("namethings");
        // Trace: Shelves fills Slot1 as shelf, sofa fills none, cubbies fills Slot2 as cubby, and
        // the repeated shelf fills none. Then shoes stays shoes in Slot3 and lamps becomes lamp in
        // Slot4, so six entries leave Slot5 hidden and room at 0.
        foreach (var word in new[] { "Shelves", "sofa", "cubbies", "shelf", "shoes", "lamps" })
            Do("type /Canvas/NameThingsExercise/Activator/Input " + word, "press Return");
        var slots = "/Canvas/NameThingsExercise/Activator/VisibleTexts/Slot";
        Assert.Equal("shelf", Find(slots + 1).GetComponent<TMPro.TextMeshProUGUI>().text);
        Assert.Equal("cubby", Find(slots + 2).GetComponent<TMPro.TextMeshProUGUI>().text);
        Assert.Equal("shoes", Find(slots + 3).GetComponent<TMPro.TextMeshProUGUI>().text);
        Assert.Equal("lamp", Find(slots + 4).GetComponent<TMPro.TextMeshProUGUI>().text);
        Assert.False(Shown(slots + 5));
        Assert.Equal(0, Room);

        // The fifth accepted word, clothes, shows as clothing and sets room to 1 at once. The
        // activator hides only after 1.1 seconds.
        Do("type /Canvas/NameThingsExercise/Activator/Input clothes", "press Return");
        Assert.Equal("clothing", Find(slots + 5).GetComponent<TMPro.TextMeshProUGUI>().text);
        Assert.Equal(1, Room);
        Do("wait 1.1");
        Assert.False(Shown("/Canvas/NameThingsExercise/Activator"));
    }

    [Fact]
    public void ConfirmUnlocksWhenAllThreeAreChosenAndLocksThePageOnSuccess()
    {
        Start("journal");
        Assert.True(Shown(Page + "Confirm"));
        // With two of the three dropdowns set, Confirm stays locked, and setting the third unlocks
        // it. After success the dropdowns stop being interactable and the note's journal entry
        // locks.
        Do("pick " + Page + "Dropdowns/Dropdown1 1", "pick " + Page + "Dropdowns/Dropdown2 2");
        Assert.True(Locked(Page + "Confirm"));
        Do("pick " + Page + "Dropdowns/Dropdown3 1");
        Assert.False(Locked(Page + "Confirm"));

        Do("click " + Page + "Confirm", "wait 1.1");
        Assert.Equal(1, Room);
        Assert.True(Shown(Note + "JournalTechEnd"));
        Assert.False(Find(Page + "Dropdowns/Dropdown1").GetComponent<TMPro.TMP_Dropdown>().interactable);
        Assert.True(Locked(Note + "Panel/journal"));
    }

    [Fact]
    public void ThePhotoWalkAtSceneEightsLineSixCountsFivePhotosPutAway()
    {
        Open("SceneEight");
        Next(6);
        Do("press Return");
        Assert.True(Shown(Note + "PhotoButtons"));
        for (int p = 1; p <= 5; p++)
        {
            Do("click " + Note + "PhotoButtons/Spot" + p);
            Assert.True(Find("/CameraSound").GetComponent<AudioSource>().isPlaying);
            Assert.True(Shown(Note + "Photos/Photo" + p));
            Assert.True(Locked(Note + "PhotoButtons/Spot" + p));
            // Each spot plays the shared /CameraSound, shows its photo and locks itself. A Return
            // after one second, then a 1.1 second wait, puts the photo away.
            Do("wait 1", "press Return", "wait 1.1");
            Assert.False(Shown(Note + "Photos/Photo" + p));
        }
        Assert.False(Shown(Note + "PhotoButtons"));
        Assert.True(Shown(Note + "WalkTechEnd"));
    }
}
