/*
 * Request contract for updating a user's profile; unlike the create request, UserId comes last
 * (Order 5), and there are no email or password fields.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.Identity
{
    [DataContract]
    public class UpdateUserRequest
    {
        [DataMember(Order = 1)]
        public string FirstName { get; set; }
        [DataMember(Order = 2)]
        public string LastName { get; set; }
        [DataMember(Order = 3)]
        public string DateOfBirth { get; set; }
        [DataMember(Order = 4)]
        public int Gender { get; set; }
        [DataMember(Order = 5)]
        public string UserId { get; set; }
    }
}
