/*
 * Contact details returned for a user. They match the create request's fields plus the stored
 * contact id, and the city and state ids may be null.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.User
{
    [DataContract]
    public class GetUserContactResponse
    {
        [DataMember(Order = 1)]
        public string UserContactId { get; set; }
        [DataMember(Order = 2)]
        public string UserId { get; set; }
        [DataMember(Order = 3)]
        public int? CityId { get; set; }
        [DataMember(Order = 4)]
        public int? StateId { get; set; }
        [DataMember(Order = 5)]
        public int CountryId { get; set; }
        [DataMember(Order = 6)]
        public string PostCode { get; set; }
    }
}
