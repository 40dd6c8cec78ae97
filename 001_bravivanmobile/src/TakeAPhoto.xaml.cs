/*
 * Lets the user set a profile photo from the live camera preview or from the device gallery. Both
 * paths write a PNG to one shared cache file, pass its path to the photo service, send a
 * UserProfileUpdate message and then call Close. Close stops the camera and replaces the main page
 * with one opened at /user/profile. Each handler reports exceptions to Sentry instead of showing
 * them, and Close still runs afterwards.
 */
using Camera.MAUI;
using Sentry;

namespace bravivan.mobile;

public partial class TakeAPhoto : ContentPage
{
    private readonly IUserProfilePhotoService _userPhotoService;

    public TakeAPhoto(IUserProfilePhotoService userPhotoService)
    {
        InitializeComponent();

        _userPhotoService = userPhotoService;
    }


    private void OnCamerasLoaded(object? sender, EventArgs e)
    {
        try
        {
            // With no cameras, no camera is selected and the restart below is skipped.
            if (cameraView.Cameras.Count == 0)
            {
                return;
            }

            if (cameraView.Cameras.Count == 1)
            {
                cameraView.Camera = cameraView.Cameras.First();
            }
            else if (cameraView.Cameras.Count >= 2)
            {
                // If no camera faces back, First throws. The catch reports that exception, and the
                // focus and restart steps are skipped.
                cameraView.Camera = cameraView.Cameras.First(a => a.Position == CameraPosition.Back);
            }

            if (cameraView.Camera != null)
            {
                cameraView.ForceAutoFocus();
                cameraView.MirroredImage = true;


                // Stops the camera going black-only on loading for the first time.
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    await Task.Delay(500); // Wait for the camera to load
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

    private async void OnBrowseButtonClicked(object? sender, EventArgs e)
    {
        try
        {
            var takenFile = await MediaPicker.PickPhotoAsync();

            if (takenFile != null)
            {
                using var sourceStream = await takenFile.OpenReadAsync();

                var cacheFolder = FileSystem.Current.CacheDirectory;
                var tempFileName = "temp-user-photo.png";
                var browsedFilePath = Path.Combine(cacheFolder, tempFileName);

                // The picked image is decoded whatever its format and re-encoded as PNG into the
                // cache file. FileMode.Create overwrites that file on every pick.
                using (var bitmap = SkiaSharp.SKBitmap.Decode(sourceStream))
                using (var image = SkiaSharp.SKImage.FromBitmap(bitmap))
                using (var imageAsPNGData = image.Encode(SkiaSharp.SKEncodedImageFormat.Png, 100))
                using (var fileStream = new FileStream(browsedFilePath, FileMode.Create))
                {
                    imageAsPNGData.SaveTo(fileStream);
                }

                await _userPhotoService.UpdateAsync(browsedFilePath);

                MessagingCenter.Send(this, "UserProfileUpdate");
            }
        }
        catch (Exception ex)
        {
            SentrySdk.CaptureException(ex);
        }

        // Runs whether the pick succeeded, was cancelled (a null result) or threw.
        await Close();
    }

    private async void OnTakePhotoButtonClicked(object? sender, EventArgs e)
    {
        try
        {
            var cacheFolder = FileSystem.Current.CacheDirectory;
            var tempFileName = "temp-user-photo.png";
            var filePath = Path.Combine(cacheFolder, tempFileName);

            cameraView.GetSnapShot(Camera.MAUI.ImageFormat.PNG);

            // The service is updated only when the save reports success, but the update message is
            // sent either way.
            if (await cameraView.SaveSnapShot(Camera.MAUI.ImageFormat.PNG, filePath))
            {
                await _userPhotoService.UpdateAsync(filePath);
            }

            MessagingCenter.Send(this, "UserProfileUpdate");
        }
        catch (Exception ex)
        {
            SentrySdk.CaptureException(ex);
        }

        await Close();
    }

    private async void OnCloseButtonClicked(object? sender, EventArgs e)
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

        // A failure while stopping the camera is only reported, so this page is still replaced
        // with the profile route.
        Application.Current.MainPage = new MainPage("/user/profile");
    }
}
