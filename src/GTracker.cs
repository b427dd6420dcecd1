using UnityEngine;

/// <summary>
/// This class allow user to track the stats using simple property.
/// </summary>
/// <remarks>
/// Only persistent and required value are stored in the PlayerPrefs.
/// </remarks>
public static class GTracker
{
    #region Stored on PlayerPrefs
    /// <summary>
    /// Stored as a 1 or 0 int because PlayerPrefs has no bool type, and a missing key reads as
    /// false.
    /// </summary>
    public static bool pressRateButton
    {
        get { return PlayerPrefs.GetInt("PRESS_RATE_US", 0) == 1; }
        set { PlayerPrefs.SetInt("PRESS_RATE_US", value ? 1 : 0); }
    }

    public static int deadCount
    {
        get { return PlayerPrefs.GetInt("DEAD_COUNT", 0); }
        set { PlayerPrefs.SetInt("DEAD_COUNT", value); }
    }
    #endregion

    #region Runtime
    /// <summary>
    /// These are plain statics, so they reset on every launch and are never saved.
    /// </summary>
    public static bool reachEndscreen = false;
    public static bool canContinue = true;
    #endregion
}
