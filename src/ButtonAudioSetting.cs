/*
 * Makes the attached Button a mute toggle: each click flips the GAudioManager mute state, then
 * Refresh shows the mute object when muted and the unmute object otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This class contain methods to controller to Audio.
/// </summary>
[RequireComponent(typeof(Button))]
public class ButtonAudioSetting : MonoBehaviour
{
    #region Variables
    [SerializeField] private GameObject m_UnMuteGameObject;
    [SerializeField] private GameObject m_MuteGameObject;

    private Button m_Button;
    #endregion

    #region Methods
    protected void Awake()
    {
        m_Button = GetComponent<Button>();
        m_Button.onClick.AddListener(ToggleMute);
    }

    protected void Start()
    {
        // Syncs the icons once at start-up, before any click.
        Refresh();
    }

    void ToggleMute()
    {
        GAudioManager.instance.ToggleMute();
        Refresh();
    }

    void Refresh()
    {
        var isMute = GAudioManager.instance.IsMute();
        m_MuteGameObject.SetActive(isMute);
        m_UnMuteGameObject.SetActive(!isMute);
    }
    #endregion
}
