// Stand-in for MAUI's BlazorWebView (the Microsoft.AspNetCore.Components.WebView.Maui package is not
// served): the view a page holds to show Blazor components. It draws nothing itself: BlazorWebViewHost
// shows the BlazorWebView of the app's current MainPage in browsers.
namespace Microsoft.AspNetCore.Components.WebView.Maui;

public class BlazorWebView : View
{
    /// <summary>The host page, relative to the app's folder; its folder is the root the UI's files are served from.</summary>
    public string? HostPage { get; set; }

    /// <summary>The address the view opens at.</summary>
    public string StartPath { get; set; } = "/";

    public List<RootComponent> RootComponents { get; } = [];
}

public class RootComponent
{
    public string? Selector { get; set; }

    public Type? ComponentType { get; set; }
}
