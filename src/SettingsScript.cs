/*
 * Switches the settings screen between its audio and controls panels and maps the two sliders onto
 * AudioMixer parameters in decibels.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

public class SettingsScript : MonoBehaviour
{
    [SerializeField] GameObject audioSettings;
    [SerializeField] GameObject controlsSettings;
    [SerializeField] AudioMixer audioMixer;
    [SerializeField] Slider sfxSlider;
    [SerializeField] Slider musicSlider;
    void Start()
    {
        AudioSettings();
    }

    public void AudioSettings()
    {
        audioSettings.SetActive(true);
        controlsSettings.SetActive(false);
    }

    public void ControlsSettings()
    {
        audioSettings.SetActive(false);
        controlsSettings.SetActive(true);
    }

    public void SetSFXVolume()
    {
        float volume = sfxSlider.value;
        // 20·log10 turns the linear slider value into decibels: 1 gives 0 dB, 0.1 gives -20 dB and
        // 0.01 gives -40 dB.
        audioMixer.SetFloat("volumeSFX", Mathf.Log10(volume) * 20);
    }
    public void SetMusicVolume()
    {
        float volume = musicSlider.value;
        audioMixer.SetFloat("volumeMusic", Mathf.Log10(volume) * 20);
    }

    public void CloseSettings()
    {
        // Hides the whole object this script sits on, not only a panel.
        this.gameObject.SetActive(false);
    }
}
