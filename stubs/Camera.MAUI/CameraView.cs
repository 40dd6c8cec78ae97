// Stand-in for Camera.MAUI's CameraView and the phone camera behind it. There is no camera here: the
// view's one (back) camera "sees" the image file named by the CAMERA_IMAGE setting. StartCameraAsync
// takes that image as its frame; with barcode detection on, the frame is decoded with ZXing.Net and
// BarcodeDetected is raised off the UI thread; snapshots give and save that frame. CamerasLoaded fires
// once, when the view is first loaded, i.e. when a page holding it becomes the page of the app's window
// (Application.MainPage once the window exists; the BlazorWebView stand-in's host opens that window).
using Camera.MAUI.ZXing;
using Camera.MAUI.ZXingHelper;
using SkiaSharp;

namespace Camera.MAUI;

public class CameraView : View
{
    private SKBitmap? frame;

    public CameraView()
    {
        Loaded += OnLoaded;
    }

    public event EventHandler? CamerasLoaded;

    public event EventHandler<BarcodeEventArgs>? BarcodeDetected;

    public List<CameraInfo> Cameras { get; } = [];

    public CameraInfo? Camera { get; set; }

    public bool BarCodeDetectionEnabled { get; set; }

    public ZXingBarcodeDecoder? BarCodeDecoder { get; set; }

    public BarcodeDecodeOptions BarCodeOptions { get; set; } = new();

    public bool MirroredImage { get; set; }

    private void OnLoaded(object? sender, EventArgs e)
    {
        Loaded -= OnLoaded;
        Cameras.Add(new CameraInfo { Position = CameraPosition.Back });
        Dispatcher.Dispatch(() => CamerasLoaded?.Invoke(this, EventArgs.Empty));
    }

    /// <summary>A fixed-focus image needs no focusing.</summary>
    public void ForceAutoFocus()
    {
    }

    public Task StartCameraAsync()
    {
        var imagePath = Environment.GetEnvironmentVariable("CAMERA_IMAGE");
        if (Camera is null || string.IsNullOrEmpty(imagePath) || !File.Exists(imagePath))
        {
            return Task.CompletedTask;
        }
        using var decoded = SKBitmap.Decode(imagePath);
        frame = decoded.Copy(SKColorType.Bgra8888);
        if (BarCodeDetectionEnabled && BarCodeDecoder is not null)
        {
            var decoder = BarCodeDecoder;
            var options = BarCodeOptions;
            var seen = frame;
            Task.Run(() =>
            {
                var results = decoder.Decode(seen, options);
                if (results.Length > 0)
                {
                    BarcodeDetected?.Invoke(this, new BarcodeEventArgs { Result = results });
                }
            });
        }
        return Task.CompletedTask;
    }

    public Task StopCameraAsync()
    {
        frame = null;
        return Task.CompletedTask;
    }

    public ImageSource? GetSnapShot(ImageFormat imageFormat)
    {
        var image = Encode(imageFormat);
        return image is null ? null : ImageSource.FromStream(() => new MemoryStream(image));
    }

    public async Task<bool> SaveSnapShot(ImageFormat imageFormat, string snapFilePath)
    {
        var image = Encode(imageFormat);
        if (image is null)
        {
            return false;
        }
        await File.WriteAllBytesAsync(snapFilePath, image);
        return true;
    }

    private byte[]? Encode(ImageFormat imageFormat)
    {
        using var data = frame?.Encode(Enum.Parse<SKEncodedImageFormat>(imageFormat.ToString(), ignoreCase: true), 100);
        return data?.ToArray();
    }
}

public enum ImageFormat
{
    PNG
}
