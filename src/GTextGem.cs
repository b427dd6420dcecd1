/*
 * Shows the player's gem count in the attached Text, refreshing on every gem change while enabled
 * and once on each enable.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This class track Gem Count of Player.
/// </summary>
[RequireComponent(typeof(Text))]
public class GTextGem : MonoBehaviour
{
    #region Exposed Variables
    [SerializeField] string m_Format;
    #endregion

    #region Variables
    bool m_IsApplicationQuit;
    Text m_Text;
    #endregion

    #region Constructors
    protected void Awake()
    {
        m_Text = GetComponent<Text>();
    }

    protected void OnEnable()
    {
        PlayerManager.instance.OnGemChange.AddListener(UpdateUI);
        UpdateUI();
    }

    protected void OnDisable()
    {
        // Not unsubscribed after OnApplicationQuit, so shutdown doesn't touch
        // PlayerManager.instance.
        if (!m_IsApplicationQuit)
        {
            PlayerManager.instance.OnGemChange.RemoveListener(UpdateUI);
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
        var content = PlayerManager.instance.gem.ToString();
        // An empty format shows the bare number; otherwise the count fills {0}, so a format of
        // "x{0}" turns 5 into "x5".
        if (!string.IsNullOrEmpty(m_Format))
        {
            content = string.Format(m_Format, content);
        }
        m_Text.text = content;
    }
    #endregion
}
