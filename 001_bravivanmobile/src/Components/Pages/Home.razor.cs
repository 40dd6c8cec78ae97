/*
 * Acts as the start route: it renders an empty onboarding shell, then sends the user elsewhere
 * after rendering. The app block check runs first, then the platform version check, and the splash
 * page is the fallback. An exception in either check is swallowed, so the splash redirect still
 * happens.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.Maui.Devices;
using bravivan.mobile.Resources.Resource.Text;
using System;
using System.Threading.Tasks;

namespace bravivan.mobile.Components.Pages
{
    [Route("/")]
    public class Home : ComponentBase
    {
        [Inject]
        private NavigationManager navigationManager { get; set; }

        [Inject]
        private IStringLocalizer<TextResource> Localizer { get; set; }

        /// <summary>
        /// Minimum supported OS major versions. For example, an Android device reporting major 11
        /// fails 11 &lt; 12 and goes to the not-supported page, while major 12 passes.
        /// </summary>
        private int AndroidLowestActiveVersion = 12;

        private int IosLowestActiveVersion = 15;

        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.AddMarkupContent(0, "<section class=\"onboarding-page page-section center-content\" b-08fu5vg35l><div class=\"dashboard-content\" b-08fu5vg35l><div class=\"col flex align-center horizontal-center\" b-08fu5vg35l></div></div></section>");
        }

        /// <summary>
        /// firstRender is not checked, so every render reruns the checks and redirects again.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            try
            {
                if (SecurityService.GetBlockedMinutes(SecurityService.BlockAction.App) > 0)
                {
                    navigationManager.NavigateTo("/bravivan/blocked", false);
                    return;
                }

                if ((DeviceInfo.Current.Platform == DevicePlatform.Android && DeviceInfo.Current.Version.Major < AndroidLowestActiveVersion)
                    || (DeviceInfo.Current.Platform == DevicePlatform.iOS && DeviceInfo.Current.Version.Major < IosLowestActiveVersion))
                {
                    // Current OS version is not supported. Redirect to /device/notsupported
                    navigationManager.NavigateTo("/device/notsupported", false);
                    return;
                }
            }
            catch (Exception)
            {
                // Handle other unexpected errors (if any)
            }

            // Redirect to splash screen
            navigationManager.NavigateTo("/bravivan/splash", false);
            return;
        }
    }
}
