// Stand-in for Camera.MAUI's barcode decoding options, passed on to ZXing.Net by ZXingBarcodeDecoder.
namespace Camera.MAUI.ZXingHelper;

public class BarcodeDecodeOptions
{
    public bool AutoRotate { get; set; }

    public IList<BarcodeFormat> PossibleFormats { get; set; } = [];

    public bool ReadMultipleCodes { get; set; }

    public bool TryHarder { get; set; }

    public bool TryInverted { get; set; }
}
