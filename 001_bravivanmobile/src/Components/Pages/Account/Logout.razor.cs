/*
 * Shows a logo, a localized log-out message and a loading image while it signs the user out. When
 * the component initializes, it yields briefly, recreates the local database through the database
 * service, and then reloads the app at the login route. The page takes no input and has no user
 * interaction; everything happens in OnInitializedAsync after the services are injected.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using bravivan.mobile.Resources.Resource.Text;

namespace bravivan.mobile.Components.Pages.Account
{
    [Route("/account/logout")]
    public class Logout : ComponentBase
    {
        private const string ScopeAttribute = "b-qzppv0528i";

        [Inject]
        private NavigationManager navigationManager { get; set; }
        [Inject]
        private LoginState loginState { get; set; }
        [Inject]
        private IDatabaseService databaseService { get; set; }
        [Inject]
        private IJSRuntime JS { get; set; }

        [Inject]
        private IStringLocalizer<TextResource> Localizer { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers are fixed literals that Blazor uses to diff renders, so they must
            // stay constant and rise in source order when elements are added or moved.
            builder.OpenElement(0, "section");
            builder.AddAttribute(1, "class", "onboarding-page page-section center-content");
            // The valueless scope attribute is repeated on every element, including inside the raw
            // markup strings, so the component's scoped styles match them.
            builder.AddAttribute(2, ScopeAttribute);

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "dashboard-content");
            builder.AddAttribute(5, ScopeAttribute);

            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "col flex align-center horizontal-center");
            builder.AddAttribute(8, ScopeAttribute);
            builder.AddMarkupContent(9, "<div class=\"bravivan-logo\" b-qzppv0528i><img src=\"images/site/logo/bravivan-full-logo-2.svg\" alt b-qzppv0528i></div>\r\n            <br b-qzppv0528i><br b-qzppv0528i>\r\n            ");

            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "company-slogan");
            builder.AddAttribute(12, ScopeAttribute);
            builder.AddContent(13, Localizer["account.log.out.message"].Value);
            builder.CloseElement();

            builder.AddMarkupContent(14, "\r\n            ");
            builder.AddMarkupContent(15, "<div b-qzppv0528i><img src=\"images/site/loading100.svg\" alt b-qzppv0528i></div>");

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        protected override async Task OnInitializedAsync()
        {
            // Awaiting an unfinished delay lets Blazor render the message and spinner before the
            // database is recreated.
            await Task.Delay(100);
            await databaseService.RecreateDatabaseAsync();
            // Passing true for forceLoad reloads the whole app, so in-memory state such as the
            // login state starts fresh.
            navigationManager.NavigateTo("/account/login", true);
        }
    }
}
