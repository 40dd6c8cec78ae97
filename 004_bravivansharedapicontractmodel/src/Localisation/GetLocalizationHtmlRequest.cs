/*
 * Request contract for a localized HTML resource, named by key and culture and scoped by a parent
 * facility id.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.Localisation
{
    [DataContract]
    public class GetLocalizationHtmlRequest
    {
        [DataMember(Order = 1)]
        public string Key { get; set; }
        [DataMember(Order = 2)]
        public string Culture { get; set; }
        [DataMember(Order = 3)]
        public string parentFacilityId { get; set; }
    }
}
