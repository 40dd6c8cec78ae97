/*
 * Serves the /muscle/goal route by rendering the shared _Goal component for muscle mass. It passes
 * muscle mass as the main metric type id, body weight as a secondary nullable id, its own URL, the
 * key "MuscleGoal" and the muscle section's four links.
 */
using bravivan.mobile.Components.Pages.Result._Shared;
using bravivan.shared.metric;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using bravivan.shared.constant.enums;

namespace bravivan.mobile.Components.Pages.Result.Muscle
{
    [Route("/muscle/goal")]
    public class Goal : ComponentBase
    {
        [Inject]
        IStringLocalizer<Resources.Resource.Text.TextResource> Localizer { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<_Goal>(0);
            builder.AddComponentParameter(1, "Title", Localizer["result.goal"].Value);
            builder.AddComponentParameter(2, "MetricService", new MuscleMassMetricService());
            // Parameters are passed by name as boxed objects, so the cast must give the exact type
            // the _Goal parameter declares. A mismatch is not caught at compile time and only
            // shows up at runtime, when the parameters are set.
            builder.AddComponentParameter(3, "BodyMetricTypeId", (byte)BodyMetricType.MuscleMass);
            builder.AddComponentParameter(4, "Url", "/muscle/goal");
            builder.AddComponentParameter(5, "SecondaryBodyMetricTypeId", (byte?)BodyMetricType.BodyWeight);
            builder.AddComponentParameter(6, "Key", "MuscleGoal");
            builder.AddComponentParameter(7, "CompareLink", "/muscle/compare");
            builder.AddComponentParameter(8, "GoalLink", "/muscle/goal");
            builder.AddComponentParameter(9, "IndexLink", "/muscle/index");
            builder.AddComponentParameter(10, "TrackLink", "/muscle/track");
            builder.CloseComponent();
        }
    }
}
