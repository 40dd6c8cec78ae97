/*
 * Renders nothing of its own. It only declares an injected localizer for the app's text resources.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using bravivan.mobile.Resources.Resource.Text;

namespace bravivan.mobile.Components;

public class _Imports : ComponentBase
{
    [Inject]IStringLocalizer<TextResource> Localizer { get; set; } = default!;

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
    }
}
