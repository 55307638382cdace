/*
 * Menu button handlers: StartGame loads the Introduction scene, QuitGame exits the application,
 * and Options and CloseOptions show or hide the options panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public Scene IntroScene;
    public GameObject options;

    public void StartGame()
    {
        SceneManager.LoadScene("Introduction");
    }

    public void QuitGame()
    {
        Application.Quit();
    }
    public void Options(){
        options.SetActive(true);
    }

    public void CloseOptions()
    {
        options.SetActive(false);
    }
}
