/*
 * Renders the sign-in page and runs the login flow through injected services. The render tree
 * binds two inputs to Email and Password, and the sign-in link calls LoginUser. LoginUser checks
 * connectivity and asks the user service to log in, then routes to the sync page, to the
 * email-verification page, or to an error alert. After each render the page checks a
 * blocked-minutes value and either redirects to the blocked page or calls a script that wires the
 * password field to its eye icon. Spinners and alerts are shown through named JavaScript functions
 * invoked via IJSRuntime.
 */
using bravivan.mobile.Components.Pages._Shared;
using bravivan.mobile.Helpers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Microsoft.Extensions.Localization;
using bravivan.mobile.Resources.Resource.Text;
using Microsoft.Maui.Storage;

namespace bravivan.mobile.Components.Pages.Account;

[Route("/account/login")]
public class Login : ComponentBase
{
    [Inject]
    private IDatabaseService databaseService { get; set; }

    [Inject]
    private IEmailVerifyService emailVerifyService { get; set; }

    [Inject]
    private IInternetService internetService { get; set; }

    [Inject]
    private NavigationManager navigationManager { get; set; }

    [Inject]
    private IUserService userService { get; set; }

    /// <summary>
    /// Bound two-way to the email input; it starts empty, so the first render formats a blank field
    /// rather than null.
    /// </summary>
    public string Email { get; set; } = string.Empty;
    public string Password { get; set; } = string.Empty;

    [Inject]
    private IJSRuntime JS { get; set; }

    [Inject]
    private IStringLocalizer<TextResource> Localizer { get; set; }

    /// <summary>
    /// Builds the markup by hand. Sequence numbers are fixed per call site so Blazor's diff can
    /// match nodes between renders. Each OpenElement must pair with a CloseElement, and the five
    /// closes near the end match the section and the four nested divs.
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
        builder.AddAttribute(8, "class", "dashboard-content");

        builder.OpenElement(9, "h2");
        builder.AddAttribute(10, "class", "page-title");
        builder.AddContent(11, Localizer["account.sign.in.to.your.account"].Value);
        builder.CloseElement();

        builder.OpenElement(12, "div");

        builder.OpenElement(13, "div");
        builder.AddAttribute(14, "class", "form-field");
        builder.OpenElement(15, "input");
        builder.AddAttribute(16, "type", "email");
        builder.AddAttribute(17, "placeholder", Localizer["shared.email"].Value);
        builder.AddAttribute(18, "class", "input-field email");
        builder.AddAttribute(19, "id", "email");
        builder.AddAttribute(20, "name", "email");
        builder.AddAttribute(21, "autocomplete", "username");
        // Standard two-way binding: value shows Email, and onchange writes the input back into
        // Email. SetUpdatesAttributeName tells the renderer the browser changes value itself.
        // Because the event is onchange, Email updates when the field commits, not on each
        // keystroke.
        builder.AddAttribute(22, "value", BindConverter.FormatValue(Email));
        builder.AddAttribute(23, "onchange", EventCallback.Factory.CreateBinder(this, value => Email = value, Email));
        builder.SetUpdatesAttributeName("value");
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(24, "div");
        builder.AddAttribute(25, "class", "form-field password-field");
        builder.OpenElement(26, "input");
        builder.AddAttribute(27, "type", "password");
        builder.AddAttribute(28, "placeholder", Localizer["shared.password"].Value);
        builder.AddAttribute(29, "class", "input-field password");
        builder.AddAttribute(30, "id", "password");
        builder.AddAttribute(31, "name", "password");
        builder.AddAttribute(32, "autocomplete", "current-password");
        builder.AddAttribute(33, "value", BindConverter.FormatValue(Password));
        builder.AddAttribute(34, "onchange", EventCallback.Factory.CreateBinder(this, value => Password = value, Password));
        builder.SetUpdatesAttributeName("value");
        builder.CloseElement();
        // The ids password and ShowPass are the arguments later passed to SetPasswordField in
        // OnAfterRenderAsync, so renaming either one breaks the show-password toggle.
        builder.AddMarkupContent(35, "<span class=\"eye-icon\" id=\"ShowPass\"><img src=\"/images/eye-icon.svg\" alt></span>");
        builder.CloseElement();

        builder.OpenElement(36, "div");
        builder.AddAttribute(37, "class", "form-field flex");
        // This NavLink gets no href; its onclick callback is what starts LoginUser.
        builder.OpenComponent<NavLink>(38);
        builder.AddComponentParameter(39, "class", "btx-btn rectangle login");
        builder.AddComponentParameter(40, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => LoginUser()));
        builder.AddComponentParameter(41, "ChildContent", (RenderFragment)(content => content.AddContent(42, Localizer["account.sign.in"].Value)));
        builder.CloseComponent();
        builder.CloseElement();

        builder.AddMarkupContent(43, "<br>");
        builder.OpenComponent<NavLink>(44);
        builder.AddComponentParameter(45, "href", "/account/forgotpassword");
        builder.AddComponentParameter(46, "ChildContent", (RenderFragment)(content => content.AddContent(47, Localizer["account.forgotten.your.password"].Value)));
        builder.CloseComponent();
        builder.AddMarkupContent(48, "<br><br>");

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenComponent<_PageFooter>(49);
        builder.CloseComponent();
    }

    /// <summary>
    /// Runs after every render, not just the first, because firstRender is never checked. If
    /// GetBlockedMinutes returns more than zero, the page leaves for the blocked route and skips
    /// the script call. Otherwise the password field is wired once its elements exist in the DOM.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        SecurityService.Clear();

        var blockedMinutes = SecurityService.GetBlockedMinutes(SecurityService.BlockAction.App);
        if (blockedMinutes > 0)
        {
            navigationManager.NavigateTo("/bravivan/blocked", forceLoad: false, replace: false);
            return;
        }

        await JS.InvokeVoidAsync("SetPasswordField", "password", "ShowPass");
    }

    private async Task LoginUser()
    {
        try
        {
            // The spinner goes on before any awaited work, and each path below, including the
            // catch, turns it off again.
            await JS.InvokeVoidAsync("ButtonLoading", "login", true);

            var internetExists = await internetService.IsInternetConnected();
            if (!internetExists)
            {
                await JS.InvokeVoidAsync("Alert", Localizer["shared.no.internet"].Value, Localizer["error.message.error.please.try.againg.later"].Value, Localizer["shared.ok"].Value, "error");
            }
            else
            {
                var result = await userService.LoginUserAsync(this.Email, this.Password);
                if (result.IsSuccessful)
                {
                    navigationManager.NavigateTo("/account/sync", forceLoad: false, replace: false);
                }
                else
                {
                    // A specific message key from the service, not a separate flag, selects this
                    // branch. The email is stored under Register-Email and the password,
                    // encrypted, under Register-Password before moving to the verify page.
                    if (!result.IsSuccessful && result.Message == "error.message.confirm.email.address")
                    {
                        Preferences.Default.Set("Register-Email", Email);
                        PreferenceHelper.SetEncrypted("Register-Password", Password);
                        navigationManager.NavigateTo("/register/verifyemail", forceLoad: false, replace: false);
                    }
                    else
                    {
                        await JS.InvokeVoidAsync("Alert", Localizer["error.message.incorrect.credentials"].Value, Localizer["error.message.incorrect.credentials.message"].Value, Localizer["shared.ok"].Value, "error");
                    }
                }
            }
            // Also reached after a successful navigation, so the spinner is reset even while the
            // page is leaving.
            await JS.InvokeVoidAsync("ButtonLoading", "login", false);
        }
        catch (Exception e)
        {
            await JS.InvokeVoidAsync("ButtonLoading", "login", false);
            // Any exception from the connectivity check, the login call or the earlier script
            // calls is shown to the user with its raw message.
            await JS.InvokeVoidAsync("Alert", Localizer["shared.error"].Value, e.Message, Localizer["shared.ok"].Value, "error");
        }
    }
}
