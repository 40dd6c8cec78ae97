// Stand-in for the backend Mobile API: goals, profile photos, averages and the login data the app syncs.
using System.Globalization;
using bravivan.shared.api.contract.model;
using bravivan.shared.api.contract.model.Mobile;
using bravivan.shared.api.contract.model.Scan;
using bravivan.shared.api.contract.model.User;
using bravivan.shared.api.contract.service.MobileApi;
using ProtoBuf.Grpc;

namespace MobileApi;

public class UserGoalService(Store store) : IUserGoalService
{
    public Task<Response<EmptyDataResponse>> CreateGoalAsync(CreateUserGoalRequest request, CallContext context = default)
    {
        lock (store.Sync)
        {
            var user = store.RequireUser(context);
            if (!DateTime.TryParseExact(request.CreatedDate, Store.DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out _))
                return Task.FromResult(Response<EmptyDataResponse>.Fail("error.message.invalid.input", 400, true));
            user.Goals.Add(new GetUserGoalResponse
            {
                GoalId = Guid.NewGuid().ToString(),
                UserId = user.UserId.ToString(),
                BodyMetricTypeId = request.BodyMetricTypeId,
                StartValue = request.StartValue,
                TargetValue = request.TargetValue,
                StartDate = request.CreatedDate
            });
            return Task.FromResult(Response<EmptyDataResponse>.Success(new EmptyDataResponse()));
        }
    }
}

public class UserProfilePhotoService(Store store) : IUserProfilePhotoService
{
    public Task<Response<EmptyDataResponse>> CreateAsync(CreateUserProfilePhotoRequest request, CallContext context = default)
    {
        lock (store.Sync)
        {
            var user = store.RequireUser(context);
            if (request.Photo is not { Length: > 0 })
                return Task.FromResult(Response<EmptyDataResponse>.Fail("error.message.invalid.input", 400, true));
            user.ProfilePhoto = new GetUserProfilePhotoResponse { UserId = user.UserId.ToString(), Photo = request.Photo, Thumbnail = request.Thumbnail };
            return Task.FromResult(Response<EmptyDataResponse>.Success(new EmptyDataResponse()));
        }
    }
}

public class MeasurementAverageService(Store store) : IMeasurementAverageService
{
    /// <summary>
    /// Per requested metric, the mean over stored readings of users of the same gender ("M"/"F" or 1/2)
    /// whose age at the reading falls in the same ten-year band as Age; a metric with no values has no entry.
    /// </summary>
    public Task<Response<List<GetMeasurementAverageResponse>>> GetAverageAsync(GetMeasurementAverageRequest request, CallContext context = default)
    {
        lock (store.Sync)
        {
            store.RequireUser(context);
            var gender = request.Gender?.Trim().ToUpperInvariant() switch { "M" or "1" => 1, "F" or "2" => 2, _ => 0 };
            var values = store.LiveReadings
                .Where(r => store.FindUser(r.UserId) is { } u && u.Gender == gender && u.AgeOn(r.CreatedDate) / 10 == request.Age / 10)
                .SelectMany(r => r.Reading.Measurements)
                .ToList();
            var averages = (request.BodyMetricTypeIds ?? new List<byte>()).Distinct()
                .Select(id => values.Where(m => m.BodyMetricTypeId == id).ToList())
                .Where(list => list.Count > 0)
                .Select(list => new GetMeasurementAverageResponse { BodyMetricTypeId = list[0].BodyMetricTypeId, AverageValue = list.Average(m => m.BodyMetricValue) })
                .ToList();
            return Task.FromResult(Response<List<GetMeasurementAverageResponse>>.Success(averages));
        }
    }
}

public class SyncLoginService(Store store) : ISyncLoginService
{
    /// <summary>The user's readings made after AfterDate (dd-MM-yyyy HH:mm:ss), with goals, unit and photo.</summary>
    public Task<Response<GetLoginDataResponse>> GetAsync(GetLoginDataRequest request, CallContext context = default)
    {
        lock (store.Sync)
        {
            var user = store.RequireUser(context);
            var after = DateTime.MinValue;
            if (!string.IsNullOrEmpty(request.AfterDate)
                && !DateTime.TryParseExact(request.AfterDate, Store.DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out after))
                return Task.FromResult(Response<GetLoginDataResponse>.Fail("error.message.invalid.input", 400, false));
            return Task.FromResult(Response<GetLoginDataResponse>.Success(new GetLoginDataResponse
            {
                Readings = store.LiveReadings.Where(r => r.UserId == user.UserId && r.CreatedDate > after)
                    .OrderBy(r => r.CreatedDate).Select(r => r.Reading).ToList(),
                Goals = user.Goals.ToList(),
                Unit = user.Unit,
                ProfilePhoto = user.ProfilePhoto
            }));
        }
    }
}
