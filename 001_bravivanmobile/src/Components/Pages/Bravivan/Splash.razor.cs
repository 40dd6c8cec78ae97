/*
 * Renders the start screen: the logo and slogan always, and the sign-in and create-account links
 * only once the local user lookup has found nobody. OnInitializedAsync asks IUserService for the
 * stored user. If there is one, it navigates to /account/sync and the links never show. If there
 * is none, it sets ShowLinks, and the render that follows initialisation adds the links.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.Extensions.Localization;
using bravivan.mobile.Resources.Resource.Text;
using bravivan.mobile.Components.Pages._Shared;

namespace bravivan.mobile.Components.Pages.Bravivan;

/// <summary>
/// Where Home and NotSupported go on every start: a signed-in user goes on to sync, anyone else
/// chooses between signing in and creating an account.
/// </summary>
[Route("/bravivan/splash")]
public class Splash : ComponentBase
{
    [Inject] private IUserService userService { get; set; }

    [Inject] private NavigationManager navigationManager { get; set; }

    [Inject] private IStringLocalizer<TextResource> Localizer { get; set; }

    /// <summary>Set once the local user has been looked up and none was found.</summary>
    private bool ShowLinks { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "section");
        builder.AddAttribute(1, "class", "onboarding-page page-section center-content");

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "dashboard-content");
        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "col flex align-center horizontal-center");
        // Raw markup added as it stands; it holds no localized text.
        builder.AddMarkupContent(6, "<div class=\"bravivan-logo\"><img src=\"images/site/logo/bravivan-full-logo-2.svg\" alt></div>\r\n            <br><br>");

        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "company-slogan");
        builder.AddContent(9, Localizer["shared.company.slogan"].Value);
        builder.CloseElement();

        // The first render can happen while GetUserAsync is still pending, when ShowLinks is
        // false, so a signed-in user sees only the logo and slogan before leaving.
        if (ShowLinks)
        {
            builder.AddMarkupContent(10, "<br><br>");
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "form-field flex w80");
            builder.OpenComponent<NavLink>(13);
            builder.AddComponentParameter(14, "class", "btx-btn rectangle");
            builder.AddComponentParameter(15, "href", "/account/login");
            builder.AddComponentParameter(16, "ChildContent", (RenderFragment)(content => content.AddContent(17, Localizer["account.sign.in"].Value)));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(18, "p");
            builder.AddContent(19, Localizer["account.dont.have.account"].Value);
            builder.CloseElement();

            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "form-field flex w80");
            builder.OpenComponent<NavLink>(22);
            builder.AddComponentParameter(23, "class", "btx-btn rectangle");
            builder.AddComponentParameter(24, "href", "/register/legal");
            builder.AddComponentParameter(25, "ChildContent", (RenderFragment)(content => content.AddContent(26, Localizer["register.create.your.account"].Value)));
            builder.CloseComponent();
            builder.CloseElement();
        }

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenComponent<_PageFooter>(27);
        builder.CloseComponent();
    }

    protected override async Task OnInitializedAsync()
    {
        // UserService's GetUserAsync reads only the local database and fails when no user row is
        // stored, so this check needs no network.
        var user = await userService.GetUserAsync();
        if (user.IsSuccessful)
        {
            // The early return keeps ShowLinks false, so the links are not added while navigation
            // is under way; the false argument is forceLoad, so the app is not reloaded.
            navigationManager.NavigateTo("/account/sync", false);
            return;
        }

        // Setting the flag is enough: Blazor renders again after OnInitializedAsync completes,
        // with no StateHasChanged call needed.
        ShowLinks = true;
    }
}
