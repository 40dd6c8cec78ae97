/*
 * Renders a notice page with a title, two messages and a team sign-off, plus a link that opens an
 * outside address and a proceed button. Proceeding stores the "Bravivan-Notice" preference as true
 * and sends the user to "/user/home". After every render the page reads that same preference and
 * redirects to home when it is already true, so the notice is shown until it has been accepted
 * once. The preference is kept on the device through MAUI Preferences, so acceptance survives app
 * restarts.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Storage;
using bravivan.mobile.Resources.Resource.Text;
using bravivan.mobile.Components.Pages._Shared;

namespace bravivan.mobile.Components.Pages.Bravivan
{
    [Route("/bravivan/notice")]
    public partial class Notice : ComponentBase
    {
        /// <summary>
        /// Added as a valueless attribute on each element so that the component's scoped CSS
        /// selectors match them.
        /// </summary>
        private const string CssScope = "b-zpju489oud";

        [Inject] private NavigationManager navigationManager { get; set; }

        [Inject] IStringLocalizer<TextResource> Localizer { get; set; }
        /// <summary>
        /// Target of the second message's link; it is opened in the device browser through
        /// OpenBrowser rather than by in-app navigation.
        /// </summary>
        const string urlBravivanApp = "https://vendor.example/mobile/link";

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "section");
            builder.AddAttribute(1, "class", "page-section center-content");
            builder.AddAttribute(2, CssScope);

            builder.OpenComponent<_LogoPageHeader>(3);
            builder.CloseComponent();

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "container");
            builder.AddAttribute(7, CssScope);

            // Notice text
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "agreement-content");
            builder.AddAttribute(10, CssScope);
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "agreement-text");
            builder.AddAttribute(13, CssScope);
            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "model-scrollable-content");
            builder.AddAttribute(16, CssScope);

            builder.OpenElement(17, "h2");
            builder.AddAttribute(18, CssScope);
            builder.AddContent(19, (string)Localizer["bravivan.notice.title"]);
            builder.CloseElement();

            builder.OpenElement(21, "p");
            builder.AddAttribute(22, CssScope);
            builder.AddContent(23, (string)Localizer["bravivan.notice.message1"]);
            builder.CloseElement();

            builder.OpenElement(25, "p");
            builder.AddAttribute(26, CssScope);
            builder.OpenComponent<NavLink>(27);
            builder.AddComponentParameter(28, "class", "link");
            // The lambda passes the constant URL, so every click opens the same address.
            builder.AddComponentParameter(29, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OpenBrowser(urlBravivanApp)));
            builder.AddComponentParameter(30, "ChildContent", (RenderFragment)(content => content.AddContent(31, (string)Localizer["bravivan.notice.message2"])));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(33, "p");
            builder.AddAttribute(34, "style", "text-align:right");
            builder.AddAttribute(35, CssScope);
            builder.AddContent(36, (string)Localizer["bravivan.notice.from.team"]);
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // Proceed action
            builder.OpenElement(38, "div");
            builder.AddAttribute(39, "class", "agreement-action flex");
            builder.AddAttribute(40, CssScope);
            builder.OpenComponent<NavLink>(41);
            builder.AddComponentParameter(42, "class", "btx-btn rectangle");
            builder.AddComponentParameter(43, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Proceed()));
            builder.AddComponentParameter(44, "ChildContent", (RenderFragment)(content => content.AddContent(45, (string)Localizer["shared.proceed"])));
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// firstRender is not checked, so this runs after every render; once the flag is true, each
        /// render triggers the redirect.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // A missing key yields the default false, so on a fresh install the notice stays
            // visible.
            var noticeAccepted = Preferences.Default.Get<bool>("Bravivan-Notice", false);
            if (noticeAccepted)
            {
                // The true argument forces a full page load instead of client-side routing.
                navigationManager.NavigateTo("/user/home", true);
            }
        }

        async Task Proceed()
        {
            // The flag is written before navigating, so the next visit to this route finds it true
            // in OnAfterRenderAsync and skips the notice.
            Preferences.Default.Set<bool>("Bravivan-Notice", true);
            navigationManager.NavigateTo("/user/home", true);
        }

        private async Task OpenBrowser(string url)
        {
            // The Uri constructor throws on a malformed or relative string; the constant passed
            // here is an absolute address.
            Uri uri = new Uri(url);
            await Browser.Default.OpenAsync(uri);
        }
    }
}
