/*
 * Each test opens one story scene through the Play base class, sends it the same commands a player
 * types into Program, and checks Dialogue or EnviroState fields and whether objects are shown.
 * Time passes only through those commands, in frames of 0.02 s, so the waits fix how far typing,
 * fades and scene loads get. The scenes come from Scenes.Build, so the line counts and tags there
 * set what each test can reach.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

public class DialogueTests : Play
{
    [Fact]
    public void LinesTypeOutSubmitSkipsTheTypingThenMovesOnAndTheLastLineChangesScene()
    {
        Open("SceneSeven");
        var dialogue = Script<Dialogue>();
        Assert.True(dialogue.inProgress);
        Assert.False(Shown("/Canvas/Dialogue/Arrow"));
        Do("wait 1");
        Assert.False(dialogue.inProgress);
        Assert.True(Shown("/Canvas/Dialogue/Arrow"));

        // The short wait after the press leaves frames for the next line to begin typing before i
        // and inProgress are read.
        Do("press Return", "wait 0.1");
        Assert.Equal(1, dialogue.i);
        Assert.True(dialogue.inProgress);
        Do("press Return");
        Assert.False(dialogue.inProgress);
        Assert.True(Shown("/Canvas/Dialogue/Arrow"));

        Do("press Return", "wait 0.1");
        Assert.Equal(2, dialogue.i);
        Assert.False(Shown("/Canvas/Dialogue/Text/Line1"));
        Assert.True(Shown("/Canvas/Dialogue/Text/Line2"));

        Next();
        // The scene is still SceneSeven 1.9 s after the last press but SceneEight 0.2 s later, so
        // the load lands between 1.9 and 2.1 s.
        Do("press Return", "wait 1.9");
        Assert.Equal("SceneSeven", SceneManager.GetActiveScene().name);
        Do("wait 0.2");
        Assert.Equal("SceneEight", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ASubmitPressOverTheUserInterfaceIsIgnored()
    {
        Open("SceneSeven");
        Do("wait 1");
        EventSystem.current.pointerOverUI = true;
        Do("press Return", "wait 1");
        Assert.Equal(0, Script<Dialogue>().i);
    }

    [Fact]
    public void EnviroChangeLinesApplyTheRoomThatSceneFiveLowers()
    {
        Open("SceneFive");
        var room = Script<EnviroState>();
        Assert.Equal(3, room.roomState);
        Next(2);
        Assert.Equal(2, room.roomState);
        Assert.True(Shown("/Rooms/Room3"));
        Assert.False(Shown("/Rooms/Room4"));
        Next(6);
        Assert.Equal(0, room.roomState);
        Assert.True(Shown("/Rooms/Room1"));
    }

    [Fact]
    public void BackgroundChangeFadesToTheNewBackground()
    {
        Open("Introduction");
        Next(5);
        Do("wait 0.6", "press Return", "wait 0.1");
        Assert.True(Shown("/Canvas/Fader"));
        Do("wait 1.5");
        Assert.False(Shown("/Canvas/Background/Car"));
        Assert.True(Shown("/Canvas/Background/Therapy"));
        Do("wait 1.5");
        Assert.False(Shown("/Canvas/Fader"));
    }
}
