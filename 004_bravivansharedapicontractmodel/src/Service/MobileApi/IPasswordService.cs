/*
 * Code-first gRPC contract with one call taking a ForgotPasswordRequest and answering a Response
 * with no data.
 */
using bravivan.shared.api.contract.model;
using bravivan.shared.api.contract.model.Identity;
using ProtoBuf.Grpc;
using ProtoBuf.Grpc.Configuration;

namespace bravivan.shared.api.contract.service.MobileApi
{
    [Service]
    public interface IPasswordService
    {
        Task<Response<EmptyDataResponse>> ForgotPasswordAsync(ForgotPasswordRequest request, CallContext context = default);
    }
}
