/*
 * Request for one user's profile photo, identified by user id.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.User
{
    [DataContract]
    public class GetUserProfilePhotoRequest
    {
        [DataMember(Order = 1)]
        public string UserId { get; set; }
    }
}
