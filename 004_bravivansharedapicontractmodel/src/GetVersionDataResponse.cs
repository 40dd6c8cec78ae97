/*
 * Response contract that returns a single version string.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model
{
    [DataContract]
    public class GetVersionDataResponse
    {
        [DataMember(Order = 1)]
        public string Version { get; set; }
    }
}
