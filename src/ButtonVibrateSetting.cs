/*
 * Makes the attached Button a vibration toggle kept in PlayerPrefs under "Vibrate": a missing key
 * reads as 1 (on), each click writes the opposite, and Refresh shows one of two icon objects.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ButtonVibrateSetting : MonoBehaviour
{
    #region Variables
    [SerializeField] GameObject m_VibrateGameObject;
    [SerializeField] GameObject m_OffVibrateGameObject;

    private Button m_Button;
    #endregion

    #region Methods
    protected void Awake()
    {
        m_Button = GetComponent<Button>();
        m_Button.onClick.AddListener(ToggleVibrate);
    }

    protected void Start()
    {
        Refresh();
    }

    void ToggleVibrate()
    {
        var isVibrate = PlayerPrefs.GetInt("Vibrate", 1) == 1;
        // Any stored value other than 1 reads as off, so the next click writes 1.
        PlayerPrefs.SetInt("Vibrate", isVibrate ? 0 : 1);
        Refresh();
    }

    void Refresh()
    {
        var isVibrate = PlayerPrefs.GetInt("Vibrate", 1) == 1;
        m_VibrateGameObject.SetActive(isVibrate);
        m_OffVibrateGameObject.SetActive(!isVibrate);    
    }
    #endregion
}
