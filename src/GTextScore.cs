/*
 * Shows the current score in the attached Text through a format string, updating on every score
 * change while enabled.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
///  Track player candidate score.
/// </summary>
[RequireComponent(typeof(Text))]
public class GTextScore : MonoBehaviour
{
    #region Exposed Variables
    const string DEFAULT_FORMAT = "{0}";
    [SerializeField] string m_Format;
    #endregion

    #region Variables
    Text m_Text;
    bool m_IsApplicationQuit;
    #endregion

    #region Constructors
    protected void Awake()
    {
        m_Text = GetComponent<Text>();

        // Falls back to "{0}" so an unset format prints the plain score; Awake runs before
        // OnEnable, so the first UpdateUI already has it.
        if (string.IsNullOrEmpty(m_Format))
        {
            m_Format = DEFAULT_FORMAT;
        }
    }

    protected void OnEnable()
    {
        PlayerManager.instance.OnScoreChange.AddListener(UpdateUI);
        UpdateUI();
    }
    #endregion

    #region Events
    protected void OnApplicationQuit()
    {
        m_IsApplicationQuit = true;
    }
    #endregion

    #region Methods
    protected void OnDisable()
    {
        // Not unsubscribed after OnApplicationQuit, so shutdown doesn't touch
        // PlayerManager.instance.
        if (!m_IsApplicationQuit)
        {
            PlayerManager.instance.OnScoreChange.RemoveListener(UpdateUI);
        }
    }

    void UpdateUI()
    {
        m_Text.text = string.Format(m_Format, PlayerManager.instance.score);
    }
    #endregion
}
