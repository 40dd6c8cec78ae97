/*
 * Response contract for a stored user location: its own id, the owning user, and the same city,
 * state, country and culture fields as the create request.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.Identity
{
    [DataContract]
    public class GetUserLocationResponse
    {
        [DataMember(Order = 1)]
        public string UserLocationId { get; set; }
        [DataMember(Order = 2)]
        public string UserId { get; set; }
        /// <summary>
        /// City and state may be null, but CountryId is never null because it is a plain int.
        /// </summary>
        [DataMember(Order = 3)]
        public int? CityId { get; set; }
        [DataMember(Order = 4)]
        public int? StateId { get; set; }
        [DataMember(Order = 5)]
        public int CountryId { get; set; }
        [DataMember(Order = 6)]
        public string LocalizationCultureId { get; set; }
    }
}
