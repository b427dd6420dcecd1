using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// This class play sound SFX when button clicked.
/// </summary>
/// <returns>
/// This class prefer to attach into the GButton and Button.
/// </returns>
/// <remarks>
/// Make your code not deal with sound directly. Instead, put GAudioManager into your button, 
/// then all buttons will use the GAudioManager, which makes you feel more relax when changing 
/// the button SFX audio clips.
/// </remarks>
public class ButtonClickSound : MonoBehaviour
{
    #region Variables
    /// <summary>
    /// Index into GAudioManager.sfxData. It must be in range when the button is clicked.
    /// </summary>
    public int index;
    #endregion

    #region Constructors
    protected void Awake()
    {
        // Either component may be missing. Each one found gets its own listener that plays the
        // sound and a light haptic.
        var gbutton = GetComponent<GButton>();
        var button = GetComponent<Button>();

        if (gbutton != null)
        {
            gbutton.onClick.AddListener(() =>
            {
                // The volume comes from that sfxData entry.
                GAudioManager.instance.PlaySFX(index);
                MoreMountains.NiceVibrations.MMVibrationManager.Haptic(MoreMountains.NiceVibrations.HapticTypes.LightImpact);
            });
        }

        if (button != null)
        {
            button.onClick.AddListener(() =>
            {
                GAudioManager.instance.PlaySFX(index);
                MoreMountains.NiceVibrations.MMVibrationManager.Haptic(MoreMountains.NiceVibrations.HapticTypes.LightImpact);
            });
        }
    }
     #endregion
}
