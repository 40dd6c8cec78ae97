/*
 * Request carrying a user's profile photo and thumbnail as raw byte arrays, alongside the user id.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.User
{
    [DataContract]
    public class CreateUserProfilePhotoRequest
    {
        [DataMember(Order = 1)]
        public string UserId { get; set; }
        [DataMember(Order = 2)]
        public byte[] Photo { get; set; }
        [DataMember(Order = 3)]
        public byte[] Thumbnail { get; set; }
    }
}
