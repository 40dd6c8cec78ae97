/*
 * Builds the registration legal-agreement page directly as a render tree instead of markup. It
 * shows a localized title and message, plus two links that open the terms and privacy documents in
 * the device browser through OpenBrowser. Two buttons follow: one goes back to the root route and
 * the other continues to the account registration step. Each element also carries the scope
 * attribute, so styles scoped to this component apply to it.
 */
using bravivan.mobile.Resources.Resource.Text;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.Maui.ApplicationModel;

namespace bravivan.mobile.Components.Pages.Register;

[Route("/register/legal")]
public class Legal : ComponentBase
{
    private const string urlTerms = "https://legal-docs.example/terms";
    private const string urlPrivacy = "https://legal-docs.example/privacy";
    /// <summary>
    /// Added by name only, with no value, to each element. This is the form Blazor CSS isolation
    /// matches against.
    /// </summary>
    private const string scope = "b-upzmpsu2tv";

    /// <summary>
    /// Filled in by the renderer because of [Inject]; every visible string on the page is read from
    /// it by key on each render.
    /// </summary>
    [Inject] private IStringLocalizer<TextResource> Localizer { get; set; }

    /// <summary>
    /// Sequence numbers are fixed literals because the renderer diffs frames by position across
    /// renders; computing or reusing them would break matching. Every Open call must be paired with
    /// a matching Close call, in nesting order.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "section");
        builder.AddAttribute(1, "class", "page-section center-content");
        builder.AddAttribute(2, scope);

        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "container");
        builder.AddAttribute(5, scope);

        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "class", "agreement-content");
        builder.AddAttribute(8, scope);

        builder.OpenElement(9, "div");
        builder.AddAttribute(10, "class", "agreement-text");
        builder.AddAttribute(11, scope);

        builder.OpenElement(12, "div");
        builder.AddAttribute(13, "class", "model-scrollable-content");
        builder.AddAttribute(14, scope);

        builder.OpenElement(15, "h2");
        builder.AddAttribute(16, scope);
        builder.AddContent(17, Localizer["register.legal.title"].Value);
        builder.CloseElement();
        // Literal whitespace between siblings reproduces the spacing that template markup would
        // have produced.
        builder.AddMarkupContent(18, "\r\n                    ");

        builder.OpenElement(19, "p");
        builder.AddAttribute(20, scope);
        builder.AddContent(21, Localizer["register.legal.message.part.1"].Value);
        builder.CloseElement();
        builder.AddMarkupContent(22, "\r\n                    ");

        builder.OpenElement(23, "ul");
        builder.AddAttribute(24, scope);

        builder.OpenElement(25, "li");
        builder.AddAttribute(26, scope);
        builder.OpenComponent<NavLink>(27);
        builder.AddComponentParameter(28, "class", "link");
        // NavLink collects unmatched parameters like class and onclick onto its anchor; since no
        // href is given, the click only runs OpenBrowser. Passing this as receiver lets the
        // component re-render after the handler finishes.
        builder.AddComponentParameter(29, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OpenBrowser(urlTerms)));
        builder.AddAttribute(30, "ChildContent", (RenderFragment)(child =>
        {
            child.AddContent(31, Localizer["register.legal.terms"].Value);
        }));
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(32, "\r\n                        ");

        builder.OpenElement(33, "li");
        builder.AddAttribute(34, scope);
        builder.OpenComponent<NavLink>(35);
        builder.AddComponentParameter(36, "class", "link");
        builder.AddComponentParameter(37, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OpenBrowser(urlPrivacy)));
        builder.AddAttribute(38, "ChildContent", (RenderFragment)(child =>
        {
            child.AddContent(39, Localizer["register.legal.message.privacy"].Value);
        }));
        builder.CloseComponent();
        builder.CloseElement();

        // Closes the list; both links sit inside it.
        builder.CloseElement();
        builder.AddMarkupContent(40, "\r\n                    ");

        builder.OpenElement(41, "p");
        builder.AddAttribute(42, scope);
        builder.AddContent(43, Localizer["register.legal.message.part.2"].Value);
        builder.CloseElement();

        // These three closes end the scrollable content, agreement-text and agreement-content
        // divs, so the action div becomes a sibling inside the container.
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(44, "\r\n        ");

        builder.OpenElement(45, "div");
        builder.AddAttribute(46, "class", "agreement-action flex");
        builder.AddAttribute(47, scope);

        builder.OpenComponent<NavLink>(48);
        builder.AddComponentParameter(49, "class", "btx-btn rectangle");
        // Disagreeing navigates within the app back to the root route.
        builder.AddComponentParameter(50, "href", "/");
        builder.AddAttribute(51, "ChildContent", (RenderFragment)(child =>
        {
            child.AddContent(52, Localizer["shared.disagree"].Value);
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(53, "\r\n            ");

        builder.OpenComponent<NavLink>(54);
        builder.AddComponentParameter(55, "class", "btx-btn rectangle");
        builder.AddComponentParameter(56, "href", "/register/account");
        builder.AddAttribute(57, "ChildContent", (RenderFragment)(child =>
        {
            child.AddContent(58, Localizer["shared.agree.proceed"].Value);
        }));
        builder.CloseComponent();

        // Closes the action div, then the container, then the section.
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// new Uri throws on a malformed string, so only the absolute constant URLs are passed here.
    /// Browser.Default.OpenAsync hands the address to the system browser, and any exception from it
    /// surfaces through the click callback.
    /// </summary>
    private async Task OpenBrowser(string url)
    {
        var uri = new Uri(url);
        await Browser.Default.OpenAsync(uri);
    }
}
