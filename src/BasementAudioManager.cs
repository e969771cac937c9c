/*
 * Loops the in-game background clip from Start, and PlaySFX layers any clip passed in as a
 * one-shot on a separate effects source.
 */
using UnityEngine;

public class BasementAudioManager : MonoBehaviour
{
    [Header("-------- Audio Source --------")]
    [SerializeField] AudioSource musicSource;
    [SerializeField] AudioSource SFXSource;

    [Header("-------- Audio Clip --------")]
    public AudioClip backgroundGame;
    public AudioClip slash;
    public AudioClip dash;

    void Start()
    {
        musicSource.clip = backgroundGame;
        musicSource.loop = true;
        musicSource.Play();
    }

    public void PlaySFX(AudioClip clip)
    {
        SFXSource.PlayOneShot(clip);
    }
}
