/*
 * Plays sound effects as one-shots on one source and swaps the clip on a second source for music.
 * The static Instance is found lazily by a scene search and cached. OnDestroy clears the cache, so
 * a later lookup finds whichever AudioManager exists then.
 */
using UnityEngine;

/// <summary>
/// Plays the sound effects and the music. Kept across scenes.
/// </summary>
public class AudioManager : MonoBehaviour
{
    private static AudioManager _instance;
    public static AudioManager Instance { get { return _instance ?? (_instance = FindObjectOfType<AudioManager>()); } }

    public AudioSource SoundSource;
    public AudioSource MusicSource;

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void PlaySound(AudioClip clip)
    {
        SoundSource.PlayOneShot(clip);
    }

    public void PlayMusicClip(AudioClip clip)
    {
        MusicSource.clip = clip;
        MusicSource.Play();
    }

    private void OnDestroy()
    {
        _instance = null;
    }
}
