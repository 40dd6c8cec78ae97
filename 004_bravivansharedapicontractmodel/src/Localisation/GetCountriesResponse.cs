/*
 * Response contract for one country: int id, name, and its Currency and CurrencySymbol as strings.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.Localisation
{
    [DataContract]
    public class GetCountriesResponse
    {
        [DataMember(Order = 1)]
        public int Id { get; set; }
        [DataMember(Order = 2)]
        public string Name { get; set; }
        [DataMember(Order = 3)]
        public string Currency { get; set; }
        [DataMember(Order = 4)]
        public string CurrencySymbol { get; set; }
    }
}
