/*
 * Code-first gRPC contract with one call that creates a user profile photo; its Response carries
 * no data.
 */
using bravivan.shared.api.contract.model;
using bravivan.shared.api.contract.model.User;
using ProtoBuf.Grpc;
using ProtoBuf.Grpc.Configuration;

namespace bravivan.shared.api.contract.service.MobileApi
{
    [Service]
    public interface IUserProfilePhotoService
    {
        Task<Response<EmptyDataResponse>> CreateAsync(CreateUserProfilePhotoRequest request, CallContext context = default);
    }
}
