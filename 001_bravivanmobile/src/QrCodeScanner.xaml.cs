/*
 * Page that reads a QR code with the camera and logs in with it. Once the cameras load, it picks
 * one, limits decoding to QR codes, turns on detection and restarts the camera. Each detection
 * runs on the main thread, and BarCodeDetectionEnabled doubles as a busy flag so only one code is
 * handled at a time. A usable code is cut down by WebHelper and passed to the identity service;
 * the page then vibrates and closes. Closing stops the camera and replaces the main page with the
 * home route, and errors are sent to Sentry.
 */
using Camera.MAUI;
using Camera.MAUI.ZXing;
using Camera.MAUI.ZXingHelper;
using Sentry;
using Microsoft.Maui.Devices;
using bravivan.mobile.Helpers;

namespace bravivan.mobile;

public partial class QrCodeScanner : ContentPage
{
    private readonly IIdentityHubService _identityHubService;
    public QrCodeScanner(IIdentityHubService identityHubService)
    {
        InitializeComponent();
        _identityHubService = identityHubService;
    }

    private void OnCamerasLoaded(object sender, EventArgs e)
    {
        try
        {
            // With no camera the method returns early, leaving detection off.
            if (cameraView.Cameras.Count > 0 == false)
            {
                return;
            }
            if (cameraView.Cameras.Count == 1)
            {
                // only one camera, best for windows.
                cameraView.Camera = cameraView.Cameras.First();
            }
            else if (cameraView.Cameras.Count >= 2)
            {
                // The back camera, or the first one when none faces back.
                cameraView.Camera = cameraView.Cameras.FirstOrDefault(a => a.Position == CameraPosition.Back) ?? cameraView.Cameras.First();
            }
            if (cameraView.Camera is not null)
            {
                cameraView.BarCodeDecoder = new ZXingBarcodeDecoder();

                // TryHarder and TryInverted widen what decodes, for example a light code on a dark
                // background, at the cost of more work per frame.
                cameraView.BarCodeOptions = new BarcodeDecodeOptions
                {
                    AutoRotate = true,
                    PossibleFormats = { BarcodeFormat.QR_CODE },
                    ReadMultipleCodes = false,
                    TryHarder = true,
                    TryInverted = true
                };

                cameraView.BarCodeDetectionEnabled = true;
                cameraView.ForceAutoFocus(); // Force autofocus when camera is turned on.

                // This is queued rather than awaited, so the handler returns before the restart
                // happens.
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    // Without this we do not get an image on iOS when starting the view.
                    await Task.Delay(500);
                    await cameraView.StopCameraAsync();
                    await cameraView.StartCameraAsync();
                });
            }
        }
        catch (Exception ex)
        {
            SentrySdk.CaptureException(ex);
        }
    }

    private void OnBarcodeDetected(object sender, BarcodeEventArgs e)
    {
        try
        {
            // The flag is checked and cleared on the main thread before the first await, so a
            // callback queued behind this one sees false and returns.
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                // Frames detected while a code is handled are dropped, so one scan logs in once.
                if (!cameraView.BarCodeDetectionEnabled) { return; }
                cameraView.BarCodeDetectionEnabled = false;
                try
                {
                    // The first QR result whose extracted segment is non-empty is used; results
                    // with an empty segment are skipped.
                    foreach (var result in e.Result)
                    {
                        if (result.BarcodeFormat == BarcodeFormat.QR_CODE)
                        {
                            string qrCodeFullText = result.Text;
                            string qrCodeSegment = WebHelper.ExtractQrCode(qrCodeFullText);
                            if (string.IsNullOrEmpty(qrCodeSegment)){ continue; }
                            // The cloud flag depends only on the full text containing the first
                            // host, so a code for the second host logs in with false.
                            bool isBravivanCloud = qrCodeFullText.Contains("portal.example");
                            // If login throws, the catch only logs it, detection is turned back
                            // on, and there is no vibration and no close.
                            await _identityHubService.LoginWithCodeAsync(qrCodeSegment, isBravivanCloud);
                            HapticFeedback.Default.Perform(HapticFeedbackType.LongPress);
                            await Close();
                            // Returning here skips re-enabling detection, since the page is being
                            // replaced.
                            return;
                        }
                    }
                }
                catch (Exception ex)
                {
                    SentrySdk.CaptureException(ex);
                }
                // The code was ignored or its handling failed: the user can scan again.
                cameraView.BarCodeDetectionEnabled = true;
            });
        }
        catch (Exception ex)
        {
            SentrySdk.CaptureException(ex);
        }
    }

    private async void OnCloseButtonClicked(object sender, EventArgs e)
    {
        await Close();
    }
    private async Task Close()
    {
        try
        {
            await cameraView.StopCameraAsync();
            await Task.Delay(500);
        }
        catch (Exception ex)
        {
            SentrySdk.CaptureException(ex);
        }
        // Assigning MainPage replaces the whole page instead of pushing one, so nothing leads back
        // to the scanner; this runs even when stopping the camera failed.
        Application.Current.MainPage = new MainPage("/user/home");
    }
}
