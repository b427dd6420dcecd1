using System.Collections;
using UnityEngine;

/// <summary>
/// Simple Cross Fade BGM
/// </summary>
/// <remarks>
/// After making some test and compare the script to the performance of the unity audio etc, there is not
/// meaningful improvement just for the tiny memory save. So I think I prefer just use the sit-in AudioSource.
/// Note for the pooling things.
/// 
/// To make the audio fade, I follow this code: 
/// https://answers.unity.com/questions/1168542/crossfade-background-music.html, which is great to inspire me
/// how to do the things.
/// </remarks>
public class GBGMAudioSource : MonoBehaviour
{
    #region Variables
    /// <summary>
    /// The two sources alternate: one fades a new clip in while the other fades out.
    /// </summary>
    [SerializeField] AudioSource m_First;
    [SerializeField] AudioSource m_Second;
    Coroutine m_FadeToRoutine;
    /// <summary>
    /// True means m_First is the next fade-in target and m_Second is audible. Pause, UnPause, Stop
    /// and FadeTo all act on the audible one.
    /// </summary>
    bool m_IsFirstFree = true;
    #endregion

    #region Properties
    public bool isPlaying
    {
        get
        {
            return m_First.isPlaying || m_Second.isPlaying;
        }
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// Play and fade in the music.
    /// </summary>
    /// <param name="clip"></param>
    /// <param name="duration"></param>
    public void Play(AudioClip clip, float duration = 0.5f)
    {
        // Stopping running fades first keeps an older fade from fighting the new one over a
        // source's volume. A pending FadeTo callback is dropped too.
        StopAllCoroutines(); // Stop all fade
        CrossFade(clip, duration);
    }

    public void PlayDirect(AudioClip clip)
    {
        StopAllCoroutines(); // Stop all fade
        m_First.Stop();
        m_Second.Stop();

        // False marks m_First as audible, so FadeTo, Pause and Stop act on it and the next
        // CrossFade fades into m_Second.
        m_IsFirstFree = false; // Make cross fade to First.
        m_First.volume = 1;
        m_First.clip = clip;
        m_First.Play();
    }

    void CrossFade(AudioClip clip, float duration)
    {
        AudioSource fadeInSource, fadeOutSource;
        // The sources are picked before the flag flips. After the flip, the fade-in source counts
        // as the audible one.
        GetSource(out fadeInSource, out fadeOutSource);

        m_IsFirstFree = !m_IsFirstFree;

        // Fade from 0 to 1
        fadeInSource.clip = clip;
        fadeInSource.volume = 0;
        fadeInSource.Play();
        // Both fades run side by side over the same duration. The outgoing source starts from its
        // current volume, so a half-finished fade continues smoothly.
        StartCoroutine(FadeSource(fadeInSource, 0, 1, duration));

        // Fade 1 to 0, and stop the source.
        StartCoroutine(FadeSource(fadeOutSource, fadeOutSource.volume, 0, duration, () =>
        {
            fadeOutSource.Stop();
        }));
    }

    void GetSource(out AudioSource fadeInSource, out AudioSource fadeOutSource)
    {
        fadeInSource = m_IsFirstFree ? m_First : m_Second;
        fadeOutSource = m_IsFirstFree ? m_Second : m_First;
    }
    #endregion

    #region Sits-in AudioSource steps 

    public void FadeTo(float to, float duration, System.Action callback = null)
    {
        var source = m_IsFirstFree ? m_Second : m_First;

        // Only one FadeTo runs at a time. A new call cancels the previous one, and that callback
        // never runs.
        if (m_FadeToRoutine != null)
        {
            StopCoroutine(m_FadeToRoutine);
        }
        m_FadeToRoutine = StartCoroutine(FadeSource(source, source.volume, to, duration, callback));
    }

    public void Pause()
    {
        var source = m_IsFirstFree ? m_Second : m_First;
        source.Pause();
    }

    public void UnPause()
    {
        var source = m_IsFirstFree ? m_Second : m_First;
        source.UnPause();
    }

    public void Stop()
    {
        var source = m_IsFirstFree ? m_Second : m_First;
        source.Stop();
    }

    IEnumerator FadeSource(AudioSource source, float from, float to, float duration, System.Action callback = null)
    {
        var counter = 0f;
        while (true)
        {
            // Volume is set before the time check, so the last step uses t of 1 or more. With
            // duration 0.5, a counter of 0.25 gives the midpoint.
            source.volume = Mathf.Lerp(from, to, counter / duration);
            if (counter >= duration)
            {
                break;
            }
            // Unscaled time keeps fades running while Time.timeScale is 0.
            counter += Time.unscaledDeltaTime;
            yield return null;
        }

        source.volume = to;

        if(callback != null)
        {
            callback.Invoke();
        }
    }
    #endregion
}
