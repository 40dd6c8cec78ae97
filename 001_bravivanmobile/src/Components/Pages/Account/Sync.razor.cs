/*
 * Runs right after sign-in to prepare the app: it clears a stored scroll preference, fetches the
 * user, fills the login state and the shared metric globals, syncs the local database, and then
 * routes onward. A successful user fetch leads to the notice page, or to the logout page when the
 * sync reports an unauthenticated status; a failed fetch recreates the database and reloads at
 * login. Any exception shows a JavaScript alert and reloads at login. While it runs, the page
 * shows a logo, the localized slogan and a loading image, with the header and footer hidden.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using bravivan.mobile.data;
using bravivan.mobile.model;
using bravivan.mobile.Resources.Resource.Text;
using bravivan.shared.api.contract.model;
using bravivan.shared.api.contract.model.Mobile;
using bravivan.shared.metric;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Storage;

namespace bravivan.mobile.Components.Pages.Account
{
    [Route("/account/sync")]
    public class Sync : ComponentBase
    {
        private const string ScopeAttribute = "b-ls14lclb1v";

        [Inject]
        private LoginState loginState { get; set; }

        [Inject]
        private NavigationManager navigationManager { get; set; }

        [Inject]
        private IUserUnitService userUnitService { get; set; }

        [Inject]
        private ISyncService syncService { get; set; }

        [Inject]
        private IUserService userService { get; set; }

        [Inject]
        private IDatabaseService databaseService { get; set; }

        [Inject]
        private IJSRuntime JS { get; set; }

        [Inject]
        private IStringLocalizer<TextResource> Localizer { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "section");
            builder.AddAttribute(1, "class", "onboarding-page page-section center-content");
            builder.AddAttribute(2, ScopeAttribute);

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "dashboard-content");
            builder.AddAttribute(5, ScopeAttribute);

            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "col flex align-center horizontal-center");
            builder.AddAttribute(8, ScopeAttribute);
            builder.AddMarkupContent(9, "<div class=\"bravivan-logo\" b-ls14lclb1v><img src=\"images/site/logo/bravivan-full-logo-2.svg\" alt b-ls14lclb1v></div>\r\n            <br b-ls14lclb1v><br b-ls14lclb1v>\r\n            ");

            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "company-slogan");
            builder.AddAttribute(12, ScopeAttribute);
            builder.OpenElement(13, "p");
            builder.AddAttribute(14, ScopeAttribute);
            builder.AddContent(15, Localizer["shared.company.slogan"].Value);
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(16, "\r\n            ");
            builder.AddMarkupContent(17, "<div b-ls14lclb1v><img src=\"images/site/loading100.svg\" alt b-ls14lclb1v></div>");

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // This runs after every render, not only the first, so the header and footer stay
            // hidden whenever this page re-renders.
            await JS.InvokeVoidAsync("DisplayHeaderFooter", false);
        }

        protected override async Task OnInitializedAsync()
        {
            try
            {
                Preferences.Default.Remove("scrollValue");

                var user = await userService.GetUserAsync();
                // Both a successful result and non-null data are required; anything else is
                // treated as having no usable session.
                if (user.IsSuccessful && user.Data != null)
                {
                    HapticFeedback.Default.Perform(HapticFeedbackType.LongPress);
                    loginState.SetLogin(true, user.Data);
                    UserUnit massUnit = await userUnitService.GetMassUnitAsync(user.Data.UserId);
                    // SetUnit must run before SetMetricGlobalVariables, which reads
                    // loginState.UserUnit.
                    loginState.SetUnit(massUnit);
                    SetMetricGlobalVariables();

                    Response<GetLoginDataResponse> syncResponse = await syncService.SyncDatabaseForLoginAsync(user.Data.UserId);

                    // Only an unauthenticated failure stops the flow; other sync failures still
                    // fall through to the notice page.
                    if (!syncResponse.IsSuccessful && syncResponse.StatusCode == (int)ApiInternalStatusCode.Unauthenticated)
                    {
                        // This is client-side navigation without a forced load, so the Logout page
                        // recreates the database and then does the full reload itself.
                        navigationManager.NavigateTo("/account/logout", false, false);
                        return;
                    }

                    HapticFeedback.Default.Perform(HapticFeedbackType.LongPress);
                    navigationManager.NavigateTo("/bravivan/notice", false, false);
                }
                else
                {
                    // Without a user, the local data is dropped before a full reload to the login
                    // page.
                    await databaseService.RecreateDatabaseAsync();
                    navigationManager.NavigateTo("/account/login", true);
                }
            }
            catch (Exception ex)
            {
                // The arguments are the localized title, the exception text, the localized button
                // label and an error type, passed to the page's Alert function.
                await JS.InvokeVoidAsync("Alert", Localizer["shared.error"].Value, ex.Message, Localizer["shared.ok"].Value, "error");
                navigationManager.NavigateTo("/account/login", true);
            }
        }
        /// <summary>
        /// Copies values from loginState into the static GlobalMetricShared fields so that code
        /// reading those statics sees the current user; it assumes UserUnit is already set.
        /// </summary>
        private void SetMetricGlobalVariables()
        {
            GlobalMetricShared.Gender = loginState.Gender;
            GlobalMetricShared.Age = loginState.Age;
            GlobalMetricShared.UnitFormula = loginState.UserUnit.Formula;
            GlobalMetricShared.UnitName = loginState.UserUnit.UnitName;
            // A null symbol leaves whatever UnitSymbol held before unchanged.
            if (loginState.UserUnit.UnitSymbol != null)
            {
                GlobalMetricShared.UnitSymbol = loginState.UserUnit.UnitSymbol;
            }
        }
    }
}
