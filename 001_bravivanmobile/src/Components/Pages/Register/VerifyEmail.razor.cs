/*
 * Lets a newly registered user enter the emailed code, have it sent again, or cancel back to
 * login. Email and password come from the same Register-* preferences the summary step wrote.
 * Verify and ResendCode are limited through SecurityService counters: Verify stops while the
 * VerifyEmail action is blocked and counts each failed check, and ResendCode counts each
 * successful send while rendering disables the resend link when that action is blocked. A
 * successful check signs the user in with the stored credentials, clears all preferences and opens
 * the welcome page.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Microsoft.Maui.Storage;
using bravivan.mobile.Components.Pages._Shared;
using bravivan.mobile.Helpers;
using bravivan.mobile.Resources.Resource.Text;
using Microsoft.Extensions.Localization;

namespace bravivan.mobile.Components.Pages.Register
{
    [Route("/register/verifyemail")]
    public class VerifyEmail : ComponentBase
    {
        /// <summary>
        /// Scope attribute name added to every element so the scoped stylesheet's selectors apply;
        /// it must match the scope that stylesheet was built with.
        /// </summary>
        private const string CssScope = "b-2ukw5w0ztu";

        [Inject] private IEmailVerifyService emailVerifyService { get; set; }
        [Inject] private IInternetService internetService { get; set; }
        [Inject] private IUserClientService userClientService { get; set; }
        [Inject] private IUserService userService { get; set; }
        [Inject] private NavigationManager navigationManager { get; set; }
        [Inject] private IJSRuntime JS { get; set; }
        [Inject] private IStringLocalizer<TextResource> Localizer { get; set; }
        /// <summary>
        /// Read fresh from Preferences on each access; after LoginUser clears them these return
        /// empty.
        /// </summary>
        private string Email => Preferences.Get("Register-Email", string.Empty);
        private string Password => PreferenceHelper.GetEncrypted("Register-Password");
        /// <summary>
        /// Code text entered by the user, written by the input's change binder; null until the
        /// first change event.
        /// </summary>
        public string Code { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Read once per render, so the disabled style and the minutes message always agree; it
            // only updates when the component renders again, as ResendCode forces.
            var resendBlockedMinutes = SecurityService.GetBlockedMinutes(SecurityService.BlockAction.ResendCode);

            builder.OpenElement(0, "section");
            builder.AddAttribute(1, "class", "page-section page-login");
            builder.AddAttribute(2, CssScope);
            builder.OpenComponent<_LogoPageHeader>(3);
            builder.CloseComponent();

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "dashboard-content");
            builder.AddAttribute(7, CssScope);
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "row flex align-center horizontal-center");
            builder.AddAttribute(10, CssScope);
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "dashboard-content");
            builder.AddAttribute(13, CssScope);

            builder.OpenElement(14, "h2");
            builder.AddAttribute(15, "class", "page-title");
            builder.AddAttribute(16, CssScope);
            builder.AddContent(17, Localizer["register.verify.your.email"].Value);
            builder.CloseElement();

            builder.OpenElement(19, "p");
            builder.AddAttribute(20, CssScope);
            // The email is passed as a format argument into the localized description text.
            builder.AddContent(21, Localizer["register.verify.your.email.desc", Email].Value);
            builder.CloseElement();

            builder.OpenElement(23, "div");
            builder.AddAttribute(24, CssScope);

            builder.OpenElement(25, "div");
            builder.AddAttribute(26, "class", "form-field");
            builder.AddAttribute(27, CssScope);
            builder.OpenElement(28, "label");
            builder.AddAttribute(29, CssScope);
            builder.AddContent(30, Email);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(32, "div");
            builder.AddAttribute(33, "class", "form-field");
            builder.AddAttribute(34, CssScope);
            builder.OpenElement(35, "input");
            builder.AddAttribute(36, "type", "text");
            builder.AddAttribute(37, "placeholder", Localizer["register.code"].Value);
            builder.AddAttribute(38, "class", "input-field");
            // Two-way binding: the value is formatted from Code, and the onchange binder writes it
            // back when the browser raises change (on blur or Enter), not on each keystroke.
            builder.AddAttribute(39, "value", BindConverter.FormatValue(Code));
            builder.AddAttribute(40, "onchange", EventCallback.Factory.CreateBinder(this, (string value) => Code = value, Code));
            // Tells the renderer the browser itself updates the value attribute, so the diff keeps
            // the bound value in sync.
            builder.SetUpdatesAttributeName("value");
            builder.AddAttribute(41, CssScope);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(43, "div");
            builder.AddAttribute(44, "class", "form-field flex");
            builder.AddAttribute(45, CssScope);
            builder.OpenComponent<NavLink>(46);
            builder.AddComponentParameter(47, "class", "btx-btn rectangle");
            builder.AddComponentParameter(48, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Verify));
            builder.AddAttribute(49, "ChildContent", (RenderFragment)(content => content.AddContent(50, Localizer["register.verify"].Value)));
            builder.CloseComponent();
            builder.CloseElement();

            builder.AddMarkupContent(51, $"<br {CssScope}>");
            builder.OpenComponent<NavLink>(52);
            builder.AddComponentParameter(53, "class", "btx-btn rectangle");
            builder.AddComponentParameter(54, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ResendCode));
            // While blocked the link is only dimmed and made unclickable by CSS; ResendCode itself
            // does not check the block.
            builder.AddComponentParameter(55, "style", resendBlockedMinutes > 0 ? "pointer-events: none; opacity: 0.5;" : "");
            builder.AddAttribute(56, "ChildContent", (RenderFragment)(content => content.AddContent(57, Localizer["register.resend.code"].Value)));
            builder.CloseComponent();

            // Conditional frames keep fixed sequence numbers 58 to 62 so the diff can tell when
            // the message block appears or disappears.
            if (resendBlockedMinutes > 0)
            {
                builder.OpenElement(58, "p");
                builder.AddAttribute(59, CssScope);
                builder.AddContent(60, "(");
                // The minutes fill the localized template, e.g. 3 is inserted into the text, which
                // is then wrapped in parentheses.
                builder.AddContent(61, String.Format(Localizer["register.resend.blocked.minutes"], resendBlockedMinutes));
                builder.AddContent(62, ")");
                builder.CloseElement();
            }

            builder.AddMarkupContent(63, $"<br {CssScope}><br {CssScope}><br {CssScope}>");
            builder.OpenComponent<NavLink>(64);
            // Cancel goes to login without clearing the Register-* preferences.
            builder.AddComponentParameter(65, "href", "/account/login");
            builder.AddAttribute(66, "ChildContent", (RenderFragment)(content => content.AddContent(67, Localizer["shared.cancel"].Value)));
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // The footer renders after the section, outside the page content.
            builder.OpenComponent<_PageFooter>(69);
            builder.CloseComponent();
        }

        protected override async Task OnInitializedAsync()
        {
            // Counts each initialization of this page under the App action.
            SecurityService.IncrementCount(SecurityService.BlockAction.App);
        }

        /// <summary>
        /// The block check happens before any network call, so a blocked user gets only the
        /// remaining-minutes alert.
        /// </summary>
        private async Task Verify()
        {
            var blockedMinutes = SecurityService.GetBlockedMinutes(SecurityService.BlockAction.VerifyEmail);

            if (blockedMinutes > 0)
            {
                await JS.InvokeVoidAsync("Alert", Localizer["shared.security.error"].Value, String.Format(this.Localizer["register.verify.blocked.minutes"],blockedMinutes), Localizer["shared.ok"].Value, "error");
                return;
            }

            await JS.InvokeVoidAsync("ButtonLoading", "rectangle", true);
            // Code is sent as typed; it is null if nothing was entered.
            var verifyResponse = await emailVerifyService.VerifyEmailAsync(Email, Code);
            await JS.InvokeVoidAsync("ButtonLoading", "rectangle", false);
            if (verifyResponse.IsSuccessful)
            {
                await LoginUser();
            }
            else
            {
                // Only failed checks are counted toward the VerifyEmail block; nothing here resets
                // the count on success.
                SecurityService.IncrementCount(SecurityService.BlockAction.VerifyEmail);
                await JS.InvokeVoidAsync("Alert", Localizer["shared.error"].Value, Localizer[verifyResponse.Message].Value, Localizer["shared.ok"].Value, "error");
            }
        }

        private async Task ResendCode()
        {
            await JS.InvokeVoidAsync("ButtonLoading", "rectangle", true);
            var response = await emailVerifyService.SendEmailAddressVerifyEmailAsync(Email);
            // Each successful send is counted, which is what GetBlockedMinutes reads on the next
            // render to dim the link.
            if (response.IsSuccessful)
                SecurityService.IncrementCount(SecurityService.BlockAction.ResendCode);
            else
                await JS.InvokeVoidAsync("Alert", Localizer["shared.error"].Value, Localizer[response.Message].Value, Localizer["shared.ok"].Value, "error");
            // Forces a re-render so the resend link's style and the minutes message reflect the
            // new count.
            StateHasChanged();
            await JS.InvokeVoidAsync("ButtonLoading", "rectangle", false);
        }

        /// <summary>
        /// Signs in with the stored registration credentials; connectivity is checked first, and
        /// any exception ends in an alert showing its raw message.
        /// </summary>
        private async Task LoginUser()
        {
            try
            {
                if (!await internetService.IsInternetConnected())
                {
                    await JS.InvokeVoidAsync("Alert", Localizer["shared.no.internet"].Value, Localizer["error.message.error.please.try.againg.later"].Value, Localizer["shared.ok"].Value, "error");
                    return;
                }

                var response = await userService.LoginUserAsync(Email, Password);
                if (response.IsSuccessful)
                {
                    // Clears every key in the default Preferences store, not just Register-*,
                    // which also empties Email and Password; it must stay after the successful
                    // login that needs them.
                    Preferences.Clear();
                    navigationManager.NavigateTo("/register/welcome");
                    return;
                    
                }
                else
                {
                    await JS.InvokeVoidAsync("Alert", Localizer["shared.error"].Value, Localizer[response.Message].Value, Localizer["shared.ok"].Value, "error");
                }
            }
            catch (Exception ex)
            {
                await JS.InvokeVoidAsync("Alert", Localizer["shared.error"].Value, ex.Message, Localizer["shared.ok"].Value, "error");
            }

        }
    }
}
