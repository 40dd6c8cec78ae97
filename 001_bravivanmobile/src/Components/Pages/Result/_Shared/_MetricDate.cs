/*
 * Renders a date string from the parent as a button-styled span inside a date container; it does
 * no formatting or parsing, so the parent supplies the final text, and an unset Date shows an
 * empty span.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using bravivan.mobile.Resources.Resource.Text;

namespace bravivan.mobile.Components.Pages.Result._Shared;

public class _MetricDate : ComponentBase
{
    [Inject]
    private IStringLocalizer<TextResource> Localizer { get; set; } = null!;

    [Parameter]
    public string Date { get; set; } = string.Empty;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "date-btn gauge-record-date");
        builder.OpenElement(2, "span");
        builder.AddAttribute(3, "class", "btn btn-primary");
        builder.AddContent(4, Date);
        builder.CloseElement();
        builder.CloseElement();
    }
}
