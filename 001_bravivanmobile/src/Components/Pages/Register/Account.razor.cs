/*
 * Runs the first registration step: a form for email, password and password confirmation, plus a
 * checklist of password rules. The bound fields are properties backed by MAUI Preferences: the
 * email in plain form and both passwords through PreferenceHelper's encrypted calls, so entered
 * values persist beyond the page. After each render, script calls set up the page and the
 * show-password toggles. Proceed checks the app block, then connectivity, then asks the server
 * whether the email is free before moving to the profile step.
 */
using System;
using System.Threading.Tasks;
using bravivan.mobile.Components.Pages._Shared;
using bravivan.mobile.Helpers;
using bravivan.mobile.Resources.Resource.Text;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Microsoft.Maui.Storage;

namespace bravivan.mobile.Components.Pages.Register;

[Route("/register/account")]
public class Account : ComponentBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // Each HTML element here carries the empty b-p8t8fpi3u8 attribute, which ties it to this
        // component's scoped CSS; new markup needs the same attribute to pick up those styles.
        __builder.OpenElement(0, "section");
        __builder.AddAttribute(1, "class", "page-section page-user-settings-profile");
        __builder.AddAttribute(2, "b-p8t8fpi3u8");
        __builder.OpenComponent<_LogoPageHeader>(3);
        __builder.CloseComponent();
        __builder.AddMarkupContent(4, "\r\n    ");
        __builder.OpenElement(5, "div");
        __builder.AddAttribute(6, "class", "dashboard-content");
        __builder.AddAttribute(7, "b-p8t8fpi3u8");
        __builder.OpenElement(8, "div");
        __builder.AddAttribute(9, "class", "row flex align-center horizontal-center");
        __builder.AddAttribute(10, "b-p8t8fpi3u8");
        __builder.OpenElement(11, "div");
        __builder.AddAttribute(12, "class", "dashboard-content");
        __builder.AddAttribute(13, "b-p8t8fpi3u8");
        __builder.OpenElement(14, "h2");
        __builder.AddAttribute(15, "class", "page-title");
        __builder.AddAttribute(16, "b-p8t8fpi3u8");
        __builder.AddContent(17, Localizer["register.create.your.account"]);
        __builder.CloseElement();
        __builder.AddMarkupContent(18, "\r\n                ");
        __builder.OpenElement(19, "p");
        __builder.AddAttribute(20, "b-p8t8fpi3u8");
        __builder.AddContent(21, Localizer["register.welcome.message"]);
        __builder.CloseElement();
        __builder.AddMarkupContent(22, "\r\n                ");
        __builder.OpenElement(23, "div");
        __builder.AddAttribute(24, "b-p8t8fpi3u8");

        __builder.OpenElement(25, "div");
        __builder.AddAttribute(26, "class", "form-field");
        __builder.AddAttribute(27, "b-p8t8fpi3u8");
        __builder.OpenElement(28, "input");
        __builder.AddAttribute(29, "type", "text");
        __builder.AddAttribute(30, "placeholder", Localizer["shared.email"]);
        __builder.AddAttribute(31, "id", "Email");
        __builder.AddAttribute(32, "class", "input-field");
        // The displayed value is read through the Email getter on each render, so the field shows
        // whatever was last stored under Register-Email, or an empty string when nothing is
        // stored.
        __builder.AddAttribute(33, "value", BindConverter.FormatValue(Email));
        // The binder is attached to onchange rather than oninput, so Email, and with it the stored
        // preference, is written only when the browser fires change, typically on leaving the
        // field, not on each keystroke.
        __builder.AddAttribute(34, "onchange", EventCallback.Factory.CreateBinder(this, __value => Email = __value, Email));
        // Marks value as the attribute this binder updates, so the renderer treats the element's
        // live value as changed by the handler when it re-renders.
        __builder.SetUpdatesAttributeName("value");
        __builder.AddAttribute(35, "b-p8t8fpi3u8");
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.AddMarkupContent(36, "\r\n                    ");

        __builder.OpenElement(37, "div");
        __builder.AddAttribute(38, "class", "form-field password-field");
        __builder.AddAttribute(39, "b-p8t8fpi3u8");
        __builder.OpenElement(40, "input");
        __builder.AddAttribute(41, "type", "password");
        __builder.AddAttribute(42, "placeholder", Localizer["shared.password"]);
        __builder.AddAttribute(43, "id", "Password");
        __builder.AddAttribute(44, "autocomplete", "off");
        __builder.AddAttribute(45, "class", "input-field password");
        // Like the email field, the password is read back from storage on every render, here
        // through PreferenceHelper.GetEncrypted.
        __builder.AddAttribute(46, "value", BindConverter.FormatValue(Password));
        __builder.AddAttribute(47, "onchange", EventCallback.Factory.CreateBinder(this, __value => Password = __value, Password));
        __builder.SetUpdatesAttributeName("value");
        __builder.AddAttribute(48, "b-p8t8fpi3u8");
        __builder.CloseElement();
        __builder.AddMarkupContent(49, "\r\n                        ");
        // The ShowPass id is passed to SetPasswordField after rendering, paired with the Password
        // input id.
        __builder.AddMarkupContent(50, "<span class=\"eye-icon\" id=\"ShowPass\" b-p8t8fpi3u8><img src=\"/images/eye-icon.svg\" alt b-p8t8fpi3u8></span>");
        __builder.CloseElement();
        __builder.AddMarkupContent(51, "\r\n                    ");

        __builder.OpenElement(52, "div");
        __builder.AddAttribute(53, "class", "form-field password-field");
        __builder.AddAttribute(54, "b-p8t8fpi3u8");
        __builder.OpenElement(55, "input");
        __builder.AddAttribute(56, "type", "password");
        __builder.AddAttribute(57, "placeholder", Localizer["register.confirm.password"]);
        __builder.AddAttribute(58, "id", "ConfirmPassword");
        __builder.AddAttribute(59, "autocomplete", "off");
        __builder.AddAttribute(60, "class", "input-field password");
        __builder.AddAttribute(61, "value", BindConverter.FormatValue(ConfirmPassword));
        __builder.AddAttribute(62, "onchange", EventCallback.Factory.CreateBinder(this, __value => ConfirmPassword = __value, ConfirmPassword));
        __builder.SetUpdatesAttributeName("value");
        __builder.AddAttribute(63, "b-p8t8fpi3u8");
        __builder.CloseElement();
        __builder.AddMarkupContent(64, "\r\n                        ");
        // ShowConfirmPass is paired with the ConfirmPassword input in the second SetPasswordField
        // call.
        __builder.AddMarkupContent(65, "<span class=\"eye-icon\" id=\"ShowConfirmPass\" b-p8t8fpi3u8><img src=\"/images/eye-icon.svg\" alt b-p8t8fpi3u8></span>");
        __builder.CloseElement();
        __builder.AddMarkupContent(66, "\r\n                    ");

        // Each rule row is an image whose class names the rule, followed by a localized label. All
        // images start as invalid.png except password-nospace, which starts as valid.png, matching
        // an empty password that contains no space.
        __builder.OpenElement(67, "div");
        __builder.AddAttribute(68, "class", "password-strength-content");
        __builder.AddAttribute(69, "b-p8t8fpi3u8");
        __builder.OpenElement(70, "div");
        __builder.AddAttribute(71, "b-p8t8fpi3u8");
        __builder.AddMarkupContent(72, "<img class=\"email-valid\" src=\"/images/account/invalid.png\" b-p8t8fpi3u8>");
        __builder.AddContent(73, Localizer["register.email.invalid"]);
        __builder.CloseElement();
        __builder.AddMarkupContent(74, "\r\n                        ");
        __builder.OpenElement(75, "div");
        __builder.AddAttribute(76, "b-p8t8fpi3u8");
        __builder.AddMarkupContent(77, "<img class=\"password-length\" src=\"/images/account/invalid.png\" b-p8t8fpi3u8>");
        __builder.AddContent(78, Localizer["register.password.character.length"]);
        __builder.CloseElement();
        __builder.AddMarkupContent(79, "\r\n                        ");
        __builder.OpenElement(80, "div");
        __builder.AddAttribute(81, "b-p8t8fpi3u8");
        __builder.AddMarkupContent(82, "<img class=\"password-lower\" src=\"/images/account/invalid.png\" b-p8t8fpi3u8>");
        __builder.AddContent(83, Localizer["register.password.one.lower.letter"]);
        __builder.CloseElement();
        __builder.AddMarkupContent(84, "\r\n                        ");
        __builder.OpenElement(85, "div");
        __builder.AddAttribute(86, "b-p8t8fpi3u8");
        __builder.AddMarkupContent(87, "<img class=\"password-capital\" src=\"/images/account/invalid.png\" b-p8t8fpi3u8>");
        __builder.AddContent(88, Localizer["register.password.capital.letter"]);
        __builder.CloseElement();
        __builder.AddMarkupContent(89, "\r\n                        ");
        __builder.OpenElement(90, "div");
        __builder.AddAttribute(91, "b-p8t8fpi3u8");
        __builder.AddMarkupContent(92, "<img class=\"password-number\" src=\"/images/account/invalid.png\" b-p8t8fpi3u8>");
        __builder.AddContent(93, Localizer["register.password.one.number"]);
        __builder.CloseElement();
        __builder.AddMarkupContent(94, "\r\n                        ");
        __builder.OpenElement(95, "div");
        __builder.AddAttribute(96, "b-p8t8fpi3u8");
        __builder.AddMarkupContent(97, "<img class=\"password-symbol\" src=\"/images/account/invalid.png\" b-p8t8fpi3u8>");
        __builder.AddContent(98, Localizer["register.password.one.symbol"]);
        __builder.CloseElement();
        __builder.AddMarkupContent(99, "\r\n                        ");
        __builder.OpenElement(100, "div");
        __builder.AddAttribute(101, "b-p8t8fpi3u8");
        __builder.AddMarkupContent(102, "<img class=\"password-nospace\" src=\"/images/account/valid.png\" b-p8t8fpi3u8>");
        __builder.AddContent(103, Localizer["register.password.no.space"]);
        __builder.CloseElement();
        __builder.AddMarkupContent(104, "\r\n                        ");
        __builder.OpenElement(105, "div");
        __builder.AddAttribute(106, "b-p8t8fpi3u8");
        __builder.AddMarkupContent(107, "<img class=\"password-match\" src=\"/images/account/invalid.png\" b-p8t8fpi3u8>");
        __builder.AddContent(108, Localizer["register.password.match"]);
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.AddMarkupContent(109, "\r\n                    ");

        __builder.OpenElement(110, "div");
        __builder.AddAttribute(111, "class", "form-field flex");
        __builder.AddAttribute(112, "b-p8t8fpi3u8");
        // This NavLink has no href, so clicking it only runs Proceed; any route change comes from
        // Proceed itself.
        __builder.OpenComponent<Microsoft.AspNetCore.Components.Routing.NavLink>(113);
        __builder.AddComponentParameter(114, "id", "btnProceed");
        __builder.AddComponentParameter(115, "class", "evvenia-btn rectangle proceed");
        __builder.AddComponentParameter(116, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Proceed));
        __builder.AddAttribute(117, "ChildContent", new RenderFragment(__builder2 =>
        {
            __builder2.AddContent(118, Localizer["shared.proceed"]);
        }));
        __builder.CloseComponent();
        __builder.CloseElement();
        __builder.AddMarkupContent(119, "\r\n                    <br b-p8t8fpi3u8>\r\n                    ");
        // Cancel only navigates to the login route; this page leaves the Register-* preferences as
        // stored.
        __builder.OpenComponent<Microsoft.AspNetCore.Components.Routing.NavLink>(120);
        __builder.AddComponentParameter(121, "href", "/account/login");
        __builder.AddAttribute(122, "ChildContent", new RenderFragment(__builder2 =>
        {
            __builder2.AddContent(123, Localizer["shared.cancel"]);
        }));
        __builder.CloseComponent();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.AddMarkupContent(124, "\r\n\r\n    ");

        // These hidden inputs carry localized texts under fixed ids. Nothing in this class reads
        // them back, so they serve only the page markup and script, and their ids and resource
        // keys must stay exactly as written.
        __builder.OpenElement(125, "input");
        __builder.AddAttribute(126, "type", "hidden");
        __builder.AddAttribute(127, "id", "Account_Invalid_Email");
        __builder.AddAttribute(128, "value", Localizer["accont.invalid.email"]);
        __builder.AddAttribute(129, "b-p8t8fpi3u8");
        __builder.CloseElement();
        __builder.AddMarkupContent(130, "\r\n    ");
        __builder.OpenElement(131, "input");
        __builder.AddAttribute(132, "type", "hidden");
        __builder.AddAttribute(133, "id", "Account_Invalid_Email_Message");
        __builder.AddAttribute(134, "value", Localizer["accont.invalid.email.message"]);
        __builder.AddAttribute(135, "b-p8t8fpi3u8");
        __builder.CloseElement();
        __builder.AddMarkupContent(136, "\r\n    ");
        __builder.OpenElement(137, "input");
        __builder.AddAttribute(138, "type", "hidden");
        __builder.AddAttribute(139, "id", "Account_Invalid_Password");
        __builder.AddAttribute(140, "value", Localizer["accont.invalid.password"]);
        __builder.AddAttribute(141, "b-p8t8fpi3u8");
        __builder.CloseElement();
        __builder.AddMarkupContent(142, "\r\n    ");
        __builder.OpenElement(143, "input");
        __builder.AddAttribute(144, "type", "hidden");
        __builder.AddAttribute(145, "id", "Account_Invalid_Password_Message");
        __builder.AddAttribute(146, "value", Localizer["accont.invalid.password.message"]);
        __builder.AddAttribute(147, "b-p8t8fpi3u8");
        __builder.CloseElement();
        __builder.AddMarkupContent(148, "\r\n    ");
        __builder.OpenElement(149, "input");
        __builder.AddAttribute(150, "type", "hidden");
        __builder.AddAttribute(151, "id", "Shared_OK");
        __builder.AddAttribute(152, "value", Localizer["shared.ok"]);
        __builder.AddAttribute(153, "b-p8t8fpi3u8");
        __builder.CloseElement();
        __builder.CloseElement();
    }

    /// <summary>
    /// Email is not cached in a field: each get reads Preferences under Register-Email with an
    /// empty-string default, and each set writes straight back, so the value outlives this
    /// component.
    /// </summary>
    private string Email
    {
        get => Preferences.Default.Get<string>("Register-Email", string.Empty);
        set => Preferences.Default.Set<string>("Register-Email", value);
    }

    /// <summary>
    /// Password and ConfirmPassword follow the same pattern under their own keys, but go through
    /// PreferenceHelper's encrypted get and set instead of storing plain text.
    /// </summary>
    private string Password
    {
        get => PreferenceHelper.GetEncrypted("Register-Password");
        set => PreferenceHelper.SetEncrypted("Register-Password", value);
    }

    private string ConfirmPassword
    {
        get => PreferenceHelper.GetEncrypted("Register-ConfirmPassword");
        set => PreferenceHelper.SetEncrypted("Register-ConfirmPassword", value);
    }

    /// <summary>
    /// firstRender is ignored, so all three calls run after every render. RenderAccount runs first,
    /// then each SetPasswordField call links a password input id with its eye-icon span id.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        await JS.InvokeVoidAsync("RenderAccount");
        await JS.InvokeVoidAsync("SetPasswordField", "Password", "ShowPass");
        await JS.InvokeVoidAsync("SetPasswordField", "ConfirmPassword", "ShowConfirmPass");
    }

    /// <summary>
    /// Handles the Proceed click in a fixed order: block check, loading state, connectivity, then
    /// the email check on the server. Every path that reaches the end or the catch turns the
    /// loading state off again, except the early block redirect, which returns before it is turned
    /// on.
    /// </summary>
    private async Task Proceed()
    {
        try
        {
            // Checking the block first means a blocked user is redirected before any loading state
            // or network request.
            if (SecurityService.GetBlockedMinutes(SecurityService.BlockAction.App) > 0)
            {
                navigationManager.NavigateTo("/bravivan/blocked", false);
                return;
            }

            // Puts the proceed button into its loading state; the matching false call below undoes
            // it.
            await JS.InvokeVoidAsync("ButtonLoading", "proceed", true);

            // Without a connection only an alert is shown; no server request is made and the user
            // stays on the form.
            if (!await internetService.IsInternetConnected())
            {
                await JS.InvokeVoidAsync("Alert", Localizer["shared.no.internet"].Value, Localizer["error.message.error.please.try.againg.later"].Value, Localizer["shared.ok"].Value, "error");
            }
            else
            {
                // The email sent is whatever Register-Email holds, that is, the value from the
                // last change event, not necessarily text still being typed.
                var response = await userClientService.ValidateEmailToRegister(Email);
                // A successful response with null Data is the only case treated as a free email.
                // For example, IsSuccessful true with Data null goes to the profile step, while
                // IsSuccessful true with any non-null Data falls through to the generic error
                // alert.
                if (response.IsSuccessful && response.Data == null)
                {
                    navigationManager.NavigateTo("/register/profile", false);
                }
                else if (!response.IsSuccessful && response.Message == "error.message.account.already.exist")
                {
                    // An already-used email counts against the same App block action that the
                    // first check reads, so repeated attempts with taken emails can lead to the
                    // blocked redirect on a later click.
                    SecurityService.IncrementCount(SecurityService.BlockAction.App);
                    // The alert text here is the localized message for the response key.
                    await JS.InvokeVoidAsync("Alert", Localizer["register.email.already.in.use"].Value, Localizer[response.Message].Value, Localizer["shared.ok"].Value, "error");
                }
                else
                {
                    // Any other outcome shows response.Message as returned, without localization.
                    await JS.InvokeVoidAsync("Alert", Localizer["shared.error"].Value, response.Message, Localizer["shared.ok"].Value, "error");
                }
            }

            // Runs after every non-exception branch, including the successful navigation, which
            // has already been requested by then.
            await JS.InvokeVoidAsync("ButtonLoading", "proceed", false);
        }
        catch (Exception ex)
        {
            // On an exception the loading state is cleared first, then the exception's own message
            // is shown in the alert.
            await JS.InvokeVoidAsync("ButtonLoading", "proceed", false);
            await JS.InvokeVoidAsync("Alert", Localizer["shared.error"].Value, ex.Message, Localizer["shared.ok"].Value, "error");
        }
    }

    /// <summary>
    /// Services supplied by dependency injection; internetService and userClientService are used
    /// only in Proceed.
    /// </summary>
    [Inject]
    private IInternetService internetService { get; set; }

    [Inject]
    private NavigationManager navigationManager { get; set; }

    [Inject]
    private IJSRuntime JS { get; set; }

    [Inject]
    private IUserClientService userClientService { get; set; }

    [Inject]
    private IStringLocalizer<TextResource> Localizer { get; set; }
}
