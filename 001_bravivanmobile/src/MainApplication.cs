using Android.App;
using Android.Runtime;

namespace bravivan.mobile;

/// <summary>
/// The application class Android starts; it builds the MAUI app from MauiProgram.
/// </summary>
[Application]
public class MainApplication : MauiApplication
{
    public MainApplication(IntPtr handle, JniHandleOwnership ownership)
        : base(handle, ownership)
    {
    }

    protected override MauiApp CreateMauiApp() => MauiProgram.CreateMauiApp();
}
