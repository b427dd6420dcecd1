using UnityEngine;

/// <summary>
/// This class display FPS in the game.
/// </summary>
public class GFPSCounter : MonoBehaviour
{
    #region Variables
    private float deltaTime;
    #endregion

    #region Constructors
    /// <summary>
    /// Neither Update nor OnGUI runs until something enables the component.
    /// </summary>
    protected void Awake()
    {
        // on default disable the object
        enabled = false;
    }
    #endregion

    #region Methods
    // Update is called once per frame
    private void Update()
    {
        // Each frame the value moves 10% toward the latest frame time, which smooths out spikes: a
        // 16 ms average and a 26 ms frame give 17 ms.
        deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
    }

    private void OnGUI()
    {
        // setup GUI style
        var w = Screen.width;
        var h = Screen.height;
        var style = new GUIStyle();

        // setup information panel
        var rect = new Rect(0, 0, w, h * 2 / 100);
        style.alignment = TextAnchor.UpperLeft;
        // This is integer division, so a 1920 px tall screen gives a 38 px font and a 38 px strip.
        style.fontSize = h * 2 / 100;
        style.normal.textColor = new Color(0.0f, 0.0f, 0.5f, 1);

        // calculate FPS
        float msec = deltaTime * 1000.0f;
        float fps = 1.0f / deltaTime;
        string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);

        // draw FPS on the corner on screen
        GUI.Label(rect, text, style);
    }
    #endregion
}
