/*
 * Loads audio clips from Resources under Sound/ and plays them on four AudioSources wired in the
 * Inspector. Awake gives the music, fireworks and brick sources their clips once, while the
 * one-shot effects (click, lost, open fire or a panel clip named by the caller) are looked up
 * again on each call and layered on effectAudio. Instance points to whichever SoundManager woke
 * last.
 */
using UnityEngine;

/// <summary>
/// Plays the background music and the sound effects, with clips loaded by name from Sound/.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;
    public AudioSource musicAudio;
    public AudioSource effectAudio;
    public AudioSource fireworksAudio;
    public AudioSource brickAudio;

    void Awake()
    {
        Instance = this;
        musicAudio.clip = LoadClip("Background");
        fireworksAudio.clip = LoadClip("Fireworks1");
        brickAudio.clip = LoadClip("Brick");
    }

    private AudioClip LoadClip(string clipName)
    {
        return Resources.Load<AudioClip>("Sound/" + clipName);
    }

    /// <summary>
    /// Every index other than 0 stops the music, so 2 or -1 stop it too.
    /// </summary>
    public void PlayOrStopSoundAudio(int index)
    {
        // 0 plays the background music and 1 stops it.
        if (index == 0)
        {
            musicAudio.Play();
        }
        else
        {
            musicAudio.Stop();
        }
    }

    public void PlayClickButtonAudio()
    {
        effectAudio.PlayOneShot(LoadClip("Click"));
    }

    public void PlayChangePanelAudio(string clipName)
    {
        // Any clip under Sound/ can be named here; only the name decides which clip plays.
        effectAudio.PlayOneShot(LoadClip(clipName));
    }

    public void PlayLostAudio()
    {
        effectAudio.PlayOneShot(LoadClip("Lost"));
    }

    public void Playfireworks1Audio()
    {
        fireworksAudio.Play();
    }

    public void StopFireworksAudio()
    {
        fireworksAudio.Stop();
    }

    public void OpenFireAudio()
    {
        effectAudio.PlayOneShot(LoadClip("OpenFire"));
    }

    public void StopBrickAudio()
    {
        brickAudio.Stop();
    }
}
