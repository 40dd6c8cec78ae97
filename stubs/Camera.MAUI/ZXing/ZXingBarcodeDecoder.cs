// Stand-in for Camera.MAUI's ZXing decoder: decodes the stand-in CameraView's frame with ZXing.Net.
using Camera.MAUI.ZXingHelper;
using SkiaSharp;
using ZXingNet = global::ZXing;

namespace Camera.MAUI.ZXing;

public class ZXingBarcodeDecoder
{
    /// <summary>Decodes a BGRA frame; no code found gives an empty array.</summary>
    internal BarcodeResult[] Decode(SKBitmap frame, BarcodeDecodeOptions options)
    {
        var reader = new ZXingNet.BarcodeReaderGeneric
        {
            AutoRotate = options.AutoRotate,
        };
        reader.Options.TryHarder = options.TryHarder;
        reader.Options.TryInverted = options.TryInverted;
        if (options.PossibleFormats.Count > 0)
        {
            reader.Options.PossibleFormats = options.PossibleFormats.Select(f => (ZXingNet.BarcodeFormat)f).ToList();
        }
        var format = ZXingNet.RGBLuminanceSource.BitmapFormat.BGRA32;
        var results = options.ReadMultipleCodes
            ? reader.DecodeMultiple(frame.Bytes, frame.Width, frame.Height, format)
            : reader.Decode(frame.Bytes, frame.Width, frame.Height, format) is { } result ? [result] : null;
        return results?.Select(r => new BarcodeResult { Text = r.Text, BarcodeFormat = (BarcodeFormat)r.BarcodeFormat }).ToArray() ?? [];
    }
}
