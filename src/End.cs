using UnityEngine;

/// <summary>
/// The end of a run: saves the best, reports it and offers an interstitial.
/// </summary>
public class End : GState
{
    [SerializeField] string m_LeaderboardId;

    public override void Enter(string stateName, bool animated = true)
    {
        base.Enter(stateName, animated);

        GTracker.reachEndscreen = true;
        PlayerManager.instance.Save();
        GooglePlayerServiceMgr.AddScoreToLeaderboard(m_LeaderboardId, PlayerManager.instance.best);
        GAdManager.instance.ShowInterstitial();
    }

    public void OnButtonReplay()
    {
        m_Manager.Load("Menu");
    }

    public void OnButtonShare()
    {
        m_Manager.Popup("Share");
    }
}
