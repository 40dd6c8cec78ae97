/*
 * Request that sets a user's preferred mass and length unit ids, both optional.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.User
{
    [DataContract]
    public class CreateUserUnitRequest
    {
        [DataMember(Order = 1)]
        public string UserId { get; set; }
        [DataMember(Order = 2)]
        public int? MassUnitId { get; set; }
        /// <summary>
        /// Serialized under the name given in the attribute, not the property name, so clients must
        /// send that exact key.
        /// </summary>
        [DataMember(Order = 3, Name = "LenghtUnitId")]
        public int? LengthUnitId { get; set; }
    }
}
