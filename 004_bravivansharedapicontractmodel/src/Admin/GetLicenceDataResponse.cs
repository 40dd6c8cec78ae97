using System.Collections.Generic;
using System.Runtime.Serialization;
namespace bravivan.shared.api.contract.model.Admin
{
    /// <summary>
    /// Licence period and the apps a kiosk may show.
    /// </summary>
    [DataContract]
    public class GetLicenceDataResponse
    {
        /// <summary>
        /// Start and end dates are strings, so comparing them needs parsing.
        /// </summary>
        [DataMember(Order = 1)]
        public string StartDate { get; set; }

        [DataMember(Order = 2)]
        public string EndDate { get; set; }

        /// <summary>
        /// List of services which can be enabled or disabled for home page by license
        /// </summary>
        [DataMember(Order = 3)]
        public List<string> HomePageApps { get; set; } = new List<string>();

        /// <summary>
        /// List of services which can be enabled or disabled for facility page by license
        /// </summary>
        [DataMember(Order = 4)]
        public List<string> FacilityPageApps { get; set; } = new List<string>();

        /// <summary>
        /// Name of the facility the licence belongs to.
        /// </summary>
        [DataMember(Order = 5)]
        public string FacilityName { get; set; }
    }
}
