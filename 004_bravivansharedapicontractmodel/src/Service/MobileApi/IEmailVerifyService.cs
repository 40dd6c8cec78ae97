/*
 * Code-first gRPC contract ([Service] from protobuf-net.Grpc) that sends an email-address
 * verification email and verifies an email, each answering a Response with no data.
 */
using bravivan.shared.api.contract.model;
using bravivan.shared.api.contract.model.Identity;
using ProtoBuf.Grpc;
using ProtoBuf.Grpc.Configuration;

namespace bravivan.shared.api.contract.service.MobileApi
{
    [Service]
    public interface IEmailVerifyService
    {
        Task<Response<EmptyDataResponse>> SendEmailAddressVerifyEmailAsync(SendEmailAddressVerifyEmailRequest request, CallContext context = default);
        Task<Response<EmptyDataResponse>> VerifyEmailAsync(VerifyEmailRequest request, CallContext context = default);
    }
}
