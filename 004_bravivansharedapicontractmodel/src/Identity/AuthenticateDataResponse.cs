/*
 * Response contract that pairs a token with its expiration time, both serialized as plain strings.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.Identity
{
    [DataContract]
    public class AuthenticateDataResponse
    {
        [DataMember(Order = 1)]
        public string Token { get; set; }
        [DataMember(Order = 2)]
        public string Expiration { get; set; }
    }
}
