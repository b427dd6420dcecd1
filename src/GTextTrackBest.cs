/*
 * Shows the best score in the attached Text, switching to the current score in a separate format
 * once the score passes the best, and rechecks on every score change while enabled.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Track player best record from local storage.
/// </summary>
[RequireComponent(typeof(Text))]
public class GTextTrackBest : MonoBehaviour
{
    #region Exposed Variables
    const string DEFAULT_FORMAT = "{0}";
    [SerializeField] string m_NormalFormat;
    [SerializeField] string m_NewFormat;
    #endregion

    #region Variables
    Text m_Text;
    bool m_IsApplicationQuit;
    #endregion
    
    #region Constructors
    protected void Awake()
    {
        m_Text = GetComponent<Text>();

        // Each unset format falls back to "{0}" on its own, so either can be left blank in the
        // Inspector.
        if (string.IsNullOrEmpty(m_NormalFormat))
        {
            m_NormalFormat = DEFAULT_FORMAT;
        }

        if (string.IsNullOrEmpty(m_NewFormat))
        {
            m_NewFormat = DEFAULT_FORMAT;
        }
    }

    protected void OnEnable()
    {
        PlayerManager.instance.OnScoreChange.AddListener(UpdateUI);
        UpdateUI();
    }

    protected void OnDisable()
    {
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

        // Ties keep the normal format: with best 20, a score of 20 shows 20 via the normal format,
        // and 21 shows 21 via the new one.
        if(score <= best)
        {
            m_Text.text = string.Format(m_NormalFormat, best);
        }
        else
        {
            m_Text.text = string.Format(m_NewFormat, score);
        }
    }
    #endregion
}
