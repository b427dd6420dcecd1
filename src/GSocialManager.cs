using System.IO;
using UnityEngine;

/// <summary>
/// Keeps a screenshot of the game and hands it on to be shared.
/// </summary>
public class GSocialManager : MonoSingleton<GSocialManager>
{
    #region Variables
    public Texture2D screenshotTexture;
    #endregion

    #region Public Methods
    public void SaveScreenShot(System.Action callback)
    {
        screenshotTexture = ScreenCapture.CaptureScreenshotAsTexture();
        if (callback != null)
        {
            callback();
        }
    }

    /// <summary>
    /// Saves the screenshot as a PNG file and opens it.
    /// </summary>
    public void Share(System.Action callback)
    {
        var path = Path.Combine(Application.temporaryCachePath, "screenshot.png");
        File.WriteAllBytes(path, screenshotTexture.EncodeToPNG());
        Application.OpenURL("file://" + path);
        if (callback != null)
        {
            callback();
        }
    }
    #endregion
}
