// Stand-in for the native vibration plugins (a device): records each call, so a run can see them.

/// <summary>The Android vibration plugin: counts the calls.</summary>
public static class VibrationManager
{
	public static int count;
	public static void Vibrate(long milliseconds) { count++; }
}

/// <summary>The native (iOS) vibration call: counts the calls.</summary>
public static class StaticInterop
{
	public static int count;
	public static void FireVibrateMe() { count++; }
}
