// Stand-in for the NiceVibrations package (a device's haptics): a haptic is only logged.
using UnityEngine;

namespace MoreMountains.NiceVibrations
{
    public enum HapticTypes { LightImpact, MediumImpact }

    public static class MMVibrationManager
    {
        public static void Haptic(HapticTypes type) { Engine.Print("haptic " + type); }
    }
}
