using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Keeps the player's score, best, gems and skins, and spawns the running character.
/// </summary>
/// <remarks>
/// Best, gems, unlocked skins and the current skin are kept in PlayerPrefs by Save.
/// </remarks>
public class PlayerManager : MonoSingleton<PlayerManager>
{
    #region Exposed Variables
    public PlayerSkin[] skins;
    #endregion

    #region Events
    public UnityEvent OnScoreChange = new UnityEvent();
    public UnityEvent OnGemChange = new UnityEvent();
    #endregion

    #region Variables
    int m_Score;
    int m_Gem;
    GameObject m_Main;
    #endregion

    #region Properties
    public int score
    {
        get { return m_Score; }
        set
        {
            m_Score = value;
            OnScoreChange.Invoke();
        }
    }

    public int gem
    {
        get { return m_Gem; }
        private set
        {
            m_Gem = value;
            OnGemChange.Invoke();
        }
    }

    public int best { get; private set; }
    public int skin { get; private set; }
    /// <summary>
    /// True until the first Save.
    /// </summary>
    public bool isNewUser { get; private set; }
    #endregion

    #region Constructors
    protected void Awake()
    {
        best = PlayerPrefs.GetInt("Best", 0);
        m_Gem = PlayerPrefs.GetInt("Gem", 0);
        skin = PlayerPrefs.GetInt("Skin", 0);
        isNewUser = PlayerPrefs.GetInt("NewUser", 1) == 1;
    }
    #endregion

    #region Public Methods
    public void IncreaseScore(int value)
    {
        score += value;
    }

    public void IncreaseGem(int value)
    {
        gem += value;
    }

    /// <summary>
    /// Spends the gems and calls success when there are enough, else calls fail. Either may be null.
    /// </summary>
    public void ConsumeGem(int value, System.Action success, System.Action fail)
    {
        if (gem >= value)
        {
            gem -= value;
            Save();
            if (success != null)
            {
                success();
            }
        }
        else if (fail != null)
        {
            fail();
        }
    }

    public void UnlockSkin(int index)
    {
        PlayerPrefs.SetInt("Skin." + index, 1);
        Save();
    }

    public void SetSkin(int index)
    {
        skin = index;
        Save();
    }

    /// <summary>
    /// The first skin is free; the others once unlocked.
    /// </summary>
    public bool SkinAvaiable(int index)
    {
        return index == 0 || PlayerPrefs.GetInt("Skin." + index, 0) == 1;
    }

    public int GetSkinPrice(int index)
    {
        return skins[index].price;
    }

    /// <summary>
    /// Keeps the higher of best and score, with the gems and the current skin.
    /// </summary>
    public void Save()
    {
        if (score > best)
        {
            best = score;
        }
        isNewUser = false;
        PlayerPrefs.SetInt("Best", best);
        PlayerPrefs.SetInt("Gem", gem);
        PlayerPrefs.SetInt("Skin", skin);
        PlayerPrefs.SetInt("NewUser", 0);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Spawns the current skin as the running character.
    /// </summary>
    public GameObject SpawnMain()
    {
        m_Main = Spawn(skins[skin].prefab);
        return m_Main;
    }

    public void DeSpawnMain()
    {
        if (m_Main != null)
        {
            Despawn(m_Main);
            m_Main = null;
        }
    }

    public GameObject Spawn(GameObject prefab)
    {
        return GPoolManager.instance.Spawn(prefab);
    }

    public void Despawn(GameObject go)
    {
        GPoolManager.instance.Despawn(go);
    }
    #endregion
}
