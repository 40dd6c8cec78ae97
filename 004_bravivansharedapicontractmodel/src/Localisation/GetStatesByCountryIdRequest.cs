/*
 * Request contract that selects states by the int id of their country.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.Localisation
{
    [DataContract]
    public class GetStatesByCountryIdRequest
    {
        [DataMember(Order = 1)]
        public int CountryId { get; set; }
    }
}
