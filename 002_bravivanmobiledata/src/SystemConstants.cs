using bravivan.shared.constant.enums;
using Grpc.Net.Client;
using Grpc.Net.Client.Web;

namespace bravivan.mobile;

public static class SystemConstants
{
    /// <summary>
    /// Where the Mobile API and the identity hubs are reached; each setting is read here only.
    /// </summary>
    public static readonly string MobileApiUrl = Environment.GetEnvironmentVariable("MOBILE_API_URL") ?? "http://127.0.0.1:5080";
    public static readonly string IdentityHubUrl = Environment.GetEnvironmentVariable("IDENTITY_HUB_URL") ?? "http://127.0.0.1:5080";
    public static readonly string WebsiteIdentityHubUrl = Environment.GetEnvironmentVariable("WEBSITE_IDENTITY_HUB_URL") ?? "http://127.0.0.1:5080";
    public const string IdentityHubUrlSecurityKey = "bravivan-identity-hub-key";

    /// <summary>
    /// Their UTF-8 bytes are the AES key (32 bytes) and IV (16 bytes) of EncryptionHelper.
    /// </summary>
    public const string EncryptionKey = "bravivanLocalDatabaseKey32Bytes!";
    public const string Iv = "bravivanLocalIv!";

    public const int GRPCDeadLineInSecond = 30;
    public const int BloodPressureDeviceTypeId = (int)DeviceType.BloodPressure;

    /// <summary>
    /// gRPC-Web over HTTP/1.1, so one plain HTTP port serves the gRPC calls and the hub.
    /// </summary>
    public static GrpcChannelOptions GetGrpcChannelOptions() => new()
    {
        HttpHandler = new GrpcWebHandler(GrpcWebMode.GrpcWeb, new HttpClientHandler()),
        HttpVersion = System.Net.HttpVersion.Version11
    };

    /// <summary>
    /// The pages behind /bravivan/info/{key}: title and content resource keys, and the page to go
    /// back to.
    /// </summary>
    public static readonly List<InfoPageRecord> InfoPageRecords = new();
}

public record InfoPageRecord(string Key, string TitleKey, string ContentHtmlKey, string Url);
