// Stand-in for Camera.MAUI's UseMauiCameraView: the real one registers the native camera handlers;
// the stand-in CameraView needs none.
using Microsoft.Maui.Hosting;

namespace Camera.MAUI;

public static class AppBuilderExtensions
{
    public static MauiAppBuilder UseMauiCameraView(this MauiAppBuilder builder)
    {
        return builder;
    }
}
