/*
 * Code-first gRPC contract for users: get by email, create, get with no request, update and set
 * password. All but the last answer user data, and each CallContext may be left out.
 */
using bravivan.shared.api.contract.model;
using bravivan.shared.api.contract.model.Identity;
using ProtoBuf.Grpc;
using ProtoBuf.Grpc.Configuration;

namespace bravivan.shared.api.contract.service.MobileApi
{
    [Service]
    public interface IUserService
    {
        Task<Response<GetDataResponse>> GetByEmailAsync(GetUserByEmailRequest request, CallContext context = default);
        Task<Response<GetDataResponse>> CreateAsync(CreateUserRequest request, CallContext context = default);
        Task<Response<GetDataResponse>> GetAsync(CallContext context = default);
        Task<Response<GetDataResponse>> UpdateAsync(UpdateUserRequest request, CallContext context = default);
        Task<Response<EmptyDataResponse>> SetPasswordAsync(SetUserPasswordRequest request, CallContext context = default);
    }
}
