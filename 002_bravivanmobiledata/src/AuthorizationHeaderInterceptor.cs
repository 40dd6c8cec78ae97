/*
 * Attaches a bearer token, a gzip accept-encoding header and a fresh deadline to each asynchronous
 * unary gRPC call made through an intercepted channel. The token comes from an ITokenService
 * resolved from the injected provider on every call. The flag given to the constructor is passed
 * to PopulateTokenAsync to choose the token kind.
 */
using Grpc.Core;
using Grpc.Core.Interceptors;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Threading.Tasks;

namespace bravivan.mobile.data
{
    public class AuthorizationHeaderInterceptor : Interceptor
    {
        private IServiceProvider services;
        private bool isUserToken = false;
        public AuthorizationHeaderInterceptor(IServiceProvider services, bool isUserToken)
        {
            this.services = services;
            this.isUserToken = isUserToken;
        }
        public override AsyncUnaryCall<TResponse> AsyncUnaryCall<TRequest, TResponse>(
            TRequest request,
            ClientInterceptorContext<TRequest, TResponse> context,
            AsyncUnaryCallContinuation<TRequest, TResponse> continuation)
        {
            var tokenService = services.GetRequiredService<ITokenService>();
            // PopulateTokenAsync runs on the thread pool and is waited on through Result, because
            // this override must return the call object rather than a task. A failure surfaces
            // here as an AggregateException.
            var token = Task.Run(() => tokenService.PopulateTokenAsync(isUserToken)).Result;
            var metadata = new Metadata
            {
                new Metadata.Entry("Authorization", "Bearer " + token),
                new Metadata.Entry("grpc-accept-encoding", "gzip"),
            };
            // The deadline is computed when the call is made, so each call gets
            // SystemConstants.GRPCDeadLineInSecond seconds from now. WithHeaders replaces any
            // headers the caller had set.
            var options = context.Options.WithHeaders(metadata).WithDeadline(DateTime.UtcNow.AddSeconds(SystemConstants.GRPCDeadLineInSecond));
            var newContext = new ClientInterceptorContext<TRequest, TResponse>(context.Method, context.Host, options);


            return base.AsyncUnaryCall(request, newContext, continuation);
        }
    }
}
