// Starts the Mobile API stand-in (stubs/MobileApi) in-process on a free loopback port and points the app's
// settings at it. Reusable: link this file into another test project that references stubs/MobileApi,
// then put its tests in [Collection(MobileApiCollection.Name)].
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using MobileApi;

namespace bravivan.mobile.api.Tests;

[CollectionDefinition(Name)]
public class MobileApiCollection : ICollectionFixture<MobileApiFixture>
{
    public const string Name = "MobileApi";
}

public sealed class MobileApiFixture : IAsyncLifetime
{
    public static string Url { get; private set; }

    public WebApplication App { get; private set; }

    /// <summary>The stand-in's store: codes it "mailed", hub logins, tokens.</summary>
    public Store Store => App.Services.GetRequiredService<Store>();

    /// <summary>
    /// Runs when the test assembly loads, before anything reads the app's SystemConstants (which reads
    /// these settings once).
    /// </summary>
    [ModuleInitializer]
    internal static void PointSettingsAtStandIn()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        Url = $"http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}";
        listener.Stop();
        foreach (var setting in new[] { "MOBILE_API_URL", "IDENTITY_HUB_URL", "WEBSITE_IDENTITY_HUB_URL" })
            Environment.SetEnvironmentVariable(setting, Url);
    }

    public async Task InitializeAsync() =>
        App = await MobileApiServer.StartAsync(["--urls", Url, "--Logging:LogLevel:Default=Warning"]);

    public async Task DisposeAsync()
    {
        await App.StopAsync();
        await App.DisposeAsync();
    }
}
