/*
 * Request contract carrying a single two-factor code string, with no user id.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.Identity
{
    [DataContract]
    public class VerifyTwoFactorCodeRequest
    {
        [DataMember(Order = 1)]
        public string Code { get; set; }
    }
}
