/*
 * Starts a random clip through the assigned source on each Play call, never repeating the previous
 * index when there are two or more clips.
 */
using UnityEngine;

/// <summary>
/// Randomly choose next music.
/// </summary>
public class GRandomBGMPlayer : IGBGMPlayer
{
    public GBGMAudioSource source
    {
        private get;
        set;
    }

    public AudioClip[] clips;

    #region Variables

    int m_LastIndex = -1;

    #endregion

    #region Constructors

    public GRandomBGMPlayer(AudioClip[] clips)
    {
        this.clips = clips;
    }
    #endregion

    public void Play()
    {
        var clip = RandomClip();
        source.Play(clip);
    }

    public void Update()
    {

    }

    #region Methods
    AudioClip RandomClip()
    {
        var randomIndex = Random.Range(0, clips.Length);
        if (clips.Length > 1 && randomIndex == m_LastIndex)
        {
            // On a repeat, step to the next index, wrapping: with 3 clips and last index 2, a roll
            // of 2 becomes 0.
            randomIndex = (randomIndex + 1) % clips.Length;
        }

        m_LastIndex = randomIndex;
        return clips[randomIndex];
    }
    #endregion
}
