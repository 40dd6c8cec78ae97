/*
 * Empty request contract; fetching countries takes no parameters.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.Localisation
{
    [DataContract]
    public class GetCountriesRequest
    {
    }
}
