// Stand-in for the Android device behind MAUI Essentials' DeviceInfo and HapticFeedback: an Android
// phone whose version is the DEVICE_VERSION setting (default 14), read at each check; a vibration is a log line.
using Microsoft.Maui.Devices;

namespace bravivan.stubs.Platform;

internal sealed class StandInDeviceInfo : IDeviceInfo
{
    public string VersionString => Environment.GetEnvironmentVariable("DEVICE_VERSION") is { Length: > 0 } version ? version : "14";

    public Version Version => Version.Parse(VersionString.Contains('.') ? VersionString : VersionString + ".0");

    public DevicePlatform Platform => DevicePlatform.Android;

    public DeviceIdiom Idiom => DeviceIdiom.Phone;

    public DeviceType DeviceType => DeviceType.Virtual;

    public string Model => "stand-in";

    public string Manufacturer => "stand-in";

    public string Name => Environment.MachineName;
}

internal sealed class StandInHapticFeedback : IHapticFeedback
{
    public bool IsSupported => true;

    public void Perform(HapticFeedbackType type)
    {
        Console.WriteLine($"[haptic feedback] {type}");
    }
}
