using bravivan.shared.api.contract.model;
using bravivan.shared.api.contract.model.Identity;
using ProtoBuf.Grpc;
using ProtoBuf.Grpc.Configuration;

namespace bravivan.shared.api.contract.service.MobileApi
{
    [Service]
    public interface IAuthenticateService
    {
        /// <summary>
        /// With an email, the user token for that email and password; without one, the app token for a
        /// KeyService key given as the password.
        /// </summary>
        Task<Response<AuthenticateDataResponse>> AuthenticateAsync(GetUserByEmailPasswordRequest request, CallContext context = default);
    }
}
