/*
 * Empty data contract for a response payload that carries no fields.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model
{
    [DataContract]
    public class EmptyDataResponse
    {
    }
}
