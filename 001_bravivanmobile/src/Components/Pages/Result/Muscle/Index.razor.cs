/*
 * Shows the muscle-mass index page. On initialization it asks the reading service for readings of
 * the metric service's metric types, with count 10, and turns them into a list of MuscleModel
 * slides. BuildRenderTree lays these out as a body slider between a page header and the metric
 * menu and footer. Each slide shows total and per-segment mass, change and percentage, plus three
 * radio options carrying data-sync values. After every render it invokes the JavaScript function
 * RenderHumanBody, which works on the markup produced here.
 */
using bravivan.mobile.Components.Pages._Shared;
using bravivan.mobile.Components.Pages.Result._Shared;
using bravivan.shared.metric;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;

namespace bravivan.mobile.Components.Pages.Result.Muscle
{
    [Route("/muscle/index")]
    public class Index : ComponentBase
    {
        [Inject]
        IJSRuntime JS { get; set; }

        [Inject]
        LoginState loginState { get; set; }

        [Inject]
        IReadingService readingService { get; set; }

        [Inject]
        IMuscleMassMetricService metricService { get; set; }

        /// <summary>
        /// Stays null until OnInitializedAsync has assigned it. While it is null, BuildRenderTree
        /// renders only the header, the outer div and the footer.
        /// </summary>
        List<MuscleModel>? Model;

        [Inject]
        IStringLocalizer<bravivan.mobile.Resources.Resource.Text.TextResource> Localizer { get; set; }

        /// <summary>
        /// Model is assigned only after the awaited load. The render Blazor performs while the call
        /// is pending therefore sees null and skips the slider.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            List<Reading> readings = await readingService.GetByBodyMetricTypeIdsAsync(metricService.MetricTypes, count: 10);
            Model = metricService.GetIndexData<MuscleModel>(readings);

        }
        /// <summary>
        /// Runs after every render, not just the first, because firstRender is never checked. The
        /// script therefore runs again once Model has arrived and the slides exist in the DOM.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            await JS.InvokeVoidAsync("RenderHumanBody");
        }

        /// <summary>
        /// The slider and the metric menu are emitted only when Model is set. The sequence numbers
        /// are literals tied to each call site, which the diffing relies on to match elements
        /// across renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "page-slide-in-from-right");

            builder.OpenComponent<_ResultPageHeader>(2);
            builder.AddComponentParameter(3, "Title", Localizer["shared.musle"].Value);
            builder.AddComponentParameter(4, "InfoKey", "MuscleIndex");
            builder.CloseComponent();

            if (Model != null)
            {
                builder.OpenElement(5, "section");
                builder.AddAttribute(6, "class", "dashboard-pages");
                builder.OpenElement(7, "div");
                builder.AddAttribute(8, "class", "dashboard-content center-content");
                builder.OpenElement(9, "div");
                builder.AddAttribute(10, "class", "human-container");
                builder.OpenElement(11, "div");
                builder.AddAttribute(12, "class", "body-slider comn-slide-arws");

                // Emits one slide per model, in list order. The index feeds the radio group name,
                // so the options on each slide are independent. An empty list gives an empty
                // slider that is still followed by the menu.
                for (int index = 0; index < Model.Count; index++)
                {
                    // The region gives each slide its own sequence space. This lets RenderSlide
                    // restart its numbers at 0, even though every pass through the loop uses
                    // sequence 13.
                    builder.OpenRegion(13);
                    RenderSlide(builder, Model[index], index);
                    builder.CloseRegion();
                }

                // Closes the slider, human-container and dashboard-content divs. The menu that
                // follows stays inside the section, which closes after it.
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenComponent<_MetricMenu>(14);
                builder.AddComponentParameter(15, "CompareLink", "/muscle/compare");
                builder.AddComponentParameter(16, "GoalLink", "/muscle/goal");
                builder.AddComponentParameter(17, "TrackLink", "/muscle/track");
                builder.AddComponentParameter(18, "IndexLink", "/muscle/index");
                builder.CloseComponent();

                builder.CloseElement();
            }

            // Closes the page-slide-in-from-right div opened at the top, whether or not Model was
            // set.
            builder.CloseElement();

            builder.OpenComponent<MenuFooter>(19);
            builder.CloseComponent();
        }

        /// <summary>
        /// Builds one slide: image, totals, five segment records and unit options, then the reading
        /// date. Model strings are written exactly as given, so all formatting comes from the
        /// model.
        /// </summary>
        private void RenderSlide(RenderTreeBuilder builder, MuscleModel model, int index)
        {
            // The colour is picked from the image file name, checking "green" first, then "amber";
            // any other name falls to "red". For example, "body-amber.png" gives "amber", and a
            // name containing both words gives "green".
            string colour = model.Image.Contains("green") ? "green" : model.Image.Contains("amber") ? "amber" : "red";
            // For index 2 the group is "2UnitType". Radio inputs that share a name form one group,
            // so distinct names stop one slide's choice from clearing another's.
            string groupName = index.ToString() + "UnitType";

            builder.OpenElement(0, "div");

            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "body-container");

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "body-image");
            builder.OpenElement(5, "img");
            builder.AddAttribute(6, "src", "/images/human/" + model.Image);
            builder.AddAttribute(7, "alt");
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "body-details-container");

            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "body-title");
            builder.OpenElement(12, "p");
            builder.AddContent(13, Localizer["result.total.muscle.mass"].Value);
            builder.CloseElement();
            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "total-count");
            builder.OpenElement(16, "h3");
            builder.AddAttribute(17, "class", "kg-metric");
            builder.AddContent(18, model.MuscleMassAsStr);
            builder.CloseElement();
            builder.AddContent(19, " ");
            builder.OpenElement(20, "h3");
            builder.AddAttribute(21, "class", "change-metric");
            builder.AddContent(22, model.MuscleMassChangeAsStr);
            builder.CloseElement();
            builder.AddContent(23, " ");
            builder.OpenElement(24, "h3");
            builder.AddAttribute(25, "class", "percentage-metric");
            builder.AddContent(26, model.MusclePercentageAsStr);
            // The percent sign is added as separate content after the model value, both for the
            // total and inside RenderRecord.
            builder.AddContent(27, "%");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(28, "div");
            builder.AddAttribute(29, "class", "body-details");
            // Every record shares the slide's colour and receives a localisation key, which
            // RenderRecord resolves. Sequences 30 to 34 each open a separate region.
            RenderRecord(builder, 30, colour, "result.core", model.TrunkMuscleMassAsStr, model.TrunkMuscleMassChangeAsStr, model.TrunkMuscleMassPercentageAsStr);
            RenderRecord(builder, 31, colour, "result.left.arm", model.LeftArmMuscleMassAsStr, model.LeftArmMuscleMassChangeAsStr, model.LeftArmMuscleMassPercentageAsStr);
            RenderRecord(builder, 32, colour, "result.right.arm", model.RightArmMuscleMassAsStr, model.RightArmMuscleMassChangeAsStr, model.RightArmMuscleMassPercentageAsStr);
            RenderRecord(builder, 33, colour, "result.left.leg", model.LeftLegMuscleMassAsStr, model.LeftLegMuscleMassChangeAsStr, model.LeftLegMuscleMassPercentageAsStr);
            RenderRecord(builder, 34, colour, "result.right.leg", model.RightLegMuscleMassAsStr, model.RightLegMuscleMassChangeAsStr, model.RightLegMuscleMassPercentageAsStr);
            builder.CloseElement();

            builder.OpenElement(35, "div");
            builder.AddAttribute(36, "class", "body-settings");
            // The first label comes from the metric service's localisation key rather than a
            // literal key. The data-sync values 1, 2 and 3 follow the order of the three options.
            RenderUnitOption(builder, 37, Localizer[metricService.InUnitNameLocalisation].Value, groupName, "kg", "1");
            RenderUnitOption(builder, 38, Localizer["result.as.percentage"].Value, groupName, "percentage", "2");
            RenderUnitOption(builder, 39, Localizer["result.what.changed"].Value, groupName, "change", "3");
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();

            // The date badge sits outside body-container but inside the slide's wrapper div.
            builder.OpenElement(40, "div");
            builder.AddAttribute(41, "class", "body-container-date");
            builder.OpenElement(42, "span");
            builder.AddAttribute(43, "class", "btn btn-primary");
            builder.AddContent(44, model.DateAsStr);
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Writes one segment row: a coloured circle, the localized label, then mass, change and
        /// percentage spans. The spans use the same classes as the totals' headings, so one class
        /// selector reaches both.
        /// </summary>
        private void RenderRecord(RenderTreeBuilder builder, int sequence, string colour, string labelKey, string mass, string change, string percentage)
        {
            // The region is opened at the caller's sequence, so each record can use 0 to 19
            // internally without clashing with the other records.
            builder.OpenRegion(sequence);

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "body-details-record");
            builder.OpenElement(2, "p");
            builder.OpenElement(3, "div");
            // The colour is appended to the class list; for example, "green" gives class "circle
            // green".
            builder.AddAttribute(4, "class", "circle " + colour);
            builder.CloseElement();
            builder.AddContent(5, " ");
            builder.AddContent(6, Localizer[labelKey].Value);
            builder.AddContent(7, " ");
            builder.OpenElement(8, "span");
            builder.AddAttribute(9, "class", "kg-metric");
            builder.AddContent(10, mass);
            builder.CloseElement();
            builder.AddContent(11, " ");
            builder.OpenElement(12, "span");
            builder.AddAttribute(13, "class", "change-metric");
            builder.AddContent(14, change);
            builder.CloseElement();
            builder.AddContent(15, " ");
            builder.OpenElement(16, "span");
            builder.AddAttribute(17, "class", "percentage-metric");
            builder.AddContent(18, percentage);
            builder.AddContent(19, "%");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseRegion();
        }

        /// <summary>
        /// Static because it reads no component state; the label arrives already localized.
        /// </summary>
        private static void RenderUnitOption(RenderTreeBuilder builder, int sequence, string label, string groupName, string value, string sync)
        {
            builder.OpenRegion(sequence);

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "body-radio-text flex space-between vertical-center");
            builder.OpenElement(2, "p");
            builder.AddContent(3, label);
            builder.CloseElement();
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "radio-con");
            builder.OpenElement(6, "label");
            builder.AddAttribute(7, "class", "radio-container");
            builder.OpenElement(8, "input");
            builder.AddAttribute(9, "type", "radio");
            builder.AddAttribute(10, "name", groupName);
            builder.AddAttribute(11, "value", value);
            // The value attribute carries the unit name and data-sync carries the option number.
            // No C# event handler is attached, and no option is marked checked here.
            builder.AddAttribute(12, "data-sync", sync);
            builder.AddAttribute(13, "class", "radio-metric");
            builder.CloseElement();
            // Raw markup inserted as written. Its leading space sits between the input and the
            // span inside the label.
            builder.AddMarkupContent(14, " <span class=\"checkmark\"></span>");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseRegion();
        }
    }
}
