/*
 * Profile photo and thumbnail returned as raw byte arrays, together with the owning user id.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.User
{
    [DataContract]
    public class GetUserProfilePhotoResponse
    {
        [DataMember(Order = 1)]
        public string UserId { get; set; }
        [DataMember(Order = 2)]
        public byte[] Photo { get; set; }
        [DataMember(Order = 3)]
        public byte[] Thumbnail { get; set; }
    }
}
