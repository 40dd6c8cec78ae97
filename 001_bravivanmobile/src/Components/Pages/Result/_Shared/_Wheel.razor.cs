/*
 * Renders one metric's gauge from WheelModel. The output is a background image, a fin strip
 * coloured from Properties.ColourList, and a GaugeMeter element whose data attributes carry the
 * minimum, maximum and current value. A row of scale labels follows, then the change and value
 * summary through _ChangeSelection and the reading date through _MetricDate. Everything is read
 * from the parameters during rendering; the component keeps no state of its own.
 */
using bravivan.shared.metric;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using bravivan.mobile.Resources.Resource.Text;

namespace bravivan.mobile.Components.Pages.Result._Shared
{
    public class _Wheel: ComponentBase
    {
        /// <summary>
        /// Every part of the render reads from this model, so it and its Properties must be set.
        /// </summary>
        [Parameter]
        public BaseMeasurementWheelModel WheelModel { get; set; }
        [Parameter]
        public string UnitSymbol { get; set; }
        /// <summary>
        /// Passed straight on to _ChangeSelection.
        /// </summary>
        [Parameter]
        public int Index { get; set; }
        [Parameter]
        public string UnitName { get; set; } = string.Empty;
        [Inject]
        private IStringLocalizer<TextResource> Localizer { get; set; }

        /// <summary>
        /// Nothing here checks WheelModel or its Properties for null, so a missing model fails the
        /// render.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "gauge-component metric-wheel-container");
            builder.AddAttribute(2, "b-68whcuiy9z");
            builder.AddMarkupContent(3, "<div class=\"gauge-background\" b-68whcuiy9z><img src=\"/images/gauge-bg-img.svg\" alt b-68whcuiy9z></div>\r\n    ");

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "metric-fins");
            builder.AddAttribute(6, "data-custom", "false");
            builder.AddAttribute(7, "data-count", "75");
            // The colours are joined with commas into one attribute; for example, a list "a", "b",
            // "c" becomes "a,b,c". ColourList is not null-checked, unlike NumberList, and
            // string.Join throws on a null collection.
            builder.AddAttribute(8, "data-colour", string.Join(",", WheelModel.Properties.ColourList));
            builder.AddAttribute(9, "b-68whcuiy9z");
            builder.CloseElement();
            builder.AddMarkupContent(10, "\r\n    ");

            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "GaugeMeter");
            builder.AddAttribute(13, "data-min", WheelModel.Properties.Min);
            // The same formatted string feeds both data-used and data-text, so the value the meter
            // uses and the text it shows always match.
            builder.AddAttribute(14, "data-used", WheelModel.ValueInUnitAsStr);
            builder.AddAttribute(15, "data-total", WheelModel.Properties.Max);
            builder.AddAttribute(16, "data-text", WheelModel.ValueInUnitAsStr);
            builder.AddAttribute(17, "data-color", WheelModel.Properties.ValueColour);
            builder.AddAttribute(18, "data-text_size", "0.22");
            builder.AddAttribute(19, "data-prepend", "null");
            // The unit symbol goes into data-append, while the prepend, back and stripe attributes
            // get the literal text "null".
            builder.AddAttribute(20, "data-append", UnitSymbol);
            builder.AddAttribute(21, "data-size", "230");
            builder.AddAttribute(22, "data-width", "10");
            builder.AddAttribute(23, "data-style", "Custom");
            builder.AddAttribute(24, "data-back", "null");
            builder.AddAttribute(25, "data-animate_gauge_colors", "false");
            builder.AddAttribute(26, "data-animate_text_colors", "false");
            builder.AddAttribute(27, "data-stripe", "null");
            builder.AddAttribute(28, "data-label_color", "inherit");
            builder.AddAttribute(29, "b-68whcuiy9z");
            builder.CloseElement();
            builder.AddMarkupContent(30, "\r\n    ");

            builder.OpenElement(31, "div");
            builder.AddAttribute(32, "class", "gauge-labels");
            builder.AddAttribute(33, "b-68whcuiy9z");
            // A null NumberList leaves the labels div empty instead of failing.
            if (WheelModel.Properties.NumberList != null)
            {
                foreach (string number in WheelModel.Properties.NumberList)
                {
                    // Every pass of the loop reuses sequence numbers 34 to 36, as Blazor expects
                    // for frames produced by one code location.
                    builder.OpenElement(34, "label");
                    builder.AddAttribute(35, "b-68whcuiy9z");
                    builder.AddContent(36, number);
                    builder.CloseElement();
                }
            }
            builder.CloseElement();
            builder.AddMarkupContent(37, "\r\n    ");

            // Change and Value are passed as strings already formatted by the model; the unit name
            // is passed separately.
            builder.OpenComponent<_ChangeSelection>(38);
            builder.AddComponentParameter(39, "Change", WheelModel.ChangeInUnitAsStr);
            builder.AddComponentParameter(40, "Index", Index);
            builder.AddComponentParameter(41, "Value", WheelModel.ValueInUnitAsStr);
            builder.AddComponentParameter(42, "UnitName", UnitName);
            builder.CloseComponent();
            builder.AddMarkupContent(43, "\r\n    ");

            // DateAsStr is shown as given, with no formatting applied here.
            builder.OpenComponent<_MetricDate>(44);
            builder.AddComponentParameter(45, "Date", WheelModel.DateAsStr);
            builder.CloseComponent();

            builder.CloseElement();
        }
    }
}
