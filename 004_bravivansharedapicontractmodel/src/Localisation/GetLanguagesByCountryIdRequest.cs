/*
 * Request contract that selects languages by the int id of a country.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.Localisation
{
    [DataContract]
    public class GetLanguagesByCountryIdRequest
    {
        [DataMember(Order = 1)]
        public int CountryId { get; set; }
    }
}
