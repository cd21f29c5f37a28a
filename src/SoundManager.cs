using UnityEngine;

/// <summary>
/// Plays the game's effects and music. A saved "SoundPP" or "MusicPP" key means that channel is
/// muted (UIController reads the same keys to word its question).
/// </summary>
public class SoundManager : MonoSingleton<SoundManager>
{
    public AudioClip _coin, _fuel, _CoinCollect, _buttonClick, _popUpAppear, _CrowdCheer, ONE, GamePlaySound, MenuSound;
    public AudioSource FxSource, MusicSource;

    const string SoundKey = "SoundPP";
    const string MusicKey = "MusicPP";

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        PlayBackGround(MenuSound);
    }

    public void PlaySoundFx(AudioClip clip)
    {
        if (PlayerPrefs.HasKey(SoundKey))
        {
            return;
        }
        FxSource.clip = clip;
        FxSource.Play();
    }

    /// <summary>
    /// The clip is kept even while music is muted, so unmuting resumes the current track.
    /// </summary>
    public void PlayBackGround(AudioClip clip)
    {
        MusicSource.clip = clip;
        if (!PlayerPrefs.HasKey(MusicKey))
        {
            MusicSource.Play();
        }
    }

    public void MuteSound()
    {
        if (PlayerPrefs.HasKey(SoundKey))
        {
            PlayerPrefs.DeleteKey(SoundKey);
        }
        else
        {
            PlayerPrefs.SetInt(SoundKey, 1);
        }
        PlayerPrefs.Save();
    }

    public void MuteMusic()
    {
        if (PlayerPrefs.HasKey(MusicKey))
        {
            PlayerPrefs.DeleteKey(MusicKey);
            MusicSource.Play();
        }
        else
        {
            PlayerPrefs.SetInt(MusicKey, 1);
            MusicSource.Stop();
        }
        PlayerPrefs.Save();
    }
}
