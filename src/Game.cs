/// <summary>
/// The running game: taps turn the player; a loss goes to Continue or End.
/// </summary>
public class Game : GState
{
    public override void Enter(string stateName, bool animated = true)
    {
        base.Enter(stateName, animated);

        GAdManager.instance.HideBanner();
        var gameMgr = MonoSingleton<GameManager>.instance;
        gameMgr.OnLost = OnLost;
        gameMgr.Run();
    }

    public void OnTap()
    {
        MonoSingleton<GameManager>.instance.TouchHandler();
    }

    /// <summary>
    /// A continue is offered once a run, and only when a video is ready to pay for it.
    /// </summary>
    void OnLost()
    {
        GTracker.deadCount++;
        if (GTracker.canContinue && GAdManager.instance.IsVideoReady())
        {
            m_Manager.ConcurrentLoad("Continue");
        }
        else
        {
            m_Manager.ConcurrentLoad("End");
        }
    }
}
