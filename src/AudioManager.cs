/// <summary>
/// Static sound hub: play requests, menu music switches and volume changes go to AudioSpeaker. The
/// music and effect volumes (0 to 1, default 1) are kept in the saves.
/// </summary>
public class AudioManager
{
    const string MusicVolumeKey = "MusicVolume";
    const string AudioVolumeKey = "AudioVolume";
    // Below 0 until loaded from the saves.
    static float music = -1f;
    static float audio = -1f;

    /// <summary>
    /// Reads both volumes from the saves; AudioSpeaker calls this whenever a scene starts.
    /// </summary>
    public static void Init()
    {
        music = TactilePlayerData.GetFloat(MusicVolumeKey, 1f);
        audio = TactilePlayerData.GetFloat(AudioVolumeKey, 1f);
    }

    public static float musicVolume
    {
        get
        {
            if (music < 0f)
            {
                Init();
            }
            return music;
        }
        set
        {
            music = value;
            TactilePlayerData.SetFloat(MusicVolumeKey, value);
        }
    }

    public static float audioVolume
    {
        get
        {
            if (audio < 0f)
            {
                Init();
            }
            return audio;
        }
        set
        {
            audio = value;
            TactilePlayerData.SetFloat(AudioVolumeKey, value);
        }
    }

    public delegate void AudioPlayHandler(string name, float volume, float pitch, bool isLoop, float LoopTime);
    public static event AudioPlayHandler _audioPlay;
    /// <summary>
    /// name is a clip at the root of Resources; a looping sound stops after LoopTime seconds.
    /// </summary>
    public static void OnAudioPlay(string name, float volume = 1f, float pitch = 1f, bool isLoop = false, float LoopTime = 0f)
    {
        if (_audioPlay != null)
        {
            _audioPlay(name, volume, pitch, isLoop, LoopTime);
        }
    }

    public delegate void MusicVolumeChangeHandler(float volume);
    public static event MusicVolumeChangeHandler _musicVolumeChange;
    public static void OnMusicVolumeChange(float volume)
    {
        if (_musicVolumeChange != null)
        {
            _musicVolumeChange(volume);
        }
    }

    public delegate void SwitchMenuMusicHandler(string name, float volume);
    public static event SwitchMenuMusicHandler _switchMenuMusic;
    /// <summary>
    /// name is a clip in Resources/Music.
    /// </summary>
    public static void OnSwitchMenuMusic(string name, float volume = 1f)
    {
        if (_switchMenuMusic != null)
        {
            _switchMenuMusic(name, volume);
        }
    }
}
