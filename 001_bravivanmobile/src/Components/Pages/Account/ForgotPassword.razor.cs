/*
 * Renders the password-reset page as a hand-built render tree: a logo header, one email field
 * bound to Email, a reset button, a cancel link back to sign-in and the page footer. Typing only
 * updates Email. The button's click runs ResetPassword, which shows a busy state through the page
 * script and asks IPasswordService to send the reset for Email. It then either alerts success and
 * returns to /account/login, or alerts the failure and stays on the page.
 */
using bravivan.mobile.Components.Pages._Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Microsoft.Extensions.Localization;
using bravivan.mobile.Resources.Resource.Text;

namespace bravivan.mobile.Components.Pages.Account;

/// <summary>
/// Login's "forgotten your password" link: asks the Mobile API to mail a reset for the email given.
/// </summary>
[Route("/account/forgotpassword")]
public class ForgotPassword : ComponentBase
{
    [Inject]
    private IPasswordService passwordService { get; set; }

    [Inject]
    private NavigationManager navigationManager { get; set; }

    [Inject]
    private IJSRuntime JS { get; set; }

    [Inject]
    private IStringLocalizer<TextResource> Localizer { get; set; }

    public string Email { get; set; } = string.Empty;

    /// <summary>
    /// Sequence numbers are fixed per source position so the renderer can pair each frame with the
    /// one from the previous render; a new frame needs a number of its own rather than shifting the
    /// existing ones.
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
        builder.AddContent(11, Localizer["account.reset.password"].Value);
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
        // The binder sets Email on the browser's change event, so the typed address reaches Email
        // when the field is committed or loses focus, not on each keystroke.
        // SetUpdatesAttributeName marks value as changed by the browser, so later renders keep the
        // element in step with Email.
        builder.AddAttribute(22, "value", BindConverter.FormatValue(Email));
        builder.AddAttribute(23, "onchange", EventCallback.Factory.CreateBinder(this, value => Email = value, Email));
        builder.SetUpdatesAttributeName("value");
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(24, "div");
        builder.AddAttribute(25, "class", "form-field flex");
        builder.OpenComponent<NavLink>(26);
        builder.AddComponentParameter(27, "class", "btx-btn rectangle reset");
        // This NavLink has no href; the onclick it passes on to its anchor is what runs
        // ResetPassword.
        builder.AddComponentParameter(28, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ResetPassword()));
        builder.AddComponentParameter(29, "ChildContent", (RenderFragment)(content => content.AddContent(30, Localizer["account.reset.password"].Value)));
        builder.CloseComponent();
        builder.CloseElement();

        builder.AddMarkupContent(31, "<br>");
        builder.OpenComponent<NavLink>(32);
        builder.AddComponentParameter(33, "href", "/account/login");
        builder.AddComponentParameter(34, "ChildContent", (RenderFragment)(content => content.AddContent(35, Localizer["shared.cancel"].Value)));
        builder.CloseComponent();
        builder.AddMarkupContent(36, "<br><br>");

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenComponent<_PageFooter>(37);
        builder.CloseComponent();
    }

    private async Task ResetPassword()
    {
        // The busy state is turned off right after the service call and before either alert, so
        // the button is usable again whatever the result.
        await JS.InvokeVoidAsync("ButtonLoading", "reset", true);
        var result = await passwordService.ForgotPasswordAsync(Email);
        await JS.InvokeVoidAsync("ButtonLoading", "reset", false);

        if (result.IsSuccessful)
        {
            await JS.InvokeVoidAsync("Alert", Localizer["account.password.reset.request.sent"].Value, Localizer["account.password.reset.sent.message"].Value, Localizer["shared.ok"].Value, "success");
            navigationManager.NavigateTo("/account/login", forceLoad: false, replace: false);
        }
        else
        {
            // result.Message is used as a localizer key; when no resource has that name, the
            // localizer returns the name itself, so a plain message still shows.
            await JS.InvokeVoidAsync("Alert", Localizer["shared.error"].Value, Localizer[result.Message].Value, Localizer["shared.ok"].Value, "error");
        }
    }
}
