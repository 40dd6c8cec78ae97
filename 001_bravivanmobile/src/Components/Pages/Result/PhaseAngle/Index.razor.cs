/*
 * Renders the phase-angle results page as a row of slides, one per measurement, each pairing seven
 * localized region labels with seven value strings, plus a total score and a date.
 * OnInitializedAsync fetches readings through readingService for the metric service's types, and
 * the metric service turns them into Measurements. BuildRenderTree emits the slide markup only
 * once that list is set. OnAfterRenderAsync then calls the page script RenderPhaseAngle after each
 * render. The header and footer components render either way.
 */
using bravivan.shared.metric;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System.Collections.Generic;
using System.Threading.Tasks;
using bravivan.mobile.Components.Pages._Shared;
using bravivan.mobile.Resources.Resource.Text;
namespace bravivan.mobile.Components.Pages.Result.PhaseAngle
{
    [Route("/phaseangle/index")]
    public class Index : ComponentBase
    {
        /// <summary>
        /// Emitted as a valueless attribute on every element this component builds, and also
        /// written by hand into the literal markup strings, so scoped styles match both paths; the
        /// value must stay identical everywhere it appears.
        /// </summary>
        private const string CssScope = "b-gcjr6ya6bm";

        [Inject]
        private IJSRuntime JS { get; set; }

        [Inject]
        private LoginState loginState { get; set; }

        [Inject]
        private IPhaseAngleMetricService metricService { get; set; }

        [Inject]
        private IReadingService readingService { get; set; }

        [Inject]
        private IStringLocalizer<TextResource> Localizer { get; set; }


        /// <summary>
        /// Null until OnInitializedAsync finishes; while null the page shows only the header, the
        /// outer div and the footer. An empty list renders the four containers with no slides.
        /// </summary>
        private List<PhaseAngleModel>? Measurements;

        /// <summary>
        /// Sequence numbers belong to code positions, not to items, so each loop pass reuses 18 to
        /// 145. Helpers take a base number and consume a fixed span, and the literals here step
        /// past that span. Every OpenScoped needs a matching CloseElement.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Stays open until the final CloseElement after the measurement block, so the header
            // and the slides sit inside it while the footer follows outside.
            OpenScoped(builder, 0, "div", "page-slide-in-from-right");
            builder.OpenComponent<_ResultPageHeader>(3);
            // The cast turns the LocalizedString into a plain string; AddComponentParameter takes
            // object, so without the cast the header would receive the LocalizedString instance.
            builder.AddComponentParameter(4, "Title", (string)Localizer["shared.cellular.integrity"]);
            builder.AddComponentParameter(5, "InfoKey", "PhaseAngleIndex");
            builder.CloseComponent();

            if (Measurements != null)
            {
                OpenScoped(builder, 6, "section", "dashboard-pages");
                OpenScoped(builder, 9, "div", "dashboard-content center-content");
                OpenScoped(builder, 12, "div", "phase-angle-container");
                OpenScoped(builder, 15, "div", "phase-angle-slider comn-slide-arws");

                foreach (PhaseAngleModel measurement in Measurements)
                {
                    OpenScoped(builder, 18, "div", "phase-angle-content");
                    // Raw markup bypasses OpenScoped, so the scope attribute is written inside the
                    // string by hand.
                    builder.AddMarkupContent(21, "<div class=\"phase-angle-content-image\" b-gcjr6ya6bm><img src=\"/images/phase-angle-bg.svg\" alt b-gcjr6ya6bm></div>\r\n                                ");

                    OpenScoped(builder, 22, "div", "phase-angle-content-titles");
                    // Each title uses seven sequence numbers: AddPhaseTitle(25) takes 25–27 for
                    // the div and 28–30 for the label, leaving 31 for the whitespace and 32 for
                    // the next title.
                    AddPhaseTitle(builder, 25, "result.lower.torso");
                    builder.AddMarkupContent(31, "\r\n                                    ");
                    AddPhaseTitle(builder, 32, "result.left.leg");
                    builder.AddMarkupContent(38, "\r\n                                    ");
                    AddPhaseTitle(builder, 39, "result.left.arm");
                    builder.AddMarkupContent(45, "\r\n                                    ");
                    AddPhaseTitle(builder, 46, "result.left.torso");
                    builder.AddMarkupContent(52, "\r\n                                    ");
                    AddPhaseTitle(builder, 53, "result.right.torso");
                    builder.AddMarkupContent(59, "\r\n                                    ");
                    AddPhaseTitle(builder, 60, "result.right.arm");
                    builder.AddMarkupContent(66, "\r\n                                    ");
                    AddPhaseTitle(builder, 67, "result.right.leg");
                    builder.AddMarkupContent(73, "\r\n                                    ");
                    builder.AddMarkupContent(74, "<div class=\"phase-title-total-bg\" b-gcjr6ya6bm><img src=\"/images/angular-gradient.png\" alt b-gcjr6ya6bm></div>");
                    // Closes phase-angle-content-titles.
                    builder.CloseElement();
                    builder.AddMarkupContent(75, "\r\n                                ");

                    OpenScoped(builder, 76, "div", "phase-angle-content-values");
                    // Values pair with the titles above by position only, so this first value sits
                    // under the lower-torso label, and so on; reordering either list without the
                    // other mismatches labels and numbers.
                    AddPhaseValue(builder, 79, measurement.PhaseAngleRightLegLeftLegAsStr);
                    builder.AddMarkupContent(85, "\r\n                                    ");
                    AddPhaseValue(builder, 86, measurement.PhaseAngleLeftLegAsStr);
                    builder.AddMarkupContent(92, "\r\n                                    ");
                    AddPhaseValue(builder, 93, measurement.PhaseAngleLeftArmAsStr);
                    builder.AddMarkupContent(99, "\r\n                                    ");
                    AddPhaseValue(builder, 100, measurement.PhaseAngleLeftLegLeftArmAsStr);
                    builder.AddMarkupContent(106, "\r\n                                    ");
                    AddPhaseValue(builder, 107, measurement.PhaseAngleRightLegRightArmAsStr);
                    builder.AddMarkupContent(113, "\r\n                                    ");
                    AddPhaseValue(builder, 114, measurement.PhaseAngleRightArmAsStr);
                    builder.AddMarkupContent(120, "\r\n                                    ");
                    AddPhaseValue(builder, 121, measurement.PhaseAngleRightLegAsStr);
                    builder.AddMarkupContent(127, "\r\n\r\n                                    ");

                    OpenScoped(builder, 128, "div", "phase-value-total");
                    AddScopedText(builder, 131, "h3", measurement.PhaseAngleScoreAsStr);
                    builder.AddMarkupContent(134, "\r\n                                        ");
                    AddScopedText(builder, 135, "span", Localizer["result.score.12"]);
                    // The first close ends phase-value-total, the second ends
                    // phase-angle-content-values.
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.AddMarkupContent(138, "\r\n                                ");

                    OpenScoped(builder, 139, "div", "phase-angle-content-date");
                    OpenScoped(builder, 142, "span", "btn btn-primary");
                    builder.AddContent(145, measurement.DateAsStr);
                    builder.CloseElement();
                    builder.CloseElement();

                    // Closes this measurement's phase-angle-content slide.
                    builder.CloseElement();
                }

                // These four closes end, innermost first, the slider, container, dashboard-content
                // and section opened before the loop.
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }

            // Closes the page-slide-in-from-right div opened at the top, whether or not
            // measurements were rendered.
            builder.CloseElement();
            builder.AddMarkupContent(146, "\r\n\r\n");
            builder.OpenComponent<MenuFooter>(147);
            builder.CloseComponent();
        }

        /// <summary>
        /// Instance method because it reads the injected Localizer; it uses sequence through
        /// sequence+5 and closes its own div.
        /// </summary>
        private void AddPhaseTitle(RenderTreeBuilder builder, int sequence, string localisationKey)
        {
            OpenScoped(builder, sequence, "div", "phase-title");
            AddScopedText(builder, sequence + 3, "label", Localizer[localisationKey]);
            builder.CloseElement();
        }

        /// <summary>
        /// Writes a phase-value div holding a span with the given string, using sequence through
        /// sequence+5.
        /// </summary>
        private static void AddPhaseValue(RenderTreeBuilder builder, int sequence, string value)
        {
            OpenScoped(builder, sequence, "div", "phase-value");
            AddScopedText(builder, sequence + 3, "span", value);
            builder.CloseElement();
        }

        /// <summary>
        /// Opens the element and leaves it open for the caller to close. It claims sequence,
        /// sequence+1 and sequence+2, so callers advance by three.
        /// </summary>
        private static void OpenScoped(RenderTreeBuilder builder, int sequence, string elementName, string cssClass)
        {
            builder.OpenElement(sequence, elementName);
            builder.AddAttribute(sequence + 1, "class", cssClass);
            builder.AddAttribute(sequence + 2, CssScope);
        }

        /// <summary>
        /// Writes a complete element with the scope attribute and text, claims three sequence
        /// numbers and closes the element itself.
        /// </summary>
        private static void AddScopedText(RenderTreeBuilder builder, int sequence, string elementName, string text)
        {
            builder.OpenElement(sequence, elementName);
            builder.AddAttribute(sequence + 1, CssScope);
            builder.AddContent(sequence + 2, text);
            builder.CloseElement();
        }

        protected override async Task OnInitializedAsync()
        {
            // The metric service supplies both the type ids to query and, on the next line, the
            // conversion of the returned readings into models.
            var readings = await readingService.GetByBodyMetricTypeIdsAsync(metricService.MetricTypes, 10);
            // Setting the list here lets the render that follows initialization produce the
            // slides.
            Measurements = metricService.GetIndexData<PhaseAngleModel>(readings);
        }

        /// <summary>
        /// firstRender is not checked, so the script runs after every render, including any render
        /// that happens before Measurements is loaded, when the slider markup is absent.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            await JS.InvokeVoidAsync("RenderPhaseAngle");
        }
    }
}
