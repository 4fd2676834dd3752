using UnityEngine;

/// <summary>
/// 声音管理: background music and button sounds, played by clip name. Honours the mute flag and the
/// volumes of SetManager.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;

    public AudioSource musicAudioCSource;
    public AudioSource btnAudioSource;
    /// <summary>
    /// Every clip the callers name, found by name.
    /// </summary>
    public AudioClip[] clips;

    void Awake()
    {
        Instance = this;
        btnAudioSource.volume = SetManager.Instance.SoundVolume;
        PlayBGM();
    }

    /// <summary>
    /// Set on resume from the pause panel, which has saved the sound switch and volume as well: the
    /// music follows the switch and the button sounds take the saved volume.
    /// </summary>
    public float BGMVolume
    {
        get { return musicAudioCSource.volume; }
        set
        {
            musicAudioCSource.volume = value;
            musicAudioCSource.mute = SetManager.Instance.SoundMute;
            btnAudioSource.volume = SetManager.Instance.SoundVolume;
        }
    }

    public void PlayAudio(string clipName)
    {
        if (SetManager.Instance.SoundMute)
            return;
        btnAudioSource.PlayOneShot(FindClip(clipName));
    }

    /// <summary>
    /// Restarts the music with the current mute flag and music volume.
    /// </summary>
    public void PlayBGM()
    {
        musicAudioCSource.mute = SetManager.Instance.SoundMute;
        musicAudioCSource.volume = SetManager.Instance.MusicVolume;
        musicAudioCSource.loop = true;
        musicAudioCSource.Play();
    }

    public void PlayBGM(string clipName)
    {
        musicAudioCSource.clip = FindClip(clipName);
        PlayBGM();
    }

    AudioClip FindClip(string clipName)
    {
        foreach (AudioClip clip in clips)
        {
            if (clip.name == clipName)
                return clip;
        }
        Debug.LogWarning("No clip " + clipName);
        return null;
    }
}
