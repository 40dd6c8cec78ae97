// Stand-in for Android's app folders behind MAUI Essentials' FileSystem: app data is the user's
// application-data folder (where MauiProgram puts the database), the cache a folder under the temp folder.
using Microsoft.Maui.Storage;

namespace bravivan.stubs.Platform;

internal sealed class StandInFileSystem : IFileSystem
{
    public StandInFileSystem()
    {
        Directory.CreateDirectory(AppDataDirectory);
        Directory.CreateDirectory(CacheDirectory);
    }

    public string AppDataDirectory { get; } = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create);

    public string CacheDirectory { get; } = Path.Combine(Path.GetTempPath(), AppDomain.CurrentDomain.FriendlyName + "-cache");

    public Task<Stream> OpenAppPackageFileAsync(string filename) => throw new NotSupportedException("The app opens no package file.");

    public Task<bool> AppPackageFileExistsAsync(string filename) => throw new NotSupportedException("The app opens no package file.");
}
