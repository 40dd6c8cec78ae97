/*
 * Shows the registration details gathered on earlier steps and, on confirm, creates the account.
 * Every value is read straight from MAUI Preferences under Register-* keys each time it is
 * accessed, so the page keeps no state of its own. Confirm runs RegisterUser, which checks
 * connectivity, validates the stored date of birth, registers the user and then requests a
 * verification email. Only when both calls succeed does it set Register-VerifyEmail and move to
 * the verify-email page. Each failure shows a JS Alert and turns the button's loading state back
 * off.
 */
using bravivan.mobile.Components.Pages._Shared;
using bravivan.mobile.Helpers;
using bravivan.mobile.Resources.Resource.Text;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Microsoft.Maui.Storage;
using System.Globalization;

namespace bravivan.mobile.Components.Pages.Register
{
    [Route("/register/summary")]
    public class Summary : ComponentBase
    {
        /// <summary>
        /// Attribute name with no value, added to each rendered element so the scoped stylesheet's
        /// selectors match; it must equal the scope that stylesheet targets.
        /// </summary>
        private const string CssScope = "b-1pl33ou0i2";

        /// <summary>
        /// Injected by the component framework before the component is first rendered or
        /// initialized, so the methods below can use these services without null checks.
        /// </summary>
        [Inject] private IEmailVerifyService emailVerifyService { get; set; }
        [Inject] private IUserClientService userClientService { get; set; }
        [Inject] private IInternetService internetService { get; set; }
        [Inject] private NavigationManager navigationManager { get; set; }
        [Inject] private IJSRuntime JS { get; set; }
        [Inject] private IStringLocalizer<TextResource> Localizer { get; set; }

        /// <summary>
        /// These getters re-read Preferences on every access, so a render or call always sees the
        /// currently stored value; missing keys give an empty string or 0.
        /// </summary>
        private string Email => Preferences.Get("Register-Email", string.Empty);
        /// <summary>
        /// The password is read back through the helper's encrypted accessor instead of a plain
        /// Preferences lookup.
        /// </summary>
        private string Password => PreferenceHelper.GetEncrypted("Register-Password");
        private string FirstName => Preferences.Get("Register-FirstName", string.Empty);
        private string LastName => Preferences.Get("Register-LastName", string.Empty);
        private int Gender => Preferences.Get("Register-Gender", 0);
        private int DateOfBirthDay => Preferences.Get("Register-DateOfBirthDay", 0);
        private int DateOfBirthMonth => Preferences.Get("Register-DateOfBirthMonth", 0);
        private int DateOfBirthYear => Preferences.Get("Register-DateOfBirthYear", 0);

        /// <summary>
        /// Builds the markup by hand; the sequence numbers are what Blazor's diff uses to match
        /// frames between renders, so each call site keeps its own fixed number and must not be
        /// renumbered casually.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "section");
            builder.AddAttribute(1, "class", "page-section page-user-settings-profile");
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
            builder.AddContent(17, Localizer["register.confirm.create"].Value);
            builder.CloseElement();

            builder.OpenElement(19, "p");
            builder.AddAttribute(20, CssScope);
            builder.AddContent(21, Localizer["register.confirm.desc"].Value);
            builder.CloseElement();

            builder.OpenElement(23, "div");
            builder.AddAttribute(24, CssScope);

            builder.OpenElement(25, "div");
            builder.AddAttribute(26, "class", "form-field");
            builder.AddAttribute(27, CssScope);
            builder.OpenElement(28, "label");
            builder.AddAttribute(29, CssScope);
            builder.AddContent(30, Localizer["shared.email"].Value);
            builder.AddContent(31, ": ");
            builder.AddContent(32, Email);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(34, "div");
            builder.AddAttribute(35, "class", "form-field");
            builder.AddAttribute(36, CssScope);
            builder.OpenElement(37, "label");
            builder.AddAttribute(38, CssScope);
            builder.AddContent(39, Localizer["shared.name"].Value);
            builder.AddContent(40, ": ");
            builder.AddContent(41, FirstName);
            builder.AddContent(42, " ");
            builder.AddContent(43, LastName);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(45, "div");
            builder.AddAttribute(46, "class", "form-field");
            builder.AddAttribute(47, CssScope);
            builder.OpenElement(48, "label");
            builder.AddAttribute(49, CssScope);
            builder.AddContent(50, Localizer["shared.sex.at.birth"].Value);
            builder.AddContent(51, ": ");
            // Only a stored value of 1 shows male; any other value, including the 0 returned when
            // the key is missing, shows female.
            builder.AddContent(52, Gender == 1 ? Localizer["shared.male"].Value : Localizer["shared.female"].Value);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(54, "div");
            builder.AddAttribute(55, "class", "form-field");
            builder.AddAttribute(56, CssScope);
            builder.OpenElement(57, "label");
            builder.AddAttribute(58, CssScope);
            builder.AddContent(59, Localizer["shared.date.of.birth"].Value);
            builder.AddContent(60, ": ");
            // Shown unpadded as day-month-year, e.g. 5-3-1990; missing keys show 0-0-0.
            builder.AddContent(61, DateOfBirthDay);
            builder.AddContent(62, "-");
            builder.AddContent(63, DateOfBirthMonth);
            builder.AddContent(64, "-");
            builder.AddContent(65, DateOfBirthYear);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(67, "div");
            builder.AddAttribute(68, "class", "form-field flex");
            builder.AddAttribute(69, CssScope);
            // This NavLink has no href; its class and onclick go through as extra attributes onto
            // the rendered anchor, so clicking it runs RegisterUser.
            builder.OpenComponent<NavLink>(70);
            builder.AddComponentParameter(71, "class", "btx-btn rectangle");
            builder.AddComponentParameter(72, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, RegisterUser));
            // The button text is a nested fragment; its sequence number belongs to that fragment's
            // own frame list.
            builder.AddAttribute(73, "ChildContent", (RenderFragment)(content => content.AddContent(74, Localizer["shared.confirm"].Value)));
            builder.CloseComponent();
            builder.CloseElement();

            // Raw markup is used so the scope attribute is written directly into the br tag.
            builder.AddMarkupContent(75, $"<br {CssScope}>");
            builder.OpenComponent<NavLink>(76);
            // Back returns to the profile step; the Register-* preferences are left in place for
            // it.
            builder.AddComponentParameter(77, "href", "/register/profile");
            builder.AddAttribute(78, "ChildContent", (RenderFragment)(content => content.AddContent(79, Localizer["shared.back"].Value)));
            builder.CloseComponent();

            // Closes, innermost first, the field container div, the inner dashboard-content div,
            // the row div, the outer dashboard-content div and the section.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        protected override async Task OnInitializedAsync()
        {
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
        }

        /// <summary>
        /// Confirm handler; the whole flow runs inside try so any thrown exception still ends with
        /// the loading state off and an Alert.
        /// </summary>
        private async Task RegisterUser()
        {
            try
            {
                // Turns on the loading state that the page script keys by "login"; every exit path
                // below turns it off again.
                await JS.InvokeVoidAsync("ButtonLoading", "login", true);
                if (!await internetService.IsInternetConnected())
                {
                    await JS.InvokeVoidAsync("Alert", Localizer["shared.no.internet"].Value, Localizer["error.message.error.please.try.againg.later"].Value, Localizer["shared.ok"].Value, "error");
                }
                else
                {
                    // Day and month are padded to two digits to fit dd and MM, e.g. 5, 3, 1990
                    // becomes "05-03-1990" and parses; month 0 gives "00" and day 31 with month 2
                    // gives an impossible date, so both fail here.
                    if (!DateTime.TryParseExact($"{DateOfBirthDay.ToString("00")}-{DateOfBirthMonth.ToString("00")}-{DateOfBirthYear}", "dd'-'MM'-'yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date))
                    {
                        await JS.InvokeVoidAsync("Alert", Localizer["account.invalid.date.of.birth"].Value, Localizer["account.invalid.date.of.birth.message"].Value, Localizer["shared.ok"].Value, "error");
                        await JS.InvokeVoidAsync("ButtonLoading", "login", false);
                        // This early return skips the shared reset after the if/else, so the
                        // loading state is switched off just before it.
                        return;
                    }
                    // The parsed DateTime, not the raw preference numbers, is what gets sent to
                    // the registration call.
                    var response = await userClientService.RegisterUserAsync(Email, Password, FirstName, LastName, date, Gender);
                    if (response.IsSuccessful)
                    {
                        // The verification email is requested only after registration reports
                        // success; if this step fails, the page stays put and shows the returned
                        // message.
                        var emailResponse = await emailVerifyService.SendEmailAddressVerifyEmailAsync(Email);
                        if (!emailResponse.IsSuccessful)
                        {
                            await JS.InvokeVoidAsync("Alert", Localizer["shared.error"].Value, Localizer[emailResponse.Message].Value, Localizer["shared.ok"].Value, "error");
                        }
                        else
                        {
                            // The flag is stored before navigating so it is in place when the
                            // verify-email page is reached.
                            Preferences.Set("Register-VerifyEmail", true);
                            navigationManager.NavigateTo("/register/verifyemail");
                        }
                    }
                    else
                    {
                        // The service's Message is used as the localizer key, so server messages
                        // are shown through the resource table.
                        await JS.InvokeVoidAsync("Alert", Localizer["shared.error"].Value, Localizer[response.Message].Value, Localizer["shared.ok"].Value, "error");
                    }
                }
                // Reached after the no-internet alert, after either failure alert, and after the
                // navigation call on success.
                await JS.InvokeVoidAsync("ButtonLoading", "login", false);
            }
            catch (Exception ex)
            {
                // The loading state is reset before the alert; the alert shows the exception's raw
                // message rather than a localized one.
                await JS.InvokeVoidAsync("ButtonLoading", "login", false);
                await JS.InvokeVoidAsync("Alert", Localizer["shared.error"].Value, ex.Message, Localizer["shared.ok"].Value, "error");

            }
        }
    }
}
