/*
 * Calls the remote user service to look up a user by email and to create an account. Each method
 * opens its own gRPC channel to SystemConstants.MobileApiUrl, wraps it with
 * AuthorizationHeaderInterceptorClient and builds an IUserService proxy through protobuf-net.Grpc.
 * Failures and null replies come back as failed Responses through BaseApiService.
 */
using System;
using bravivan.shared.api.contract.model;
using bravivan.shared.api.contract.model.Identity;
using bravivan.shared.api.contract.service.MobileApi;
using Grpc.Core.Interceptors;
using Grpc.Net.Client;
using ProtoBuf.Grpc.Client;

namespace bravivan.mobile.data;

public class UserClientApiService : BaseApiService, IUserClientApiService
{
    private IServiceProvider _serviceProvider;

    public UserClientApiService(IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
    }

    public async Task<Response<GetDataResponse>> GetByEmailAsync(string email)
    {
        try
        {
            // A new channel is created on every call and disposed when the call returns.
            using var channel = GrpcChannel.ForAddress(SystemConstants.MobileApiUrl, SystemConstants.GetGrpcChannelOptions());
            var interceptor = new AuthorizationHeaderInterceptorClient(_serviceProvider, false);
            // Calls from the proxy built below pass through the interceptor before they reach the
            // channel.
            var invoker = channel.Intercept(interceptor);
            var mobileUserService = invoker.CreateGrpcService<IUserService>();
            var response = await mobileUserService.GetByEmailAsync(new GetUserByEmailRequest { Email = email });

            // A null reply is thrown so that it ends in HandleException as an Unknown failure, the
            // same as an unexpected exception.
            if (response == null)
                throw new Exception();

            return response;
        }
        catch (Exception ex)
        {
            return HandleException<GetDataResponse>(ex);
        }
    }

    public async Task<Response<GetDataResponse>> CreateAsync(string email, string password, string firstName,
        string lastName, DateTime dateOfBirth, int gender)
    {
        try
        {
            // This is the same channel setup as GetByEmailAsync, repeated for each call; the using
            // declaration disposes the channel when the method returns, including after an
            // exception.
            using var channel = GrpcChannel.ForAddress(SystemConstants.MobileApiUrl, SystemConstants.GetGrpcChannelOptions());
            var interceptor = new AuthorizationHeaderInterceptorClient(_serviceProvider, false);
            var invoker = channel.Intercept(interceptor);
            var mobileUserService = invoker.CreateGrpcService<IUserService>();
            
            // The date of birth is sent as text in day-month-year form, so 5 March 1990 becomes
            // "05-03-1990".
            var response = await mobileUserService.CreateAsync(
                new CreateUserRequest
                {
                    Email = email,
                    FirstName = firstName,
                    LastName = lastName,
                    Password = password,
                    Gender = gender,
                    DateOfBirth = dateOfBirth.ToString("dd-MM-yyyy")
                });

            if (response == null)
                throw new Exception();

            return response;
        }
        catch (Exception ex)
        {
            return HandleException<GetDataResponse>(ex);
        }
    }
}
