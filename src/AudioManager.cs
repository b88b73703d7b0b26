/*
 * Keeps the first AudioManager as the shared Instance and destroys the GameObject of any later
 * one. PlaySFX plays the first clip with the given name once through sfxSource, and an unknown
 * name plays nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance;

    [Header("Audio")]
    public AudioSource sfxSource;
    public List<AudioClip> sfxClips = new List<AudioClip>();

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void PlaySFX(string clipName)
    {
        AudioClip clip = sfxClips.Find(c => c.name == clipName);
        if (clip != null)
        {
            sfxSource.PlayOneShot(clip);
        }
    }
}
