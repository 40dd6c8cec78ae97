/*
 * Registers the mobile services with the dependency container and sets up the SQLite database
 * context at the given path. Most services are transient, so each resolution gets a new instance.
 * The time zone, unit calculation, database, internet and mapper services are shared singletons.
 */
using AutoMapper;
using bravivan.mobile.data.Database;
using bravivan.shared.security;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

namespace bravivan.mobile
{
    public static class ServiceExtension
    {
        public static void ConfigureServices(this IServiceCollection services, string databasePath)
        {
            services.AddTransient<IUserService, UserService>();
            services.AddTransient<IUserClientService, UserClientService>();
            services.AddTransient<IReadingService, ReadingService>();
            services.AddTransient<IGoalService, GoalService>();
            services.AddTransient<ILocationService, LocationService>();
            services.AddTransient<ISyncService, SyncService>();
            services.AddTransient<IUserUnitService, UserUnitService>();
            services.AddTransient<IUserProfilePhotoService, UserProfilePhotoService>();
            services.AddSingleton<ITimeZoneService, TimeZoneService>();
            services.AddSingleton<IUnitCalculateService, UnitCalculateService>();
            services.AddTransient<IPasswordService, PasswordService>();
            services.AddTransient<IMeasurementAverageService, MeasurementAverageService>();
            services.AddTransient<IIdentityHubService, IdentityHubService>();
            services.AddTransient<IEmailVerifyService, EmailVerifyService>();

            services.AddSingleton<IDatabaseService, DatabaseService>();

            services.AddSingleton<IInternetService, InternetService>();

            // Registers the existing mapper instance exposed by the configuration class rather
            // than building one per resolution.
            services.AddSingleton<IMapper>(AutoMapperConfig.Mapper);

            services.AddTransient<ICryptography, AES>();

            // Both the context and its options use singleton lifetimes, so one MobileDbContext
            // instance is shared by every service that resolves it.
            services.AddEntityFrameworkSqlite().AddDbContext<MobileDbContext>((options) =>
            {
                options.UseSqlite($"Data Source={databasePath}");
            }, ServiceLifetime.Singleton, ServiceLifetime.Singleton);
        }
    }
}
