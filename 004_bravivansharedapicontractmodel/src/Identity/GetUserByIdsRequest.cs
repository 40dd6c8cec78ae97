/*
 * Request contract for a batch user lookup by a list of id strings, with a flag that asks for
 * roles as well.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.Identity
{
    [DataContract]
    public class GetUserByIdsRequest
    {
        [DataMember(Order = 1)]
        public List<string> UserIds { get; set; }
        [DataMember(Order = 2)]
        public bool IncludeRoles { get; set; }
    }
}
