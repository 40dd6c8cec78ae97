/*
 * Turns exceptions thrown by remote calls into failed Response<T> values, so derived API services
 * can catch everything and return a result instead of throwing. Only gRPC status codes are told
 * apart; any other exception becomes an Unknown failure.
 */
using Grpc.Core;
using bravivan.shared.api.contract.model;

namespace bravivan.mobile.data;

public class BaseApiService
{
    public BaseApiService()
    {
    }

    public Response<T> HandleException<T>(Exception ex) where T : class
    {
        var exceptionType = ex.GetType().ToString();

        // The exact runtime type name is compared, so a subclass of RpcException falls through to
        // the Unknown result. Unavailable and DeadlineExceeded share the NoInternet code but keep
        // different messages.
        if (exceptionType == "Grpc.Core.RpcException")
        {
            var rpcException = (RpcException)ex;

            if (rpcException.StatusCode ==  StatusCode.Unauthenticated)
                return Response<T>.Fail("Unauthenticated", (int)ApiInternalStatusCode.Unauthenticated, true);
            if (rpcException.StatusCode == StatusCode.DeadlineExceeded)
                return Response<T>.Fail("DeadlineExceeded", (int)ApiInternalStatusCode.NoInternet, true);
            if (rpcException.StatusCode == StatusCode.Unavailable)
                return Response<T>.Fail("NoInternet", (int)ApiInternalStatusCode.NoInternet, true);

            if (rpcException.StatusCode == StatusCode.Unknown)
                return Response<T>.Fail("Unknown", (int)ApiInternalStatusCode.Unknown, true);
        }

        return Response<T>.Fail("Unknown", (int)ApiInternalStatusCode.Unknown, true);
    }
}
