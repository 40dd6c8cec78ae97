/*
 * Builds the MAUI host. It registers the root App, a font, error reporting with an event filter,
 * the camera view and the Blazor web view. Then it wires the app's services to a database file in
 * the app-data folder, adds two shared state singletons and localization, and builds the app last.
 */
using bravivan.mobile.data;
using bravivan.shared.metric;
using Camera.MAUI;
namespace bravivan.mobile;

public static class MauiProgram
{
    public static MauiApp CreateMauiApp()
    {
        var builder = MauiApp.CreateBuilder();

        // Turns on the runtime switch that lets NullabilityInfoContext be used; with the switch
        // off, that API throws NotSupportedException.
        AppContext.SetSwitch("System.Reflection.NullabilityInfoContext.IsSupported", true);


        builder
            .UseMauiApp<App>()
            .ConfigureFonts(fonts =>
            {
                fonts.AddFont("OpenSans-Regular.ttf", "OpenSansRegular");
            })
            .UseSentry(options =>
            {
                options.Dsn = "https://examplePublicKey@o0.ingest.sentry.io/0";
				// Returning null drops the event, so an exception whose message contains "App
				// Hanging" is never sent; events without an exception pass unchanged.
				options.SetBeforeSend((sentryEvent, hint) =>
				{
					// Discard hang issues for now
					if (sentryEvent.Exception != null &&
						sentryEvent.Exception.Message.Contains("App Hanging"))
					{
						return null;
					}

					return sentryEvent;
				});
			})
            .UseMauiCameraView();

        builder.Services.AddMauiBlazorWebView();
        string appDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        string dbName = "Bravivan_B5.db6";
        // The file name is fixed, so every launch opens the same database inside the app-data
        // folder.
        string dbpath = Path.Combine(appDir, dbName);

        builder.Services.ConfigureServices(dbpath);

        builder.Services.ConfigureDataServices();
        builder.Services.ConfigureMetricServices();

        // Singletons give every page and component the same instance for the app's lifetime.
        builder.Services.AddSingleton<LoginState>();
        builder.Services.AddSingleton<RefreshViewState>();
        builder.Services.AddLocalization();



        return builder.Build();
    }
}
