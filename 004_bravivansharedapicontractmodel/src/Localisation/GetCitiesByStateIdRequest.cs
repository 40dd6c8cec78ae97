/*
 * Request contract that selects cities by the int id of their state.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.Localisation
{
    [DataContract]
    public class GetCitiesByStateIdRequest
    {
        [DataMember(Order = 1)]
        public int StateId { get; set; }
    }
}
