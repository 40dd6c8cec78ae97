/*
 * Request contract for storing a user's location; city and state are nullable ints that may be
 * left out, while CountryId is a plain int that reads 0 when unset.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.Identity
{
    [DataContract]
    public class CreateUserLocationRequest
    {
        [DataMember(Order = 1)]
        public string UserId { get; set; }
        [DataMember(Order = 2)]
        public int? CityId { get; set; }
        [DataMember(Order = 3)]
        public int? StateId { get; set; }
        [DataMember(Order = 4)]
        public int CountryId { get; set; }
        [DataMember(Order = 5)]
        public string LocalizationCultureId { get; set; }
    }
}
