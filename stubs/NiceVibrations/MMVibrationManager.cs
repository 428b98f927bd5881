// Stand-in for Nice Vibrations (MoreMountains.NiceVibrations), a device feature: nothing vibrates; it
// keeps the last haptic asked for, for the host to read.
namespace MoreMountains.NiceVibrations
{
    public enum HapticTypes { None, Warning }

    public static class MMVibrationManager
    {
        public static HapticTypes last;

        public static void Haptic(HapticTypes type) { last = type; }
    }
}
