    using bravivan.mobile.Resources.Resource.Text;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Rendering;
    using Microsoft.Extensions.Localization;
    using Microsoft.JSInterop;
    using bravivan.mobile.Resources.Resource.Info;

    namespace bravivan.mobile.Components.Pages.Bravivan
    {
        [Route("/bravivan/info/{key}")]
        public partial class Info : ComponentBase
        {
            /// <summary>
            /// Every element carries this empty attribute so the page's scoped stylesheet selectors
            /// match it. The header spacer markup below embeds the same value and must stay in step
            /// with it.
            /// </summary>
            private const string CssScope = "b-hqzpuk7ksf";

            [Parameter]
            public string Key { get; set; }
            public string BackPath { get; set; }
            public string Title { get; set; }
            private string Html { get; set; }

            protected override void BuildRenderTree(RenderTreeBuilder builder)
            {
                // Sequence numbers are fixed literals so render diffing can match elements across
                // renders. Keep them constant when editing.
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "page-slide-in-from-right");
                builder.AddAttribute(2, CssScope);

                // Header with back link and title
                builder.OpenElement(3, "div");
                builder.AddAttribute(4, "class", "result-page-header");
                builder.AddAttribute(5, CssScope);

                builder.OpenElement(6, "div");
                builder.AddAttribute(7, CssScope);
                builder.OpenElement(8, "a");
                builder.AddAttribute(9, "class", "btx-btn round small section back");
                builder.AddAttribute(10, "href", BackPath);
                builder.AddAttribute(11, CssScope);
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(13, "div");
                builder.AddAttribute(14, CssScope);
                builder.AddContent(15, Title);
                builder.CloseElement();

                builder.AddMarkupContent(16, "<div " + CssScope + "></div>");
                builder.CloseElement();

                // Page content
                builder.OpenElement(18, "section");
                builder.AddAttribute(19, "class", "info-page");
                builder.AddAttribute(20, CssScope);
                // Html stays null when the key has no record, which leaves the section empty.
                if (Html != null)
                {
                    // The localized HTML is inserted as raw markup without encoding.
                    builder.AddContent(21, new MarkupString(Html));
                }
                builder.CloseElement();

                builder.CloseElement();
            }

            /// <summary>
            /// This runs whenever the parameters are set, so the content is resolved again when the
            /// page stays mounted and is opened with another key.
            /// </summary>
            protected override async Task OnParametersSetAsync()
            {

                // With duplicate keys, the first record wins. An unknown key leaves Title,
                // BackPath and Html as they were (null on the first key).
                var infoRecord = SystemConstants.InfoPageRecords.FirstOrDefault(m => m.Key == Key);

                if (infoRecord != null)
                {
                    // A LocalizedString converts to its value, which is the resource name
                    // itself when the resource is missing.
                    Html = LocalizerInfo[infoRecord.ContentHtmlKey];
                    Title = Localizer[infoRecord.TitleKey];
                    BackPath = infoRecord.Url;
                }

 
                await Task.CompletedTask;
            }

            [Inject] IJSRuntime JS { get; set; }
            [Inject] IStringLocalizer<InfoResource> LocalizerInfo { get; set; }
            [Inject] IStringLocalizer<TextResource> Localizer { get; set; }
            
         }
    }
