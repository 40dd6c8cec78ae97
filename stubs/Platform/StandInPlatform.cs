// Stand-in for the Android platform behind MAUI Essentials: Install() puts this folder's
// implementations into Essentials' own (internal) setters, by reflection, and makes one thread the
// app's main thread (MAUI's dispatcher and Essentials' MainThread). Call it once, before
// MauiProgram.CreateMauiApp(); then run the app's UI work on the main thread, e.g. with
// MainThread.InvokeOnMainThreadAsync.
using System.Reflection;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Media;
using Microsoft.Maui.Networking;
using Microsoft.Maui.Storage;

namespace bravivan.stubs.Platform;

public static class StandInPlatform
{
    public static void Install()
    {
        var mainThread = new MainThreadDispatcher();
        DispatcherProvider.SetCurrent(mainThread);
        CallInternal(typeof(MainThread), "SetCustomImplementation", (Func<bool>)(() => mainThread.IsMainThread), (Action<Action>)(action => mainThread.Dispatch(action)));

        var fileSystem = new StandInFileSystem();
        CallInternal(typeof(FileSystem), "SetCurrent", fileSystem);
        CallInternal(typeof(Preferences), "SetDefault", new JsonPreferences(Path.Combine(fileSystem.AppDataDirectory, "preferences.json")));
        CallInternal(typeof(DeviceInfo), "SetCurrent", new StandInDeviceInfo());
        CallInternal(typeof(Connectivity), "SetCurrent", new StandInConnectivity());
        CallInternal(typeof(HapticFeedback), "SetDefault", new StandInHapticFeedback());
        CallInternal(typeof(Browser), "SetDefault", new StandInBrowser());
        CallInternal(typeof(Launcher), "SetDefault", new StandInLauncher());
        CallInternal(typeof(MediaPicker), "SetDefault", new StandInMediaPicker());
        DependencyService.RegisterSingleton<IFontNamedSizeService>(new StandInFontNamedSize());
    }

    private static void CallInternal(Type essentialsType, string method, params object[] arguments)
    {
        essentialsType.GetMethod(method, BindingFlags.Static | BindingFlags.NonPublic)!.Invoke(null, arguments);
    }
}
