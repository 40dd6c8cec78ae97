// Stand-in for Android opening a link (MAUI Essentials' Browser and Launcher): there is no phone
// browser here, so the address is printed.
using Microsoft.Maui.ApplicationModel;

namespace bravivan.stubs.Platform;

internal sealed class StandInBrowser : IBrowser
{
    public Task<bool> OpenAsync(Uri uri, BrowserLaunchOptions options)
    {
        Console.WriteLine($"[browser] open {uri}");
        return Task.FromResult(true);
    }
}

internal sealed class StandInLauncher : ILauncher
{
    public Task<bool> OpenAsync(Uri uri)
    {
        Console.WriteLine($"[launcher] open {uri}");
        return Task.FromResult(true);
    }

    public Task<bool> CanOpenAsync(Uri uri) => throw new NotSupportedException("The app only opens addresses.");

    public Task<bool> OpenAsync(OpenFileRequest request) => throw new NotSupportedException("The app only opens addresses.");

    public Task<bool> TryOpenAsync(Uri uri) => throw new NotSupportedException("The app only opens addresses.");
}
