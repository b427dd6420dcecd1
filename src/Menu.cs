using UnityEngine;

/// <summary>
/// The title screen: sets up a new run with the player standing on the first tiles.
/// </summary>
public class Menu : GState
{
    [SerializeField] DisableMenuElement[] m_DisableMenuElements;
    [SerializeField] Light m_GameLight;

    bool m_IsPlayedMusic;

    /// <summary>
    /// Each entry clears the last run, puts a new player on the first tiles and gives one continue.
    /// </summary>
    public override void Enter(string stateName, bool animated = true)
    {
        base.Enter(stateName, animated);

        var gameMgr = MonoSingleton<GameManager>.instance;
        gameMgr.Clear();
        gameMgr.NewRun();
        gameMgr.CreatePlayer();
        PlayerManager.instance.score = 0;
        GTracker.canContinue = true;

        GAdManager.instance.ShowBanner();
        foreach (var element in m_DisableMenuElements)
        {
            element.Check();
        }

        // The store turns the game scene off; the menu shows it again.
        m_GameLight.cullingMask = -1;
        Camera.main.cullingMask = -1;

        // The music keeps playing across runs, so it starts only once.
        if (!m_IsPlayedMusic)
        {
            m_IsPlayedMusic = true;
            GAudioManager.instance.PlayBGM(GAudioDefine.BGM.bgm);
        }
    }

    public void OnButtonPlay()
    {
        MonoSingleton<GameManager>.instance.PlayeGame();
        m_Manager.Load("Game");
    }

    public override void OnKeyBack()
    {
        base.OnKeyBack();
        m_Manager.Popup("Exit");
    }
}
