/*
 * Builds the goal page. A header always shows, and once GoalModel is set the page also gets a
 * gauge drawn from the latest reading, a range knob and a slider spanning that reading's Min to
 * Max, a hidden input bound to TargetValue, a Set button and the metric menu. A footer always
 * follows. The gauge's settings travel as data- attributes, and the RenderGoal call in
 * OnAfterRenderAsync happens only after a render that includes this markup. Pressing Set passes
 * TargetValue to SetTargetGoalHandler, which saves the goal and reloads.
 */
#nullable disable
#pragma warning disable 1591

namespace bravivan.mobile.Components.Pages.Result._Shared
{
    #line hidden
    using global::Microsoft.AspNetCore.Components;
    public partial class _Goal : ComponentBase
    {
        #pragma warning disable 1998
        /// <summary>
        /// Sequence numbers stay fixed per source position, including inside the GoalModel branch,
        /// so when diffing the renderer can tell whether that block was added or removed.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "page-slide-in-from-right");
            __builder.AddAttribute(2, "b-kw7vg059ta");
            // The header renders on every pass, so the title and info stay visible while data
            // loads and when no reading exists.
            __builder.OpenComponent<global::bravivan.mobile.Components.Pages._Shared._ResultPageHeader>(3);
            __builder.AddComponentParameter(4, "Title", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Title));
            // Key reaches the header under the parameter name InfoKey.
            __builder.AddComponentParameter(5, "InfoKey", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Key));
            __builder.CloseComponent();
            // GoalModel is null on any render before initialization finishes, and it stays null
            // when no reading was found. In both cases only the header and footer appear.
            if ((GoalModel != null))
            {
                __builder.OpenElement(6, "section");
                __builder.AddAttribute(7, "class", "dashboard-pages");
                __builder.AddAttribute(8, "b-kw7vg059ta");
                __builder.OpenElement(9, "div");
                __builder.AddAttribute(10, "class", "dashboard-content center-content");
                __builder.AddAttribute(11, "b-kw7vg059ta");
                __builder.OpenElement(12, "div");
                __builder.AddAttribute(13, "class", "goal-setting-container goal-set-div");
                __builder.AddAttribute(14, "b-kw7vg059ta");
                __builder.OpenElement(15, "div");
                __builder.AddAttribute(16, "class", "goal-setting");
                __builder.AddAttribute(17, "b-kw7vg059ta");
                __builder.OpenElement(18, "div");
                __builder.AddAttribute(19, "class", "dashboard-gauge flex col vertical-center");
                __builder.AddAttribute(20, "b-kw7vg059ta");
                // A static background image is placed behind the gauge.
                __builder.AddMarkupContent(21, "<div class=\"gauge-background\" b-kw7vg059ta><img src=\"/images/gauge-bg-img.svg\" alt b-kw7vg059ta></div>\r\n                            ");
                __builder.OpenElement(22, "div");
                __builder.AddAttribute(23, "class", "metric-fins");
                __builder.AddAttribute(24, "data-custom", "false");
                __builder.AddAttribute(25, "id", "GoalMetricFins");
                // data-count is fixed at 75. data-colour is ColourList joined with commas, so a
                // list of red, amber and green becomes "red,amber,green".
                __builder.AddAttribute(26, "data-count", "75");
                __builder.AddAttribute(27, "data-colour", string.Join(",", GoalModel.Latest.Properties.ColourList));
                __builder.AddAttribute(28, "b-kw7vg059ta");
                __builder.CloseElement();
                __builder.AddMarkupContent(29, "\r\n                            ");
                __builder.OpenElement(30, "div");
                __builder.AddAttribute(31, "class", "GaugeMeter");
                // Min and Max bound this gauge and both range inputs below, so all three share one
                // scale. The current value goes in as both the used amount and the displayed text.
                __builder.AddAttribute(32, "data-min", GoalModel.Latest.Properties.Min);
                __builder.AddAttribute(33, "data-used", GoalModel.Latest.ValueInUnitAsStr);
                __builder.AddAttribute(34, "data-total", GoalModel.Latest.Properties.Max);
                __builder.AddAttribute(35, "data-text", GoalModel.Latest.ValueInUnitAsStr);
                __builder.AddAttribute(36, "data-color", GoalModel.Latest.Properties.ValueColour);
                __builder.AddAttribute(37, "data-text_size", "0.22");
                __builder.AddAttribute(38, "data-prepend", "null");
                // The unit symbol appended to the gauge text comes from the view model, while the
                // RenderGoal call uses MetricService's symbol.
                __builder.AddAttribute(39, "data-append", GoalModel.UnitSymbol);
                __builder.AddAttribute(40, "data-size", "230");
                __builder.AddAttribute(41, "data-width", "10");
                __builder.AddAttribute(42, "data-style", "Custom");
                __builder.AddAttribute(43, "data-back", "null");
                __builder.AddAttribute(44, "data-animate_gauge_colors", "false");
                __builder.AddAttribute(45, "data-animate_text_colors", "false");
                __builder.AddAttribute(46, "data-stripe", "null");
                // Added with no value, so it renders as a bare data-label attribute.
                __builder.AddAttribute(47, "data-label");
                __builder.AddAttribute(48, "data-label_color", "inherit");
                __builder.AddAttribute(49, "b-kw7vg059ta");
                __builder.CloseElement();
                __builder.AddMarkupContent(50, "\r\n                            ");
                __builder.OpenElement(51, "div");
                __builder.AddAttribute(52, "class", "goal-range-knob");
                __builder.AddAttribute(53, "b-kw7vg059ta");
                __builder.OpenElement(54, "input");
                __builder.AddAttribute(55, "id", "goal-knob");
                __builder.AddAttribute(56, "class", "knob-range");
                __builder.AddAttribute(57, "type", "range");
                __builder.AddAttribute(58, "min", GoalModel.Latest.Properties.Min);
                __builder.AddAttribute(59, "max", GoalModel.Latest.Properties.Max);
                // The knob starts at a fixed 10 rather than at the current target. When 10 lies
                // outside Min to Max, the browser moves it to the nearest bound, so with Min 40 it
                // starts at 40.
                __builder.AddAttribute(60, "value", "10");
                __builder.AddAttribute(61, "b-kw7vg059ta");
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(62, "\r\n                ");
                __builder.OpenElement(63, "form");
                __builder.AddAttribute(64, "class", "form goal-set-div");
                __builder.AddAttribute(65, "id", "frmSet");
                __builder.AddAttribute(66, "b-kw7vg059ta");
                __builder.OpenElement(67, "div");
                __builder.AddAttribute(68, "class", "goal-range-container align-center horizontal-center");
                __builder.AddAttribute(69, "b-kw7vg059ta");
                __builder.OpenElement(70, "div");
                __builder.AddAttribute(71, "class", "goal-range-slider");
                __builder.AddAttribute(72, "b-kw7vg059ta");
                __builder.OpenElement(73, "div");
                __builder.AddAttribute(74, "class", "range-box flex horizontal-center vertical-center");
                __builder.AddAttribute(75, "b-kw7vg059ta");
                __builder.OpenElement(76, "div");
                __builder.AddAttribute(77, "class", "box-con box");
                __builder.AddAttribute(78, "b-kw7vg059ta");
                // The minus and plus labels carry ids but no Blazor handler, so pressing them
                // changes nothing through this component.
                __builder.AddMarkupContent(79, "<label title=\"Decrease\" class=\"left-lbl\" id=\"btnDecrease\" b-kw7vg059ta>-</label>\r\n                                    ");
                __builder.OpenElement(80, "div");
                // Passes the range to CSS custom properties. With Min 40 and Max 150 the style
                // becomes "--min: 40; --max: 150; --val: 10".
                __builder.AddAttribute(81, "style", "--min: " + GoalModel.Latest.Properties.Min.ToString() + "; --max: " + GoalModel.Latest.Properties.Max.ToString() + "; --val: 10");
                __builder.AddAttribute(82, "b-kw7vg059ta");
                __builder.OpenElement(83, "input");
                __builder.AddAttribute(84, "type", "range");
                __builder.AddAttribute(85, "id", "range-goal");
                __builder.AddAttribute(86, "min", GoalModel.Latest.Properties.Min);
                __builder.AddAttribute(87, "max", GoalModel.Latest.Properties.Max);
                __builder.AddAttribute(88, "value", "10");
                __builder.AddAttribute(89, "list", "l");
                __builder.AddAttribute(90, "b-kw7vg059ta");
                __builder.CloseElement();
                __builder.AddMarkupContent(91, "\r\n                                        ");
                __builder.OpenElement(92, "input");
                __builder.AddAttribute(93, "type", "hidden");
                __builder.AddAttribute(94, "id", "TargetValue");
                // The hidden input shows TargetValue formatted for the current culture, and its
                // change event parses the value back into TargetValue. A user cannot edit a hidden
                // input, so TargetValue changes here only when its value is set and a change event
                // is raised on it.
                __builder.AddAttribute(95, "value", Microsoft.AspNetCore.Components.BindConverter.FormatValue(TargetValue));
                __builder.AddAttribute(96, "onchange", Microsoft.AspNetCore.Components.EventCallback.Factory.CreateBinder(this, __value => TargetValue = __value, TargetValue));
                // When the change event fires, this makes the renderer take the browser's value as
                // the attribute's current value instead of writing the old one back on the next
                // diff.
                __builder.SetUpdatesAttributeName("value");
                __builder.AddAttribute(97, "b-kw7vg059ta");
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(98, "\r\n                                    ");
                __builder.AddMarkupContent(99, "<label title=\"increase\" class=\"rit-lbl\" id=\"btnIncrease\" b-kw7vg059ta>+</label>");
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(100, "\r\n                        ");
                __builder.OpenElement(101, "div");
                __builder.AddAttribute(102, "class", "dash-record sml-circle");
                __builder.AddAttribute(103, "b-kw7vg059ta");
                __builder.OpenElement(104, "a");
                __builder.AddAttribute(105, "b-kw7vg059ta");
                __builder.OpenElement(106, "div");
                __builder.AddAttribute(107, "class", "gradient-rounded");
                __builder.AddAttribute(108, "style", "cursor: pointer;");
                // The lambda reads TargetValue at click time, not at render time, so it sends the
                // latest bound value. The component renders again after the handler finishes.
                __builder.AddAttribute(109, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => SetTargetGoalHandler(TargetValue)));
                __builder.AddAttribute(110, "b-kw7vg059ta");
                __builder.OpenElement(111, "h3");
                __builder.AddAttribute(112, "b-kw7vg059ta");
                // The Set button's text is localized by key.
                __builder.AddContent(113, Localizer["result.set"]);
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(114, "\r\n            ");
                // The metric menu sits inside the GoalModel branch, so its links appear only when
                // a goal model exists.
                __builder.OpenComponent<_MetricMenu>(115);
                __builder.AddComponentParameter(116, "CompareLink", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(CompareLink));
                __builder.AddComponentParameter(117, "GoalLink", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(GoalLink));
                __builder.AddComponentParameter(118, "TrackLink", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(TrackLink));
                __builder.AddComponentParameter(119, "IndexLink", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(IndexLink));
                __builder.CloseComponent();
                __builder.CloseElement();
            }
            // Closes the page-slide wrapper opened at the top. It sits outside the branch, so the
            // wrapper is closed on every pass.
            __builder.CloseElement();
            __builder.AddMarkupContent(120, "\r\n\r\n");
            // The footer is outside both the wrapper and the branch, so it renders on every pass.
            __builder.OpenComponent<global::bravivan.mobile.Components.Pages.MenuFooter>(121);
            __builder.CloseComponent();
        }
        #pragma warning restore 1998
        #nullable restore

        #pragma warning restore 1591
    }
}
#pragma warning restore 1591
