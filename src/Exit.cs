/*
 * Popup whose yes button quits the application.
 */
using UnityEngine;

public class Exit : GPopup
{
    public void OnButtonYes()
    {
        Application.Quit();
    }
}
