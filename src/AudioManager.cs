using UnityEngine;

/// <summary>
/// Plays the win or lose clip, one per AudioType.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;
    public AudioSource source;
    public AudioClip[] clips;

    private void Awake()
    {
        instance = this;
    }

    public void PlayAudio(AudioType type)
    {
        source.clip = clips[(int) type];
        source.Play();
    }

    public void StopAudio()
    {
        source.Stop();
    }
}
