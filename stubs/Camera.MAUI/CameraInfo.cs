// Stand-in for Camera.MAUI's camera description: the stand-in CameraView lists one back camera.
namespace Camera.MAUI;

public class CameraInfo
{
    public CameraPosition Position { get; set; }
}

public enum CameraPosition
{
    Back
}
