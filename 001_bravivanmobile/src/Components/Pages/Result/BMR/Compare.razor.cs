/*
 * Binds /bmr/compare to the shared _WheelCompareIndex component and passes only BMR-specific
 * settings: a localized title, a new BMR metric service, a key, and the routes of the four BMR
 * pages. All rendering and data handling happen inside the shared component.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using bravivan.shared.metric;
using bravivan.mobile.Resources.Resource.Text;
using bravivan.mobile.Components.Pages.Result._Shared;
using Microsoft.Extensions.Localization;

namespace bravivan.mobile.Components.Pages.Result.BMR;

[Route("/bmr/compare")]
public class Compare : ComponentBase
{
  [Inject] private IStringLocalizer<TextResource> Localizer { get; set; } = default!;

  protected override void BuildRenderTree(RenderTreeBuilder builder)
  {
    builder.OpenComponent<_WheelCompareIndex>(0);
    builder.AddComponentParameter(1, "Title", (string)Localizer["result.compare"]);
    // A fresh BMRMetricService is built on each render.
    builder.AddComponentParameter(2, "MetricService", new BMRMetricService());
    // Parameters are matched by name, so listing IndexLink first here, unlike the BMI page,
    // changes nothing about which value each parameter gets.
    builder.AddComponentParameter(3, "Key", "BMRCompare");
    builder.AddComponentParameter(4, "IndexLink", "/bmr/index");
    builder.AddComponentParameter(5, "CompareLink", "/bmr/compare");
    builder.AddComponentParameter(6, "GoalLink", "/bmr/goal");
    builder.AddComponentParameter(7, "TrackLink", "/bmr/track");
    builder.CloseComponent();
  }
}
