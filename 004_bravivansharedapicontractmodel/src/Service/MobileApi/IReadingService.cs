using ProtoBuf.Grpc.Configuration;

namespace bravivan.shared.api.contract.service.MobileApi
{
    /// <summary>
    /// Registered by the app's data layer, which calls none of its methods.
    /// </summary>
    [Service]
    public interface IReadingService
    {
    }
}
