/*
 * Aggregate response that bundles a user's unit settings, goals, contact, physique detail,
 * readings and profile photo in one payload. It reuses the user and scan response contracts
 * instead of defining its own shapes, so any change to those types also changes this payload.
 * Every member is a reference type and may be null when it is not filled.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using bravivan.shared.api.contract.model.User;
using bravivan.shared.api.contract.model.Scan;

namespace bravivan.shared.api.contract.model.Mobile
{
    [DataContract]
    public class GetLoginDataResponse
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
        public List<GetReadingResponse> Readings { get; set; }
        [DataMember(Order = 6)]
        public GetUserProfilePhotoResponse ProfilePhoto { get; set; }
    }
}
