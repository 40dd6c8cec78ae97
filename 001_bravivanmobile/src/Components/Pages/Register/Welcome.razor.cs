/*
 * Renders a fixed welcome screen between the logo header and the footer: a title, two localized
 * paragraphs and a proceed button that links to /account/sync. Nothing is loaded or changed here,
 * and the only injected service is the localizer. Leaving the page is just the link's navigation.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.Extensions.Localization;
using bravivan.mobile.Resources.Resource.Text;
using bravivan.mobile.Components.Pages._Shared;

namespace bravivan.mobile.Components.Pages.Register;

/// <summary>
/// Where VerifyEmail goes once the email is verified and the user signed in; proceeding syncs.
/// </summary>
[Route("/register/welcome")]
public class Welcome : ComponentBase
{
    [Inject] private IStringLocalizer<TextResource> Localizer { get; set; }

    /// <summary>
    /// With no state, every render gives the same tree; the sequence numbers run once, in order,
    /// and only need to stay fixed per source position.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "section");
        builder.AddAttribute(1, "class", "page-section page-login");
        builder.OpenComponent<_LogoPageHeader>(2);
        builder.CloseComponent();

        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "dashboard-content");
        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "class", "row flex align-center horizontal-center");
        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "dashboard-content center-content");

        builder.OpenElement(9, "h2");
        builder.AddAttribute(10, "class", "page-title");
        builder.AddContent(11, Localizer["register.welcome.message"].Value);
        builder.CloseElement();

        builder.OpenElement(12, "p");
        builder.AddContent(13, Localizer["register.welcome.message.part.1"].Value);
        builder.CloseElement();

        builder.OpenElement(14, "p");
        builder.AddContent(15, Localizer["register.welcome.message.part.3"].Value);
        builder.CloseElement();

        builder.OpenElement(16, "div");
        builder.AddAttribute(17, "class", "form-field flex");
        // NavLink renders an anchor with these classes. Navigating to /account/sync is all Proceed
        // does, so any work that follows the welcome belongs to that page.
        builder.OpenComponent<NavLink>(18);
        builder.AddComponentParameter(19, "class", "btx-btn rectangle");
        builder.AddComponentParameter(20, "href", "/account/sync");
        builder.AddComponentParameter(21, "ChildContent", (RenderFragment)(content => content.AddContent(22, Localizer["shared.proceed"].Value)));
        builder.CloseComponent();
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenComponent<_PageFooter>(23);
        builder.CloseComponent();
    }
}
