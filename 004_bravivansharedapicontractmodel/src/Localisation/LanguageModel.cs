/*
 * Contract for one language entry, keyed by its culture id string, with a display name and the
 * owning country id.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.Localisation
{
    [DataContract]
    public class LanguageModel
    {
        [DataMember(Order = 1)]
        public string LocalizationCultureId { get; set; }
        [DataMember(Order = 2)]
        public string Name { get; set; }
        [DataMember(Order = 3)]
        public int CountryId { get; set; }
    }
}
