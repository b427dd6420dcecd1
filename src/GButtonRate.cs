using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This class allow user to rate into store.
/// </summary>
/// <remarks>
/// Just keep all your link URL global access under GApplication Class.
/// </remarks>
public class GButtonRate : MonoBehaviour
{
    #region Variables
    private Button m_Button;
    #endregion

    #region Methods
    public void RateApp()
    {
        // The flag is saved before the store opens, so it stays set even if the link fails to
        // open.
        GTracker.pressRateButton = true;
        Application.OpenURL(GApplication.instance.linkInMarket);
    }
    #endregion
}
