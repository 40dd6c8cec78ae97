/*
 * Registers the mobile data layer with dependency injection: API wrappers, local database
 * services, token and cryptography helpers, and the gRPC clients the wrappers call. Every gRPC
 * client shares one singleton GrpcChannel to SystemConstants.MobileApiUrl. Each client is built
 * over that channel wrapped in an AuthorizationHeaderInterceptor, so its unary calls get a token,
 * a gzip header and a deadline. The interceptor flag is false for the password and email
 * verification clients and true for every other client here. ConfigureDataServices calls
 * ConfigureGrpcServices itself, so callers need only the former.
 */
using bravivan.shared.api.contract.service.MobileApi;
using bravivan.shared.security;
using Grpc.Core.Interceptors;
using Grpc.Net.Client;
using Microsoft.Extensions.DependencyInjection;
using ProtoBuf.Grpc.Client;

namespace bravivan.mobile.data
{
    public static class ServiceExtension
    {
        /// <summary>
        /// Every registration here is transient, so each resolution creates a new instance. If the
        /// same interface is registered again later, the later registration wins when a single
        /// service is resolved.
        /// </summary>
        public static void ConfigureDataServices(this IServiceCollection services)
        {
            services.AddTransient<IUserApiService, UserApiService>();
            services.AddTransient<IUserClientApiService, UserClientApiService>();
            services.AddTransient<IGoalApiService, GoalApiService>();
            services.AddTransient<ILocationApiService, LocationApiService>();
            services.AddTransient<IMeasurementAverageApiService, MeasurementAverageApiService>();
            services.AddTransient<ISyncLoginApiService, SyncLoginApiService>();
            services.AddTransient<IPasswordApiService, PasswordApiService>();
            services.AddTransient<IProfilePhotoApiService, ProfilePhotoApiService>();
            services.AddTransient<IEmailVerifyApiService, EmailVerifyApiService>();
            services.AddTransient<IMeasurementAverageDatabaseService, MeasurementAverageDatabaseService>();
            services.AddTransient<IReadingDatabaseService, ReadingDatabaseService>();
            services.AddTransient<IUserDatabaseService, UserDatabaseService>();
            services.AddTransient<ICityDatabaseService, CityDatabaseService>();
            services.AddTransient<ICountryDatabaseService, CountryDatabaseService>();
            services.AddTransient<IGoalDatabaseService, GoalDatabaseService>();
            services.AddTransient<ILocalizationDatabaseService, LocalizationDatabaseService>();
            services.AddTransient<ILocationDatabaseService, LocationDatabaseService>();
            services.AddTransient<IContactDatabaseService, ContactDatabaseService>();
            services.AddTransient<IStateDatabaseService, StateDatabaseService>();
            services.AddTransient<ILanguageDatabaseService, LanguageDatabaseService>();
            services.AddTransient<IUnitDatabaseService, UnitDatabaseService>();
            services.AddTransient<IUserUnitDatabaseService, UserUnitDatabaseService>();
            services.AddTransient<IConfigDatabaseService, ConfigDatabaseService>();
            services.AddTransient<IImageDatabaseService, ImageDatabaseService>();
            services.AddTransient<ISyncLogDatabaseService, SyncLogDatabaseService>();
            services.AddTransient<IResetDatabaseService, ResetDatabaseService>();
            services.AddTransient<ITokenDatabaseService, TokenDatabaseService>();
            services.AddTransient<IIdentityHubApiService, IdentityHubApiService>();
            // This is the ITokenService that every interceptor resolves from the provider on each
            // call. Without it, each gRPC call fails in GetRequiredService.
            services.AddTransient<ITokenService, TokenService>();
            // ICryptography maps to AES, which IdentityHubApiService uses to encrypt the user id
            // for the website login.
            services.AddTransient<ICryptography, AES>();

            // Registers the gRPC clients that the wrappers above depend on. The container resolves
            // lazily, so this can come after the registrations that need them.
            services.ConfigureGrpcServices();
        }
        public static void ConfigureGrpcServices(this IServiceCollection services)
        {
            // A single channel is reused by all clients, as GrpcChannel is designed for reuse. The
            // factory runs on first resolution with the URL and options from SystemConstants.
            services.AddSingleton(sp => GrpcChannel.ForAddress(SystemConstants.MobileApiUrl, SystemConstants.GetGrpcChannelOptions()));
            services.AddTransient<IUserService>(sp =>
            {
                var channel = sp.GetRequiredService<GrpcChannel>();
                // The interceptor receives the resolving provider sp, so ITokenService comes from
                // the same provider that builds this client. true is the isUserToken value
                // PopulateTokenAsync receives for these calls.
                var invoker = channel.Intercept(new AuthorizationHeaderInterceptor(sp, true));
                // CreateGrpcService from protobuf-net.Grpc builds a code-first client for the
                // interface over the intercepted invoker.
                return invoker.CreateGrpcService<IUserService>();
            });
            services.AddTransient<IUserLocationService>(sp =>
            {
                var channel = sp.GetRequiredService<GrpcChannel>();
                var invoker = channel.Intercept(new AuthorizationHeaderInterceptor(sp, true));
                return invoker.CreateGrpcService<IUserLocationService>();
            });
            services.AddTransient<IPasswordService>(sp =>
            {
                var channel = sp.GetRequiredService<GrpcChannel>();
                // false is passed here, so password calls request the token PopulateTokenAsync
                // returns for false; email verification below does the same.
                var invoker = channel.Intercept(new AuthorizationHeaderInterceptor(sp, false));
                return invoker.CreateGrpcService<IPasswordService>();
            });
            services.AddTransient<IEmailVerifyService>(sp =>
            {
                var channel = sp.GetRequiredService<GrpcChannel>();
                var invoker = channel.Intercept(new AuthorizationHeaderInterceptor(sp, false));
                return invoker.CreateGrpcService<IEmailVerifyService>();
            });
            services.AddTransient<IMeasurementAverageService>(sp =>
            {
                var channel = sp.GetRequiredService<GrpcChannel>();
                var invoker = channel.Intercept(new AuthorizationHeaderInterceptor(sp, true));
                return invoker.CreateGrpcService<IMeasurementAverageService>();
            });
            services.AddTransient<IReadingService>(sp =>
            {
                var channel = sp.GetRequiredService<GrpcChannel>();
                var invoker = channel.Intercept(new AuthorizationHeaderInterceptor(sp, true));
                return invoker.CreateGrpcService<IReadingService>();
            });
            services.AddTransient<IUserGoalService>(sp =>
            {
                var channel = sp.GetRequiredService<GrpcChannel>();
                var invoker = channel.Intercept(new AuthorizationHeaderInterceptor(sp, true));
                return invoker.CreateGrpcService<IUserGoalService>();
            });

            // Each factory repeats the same three steps: get the shared channel, wrap it in an
            // interceptor, create the client. A new client registered without the interceptor
            // would send calls with no authorization header, gzip header or deadline.
            services.AddTransient<ISyncLoginService>(sp =>
            {
                var channel = sp.GetRequiredService<GrpcChannel>();
                var invoker = channel.Intercept(new AuthorizationHeaderInterceptor(sp, true));
                return invoker.CreateGrpcService<ISyncLoginService>();
            });

            services.AddTransient<IUserProfilePhotoService>(sp =>
            {
                var channel = sp.GetRequiredService<GrpcChannel>();
                var invoker = channel.Intercept(new AuthorizationHeaderInterceptor(sp, true));
                return invoker.CreateGrpcService<IUserProfilePhotoService>();
            });
        }

    }
}
