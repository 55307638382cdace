/*
 * Toggles a pause menu with Escape, freezing scaled game time while it is open, and offers credits
 * and a switch to the "MainMenu" scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour
{
    public GameObject pauseMenu;
    public GameObject credits;

    bool isOpen;
    // Start is called before the first frame update
    void Start()
    {
        pauseMenu.SetActive(false);
        // Replaces any assigned credits object with the ninth child of pauseMenu, so that child
        // order must keep the credits there.
        credits = pauseMenu.transform.GetChild(8).gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape)) {
        
            if (!isOpen) {
                Pause();
            } else {
                Resume();
            }
        }
    }

    public void Pause() {
            // A timeScale of 0 halts scaled time, including WaitForSeconds coroutines, while
            // Update and key input keep running so Escape can resume.
            Time.timeScale = 0f;
            // isOpen is flipped, not set, so Pause and Resume rely on being called alternately, as
            // Update does.
            isOpen = !isOpen;
            pauseMenu.SetActive(isOpen);
    }

    public void Resume() {
        Time.timeScale = 1f;
        isOpen = !isOpen;
        pauseMenu.SetActive(isOpen);
    }

    public void Quit() {
        Time.timeScale = 1f;
        SceneManager.LoadScene("MainMenu");
    }

    public void OpenCredits() {
        credits.SetActive(true);
    }
}
