// Stand-in for the backend Mobile API and the identity hub: builds the server, its gRPC(-Web) services,
// the kiosk's reading upload and the hub's two logins, on one plain HTTP/1.1 port.
using System.Globalization;
using bravivan.shared.api.contract.model.Scan;
using bravivan.shared.security;
using Grpc.AspNetCore.Web;
using ProtoBuf.Grpc.Server;

namespace MobileApi;

public static class MobileApiServer
{
    public const string DefaultUrl = "http://127.0.0.1:5080";
    /// <summary>The same literal as the app's SystemConstants.IdentityHubUrlSecurityKey.</summary>
    public const string DefaultHubSecurityKey = "bravivan-identity-hub-key";

    /// <summary>Starts the server (--urls, else DefaultUrl) and returns it running; its Store is in its services.</summary>
    public static async Task<WebApplication> StartAsync(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        if (string.IsNullOrEmpty(builder.Configuration["urls"]))
            builder.WebHost.UseUrls(DefaultUrl);
        builder.Services.AddSingleton(new Store(builder.Configuration["IDENTITY_HUB_SECURITY_KEY"] ?? DefaultHubSecurityKey, builder.Configuration.GetValue("MASS_UNIT_ID", 1)));
        builder.Services.AddCodeFirstGrpc();

        var app = builder.Build();
        app.UseGrpcWeb(new GrpcWebOptions { DefaultEnabled = true });
        app.MapGrpcService<AuthenticateService>();
        app.MapGrpcService<UserService>();
        app.MapGrpcService<EmailVerifyService>();
        app.MapGrpcService<PasswordService>();
        app.MapGrpcService<UserLocationService>();
        app.MapGrpcService<UserGoalService>();
        app.MapGrpcService<UserProfilePhotoService>();
        app.MapGrpcService<MeasurementAverageService>();
        app.MapGrpcService<SyncLoginService>();
        app.MapPost("/kiosk/reading", PostReading);
        app.MapGet("/hub2/Login", (string code, string securityKey, string userId, Store store) =>
            HubLogin(store, code, securityKey, userId, "identity hub"));
        app.MapGet("/hub/identity/login", (string code1, string code2, string code3, Store store) =>
            HubLogin(store, code2, code1, new AES().Decrypt(code3, code2), "website hub"));

        await app.StartAsync();
        return app;
    }

    /// <summary>
    /// A reading as a kiosk sends it, for the user with that email. CreatedDate (UTC, dd-MM-yyyy HH:mm:ss)
    /// defaults to now, ReadingId and KioskId to new GUIDs; a reading sent again with its ReadingId
    /// replaces the stored one (with DeletedDate set, it is deleted). It completes the user's open goals it reaches.
    /// </summary>
    private static IResult PostReading(string email, CreateReadingRequest request, Store store)
    {
        var now = DateTime.UtcNow;
        var created = new DateTime(now.Ticks - now.Ticks % TimeSpan.TicksPerSecond, DateTimeKind.Utc);
        var readingId = Guid.NewGuid();
        var kioskId = Guid.NewGuid();
        if (!string.IsNullOrEmpty(request.CreatedDate)
                && !DateTime.TryParseExact(request.CreatedDate, Store.DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out created)
            || !string.IsNullOrEmpty(request.ReadingId) && !Guid.TryParse(request.ReadingId, out readingId)
            || !string.IsNullOrEmpty(request.KioskId) && !Guid.TryParse(request.KioskId, out kioskId))
            return Results.BadRequest($"CreatedDate must be {Store.DateFormat}; ReadingId and KioskId GUIDs");

        lock (store.Sync)
        {
            var user = store.FindUser(email);
            if (user == null)
                return Results.NotFound($"No user {email}");

            var reading = new GetReadingResponse
            {
                ReadingId = readingId.ToString(),
                KioskId = kioskId.ToString(),
                DeviceTypeId = request.DeviceTypeId,
                CreatedDate = created.ToString(Store.DateFormat, CultureInfo.InvariantCulture),
                ReadingTypeId = request.ReadingTypeId,
                Measurements = (request.Measurements ?? new()).Select(m => new GetReadingMeasurementModel
                    { BodyMetricTypeId = m.BodyMetricTypeId, BodyMetricValue = m.BodyMetricValue }).ToList()
            };
            var deleted = !string.IsNullOrEmpty(request.DeletedDate);
            store.Readings.RemoveAll(r => r.Reading.ReadingId == reading.ReadingId);
            store.Readings.Add(new StoredReading(user.UserId, created, deleted, reading));

            foreach (var goal in deleted ? [] : user.Goals.Where(g => string.IsNullOrEmpty(g.CompletedDate)))
            {
                var value = reading.Measurements.FirstOrDefault(m => m.BodyMetricTypeId == goal.BodyMetricTypeId)?.BodyMetricValue;
                var reached = goal.TargetValue < goal.StartValue ? value <= goal.TargetValue : value >= goal.TargetValue;
                if (reached && created >= DateTime.ParseExact(goal.StartDate, Store.DateFormat, CultureInfo.InvariantCulture))
                    goal.CompletedDate = reading.CreatedDate;
            }

            Console.WriteLine($"[kiosk] reading {reading.ReadingId} ({reading.Measurements.Count} measurements) {(deleted ? "deleted" : "stored")} for {user.Email}");
            return Results.Ok(new { reading.ReadingId });
        }
    }

    /// <summary>With the right security key, records that kiosk session code is now signed in as the user.</summary>
    private static IResult HubLogin(Store store, string code, string securityKey, string userId, string hub)
    {
        lock (store.Sync)
        {
            if (securityKey != store.HubSecurityKey)
            {
                Console.WriteLine($"[{hub}] refused session {code}: wrong security key");
                return Results.Unauthorized();
            }
            var user = Guid.TryParse(userId, out var id) ? store.FindUser(id) : null;
            if (user == null)
                return Results.NotFound($"No user {userId}");
            store.HubLogins[code] = user.UserId;
            Console.WriteLine($"[{hub}] kiosk session {code} is now signed in as {user.Email} ({user.UserId})");
            return Results.Ok();
        }
    }
}
