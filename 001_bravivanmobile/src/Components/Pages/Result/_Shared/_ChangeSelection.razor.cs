using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using bravivan.mobile.Resources.Resource.Text;

namespace bravivan.mobile.Components.Pages.Result._Shared;

/// <summary>
/// _ChangeSelectionWithPercentage without the percentage: the value and its change, then two radio
/// inputs (the value in the unit, or what changed) for the page script to switch between them.
/// </summary>
public class _ChangeSelection : ComponentBase
{
    [Parameter] public string Value { get; set; }

    [Parameter] public string Change { get; set; }

    [Parameter] public string UnitName { get; set; }

    [Parameter] public int Index { get; set; }

    [Inject] private IStringLocalizer<TextResource> Localizer { get; set; }

    /// <summary>
    /// The radios of one instance form one group; a second instance on the page needs another Index.
    /// </summary>
    public string controlName => Index.ToString() + "UnitType";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "total-count");
        builder.OpenElement(2, "h3");
        builder.AddAttribute(3, "class", "kg-metric");
        builder.AddContent(4, Value);
        builder.CloseElement();
        builder.OpenElement(5, "h3");
        builder.AddAttribute(6, "class", "change-metric");
        builder.AddContent(7, Change);
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "class", "total-muscle-mass body-record data-record");
        builder.AddAttribute(10, "style", "text-align:left;");
        builder.OpenElement(11, "div");
        builder.AddAttribute(12, "class", "mb-1");
        AddRadio(builder, 13, UnitName, "kg", "1");
        AddRadio(builder, 14, Localizer["result.what.changed"], "change", "3");
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// One labelled radio; data-sync 1 is the value in the unit, 3 the change, as in
    /// _ChangeSelectionWithPercentage.
    /// </summary>
    private void AddRadio(RenderTreeBuilder builder, int sequence, string text, string value, string dataSync)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "body-radio-text flex space-between vertical-center");
        builder.OpenElement(2, "p");
        builder.AddContent(3, text);
        builder.CloseElement();
        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "radio-con");
        builder.OpenElement(6, "label");
        builder.AddAttribute(7, "class", "radio-container");
        builder.OpenElement(8, "input");
        builder.AddAttribute(9, "type", "radio");
        builder.AddAttribute(10, "name", controlName);
        builder.AddAttribute(11, "value", value);
        builder.AddAttribute(12, "data-sync", dataSync);
        builder.AddAttribute(13, "class", "radio-metric");
        builder.CloseElement();
        builder.AddMarkupContent(14, "<span class=\"checkmark\"></span>");
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseRegion();
    }
}
