/*
 * Renders the settings menu: a settings header, four stacked link buttons built by AddLink
 * (profile, change password, privacy and logout), then the menu footer. Each entry only navigates;
 * logging out is whatever /account/logout does, not code on this page.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.Extensions.Localization;
using bravivan.mobile.Resources.Resource.Text;
using bravivan.mobile.Components.Pages._Shared;

namespace bravivan.mobile.Components.Pages.User;

/// <summary>
/// MenuFooter's settings button, and where Profile and ChangePassword return.
/// </summary>
[Route("/user/settings")]
public class Settings : ComponentBase
{
    [Inject] private IStringLocalizer<TextResource> Localizer { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "section");
        builder.AddAttribute(1, "class", "page-section page-user-settings page-slide-in-from-right");
        builder.OpenComponent<_SettingsPageHeader>(2);
        builder.CloseComponent();
        builder.AddMarkupContent(3, "<br><br>");

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "dashboard-content");
        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "class", "row flex align-center horizontal-center");
        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "class", "dashboard-content");
        AddLink(builder, "/user/profile", Localizer["user.profile"].Value);
        AddLink(builder, "/user/changepassword", Localizer["user.change.password"].Value);
        AddLink(builder, "/legal/privacy", Localizer["register.legal.message.privacy"].Value);
        AddLink(builder, "/account/logout", Localizer["user.logout"].Value);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenComponent<MenuFooter>(10);
        builder.CloseComponent();
    }

    /// <summary>
    /// Every call reuses sequence numbers 0 to 6, as a loop body would. The calls always run in the
    /// same order, so the renderer still pairs each link with its own frames from the previous
    /// render.
    /// </summary>
    private static void AddLink(RenderTreeBuilder builder, string href, string text)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "form-field flex");
        builder.OpenComponent<NavLink>(2);
        builder.AddComponentParameter(3, "class", "btx-btn rectangle");
        builder.AddComponentParameter(4, "href", href);
        // The lambda captures text, so each fragment shows the value passed to its own call,
        // already localized by the caller.
        builder.AddComponentParameter(5, "ChildContent", (RenderFragment)(content => content.AddContent(6, text)));
        builder.CloseComponent();
        builder.CloseElement();
    }
}
