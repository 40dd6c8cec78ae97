/*
 * Request contract carrying one int city id, used to fetch that city.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.Localisation
{
    [DataContract]
    public class GetCityRequest
    {
        [DataMember(Order = 1)]
        public int CityId { get; set; }
    }
}
