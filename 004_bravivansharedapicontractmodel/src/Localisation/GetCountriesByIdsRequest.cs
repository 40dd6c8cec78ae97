/*
 * Request contract for fetching several countries at once by a list of int ids.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.Localisation
{
    [DataContract]
    public class GetCountriesByIdsRequest
    {
        [DataMember(Order = 1)]
        public List<int> CountryIds { get; set; }
    }
}
