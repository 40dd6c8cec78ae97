/*
 * Renders the /legal/privacy route as a single h3 heading that holds the localized text for the
 * legal.privacy key.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using bravivan.mobile.Resources.Resource.Text;
using Microsoft.Extensions.Localization;

namespace bravivan.mobile.Components.Pages.Legal;

[Route("/legal/privacy")]
public class Privacy : ComponentBase
{
  [Inject] private IStringLocalizer<TextResource> Localizer { get; set; } = default!;

  protected override void BuildRenderTree(RenderTreeBuilder builder)
  {
    builder.OpenElement(0, "h3");
    // The cast uses LocalizedString's implicit conversion, which yields its Value.
    builder.AddContent(1, (string)Localizer["legal.privacy"]);
    builder.CloseElement();
  }
}
