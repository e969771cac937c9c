/*
 * Runs the main menu: it shows the cursor again, switches between the main and settings panels,
 * starts the game scene or quits, and plays a click sound for each button.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    private AudioManager audioManager;
    Canvas canvas;

    [SerializeField] GameObject main;
    [SerializeField] GameObject settings;
    
    void Start()
    {
        // The game scene hides and confines the cursor, so it is freed here.
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
        main.SetActive(true);
        settings.SetActive(false);
        // An object tagged "Audio" with an AudioManager must be in the scene, since every button
        // handler uses it.
        audioManager = GameObject.FindGameObjectWithTag("Audio").GetComponent<AudioManager>();
    }

    public void PlayGame()
    {
        SceneManager.LoadSceneAsync("BasementMain");
        audioManager.PlaySFX(audioManager.click);
    }

    public void ShowSettings()
    {
        main.SetActive(false);
        settings.SetActive(true);
        audioManager.PlaySFX(audioManager.click);
    }

    public void HideSettings()
    {
        main.SetActive(true);
        settings.SetActive(false);
        audioManager.PlaySFX(audioManager.click);
    }

    public void CloseGame()
    {
        Application.Quit();
        audioManager.PlaySFX(audioManager.click);
    }
}
