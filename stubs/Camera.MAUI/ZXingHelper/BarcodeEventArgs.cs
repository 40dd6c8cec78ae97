// Stand-in for Camera.MAUI's BarcodeEventArgs: the codes the stand-in CameraView found in its frame.
namespace Camera.MAUI.ZXingHelper;

public class BarcodeEventArgs : EventArgs
{
    public BarcodeResult[] Result { get; init; } = [];
}
