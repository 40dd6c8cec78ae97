using bravivan.mobile.Resources.Resource.Text;
using bravivan.shared.metric;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;

namespace bravivan.mobile.Components.Pages.Result.Fat;

/// <summary>
/// Blazor component for displaying the Compare page in the Fat segment.
/// </summary>
[Route("/fat/compare")]
public class Compare : ComponentBase
{
    /// <summary>
    /// Gets or sets the localizer instance for provides access to localized strings.
    /// </summary>
    [Inject]
    private IStringLocalizer<TextResource> Localizer { get; set; } = default!;

    /// <summary>
    /// Builds the render tree for the component, 
    /// rendering the _WheelCompareIndex shared component with parameters for the Fat segment.
    /// </summary>
    /// <param name="__builder">The builder used to construct the render tree.</param>
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // The fat compare page takes the fat mass service and no metric id, in the same way as the
        // leg muscle compare page.
        __builder.OpenComponent<_Shared._WheelCompareIndex>(0);
        __builder.AddComponentParameter(1, "Title", (string)Localizer["result.compare"]);
        // FatMassMetricService must match the service used on the fat goal page, so compare and
        // goal show the same metric.
        __builder.AddComponentParameter(2, "MetricService", new FatMassMetricService());
        __builder.AddComponentParameter(3, "Key", "FatCompare");
        // CompareLink is this page's own route "/fat/compare".
        __builder.AddComponentParameter(4, "CompareLink", "/fat/compare");
        __builder.AddComponentParameter(5, "GoalLink", "/fat/goal");
        __builder.AddComponentParameter(6, "TrackLink", "/fat/track");
        __builder.AddComponentParameter(7, "IndexLink", "/fat/index");
        __builder.CloseComponent();
    }
}
