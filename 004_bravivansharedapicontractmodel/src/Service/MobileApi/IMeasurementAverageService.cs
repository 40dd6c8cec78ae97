/*
 * Code-first gRPC contract with one call that answers a list of measurement averages for the
 * request.
 */
using bravivan.shared.api.contract.model;
using bravivan.shared.api.contract.model.Scan;
using ProtoBuf.Grpc;
using ProtoBuf.Grpc.Configuration;

namespace bravivan.shared.api.contract.service.MobileApi
{
    [Service]
    public interface IMeasurementAverageService
    {
        Task<Response<List<GetMeasurementAverageResponse>>> GetAverageAsync(GetMeasurementAverageRequest request, CallContext context = default);
    }
}
