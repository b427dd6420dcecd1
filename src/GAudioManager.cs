using UnityEngine;

/// <summary>
/// This class allow developers to controller sound including BGM and SFX.
/// </summary>
/// <remarks>
/// You may put GAudioManager into your GameObject, it contains static and DontDestroyOnLoad 
/// so all GameObject will speak with GAudioManager. When your project need to change sound 
/// related things, you just check and rearrange GAudioManager easily.
/// </remarks>
public class GAudioManager : MonoSingleton<GAudioManager>
{
    /// <summary>
    /// Effects go through PlayOneShot, so overlapping effects don't cut each other off.
    /// </summary>
    [SerializeField] AudioSource m_SFX;
    [SerializeField] GBGMAudioSource m_BGM;

    #region Variables
    public GSFXData[] sfxData;
    public GBGMPlayerData[] bgmData;
    /// <summary>
    /// Holds one player per bgmData entry in the same order, so PlayBGM's index also indexes
    /// bgmData.
    /// </summary>
    IGBGMPlayer[] m_BGMPlayer;
    int m_CurrentBGMPlayerIndex;
    bool m_IsMute;
    /// <summary>
    /// Set by Pause and Stop, cleared by PlayBGM and Resume.
    /// </summary>
    bool m_IsPaused;
    #endregion

    #region Constructors
    protected void Awake()
    {
        // -1 means no BGM has been chosen yet. Update skips the players until PlayBGM sets an
        // index.
        m_CurrentBGMPlayerIndex = -1;
        InitBGMPlayer();
        // Applies the saved mute state at startup.
        LoadSave();
    }

    /// <summary>
    /// Initialize IGBGMPlayer. The type can be configured.
    /// </summary>
    void InitBGMPlayer()
    {
        m_BGMPlayer = new IGBGMPlayer[bgmData.Length];
        for (int i = 0; i < bgmData.Length; i++)
        {
            var data = bgmData[i];

            IGBGMPlayer player = null;
            switch (data.type)
            {
                case eGBGMPlayerType.Chain:
                    player = new GChainBGMPlayer(data.clips, data.randomIndexWhenPlay);
                    break;

                case eGBGMPlayerType.Random:
                    player = new GRandomBGMPlayer(data.clips);
                    break;
            }

            // Every player drives the same two-source crossfader.
            player.source = m_BGM;
            m_BGMPlayer[i] = player;
        }
    }

    void LoadSave()
    {
        m_IsMute = PlayerPrefs.GetInt("Audio.Mute", 0) == 1;
        UpdateVolume();
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// Test is the GAudioManager is Mute.
    /// </summary>
    /// <returns></returns>
    public bool IsMute()
    {
        return m_IsMute;
    }

    /// <summary>
    /// Mute (UnMute) this instance.
    /// </summary>
    public void ToggleMute()
    {
        m_IsMute = !m_IsMute;
        PlayerPrefs.SetInt("Audio.Mute", m_IsMute ? 1 : 0);
        UpdateVolume();
    }

    /// <summary>
    /// Update mute status
    /// </summary>
    void UpdateVolume()
    {
        // Sets the global listener volume, so mute silences BGM and SFX alike while each source
        // keeps its own volume.
        AudioListener.volume = m_IsMute ? 0 : 1;
    }

    /// <summary>
    /// Play BGM.
    /// </summary>
    /// <param name="index"></param>
    public void PlayBGM(int index)
    {
        m_CurrentBGMPlayerIndex = index;
        m_IsPaused = false;
        // The index must be within bgmData. Update then drives this player each frame.
        m_BGMPlayer[m_CurrentBGMPlayerIndex].Play();
    }

    public void Pause()
    {
        m_IsPaused = true;
        // Fades the audible BGM source over half a second and only then pauses it, so it doesn't
        // cut out abruptly.
        m_BGM.FadeTo(0, 0.5f, () =>
        {
            m_BGM.Pause();
        });
    }

    public void Stop()
    {
        m_IsPaused = true;
        m_BGM.FadeTo(0, 0.5f, () =>
        {
            m_BGM.Stop();
        });
    }

    public void Resume()
    {
        m_IsPaused = false;
        // Unpauses before fading back to full volume so the fade can be heard.
        m_BGM.UnPause();
        m_BGM.FadeTo(1, 0.5f);
    }

    public void Update()
    {
        // Players don't tick while the BGM is paused or stopped, so the chain timer holds; a clip
        // that ends on its own still moves the chain on.
        if (m_CurrentBGMPlayerIndex != -1 && !m_IsPaused)
        {
            var player = m_BGMPlayer[m_CurrentBGMPlayerIndex];
            player.Update();
        }
    }

    #region SFX
    /// <summary>
    /// Play sfx which class with index in the GSFXData array.
    /// </summary>
    /// <param name="index"></param>
    public void PlaySFX(int index)
    {
        // The index must be within sfxData.
        PlaySFX(sfxData[index].clip, sfxData[index].volume);
    }

    /// <summary>
    /// Simple play a audio clip
    /// </summary>
    /// <param name="clip"></param>
    public void PlaySFX(AudioClip clip, float volume = 1)
    {
        m_SFX.PlayOneShot(clip, volume);
    }
    #endregion
    #endregion
}
