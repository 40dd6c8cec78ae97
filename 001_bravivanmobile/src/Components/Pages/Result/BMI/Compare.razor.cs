/*
 * Binds the /bmi/compare route to the shared _WheelCompareIndex component and passes only
 * BMI-specific settings: a localized title, a new BMI metric service, a key, and the routes of the
 * four BMI pages. All rendering and data handling happen inside the shared component.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using bravivan.shared.metric;
using bravivan.mobile.Resources.Resource.Text;
using bravivan.mobile.Components.Pages.Result._Shared;
using Microsoft.Extensions.Localization;

namespace bravivan.mobile.Components.Pages.Result.BMI;

[Route("/bmi/compare")]
public class Compare : ComponentBase
{
  [Inject] private IStringLocalizer<TextResource> Localizer { get; set; } = default!;

  protected override void BuildRenderTree(RenderTreeBuilder builder)
  {
    builder.OpenComponent<_WheelCompareIndex>(0);
    builder.AddComponentParameter(1, "Title", (string)Localizer["result.compare"]);
    // A fresh BMIMetricService is built on each render.
    builder.AddComponentParameter(2, "MetricService", new BMIMetricService());
    // Each page passes its own key; the BMR compare page passes BMRCompare in this place.
    builder.AddComponentParameter(3, "Key", "BMICompare");
    builder.AddComponentParameter(4, "CompareLink", "/bmi/compare");
    builder.AddComponentParameter(5, "GoalLink", "/bmi/goal");
    builder.AddComponentParameter(6, "TrackLink", "/bmi/track");
    builder.AddComponentParameter(7, "IndexLink", "/bmi/index");
    builder.CloseComponent();
  }
}
