using UnityEngine;

/// <summary>
/// Plays its clips in order and starts the next one once the current clip's length has elapsed.
/// </summary>
public class GChainBGMPlayer : IGBGMPlayer
{
    #region Properties
    public GBGMAudioSource source
    {
        private get;
        set;
    }
    #endregion

    #region Variables
    public bool randomIndexWhenPlay;
    /// <summary>
    /// Must not be empty, because the index wraps with modulo clips.Length.
    /// </summary>
    public AudioClip[] clips;

    int m_CurrentIndex;
    /// <summary>
    /// Counts down in unscaled seconds, so time-scale changes don't stretch a track. It holds while
    /// GAudioManager's music is paused or stopped.
    /// </summary>
    float m_Timer;
    #endregion

    #region Constructors
    public GChainBGMPlayer(AudioClip[] clips, bool randomIndexWhenPlay)
    {
        this.clips = clips;
        this.randomIndexWhenPlay = randomIndexWhenPlay;
    }
    #endregion

    #region Methods
    // Play current index and pause
    public void Play()
    {
        // A negative timer makes the next Update advance the index and start that clip at once.
        // With 3 clips, index 2 wraps to 0.
        m_Timer = -1;

        if (randomIndexWhenPlay)
        {
            m_CurrentIndex = Random.Range(0, clips.Length);
        }
        else
        {
            m_CurrentIndex = clips.Length - 1;
        }
    }

    // Update current time repeatly
    public void Update()
    {
        // When elapse
        if (m_Timer <= 0)
        {
            // Next index
            m_CurrentIndex = (m_CurrentIndex + 1) % clips.Length;

            // play clip
            source.Play(clips[m_CurrentIndex]);

            // set next timer length: currentCLip.length
            m_Timer = clips[m_CurrentIndex].length;
        }
        else
        {
            // Keep ellapse the time
            m_Timer -= Time.unscaledDeltaTime;
        }
    }
    #endregion
}
