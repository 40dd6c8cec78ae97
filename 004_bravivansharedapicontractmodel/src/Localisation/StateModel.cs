/*
 * Contract for one state or region: an int id, a name, and the int id of the country it belongs
 * to.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.Localisation
{
    [DataContract]
    public class StateModel
    {
        [DataMember(Order = 1)]
        public int Id { get; set; }
        [DataMember(Order = 2)]
        public string Name { get; set; }
        [DataMember(Order = 3)]
        public int CountryId { get; set; }
    }
}
