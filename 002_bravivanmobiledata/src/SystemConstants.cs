/*
 * Holds the app-wide settings used to reach the Mobile API: service URLs read from environment
 * variables with a local fallback, the channel options for gRPC-Web calls, and the table of
 * information pages. Each call to GetGrpcChannelOptions builds new options with a handler of their
 * own. InfoPageRecords maps each /bravivan/info/{key} page to its title key, its content key and
 * the page it belongs to. The Compare, Goal and Track entries share one content key per kind,
 * while each Index entry has its own. Bone has no Goal entry, and the last three measures have
 * only an Index entry.
 */
using bravivan.shared.constant.enums;
using Grpc.Net.Client;
using Grpc.Net.Client.Web;

namespace bravivan.mobile;

/// <summary>
/// The static readonly fields are set once, when the class is first used, so changing an
/// environment variable later has no effect. The const members are copied into the code that uses
/// them.
/// </summary>
public static class SystemConstants
{
    /// <summary>
    /// Where the Mobile API and the identity hubs are reached; each setting is read here only.
    /// </summary>
    public static readonly string MobileApiUrl = Environment.GetEnvironmentVariable("MOBILE_API_URL") ?? "http://127.0.0.1:5080";
    /// <summary>
    /// With none of the three variables set, all three URLs fall back to the same local default.
    /// </summary>
    public static readonly string IdentityHubUrl = Environment.GetEnvironmentVariable("IDENTITY_HUB_URL") ?? "http://127.0.0.1:5080";
    public static readonly string WebsiteIdentityHubUrl = Environment.GetEnvironmentVariable("WEBSITE_IDENTITY_HUB_URL") ?? "http://127.0.0.1:5080";
    public const string IdentityHubUrlSecurityKey = "bravivan-identity-hub-key";

    /// <summary>
    /// Their UTF-8 bytes are the AES key (32 bytes) and IV (16 bytes) of EncryptionHelper.
    /// </summary>
    public const string EncryptionKey = "bravivanLocalDatabaseKey32Bytes!";
    public const string Iv = "bravivanLocalIv!";

    public const int GRPCDeadLineInSecond = 30;
    /// <summary>
    /// Casting the enum value to int gives a compile-time constant, usable wherever a constant is
    /// required, such as a case label.
    /// </summary>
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
    /// The pages behind /bravivan/info/{key}: title (TextResource) and content (InfoResource) keys, and
    /// the page that links to it, where the back button goes.
    /// </summary>
    public static readonly List<InfoPageRecord> InfoPageRecords =
    [
        new("BMIIndex", "BMI.Title", "BMI.Html", "/bmi/index"),
        new("BMICompare", "BMI.Compare.Title", "Compare.Html", "/bmi/compare"),
        new("BMIGoal", "BMI.Goal.Title", "Goal.Html", "/bmi/goal"),
        new("BMITrack", "BMI.Track.Title", "Track.Html", "/bmi/track"),
        new("BMRIndex", "BMR.Title", "BMR.Html", "/bmr/index"),
        new("BMRCompare", "BMR.Compare.Title", "Compare.Html", "/bmr/compare"),
        new("BMRGoal", "BMR.Goal.Title", "Goal.Html", "/bmr/goal"),
        new("BMRTrack", "BMR.Track.Title", "Track.Html", "/bmr/track"),
        new("BoneIndex", "Bone.Title", "Bone.Html", "/bone/index"),
        new("BoneCompare", "Bone.Compare.Title", "Compare.Html", "/bone/compare"),
        new("BoneTrack", "Bone.Track.Title", "Track.Html", "/bone/track"),
        new("FatIndex", "Fat.Title", "Fat.Html", "/fat/index"),
        new("FatCompare", "Fat.Compare.Title", "Compare.Html", "/fat/compare"),
        new("FatGoal", "Fat.Goal.Title", "Goal.Html", "/fat/goal"),
        new("FatTrack", "Fat.Track.Title", "Track.Html", "/fat/track"),
        new("FatFreeIndex", "FatFree.Title", "FatFree.Html", "/fatfree/index"),
        new("FatFreeCompare", "FatFree.Compare.Title", "Compare.Html", "/fatfree/compare"),
        new("FatFreeGoal", "FatFree.Goal.Title", "Goal.Html", "/fatfree/goal"),
        new("FatFreeTrack", "FatFree.Track.Title", "Track.Html", "/fatfree/track"),
        new("LegMuscleScoreIndex", "LegMuscleScore.Title", "LegMuscleScore.Html", "/legMuscleScore/index"),
        new("LegMuscleScoreCompare", "LegMuscleScore.Compare.Title", "Compare.Html", "/legMuscleScore/compare"),
        new("LegMuscleScoreGoal", "LegMuscleScore.Goal.Title", "Goal.Html", "/legMuscleScore/goal"),
        new("LegMuscleScoreTrack", "LegMuscleScore.Track.Title", "Track.Html", "/legMuscleScore/track"),
        new("MetabolicAgeIndex", "MetabolicAge.Title", "MetabolicAge.Html", "/metabolicAge/index"),
        new("MetabolicAgeCompare", "MetabolicAge.Compare.Title", "Compare.Html", "/metabolicAge/compare"),
        new("MetabolicAgeGoal", "MetabolicAge.Goal.Title", "Goal.Html", "/metabolicAge/goal"),
        new("MetabolicAgeTrack", "MetabolicAge.Track.Title", "Track.Html", "/metabolicAge/track"),
        new("MuscleIndex", "Muscle.Title", "Muscle.Html", "/muscle/index"),
        new("MuscleCompare", "Muscle.Compare.Title", "Compare.Html", "/muscle/compare"),
        new("MuscleGoal", "Muscle.Goal.Title", "Goal.Html", "/muscle/goal"),
        new("MuscleTrack", "Muscle.Track.Title", "Track.Html", "/muscle/track"),
        new("VisceralFatIndex", "VisceralFat.Title", "VisceralFat.Html", "/visceralFat/index"),
        new("VisceralFatCompare", "VisceralFat.Compare.Title", "Compare.Html", "/visceralFat/compare"),
        new("VisceralFatGoal", "VisceralFat.Goal.Title", "Goal.Html", "/visceralFat/goal"),
        new("VisceralFatTrack", "VisceralFat.Track.Title", "Track.Html", "/visceralFat/track"),
        new("WaterIndex", "Water.Title", "Water.Html", "/water/index"),
        new("WaterCompare", "Water.Compare.Title", "Compare.Html", "/water/compare"),
        new("WaterGoal", "Water.Goal.Title", "Goal.Html", "/water/goal"),
        new("WaterTrack", "Water.Track.Title", "Track.Html", "/water/track"),
        new("WeightIndex", "Weight.Title", "Weight.Html", "/weight/index"),
        new("WeightCompare", "Weight.Compare.Title", "Compare.Html", "/weight/compare"),
        new("WeightGoal", "Weight.Goal.Title", "Goal.Html", "/weight/goal"),
        new("WeightTrack", "Weight.Track.Title", "Track.Html", "/weight/track"),
        new("PhaseAngleIndex", "PhaseAngle.Title", "PhaseAngle.Html", "/phaseangle/index"),
        new("PhysiqueScoreIndex", "PhysiqueScore.Title", "PhysiqueScore.Html", "/physiquescore/index"),
        new("BravivanScoreIndex", "BravivanScore.Title", "BravivanScore.Html", "/bravivanscore/index"),
    ];
}

/// <summary>
/// A positional record: every entry above gives its four values in this order, and records compare
/// by value.
/// </summary>
public record InfoPageRecord(string Key, string TitleKey, string ContentHtmlKey, string Url);
