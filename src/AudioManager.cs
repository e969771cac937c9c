/*
 * Loops the menu background clip on the music source once Start runs, and plays any clip passed to
 * PlaySFX as a one-shot on a separate effects source.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AudioManager : MonoBehaviour
{
    [Header("-------- Audio Source --------")]
    [SerializeField] AudioSource musicSource;
    [SerializeField] AudioSource SFXSource;

    [Header("-------- Audio Clip --------")]
    public AudioClip backgroundMenu;
    public AudioClip click;

    void Start()
    {
        musicSource.clip = backgroundMenu;
        musicSource.loop = true;
        musicSource.Play();
    }

    public void PlaySFX(AudioClip clip)
    {
        SFXSource.PlayOneShot(clip);
    }

}
