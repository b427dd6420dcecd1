/*
 * Counts down on an end screen that offers a rewarded video to continue. When the timer runs out
 * or the menu button is pressed, it loads "End". The video success callback only sets a flag. Tick
 * consumes that flag once to turn off further continues and load "TouchToStart".
 */
using UnityEngine;

public class Continue : GState
{
    [SerializeField] float m_WaitTime;

    float m_Counter;

    bool m_Revivie;
    bool m_IsWatchVideo;

    public override void Enter(string stateName, bool animated = true)
    {
        base.Enter(stateName, animated);

        m_Revivie = false;
        m_IsWatchVideo = false;
        m_Counter = m_WaitTime;
        GTracker.reachEndscreen = true;
        PlayerManager.instance.Save();
    }

    public override void Tick()
    {
        base.Tick();

        if (m_Revivie)
        {
            m_Revivie = false;
            GTracker.canContinue = false;
            m_Manager.ConcurrentLoad("TouchToStart");
            return;
        }

        // The countdown pauses while a video plays, and either ad callback lets it resume.
        if (!m_IsWatchVideo)
        {
            m_Counter -= Time.deltaTime;
            if (m_Counter <= 0)
            {
                m_Manager.ConcurrentLoad("End");
            }
        }
    }

    public void OnButtonMenu()
    {
        m_Manager.ConcurrentLoad("End");
    }

    public void OnButtonMovie()
    {
        m_Revivie = false;
        m_IsWatchVideo = true;
        GAdManager.instance.ShowVideo((string name, int amount) =>
        {
            m_Revivie = true;
            m_IsWatchVideo = false;
        }, () => { m_IsWatchVideo = false; });
    }
}
