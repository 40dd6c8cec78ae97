/*
 * Request contract with a facility identifier and an optional Enabled flag.
 */
using System.Runtime.Serialization;
namespace bravivan.shared.api.contract.model.Admin
{
    [DataContract]
    public class GetByFacilityIdRequest
    {
        [DataMember(Order = 1)]
        public string FacilityId { get; set; }

        /// <summary>
        /// Nullable, so leaving it unset is distinct from false.
        /// </summary>
        [DataMember(Order = 2)]
        public bool? Enabled { get; set; }
    }
}
