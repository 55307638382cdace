/*
 * Drives the main menu and the in-game pause menu: the options panel opens and closes, Quit raises
 * Application.quitting and Start loads Introduction. It also checks that the volume slider sets
 * the mixer and that Escape toggles pause.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void MainMenuOpensAndClosesOptionsQuitsAndStartsTheStory()
    {
        Open("MainMenu");
        Do("click /MainMenu/Options");
        Assert.True(Shown("/MainMenu/OptionsPanel"));
        Do("click /MainMenu/OptionsPanel/Close");
        Assert.False(Shown("/MainMenu/OptionsPanel"));

        // The handler is removed right after the click so it doesn't stay subscribed into later
        // tests.
        bool quit = false;
        System.Action quitting = () => quit = true;
        Application.quitting += quitting;
        Do("click /MainMenu/Quit");
        Application.quitting -= quitting;
        Assert.True(quit);

        Do("click /MainMenu/Start");
        Assert.Equal("Introduction", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void VolumeSliderSetsTheMixersSfxVolumeInDecibels()
    {
        Open("MainMenu");
        Do("click /MainMenu/Options", "slide /MainMenu/OptionsPanel/Volume 0.1");
        // A slider value of 0.1 is expected as -20 dB, which matches 20·log10(0.1). The check
        // allows three decimal places.
        Scenes.Mixer.GetFloat("SFXvolume", out var level);
        Assert.Equal(-20f, level, 3);
    }

    [Fact]
    public void EscapePausesTimeAndResumesItAndTheMenuOffersCreditsAndQuit()
    {
        Open("SceneSeven");
        // Each Escape toggles the pause menu, so the presses alternate between opening and closing
        // it. While the menu is open, time stays at 0 and the dialogue reports inProgress.
        Do("press Escape", "wait 2");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Shown("/Canvas/PauseMenu"));
        Assert.True(Script<Dialogue>().inProgress);

        Do("press Escape", "wait 1");
        Assert.False(Shown("/Canvas/PauseMenu"));
        Assert.False(Script<Dialogue>().inProgress);

        Do("press Escape", "click /Canvas/PauseMenu/Resume");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Shown("/Canvas/PauseMenu"));

        Do("press Escape", "click /Canvas/PauseMenu/CreditsButton");
        Assert.True(Shown("/Canvas/PauseMenu/Credits"));
        Do("click /Canvas/PauseMenu/Quit");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void QuitFromPauseLetsTheNextGameRun()
    {
        Open("SceneSeven");
        Do("press Escape", "click /Canvas/PauseMenu/Quit", "click /MainMenu/Start", "wait 1");
        Assert.False(Script<Dialogue>().inProgress);
    }
}
