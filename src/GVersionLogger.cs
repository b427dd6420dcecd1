using UnityEngine;

/// <summary>
/// This class display version of the app on the corner on degub display.
/// </summary>
public class GVersionLogger : MonoBehaviour
{
    /// <summary>
    /// Starts disabled, so the version only draws once something enables the component.
    /// </summary>
    protected void Awake()
    {
        enabled = false;
    }

    void OnGUI()
    {
        // setup GUI style
        var w = Screen.width;
        var h = Screen.height;
        var style = new GUIStyle();

        // setup information panel
        var rect = new Rect(0, 0, w, h * 2 / 100);
        // Right-aligned in the same top strip that GFPSCounter fills from the left, so both can
        // show together.
        style.alignment = TextAnchor.UpperRight;
        style.fontSize = h * 2 / 100;
        style.normal.textColor = new Color(0.0f, 0.0f, 0.5f, 1);

        // getting the version
        var text = Application.version;

        // draw version on the corner on screen
        GUI.Label(rect, text, style);
    }
}
