/*
 * Code-first gRPC contract with one call that creates a user goal; its Response carries no data.
 */
using bravivan.shared.api.contract.model;
using bravivan.shared.api.contract.model.User;
using ProtoBuf.Grpc;
using ProtoBuf.Grpc.Configuration;

namespace bravivan.shared.api.contract.service.MobileApi
{
    [Service]
    public interface IUserGoalService
    {
        Task<Response<EmptyDataResponse>> CreateGoalAsync(CreateUserGoalRequest request, CallContext context = default);
    }
}
