/*
 * Code-first gRPC contract with one call that answers a user location for the request.
 */
using bravivan.shared.api.contract.model;
using bravivan.shared.api.contract.model.Identity;
using ProtoBuf.Grpc;
using ProtoBuf.Grpc.Configuration;

namespace bravivan.shared.api.contract.service.MobileApi
{
    [Service]
    public interface IUserLocationService
    {
        Task<Response<GetUserLocationResponse>> GetAsync(GetUserLocationRequest request, CallContext context = default);
    }
}
