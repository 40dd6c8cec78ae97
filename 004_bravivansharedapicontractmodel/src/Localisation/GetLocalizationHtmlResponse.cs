/*
 * Response contract for one localized HTML resource: its int id, culture, resource key, the HTML
 * text itself and a version string.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.Localisation
{
    [DataContract]
    public class GetLocalizationHtmlResponse
    {
        [DataMember(Order = 1)]
        public int Id { get; set; }
        [DataMember(Order = 2)]
        public string LocalizationCulture { get; set; }
        [DataMember(Order = 3)]
        public string ResourceKey { get; set; }
        [DataMember(Order = 4)]
        public string HtmlText { get; set; }
        /// <summary>
        /// Version is text, so comparing two versions is left to the code that reads them.
        /// </summary>
        [DataMember(Order = 5)]
        public string Version { get; set; }
    }
}
