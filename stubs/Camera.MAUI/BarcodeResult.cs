// Stand-in for Camera.MAUI's barcode result and format: what the stand-in CameraView reports for each
// code ZXing.Net finds in its frame (format values are ZXing.Net's own).
namespace Camera.MAUI;

public class BarcodeResult
{
    public string Text { get; init; } = "";

    public BarcodeFormat BarcodeFormat { get; init; }
}

public enum BarcodeFormat
{
    QR_CODE = global::ZXing.BarcodeFormat.QR_CODE
}
