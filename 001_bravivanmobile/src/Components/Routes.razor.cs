/*
 * Sets up page routing for the app. The Router scans the assembly that holds MauiProgram for
 * routable components. When a URL matches, it renders that page through RouteView, with MainLayout
 * as the default layout, and then moves focus to the page's heading.
 */
using bravivan.mobile.Components.Layout;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.Extensions.Localization;
using bravivan.mobile.Resources.Resource.Text;

namespace bravivan.mobile.Components;

public class Routes : ComponentBase
{
    [Inject]private IStringLocalizer<TextResource> Localizer { get; set; } = default!;
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<Router>(0);
        __builder.AddComponentParameter(1, "AppAssembly", typeof(MauiProgram).Assembly);
        // Found gets the RouteData of each matched URL and builds the view for it from that data.
        // No fragment for unmatched URLs is set here.
        __builder.AddAttribute(2, "Found", (object)(Microsoft.AspNetCore.Components.RenderFragment<Microsoft.AspNetCore.Components.RouteData>)((routeData) => (__builder2) => {
            __builder2.OpenComponent<RouteView>(3);
            __builder2.AddComponentParameter(4, "RouteData", routeData);
            __builder2.AddComponentParameter(5, "DefaultLayout", typeof(MainLayout));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(6, "\r\n        ");
            __builder2.OpenComponent<FocusOnNavigate>(7);
            __builder2.AddComponentParameter(8, "RouteData", routeData);
            // After each navigation, focus moves to the first element matching the h1 selector, so
            // keyboard and screen reader users start at the page heading.
            __builder2.AddComponentParameter(9, "Selector", "h1");
            __builder2.CloseComponent();
        }
        ));
        __builder.CloseComponent();
    }
}
