/*
 * Binds /bmr/index to the shared _WheelIndex component with BMR settings: a new metric service, a
 * key, and the four BMR routes, leaving all display logic to that component.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using bravivan.shared.metric;
using bravivan.mobile.Resources.Resource.Text;
using bravivan.mobile.Components.Pages.Result._Shared;
using Microsoft.Extensions.Localization;

namespace bravivan.mobile.Components.Pages.Result.BMR;

[Route("/bmr/index")]
public class Index : ComponentBase
{
  [Inject] private IStringLocalizer<TextResource> Localizer { get; set; } = default!;

  protected override void BuildRenderTree(RenderTreeBuilder builder)
  {
    builder.OpenComponent<_WheelIndex>(0);
    // The title uses the shared.bmr key, not a result.* key as the compare, goal and track pages
    // do.
    builder.AddComponentParameter(1, "Title", (string)Localizer["shared.bmr"]);
    builder.AddComponentParameter(2, "MetricService", new BMRMetricService());
    builder.AddComponentParameter(3, "Key", "BMRIndex");
    builder.AddComponentParameter(4, "CompareLink", "/bmr/compare");
    builder.AddComponentParameter(5, "GoalLink", "/bmr/goal");
    builder.AddComponentParameter(6, "TrackLink", "/bmr/track");
    builder.AddComponentParameter(7, "IndexLink", "/bmr/index");
    builder.CloseComponent();
  }
}
