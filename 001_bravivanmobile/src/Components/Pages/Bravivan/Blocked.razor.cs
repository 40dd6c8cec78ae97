/*
 * Shows the blocked-app screen: a logo header, a localized title, and a localized message that
 * includes the remaining block minutes that SecurityService reports for the App action, then the
 * footer. The same minutes value is read again after each render. Once it is zero or negative, the
 * user is sent to the root route, so the page leaves itself when the block ends.
 */
using Microsoft.Extensions.Localization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using bravivan.mobile.Resources.Resource.Text;
using bravivan.mobile.Components.Pages._Shared;

namespace bravivan.mobile.Components.Pages.Bravivan;

[Route("/bravivan/blocked")]
public class Blocked : ComponentBase
{
  [Inject] private NavigationManager navigationManager { get; set; } = default!;
  [Inject] private IStringLocalizer<TextResource> Localizer { get; set; } = default!;

  #region Overrides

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
    builder.AddAttribute(9, "style", "width: 70%;");
    builder.OpenElement(10, "h2");
    builder.AddAttribute(11, "class", "page-title");
    builder.AddContent(12, Localizer["bravivan.app.blocked"].Value);
    builder.CloseElement();
    builder.OpenElement(13, "div");
    builder.OpenElement(14, "div");
    builder.AddAttribute(15, "class", "form-field");
    builder.OpenElement(16, "label");
    // The minutes value is passed as format argument {0} to the localized template. It is read at
    // render time and only changes on screen when the component renders again.
    builder.AddContent(17, string.Format(Localizer["bravivan.app.blocked.message"].Value, SecurityService.GetBlockedMinutes(SecurityService.BlockAction.App)));
    builder.CloseElement();
    builder.CloseElement();
    builder.CloseElement();
    builder.CloseElement();
    builder.CloseElement();
    builder.CloseElement();
    builder.CloseElement();

    builder.OpenComponent<_PageFooter>(18);
    builder.CloseComponent();
  }

  protected override async Task OnAfterRenderAsync(bool firstRender)
  {
    // firstRender is not checked, so this test runs after every render, not only the first.
    if (SecurityService.GetBlockedMinutes(SecurityService.BlockAction.App) <= 0)
    {
      // forceLoad false keeps navigation inside the app without a full page reload, and replace
      // false adds a new history entry.
      navigationManager.NavigateTo("/", forceLoad: false, replace: false);
    }
  }

  #endregion Overrides
}
