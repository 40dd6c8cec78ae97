/*
 * Renders the skeleton of a comparison gauge. A background image, fin strip, GaugeMeter element
 * and empty labels container sit inside one div, and a localized caption follows as a sibling
 * element. Only layout and style attributes are fixed here; the data attributes that _Wheel fills
 * from a model are absent. The three id parameters are written onto the meter, fin and label
 * elements.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using bravivan.mobile.Resources.Resource.Text;

namespace bravivan.mobile.Components.Pages.Result._Shared
{
    /// <summary>
    /// Comparison gauge with no readings of its own: no min, used or total attributes are set. Id,
    /// MetricFinId and GaugeLabelId are its only handles, so each instance on a page needs its own
    /// distinct ids.
    /// </summary>
    public class _WheelCompare: ComponentBase
    {
        /// <summary>
        /// Written onto the GaugeMeter element.
        /// </summary>
        [Parameter]
        public string Id { get; set; }
        /// <summary>
        /// Written onto the fin strip.
        /// </summary>
        [Parameter]
        public string MetricFinId { get; set; }
        /// <summary>
        /// Written onto the scale-label container, which this component leaves empty.
        /// </summary>
        [Parameter]
        public string GaugeLabelId { get; set; }
        /// <summary>
        /// A resource key looked up through Localizer, not the display text itself.
        /// </summary>
        [Parameter]
        public string Label { get; set; }

        [Inject]
        private IStringLocalizer<TextResource> Localizer { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "gauge-component metric-wheel-container");
            builder.AddAttribute(2, "b-99lpeq0aaa");
            builder.AddMarkupContent(3, "<div class=\"gauge-background\" b-99lpeq0aaa><img src=\"/images/gauge-bg-img.svg\" alt b-99lpeq0aaa></div>\r\n   \r\n    ");

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "metric-fins");
            // Unlike _Wheel, no data-colour or data-custom attribute is set on the fins.
            builder.AddAttribute(6, "id", MetricFinId);
            builder.AddAttribute(7, "data-count", "75");
            builder.AddAttribute(8, "b-99lpeq0aaa");
            builder.CloseElement();
            builder.AddMarkupContent(9, "\r\n    ");

            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "GaugeMeter");
            builder.AddAttribute(12, "id", Id);
            builder.AddAttribute(13, "data-text_size", "0.22");
            builder.AddAttribute(14, "data-prepend", "null");
            // This overload takes only a name, so data-append carries no value; _Wheel puts its
            // unit symbol here.
            builder.AddAttribute(15, "data-append");
            builder.AddAttribute(16, "data-size", "230");
            builder.AddAttribute(17, "data-width", "10");
            builder.AddAttribute(18, "data-style", "Custom");
            builder.AddAttribute(19, "data-back", "null");
            builder.AddAttribute(20, "data-animate_gauge_colors", "false");
            builder.AddAttribute(21, "data-animate_text_colors", "false");
            builder.AddAttribute(22, "data-stripe", "null");
            builder.AddAttribute(23, "data-label_color", "inherit");
            builder.AddAttribute(24, "b-99lpeq0aaa");
            builder.CloseElement();
            builder.AddMarkupContent(25, "\r\n    ");

            builder.OpenElement(26, "div");
            builder.AddAttribute(27, "class", "gauge-labels");
            builder.AddAttribute(28, "id", GaugeLabelId);
            builder.AddAttribute(29, "b-99lpeq0aaa");
            builder.CloseElement();

            // The gauge div closes before the caption, so this component emits two top-level
            // elements, and a parent laying it out sees both.
            builder.CloseElement();
            builder.AddMarkupContent(30, "\r\n");

            builder.OpenElement(31, "label");
            builder.AddAttribute(32, "class", "guage-you");
            builder.AddAttribute(33, "b-99lpeq0aaa");
            // The Value of the lookup for the Label key is the text shown.
            builder.AddContent(34, Localizer[Label].Value);
            builder.CloseElement();
        }
    }
}
