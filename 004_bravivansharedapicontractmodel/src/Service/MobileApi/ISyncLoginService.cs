/*
 * Code-first gRPC contract with one call that answers the login data for a GetLoginDataRequest.
 */
using bravivan.shared.api.contract.model;
using bravivan.shared.api.contract.model.Mobile;
using ProtoBuf.Grpc;
using ProtoBuf.Grpc.Configuration;

namespace bravivan.shared.api.contract.service.MobileApi
{
    [Service]
    public interface ISyncLoginService
    {
        Task<Response<GetLoginDataResponse>> GetAsync(GetLoginDataRequest request, CallContext context = default);
    }
}
