/*
 * Request to create a user's contact details. City and state ids are nullable and may be left out,
 * while the country id is a required non-nullable int.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.User
{
    [DataContract]
    public class CreateUserContactRequest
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
        public string PostCode { get; set; }
    }
}
