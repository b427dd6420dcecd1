/*
 * Tints a TextColorTween with the new-record color while the current score beats the best, and the
 * normal color otherwise, re-checking on every score change while enabled.
 */
using UnityEngine;

/// <summary>
/// Track player best record and if the candidate record is greater than best,
/// the color will change to emphasis the point.
/// </summary>
[RequireComponent(typeof(TextColorTween))]
public class GTextColorTrackBest : MonoBehaviour
{
    #region Variables
    [SerializeField] Color m_NormalColor;
    [SerializeField] Color m_NewColor;

    TextColorTween m_TextColor;
    bool m_IsApplicationQuit;
    #endregion

    #region Constructors
    protected void Awake()
    {
        m_TextColor = GetComponent<TextColorTween>();    
    }

    protected void OnEnable()
    {
        PlayerManager.instance.OnScoreChange.AddListener(UpdateUI);
        UpdateUI();
    }

    protected void OnDisable()
    {
        // Skipped once OnApplicationQuit has run, so shutdown doesn't reach back into
        // PlayerManager.instance.
        if (!m_IsApplicationQuit)
        {
            PlayerManager.instance.OnScoreChange.RemoveListener(UpdateUI);
        }
    }
    #endregion

    #region Events
    protected void OnApplicationQuit()
    {
        m_IsApplicationQuit = true;
    }
    #endregion

    #region Methods
    void UpdateUI()
    {
        var score = PlayerManager.instance.score;
        var best = PlayerManager.instance.best;

        // A score equal to best still counts as normal: with best 10, only 11 or more shows the
        // new color.
        if (score <= best)
        {
            m_TextColor.color = m_NormalColor;
        }
        else
        {
            m_TextColor.color = m_NewColor;
        }
    }
    #endregion
}
