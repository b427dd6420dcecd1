using UnityEngine;

/// <summary>
/// This class allow user to visit a specific page.
/// </summary>
public class GButtonVisit : MonoBehaviour
{
    public void Visit()
    {
        // Opens the URL set on GApplication in the inspector.
        Application.OpenURL(GApplication.instance.facebookPage);
    }
}
