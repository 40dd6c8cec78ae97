namespace bravivan.mobile.model
{
    /// <summary>
    /// Localized HTML text paired with the resource key it is looked up by.
    /// </summary>
    public class LocalizationHtml
    {
        /// <summary>
        /// HtmlText
        /// </summary>
        public string? HtmlText { get; set; }
        /// <summary>
        /// ResourceKey
        /// </summary>
        public string? ResourceKey { get; set; }
    }
}
