/*
 * Toggles a pause overlay with Escape by setting Time.timeScale to 0 or 1 and switching cursor
 * modes, and switches the overlay between its resume and settings panels. GameIsPaused is static
 * so other scripts can read it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour
{
    public static bool GameIsPaused = false;
    public GameObject pauseMenuUI;
    [SerializeField] GameObject resumeMenu;
    [SerializeField] GameObject settingsMenu;

    void Start()
    {
        // GameIsPaused and Time.timeScale keep their values across scene loads, so each scene
        // starts from a known unpaused state.
        Resume();
    }

    void Update()
    {
        // Update still runs at timeScale 0, so Escape works while paused.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            if (GameIsPaused)
            {
                Resume();
            }
            else
            {
                Pause();
            }
        }
    }

    public void Resume()
    {
        Cursor.visible = false; 
        Cursor.lockState = CursorLockMode.Confined;
        pauseMenuUI.SetActive(false);
        Time.timeScale = 1f;
        GameIsPaused = false;
    }

    public void Pause()
    {
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
        pauseMenuUI.SetActive(true);
        // Reopening always shows the resume panel first.
        resumeMenu.SetActive(true);
        settingsMenu.SetActive(false);
        Time.timeScale = 0f;
        GameIsPaused = true;
    }

    public void Settings()
    {
        resumeMenu.SetActive(false);
        settingsMenu.SetActive(true);
    }

    public void HideSettings()
    {
        resumeMenu.SetActive(true);
        settingsMenu.SetActive(false);
    }

    public void Quit()
    {
        SceneManager.LoadSceneAsync("MainMenu");
    }
}
