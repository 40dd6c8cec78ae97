// Stand-in for MAUI's AddMauiBlazorWebView: registers the served WebView package's Blazor services
// (NavigationManager, IJSRuntime, ...) that each page load's scope of the app's services uses.
namespace Microsoft.Extensions.DependencyInjection;

public static class BlazorWebViewServiceCollectionExtensions
{
    public static IServiceCollection AddMauiBlazorWebView(this IServiceCollection services)
    {
        return services.AddBlazorWebView();
    }
}
