/*
 * Binds /bmi/index to the shared _WheelIndex component with BMI settings: a new metric service, a
 * key, and the four BMI routes, leaving all display logic to that component.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using bravivan.shared.metric;
using bravivan.mobile.Resources.Resource.Text;
using bravivan.mobile.Components.Pages.Result._Shared;
using Microsoft.Extensions.Localization;

namespace bravivan.mobile.Components.Pages.Result.BMI;

[Route("/bmi/index")]
public class Index : ComponentBase
{
  [Inject] private IStringLocalizer<TextResource> Localizer { get; set; } = default!;

  protected override void BuildRenderTree(RenderTreeBuilder builder)
  {
    builder.OpenComponent<_WheelIndex>(0);
    // The title uses the shared.bmi key, not a result.* key as the compare, goal and track pages
    // do.
    builder.AddComponentParameter(1, "Title", (string)Localizer["shared.bmi"]);
    builder.AddComponentParameter(2, "MetricService", new BMIMetricService());
    builder.AddComponentParameter(3, "Key", "BMIIndex");
    builder.AddComponentParameter(4, "CompareLink", "/bmi/compare");
    builder.AddComponentParameter(5, "GoalLink", "/bmi/goal");
    builder.AddComponentParameter(6, "TrackLink", "/bmi/track");
    builder.AddComponentParameter(7, "IndexLink", "/bmi/index");
    builder.CloseComponent();
  }
}
