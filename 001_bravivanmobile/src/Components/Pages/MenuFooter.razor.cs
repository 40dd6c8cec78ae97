/*
 * Renders the footer menu with three buttons and handles their clicks. Home and settings go
 * through NavigateToUrl, which gives a haptic click and then routes inside the Blazor app. The QR
 * button instead replaces the MAUI main page with a QrCodeScanner built from the injected identity
 * hub service. A flag held on the component guards the QR handler against re-entry while it runs.
 */
using System.Threading.Tasks;
using bravivan.mobile.Resources.Resource.Text;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Storage;

namespace bravivan.mobile.Components.Pages;

public class MenuFooter : ComponentBase
{
    private const string UserHomePath = "/user/home";
    private const string UserSettingsPath = "/user/settings";

    private bool isNavigatingToQrScanner;

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "footer");
        __builder.OpenElement(1, "div");
        __builder.AddAttribute(2, "class", "main-menu");
        __builder.OpenElement(3, "div");
        // The NavLinks get no href, so the onclick callbacks are the only navigation these buttons
        // perform.
        __builder.OpenComponent<Microsoft.AspNetCore.Components.Routing.NavLink>(4);
        __builder.AddComponentParameter(5, "class", "evvenia-btn menu home");
        __builder.AddComponentParameter(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => NavigateToUrl(UserHomePath)));
        __builder.CloseComponent();
        __builder.CloseElement();
        __builder.AddMarkupContent(7, "\r\n        ");
        __builder.OpenElement(8, "div");
        __builder.OpenComponent<Microsoft.AspNetCore.Components.Routing.NavLink>(9);
        __builder.AddComponentParameter(10, "class", "evvenia-btn menu qr");
        __builder.AddComponentParameter(11, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, NavigateToQrScanner));
        __builder.CloseComponent();
        __builder.CloseElement();
        __builder.AddMarkupContent(12, "\r\n        ");
        __builder.OpenElement(13, "div");
        __builder.OpenComponent<Microsoft.AspNetCore.Components.Routing.NavLink>(14);
        __builder.AddComponentParameter(15, "class", "evvenia-btn menu settings");
        __builder.AddComponentParameter(16, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => NavigateToUrl(UserSettingsPath)));
        __builder.CloseComponent();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
    }

    /// <summary>
    /// Runs after every render, not only the first, so RenderMenuFooter is invoked again each time
    /// the footer re-renders.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        await JS.InvokeVoidAsync("RenderMenuFooter");
    }

    private void NavigateToUrl(string path)
    {
        HapticFeedback.Default.Perform(HapticFeedbackType.Click);

        // Passing false keeps the navigation inside the running app instead of forcing a full
        // reload.
        navigationManager.NavigateTo(path, false);
    }

    private async Task NavigateToQrScanner()
    {
        if (isNavigatingToQrScanner)
        {
            return;
        }

        isNavigatingToQrScanner = true;
        try
        {
            // Clears the stored scrollValue preference from the default store before the scanner
            // page is shown.
            Preferences.Default.Remove("scrollValue", null);
            HapticFeedback.Default.Perform(HapticFeedbackType.Click);
            // Swapping MainPage leaves Blazor routing entirely; the scanner receives the identity
            // hub service injected into this component.
            Application.Current.MainPage = new QrCodeScanner(identityHubService);
        }
        finally
        {
            // The finally block resets the flag even if building the scanner page throws, so a
            // failure does not leave the button permanently ignored.
            isNavigatingToQrScanner = false;
        }
    }

    [Inject]
    private IJSRuntime JS { get; set; }

    [Inject]
    private IIdentityHubService identityHubService { get; set; }

    [Inject]
    private NavigationManager navigationManager { get; set; }

    [Inject]
    private IStringLocalizer<TextResource> Localizer { get; set; }
}
