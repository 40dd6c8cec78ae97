namespace bravivan.mobile;

/// <summary>
/// The page that shows the app's Blazor UI (Components/Routes) in a BlazorWebView.
/// </summary>
public partial class MainPage : ContentPage
{
    public MainPage()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Opens the Blazor UI at startPath; the camera pages come back to it this way.
    /// </summary>
    public MainPage(string startPath) : this()
    {
        blazorWebView.StartPath = startPath;
    }
}
