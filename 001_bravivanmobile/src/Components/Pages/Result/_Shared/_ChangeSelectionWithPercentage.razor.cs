/*
 * Renders one result row showing a label beside its value, change and percentage, followed by
 * three radio options captioned with UnitName and the localized as-percentage and what-changed
 * texts. All three radios share the name from controlName, which is built from Index, so each
 * instance with its own Index forms a separate group in which the browser lets only one option be
 * checked. The component only displays the string parameters it is given and keeps no selection
 * state: it marks no option as checked and attaches no handlers.
 */
#nullable disable
#pragma warning disable 1591

namespace bravivan.mobile.Components.Pages.Result._Shared
{
    #line hidden
    using global::Microsoft.AspNetCore.Components;
    public class _ChangeSelectionWithPercentage : ComponentBase
    {
        #pragma warning disable 1998
        /// <summary>
        /// Each builder call carries a fixed sequence number that the renderer uses to match frames
        /// between renders, so these numbers must stay constant for their position. Every element
        /// also gets the b- attribute that ties it to the component's scoped stylesheet.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            // The top row holds the label paragraph and the total-count block with the three
            // figures.
            __builder.AddAttribute(1, "class", "record-list xs-sml-circle flex space-between vertical-center");
            __builder.AddAttribute(2, "b-xddvz8a3nb");
            __builder.OpenElement(3, "p");
            __builder.AddAttribute(4, "b-xddvz8a3nb");
            // Label is followed by a literal colon, so "Weight" shows as "Weight:"; the colon is
            // still written when Label is empty or null.
            __builder.AddContent(5, Label);
            __builder.AddContent(6, ":");
            __builder.CloseElement();
            // Line breaks and indentation between elements are kept as markup, so inline spacing
            // matches the page layout.
            __builder.AddMarkupContent(7, "\r\n    ");
            __builder.OpenElement(8, "div");
            __builder.AddAttribute(9, "class", "total-count");
            __builder.AddAttribute(10, "b-xddvz8a3nb");
            __builder.OpenElement(11, "h3");
            __builder.AddAttribute(12, "class", "kg-metric");
            __builder.AddAttribute(13, "b-xddvz8a3nb");
            // Value, Change and Percentage are strings shown as given, so the caller must apply
            // any rounding or sign.
            __builder.AddContent(14, Value);
            __builder.CloseElement();
            __builder.AddMarkupContent(15, "\r\n        ");
            __builder.OpenElement(16, "h3");
            __builder.AddAttribute(17, "class", "change-metric");
            __builder.AddAttribute(18, "b-xddvz8a3nb");
            __builder.AddContent(19, Change);
            __builder.CloseElement();
            __builder.AddMarkupContent(20, "\r\n        ");
            __builder.OpenElement(21, "h3");
            __builder.AddAttribute(22, "class", "percentage-metric");
            __builder.AddAttribute(23, "b-xddvz8a3nb");
            __builder.AddContent(24, Percentage);
            // A percent sign is appended after Percentage, so "12.5" displays as "12.5%" and the
            // passed string should not already contain one.
            __builder.AddContent(25, "%");
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(26, "\r\n\r\n");
            __builder.OpenElement(27, "div");
            // The second block has three option rows, each a caption paragraph beside a radio
            // wrapped in a label with a checkmark span.
            __builder.AddAttribute(28, "class", "total-muscle-mass body-record data-record");
            __builder.AddAttribute(29, "style", "text-align:left;");
            __builder.AddAttribute(30, "b-xddvz8a3nb");
            __builder.OpenElement(31, "div");
            __builder.AddAttribute(32, "class", "mb-1");
            __builder.AddAttribute(33, "b-xddvz8a3nb");
            __builder.OpenElement(34, "div");
            __builder.AddAttribute(35, "class", "body-radio-text flex space-between vertical-center");
            __builder.AddAttribute(36, "b-xddvz8a3nb");
            __builder.OpenElement(37, "p");
            __builder.AddAttribute(38, "b-xddvz8a3nb");
            // The first option's caption is UnitName as passed in, while the other two captions
            // come from the localizer.
            __builder.AddContent(39, UnitName);
            __builder.CloseElement();
            __builder.AddMarkupContent(40, "\r\n            ");
            __builder.OpenElement(41, "div");
            __builder.AddAttribute(42, "class", "radio-con");
            __builder.AddAttribute(43, "b-xddvz8a3nb");
            __builder.OpenElement(44, "label");
            __builder.AddAttribute(45, "class", "radio-container");
            __builder.AddAttribute(46, "b-xddvz8a3nb");
            __builder.OpenElement(47, "input");
            __builder.AddAttribute(48, "type", "radio");
            // Sharing controlName across the three inputs is what groups them. With Index 2 all
            // three are named "2UnitType", and two instances given the same Index would fall into
            // one group, where checking one clears the others.
            __builder.AddAttribute(49, "name", controlName);
            __builder.AddAttribute(50, "value", "kg");
            // The value and data-sync pairs are kg/1, percentage/2 and change/3. No checked
            // attribute is set, so no option is selected on first render.
            __builder.AddAttribute(51, "data-sync", "1");
            __builder.AddAttribute(52, "class", "radio-metric");
            __builder.AddAttribute(53, "b-xddvz8a3nb");
            __builder.CloseElement();
            // The checkmark span sits after the input inside the same label, so clicking the
            // visible mark checks the radio.
            __builder.AddMarkupContent(54, "\r\n                    <span class=\"checkmark\" b-xddvz8a3nb></span>");
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(55, "\r\n        ");
            __builder.OpenElement(56, "div");
            __builder.AddAttribute(57, "class", "body-radio-text flex space-between vertical-center");
            __builder.AddAttribute(58, "b-xddvz8a3nb");
            __builder.OpenElement(59, "p");
            __builder.AddAttribute(60, "b-xddvz8a3nb");
            __builder.AddContent(61, Localizer["result.as.percentage"]);
            __builder.CloseElement();
            __builder.AddMarkupContent(62, "\r\n            ");
            __builder.OpenElement(63, "div");
            __builder.AddAttribute(64, "class", "radio-con");
            __builder.AddAttribute(65, "b-xddvz8a3nb");
            __builder.OpenElement(66, "label");
            __builder.AddAttribute(67, "class", "radio-container");
            __builder.AddAttribute(68, "b-xddvz8a3nb");
            __builder.OpenElement(69, "input");
            __builder.AddAttribute(70, "type", "radio");
            __builder.AddAttribute(71, "name", controlName);
            __builder.AddAttribute(72, "value", "percentage");
            __builder.AddAttribute(73, "data-sync", "2");
            __builder.AddAttribute(74, "class", "radio-metric");
            __builder.AddAttribute(75, "b-xddvz8a3nb");
            __builder.CloseElement();
            __builder.AddMarkupContent(76, "\r\n                    <span class=\"checkmark\" b-xddvz8a3nb></span>");
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(77, "\r\n        ");
            __builder.OpenElement(78, "div");
            __builder.AddAttribute(79, "class", "body-radio-text flex space-between vertical-center");
            __builder.AddAttribute(80, "b-xddvz8a3nb");
            __builder.OpenElement(81, "p");
            __builder.AddAttribute(82, "b-xddvz8a3nb");
            // The localized caption for the third option is looked up by key on each render.
            __builder.AddContent(83, Localizer["result.what.changed"]);
            __builder.CloseElement();
            __builder.AddMarkupContent(84, "\r\n            ");
            __builder.OpenElement(85, "div");
            __builder.AddAttribute(86, "class", "radio-con");
            __builder.AddAttribute(87, "b-xddvz8a3nb");
            __builder.OpenElement(88, "label");
            __builder.AddAttribute(89, "class", "radio-container");
            __builder.AddAttribute(90, "b-xddvz8a3nb");
            __builder.OpenElement(91, "input");
            __builder.AddAttribute(92, "type", "radio");
            __builder.AddAttribute(93, "name", controlName);
            __builder.AddAttribute(94, "value", "change");
            __builder.AddAttribute(95, "data-sync", "3");
            __builder.AddAttribute(96, "class", "radio-metric");
            __builder.AddAttribute(97, "b-xddvz8a3nb");
            __builder.CloseElement();
            __builder.AddMarkupContent(98, "\r\n                    <span class=\"checkmark\" b-xddvz8a3nb></span>");
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            // These two closes end the mb-1 container and then the outer data-record block.
            __builder.CloseElement();
            __builder.CloseElement();
        }
        #pragma warning restore 1998
        #nullable restore

        #nullable disable
        [global::Microsoft.AspNetCore.Components.ParameterAttribute] public string Label { get; set; }

        [global::Microsoft.AspNetCore.Components.ParameterAttribute] public string Value { get; set; }

        [global::Microsoft.AspNetCore.Components.ParameterAttribute] public string Change { get; set; }

        [global::Microsoft.AspNetCore.Components.ParameterAttribute] public string UnitName { get; set; }

        [global::Microsoft.AspNetCore.Components.ParameterAttribute] public string Percentage { get; set; }

        /// <summary>
        /// An unset Index stays 0, which gives the group name "0UnitType".
        /// </summary>
        [global::Microsoft.AspNetCore.Components.ParameterAttribute] public int Index { get; set; }

        /// <summary>
        /// This is recomputed on every read, so a new Index takes effect at the next render.
        /// </summary>
        public string controlName => Index.ToString() + "UnitType";

        /// <summary>
        /// Dependency injection sets this before the first render, and it is used only for the two
        /// option captions.
        /// </summary>
        [global::Microsoft.AspNetCore.Components.InjectAttribute] private Microsoft.Extensions.Localization.IStringLocalizer<bravivan.mobile.Resources.Resource.Text.TextResource> Localizer { get; set; }

        #pragma warning restore 1591
    }
}
#pragma warning restore 1591
