/*
 * Binds /bmr/goal to the shared _Goal component and sets it up for BMR. It passes a localized
 * title, a new BMR metric service, the BasalMetabolicRatekJ metric type as a byte, this page's
 * URL, a key and the four BMR routes.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using bravivan.shared.metric;
using bravivan.mobile.Resources.Resource.Text;
using bravivan.mobile.Components.Pages.Result._Shared;
using Microsoft.Extensions.Localization;
using bravivan.shared.constant.enums;

namespace bravivan.mobile.Components.Pages.Result.BMR;

[Route("/bmr/goal")]
public class Goal : ComponentBase
{
  [Inject] private IStringLocalizer<TextResource> Localizer { get; set; } = default!;

  protected override void BuildRenderTree(RenderTreeBuilder builder)
  {
    builder.OpenComponent<_Goal>(0);
    builder.AddComponentParameter(1, "Title", (string)Localizer["result.goal"]);
    builder.AddComponentParameter(2, "MetricService", new BMRMetricService());
    builder.AddComponentParameter(3, "BodyMetricTypeId", (byte)BodyMetricType.BasalMetabolicRatekJ);
    // Url and the GoalLink below both hold this page's own route, and the key BMRGoal keeps it
    // apart from the BMI goal page.
    builder.AddComponentParameter(4, "Url", "/bmr/goal");
    builder.AddComponentParameter(5, "Key", "BMRGoal");
    builder.AddComponentParameter(6, "IndexLink", "/bmr/index");
    builder.AddComponentParameter(7, "CompareLink", "/bmr/compare");
    builder.AddComponentParameter(8, "GoalLink", "/bmr/goal");
    builder.AddComponentParameter(9, "TrackLink", "/bmr/track");
    builder.CloseComponent();
  }
}
