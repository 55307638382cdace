/*
 * Walks the story scenes by pressing Return through their lines. It checks where each scene
 * changes room, opens the note, journal or choices, or loads the next scene. The first test builds
 * an IntroDialogue by hand inside MainMenu instead of loading a scene that has one.
 */
using KoganeUnityLib;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StoryTests : Play
{
    [Fact]
    public void IntroDialogueFadesToTheFlashbackShowsTheNoteButtonAndEndsInSceneTwo()
    {
        Open("MainMenu");
        var intro = new GameObject("Intro").AddComponent<IntroDialogue>();
        // All fourteen lines start inactive, as does noteBut, so anything shown later was turned
        // on by the intro itself.
        intro.texts = new GameObject[14];
        for (int n = 0; n < 14; n++)
        {
            intro.texts[n] = new GameObject("Line" + n);
            intro.texts[n].AddComponent<TextMeshProUGUI>().text = "Line " + n;
            intro.texts[n].AddComponent<TMP_Typewriter>();
            intro.texts[n].SetActive(false);
        }
        (intro.text, intro.arrow, intro.fader) = (new GameObject("Text"), new GameObject("Arrow"), new GameObject("Fader"));
        intro.fader.AddComponent<Animator>();
        (intro.carScene, intro.therapyScene, intro.noteBut) = (new GameObject("Car"), new GameObject("Therapy"), new GameObject("NoteButton"));
        intro.m_speed = 40;
        intro.noteBut.SetActive(false);

        Next(6);
        Do("wait 2");
        Assert.False(intro.carScene.activeSelf);
        Assert.True(intro.therapyScene.activeSelf);
        Next(6);
        Assert.True(intro.noteBut.activeSelf);
        Assert.False(intro.text.activeSelf);

        // The text object is switched back on because the intro hid it. Two more lines and a short
        // wait then end in SceneTwo.
        intro.text.SetActive(true);
        Next(2);
        Do("wait 1.5");
        Assert.Equal("SceneTwo", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TheChoicesOpenAtSceneTwosPromptAndEachStartsItsBranchAndMovesTheRoom()
    {
        Open("SceneTwo");
        var dialogue = Script<Dialogue>();
        Assert.Equal(2, Script<EnviroState>().roomState);
        Next(6);
        Do("press Return");
        Assert.True(Shown("/Canvas/Choices"));
        Assert.False(dialogue.dialogueActive);

        // Choice3 moves the room from 2 to 1 and swaps the dialogue's texts to Branch3, so
        // texts[i] then points into the branch.
        Do("click /Canvas/Choices/Choice3", "wait 1");
        Assert.Equal(1, Script<EnviroState>().roomState);
        Assert.False(Shown("/Canvas/Choices"));
        Assert.False(Shown("/Canvas/Dialogue/Text/Line6"));
        Assert.True(Shown("/Canvas/Dialogue/Branch3/Line0"));
        Next();
        Assert.True(Shown("/Canvas/Dialogue/Branch3/Line1"));
        Assert.Same(Find("/Canvas/Dialogue/Branch3/Line1"), dialogue.texts[dialogue.i]);
    }

    [Fact]
    public void TheIntroductionPausesAtLineElevenAndOpensTheNote()
    {
        Open("Introduction");
        Assert.Equal(1, Script<EnviroState>().roomState);
        Assert.False(Shown("/Canvas/NoteButton"));
        // Twelve Returns leave i at 11, with the dialogue stopped and the note opened.
        Next(12);
        Assert.Equal(11, Script<Dialogue>().i);
        Assert.False(Script<Dialogue>().dialogueActive);
        Assert.True(Shown("/Canvas/NoteButton"));
        Assert.True(Shown("/Canvas/Note/Panel"));
    }

    [Fact]
    public void SceneThreeLocksTheNoteUntilLineFour()
    {
        Open("SceneThree");
        Assert.Equal(0, Script<EnviroState>().roomState);
        // After three lines the note click does nothing, and one more line lets it open.
        Next(3);
        Do("click /Canvas/NoteButton");
        Assert.False(Shown("/Canvas/Note/Panel"));
        Next();
        Do("click /Canvas/NoteButton");
        Assert.True(Shown("/Canvas/Note/Panel"));
    }

    [Fact]
    public void SceneFourHidesTheJournalUntilLineFortyOne()
    {
        Open("SceneFour");
        Assert.Equal(2, Script<EnviroState>().roomState);
        // Next(41) ends on a wait, and only the 42nd Return reveals the journal button.
        Next(41);
        Assert.False(Shown("/Canvas/JournalButton"));
        Do("press Return");
        Assert.True(Shown("/Canvas/JournalButton"));
        Do("click /Canvas/JournalButton");
        Assert.True(Shown("/Canvas/Journal/Panel"));
    }

    [Fact]
    public void SceneSixWorsensTheRoomAtLinesTwoAndThreeAndOffersChoicesAtFive()
    {
        Open("SceneSix");
        var room = Script<EnviroState>();
        Assert.Equal(3, room.roomState);
        // Four lines take the room from 3 to 1, shown as Room2, which matches RoomTests where
        // state 3 shows Room4. The fifth line and a Return then open the choices.
        Next(4);
        Assert.Equal(1, room.roomState);
        Assert.True(Shown("/Rooms/Room2"));
        Next();
        Do("press Return");
        Assert.True(Shown("/Canvas/Choices"));
    }
}
