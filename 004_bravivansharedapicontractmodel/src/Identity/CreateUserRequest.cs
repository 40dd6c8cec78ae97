/*
 * Request contract with the fields for creating a user account: email and password, names, a date
 * of birth sent as a string and an int gender code.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.Identity
{
    [DataContract]
    public class CreateUserRequest
    {
        [DataMember(Order = 1)]
        public string Email { get; set; }
        /// <summary>
        /// The Order values fix each member's position in the serialized form, so renumbering them
        /// would break exchange with peers built against the old numbers.
        /// </summary>
        [DataMember(Order = 2)]
        public string Password { get; set; }
        [DataMember(Order = 3)]
        public string FirstName { get; set; }
        [DataMember(Order = 4)]
        public string LastName { get; set; }
        [DataMember(Order = 5)]
        public string DateOfBirth { get; set; }
        [DataMember(Order = 6)]
        public int Gender { get; set; }
        /// <summary>
        /// A bool defaults to false, so a caller who wants the verification code sent must set this
        /// flag.
        /// </summary>
        [DataMember(Order = 7)]
        public bool SendEmailVerificationCode { get; set; }
    }
}
