// Shared set-up for the app's job tests: the app's own services, built by MauiProgram.CreateMauiApp()
// as on the phone, on the platform stand-in (stubs/Platform), with the app data folder (local
// database, preferences) in a temporary folder. Tests share that process-wide state, so they run
// one at a time; each starts from a fresh install (TestApp.StartAsync).
using System.Runtime.CompilerServices;
using bravivan.stubs.Platform;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Hosting;
using Microsoft.Maui.Storage;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace bravivan.mobile.Tests;

public sealed class TestApp : IDisposable
{
    private TestApp() => App = MauiProgram.CreateMauiApp();

    public MauiApp App { get; }

    public IServiceProvider Services => App.Services;

    /// <summary>
    /// Runs when the test assembly loads: the app data folder goes to a temporary folder, then the
    /// platform stand-in is installed.
    /// </summary>
    [ModuleInitializer]
    internal static void InstallPlatform()
    {
        var appData = Directory.CreateTempSubdirectory("bravivan-mobile-tests-").FullName;
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", appData);
        StandInPlatform.Install();
    }

    /// <summary>The app as just installed: empty local database, no preferences.</summary>
    public static async Task<TestApp> StartAsync()
    {
        Preferences.Default.Clear();
        var app = new TestApp();
        await app.Get<IDatabaseService>().RecreateDatabaseAsync();
        return app;
    }

    public T Get<T>() where T : notnull => Services.GetRequiredService<T>();

    /// <summary>The phone without a network until disposed.</summary>
    public static IDisposable Offline() => Setting("NETWORK_ACCESS", "None");

    /// <summary>A stand-in setting (read at each use) changed until disposed.</summary>
    public static IDisposable Setting(string name, string? value) => new SettingScope(name, value);

    public void Dispose()
    {
        App.Dispose();
        SqliteConnection.ClearAllPools();
    }

    private sealed class SettingScope : IDisposable
    {
        private readonly string _name;
        private readonly string? _previous;

        public SettingScope(string name, string? value)
        {
            (_name, _previous) = (name, Environment.GetEnvironmentVariable(name));
            Environment.SetEnvironmentVariable(name, value);
        }

        public void Dispose() => Environment.SetEnvironmentVariable(_name, _previous);
    }
}
