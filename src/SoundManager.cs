/*
 * A single persistent player for background music and sound effects. The background flag starts
 * true, and ToggleBGSound flips it, starting or stopping bgSource.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioSource efxSource;
    public AudioSource bgSource;
    public float lowPitchRange = .95f;
    public float highPitchRange = 1.05f;

    public bool isBgSoundPlaying { get; private set; }

    public static SoundManager Instance { get; private set; }

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);

        isBgSoundPlaying = true;
    }

    public bool ToggleBGSound()
    {
        isBgSoundPlaying = !isBgSoundPlaying;
        if (isBgSoundPlaying)
        {
            bgSource.Play();
        }
        else
        {
            bgSource.Stop();
        }
        return isBgSoundPlaying;
    }

    public void PlaySingle(AudioClip clip)
    {
        // Swapping the clip cuts off any effect still playing on the shared source.
        efxSource.clip = clip;
        efxSource.Play();
    }

    public void PlayRandomSfx(params AudioClip[] clips)
    {
        // pick random sfx
        int randomIndex = Random.Range(0, clips.Length);
        float randomPitch = Random.Range(lowPitchRange, highPitchRange);
        efxSource.pitch = randomPitch;

        PlaySingle(clips[randomIndex]);
    }
}
