/*
 * User-side login bundle of unit settings, goals, contact, physique detail and profile photo. It
 * matches the mobile login response except that it carries no readings.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.User
{
    [DataContract]
    public class GetUserLoginDataResponse
    {
        [DataMember(Order = 1)]
        public GetUserUnitResponse Unit { get; set; }
        [DataMember(Order = 2)]
        public List<GetUserGoalResponse> Goals { get; set; }
        [DataMember(Order = 3)]
        public GetUserContactResponse Contact { get; set; }
        [DataMember(Order = 4)]
        public GetUserPhysiqueDetailResponse PhysiqueDetail { get; set; }
        [DataMember(Order = 5)]
        public GetUserProfilePhotoResponse ProfilePhoto { get; set; }
    }
}
