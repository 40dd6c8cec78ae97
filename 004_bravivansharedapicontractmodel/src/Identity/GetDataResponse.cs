/*
 * Response contract that describes one user: id, email, names, gender, date of birth, a Roles
 * string, and flags for deletion and for email and phone confirmation.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.Identity
{
    [DataContract]
    public class GetDataResponse
    {
        [DataMember(Order = 1)]
        public string UserId { get; set; }
        [DataMember(Order = 2)]
        public string Email { get; set; }
        [DataMember(Order = 3)]
        public string FirstName { get; set; }
        [DataMember(Order = 4)]
        public string LastName { get; set; }
        [DataMember(Order = 5)]
        public int Gender { get; set; }
        [DataMember(Order = 6)]
        public string DateOfBirth { get; set; }
        /// <summary>
        /// Roles is a single string, not a collection, and this type does not define its layout.
        /// </summary>
        [DataMember(Order = 7)]
        public string Roles { get; set; }
        [DataMember(Order = 8)]
        public bool Deleted { get; set; }
        /// <summary>
        /// SourceId is a nullable short, so an absent value stays distinct from 0.
        /// </summary>
        [DataMember(Order = 9)]
        public short? SourceId { get; set; }
        [DataMember(Order = 10)]
        public bool EmailConfirmed { get; set; }
        [DataMember(Order = 11)]
        public bool PhoneNumberConfirmed { get; set; }
    }
}
