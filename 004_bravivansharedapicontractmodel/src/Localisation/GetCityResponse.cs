/*
 * Response contract for one city: int id, name, owning state id, and a time zone id kept as a
 * string.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.Localisation
{
    [DataContract]
    public class GetCityResponse
    {
        [DataMember(Order = 1)]
        public int Id { get; set; }
        [DataMember(Order = 2)]
        public string Name { get; set; }
        [DataMember(Order = 3)]
        public int StateId { get; set; }
        [DataMember(Order = 4)]
        public string TimeZoneId { get; set; }
    }
}
