/*
 * Wraps routed pages in a fixed layout. It renders a div with class page, which holds a main
 * element, whose article (class content px-4) receives the page content.
 */
using bravivan.mobile.Resources.Resource.Text;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;

namespace bravivan.mobile.Components.Layout;

public class MainLayout : LayoutComponentBase
{
    [Inject]LoginState loginState { get; set; } = default!;

    [Inject] private IStringLocalizer<TextResource> Localizer { get; set; } = default!;

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "page");
        __builder.AddAttribute(2, "b-99lpeqep8c");
        __builder.OpenElement(3, "main");
        __builder.AddAttribute(4, "b-99lpeqep8c");
        __builder.OpenElement(5, "article");
        __builder.AddAttribute(6, "class", "content px-4");
        __builder.AddAttribute(7, "b-99lpeqep8c");
        // Body is the content of the routed page, which RouteView hands to this layout. Without
        // this line, the article would render empty.
        __builder.AddContent(8, Body);
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
    }
}
