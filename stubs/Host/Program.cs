// Stand-in for Android starting the app: installs the platform stand-in, calls MauiProgram.CreateMauiApp(),
// creates the App from its services and hands them to the BlazorWebView stand-in, which serves the app at
// APP_URL until Ctrl-C.
using bravivan.mobile;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.ApplicationModel;
using bravivan.stubs.Platform;
using Microsoft.AspNetCore.Components.WebView.Maui;

StandInPlatform.Install();
var mauiApp = await MainThread.InvokeOnMainThreadAsync(MauiProgram.CreateMauiApp);
var application = await MainThread.InvokeOnMainThreadAsync(() => mauiApp.Services.GetRequiredService<IApplication>());
var appUrl = Environment.GetEnvironmentVariable("APP_URL") is { Length: > 0 } url ? url : "http://127.0.0.1:5000";
Console.WriteLine($"The app is at {appUrl}");

using var stop = new CancellationTokenSource();
Console.CancelKeyPress += (_, e) => { e.Cancel = true; stop.Cancel(); };
await BlazorWebViewHost.RunAsync(mauiApp.Services, application, appUrl, stop.Token);
