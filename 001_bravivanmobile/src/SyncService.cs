/*
 * Pulls a user's cloud data into the local database after login. SyncDatabaseForLoginAsync finds
 * the local user and calls the sync login API with that user's cloud id. When the reply succeeds
 * with data, it saves readings, contact, goals, unit choice and profile photo through the matching
 * database services, then has the location service download locations. Being offline or having no
 * linked cloud user counts as success with no data, and any exception becomes an Unknown failure.
 */
using bravivan.mobile.data;
using bravivan.mobile.data.Database.Model;
using bravivan.shared.api.contract.model;
using bravivan.shared.api.contract.model.Mobile;

namespace bravivan.mobile;

public class SyncService(
    IUserDatabaseService userDatabaseService,
    IGoalDatabaseService goalDatabaseService,
    IContactDatabaseService contactDatabaseService,
    IReadingDatabaseService readingDatabaseService,
    IUserUnitDatabaseService userUnitDatabaseService,
    ILocationService locationService,
    ISyncLoginApiService syncLoginApiService,
    IInternetService internetService)
    : ISyncService
{
    public async Task<Response<GetLoginDataResponse>> SyncDatabaseForLoginAsync(Guid userId)
    {
        // Offline is not an error: the caller gets a success with no data, and nothing local is
        // touched.
        if (!await internetService.IsInternetConnected()) return Response<GetLoginDataResponse>.Success();

        try
        {
            var user = await userDatabaseService.GetUserByIdAsync(userId);

            // Only users linked to a cloud account can be synced; a missing user or cloud id is
            // also a successful no-op.
            if (user == null || user.CloudUserId == null) return Response<GetLoginDataResponse>.Success();

            var reading = await readingDatabaseService.GetLatestReadingAsync();

            // The newest stored reading's creation time is sent in the same dd-MM-yyyy HH:mm:ss
            // form used to parse dates below; with no stored readings the argument is null.
            var response = await syncLoginApiService.GetAsync(user.CloudUserId.Value, reading?.CreatedDate.ToString("dd-MM-yyyy HH:mm:ss"));

            // Local data is written only when the call succeeded and carried data; otherwise the
            // API response is returned as is.
            if (response.Data != null && response.IsSuccessful)
            {
                // The download status is set before any data is written, so it stays set if a
                // later step throws.
                await userDatabaseService.UpdateDownloadStatusAsync(userId);
                
                if (response.Data.Readings != null && response.Data.Readings.Any())
                {
                    var readings = new List<ReadingDbModel>(response.Data.Readings.Count);
                    // Dates and ids arrive as strings and are parsed here, and a malformed value
                    // sends the whole method to the catch. Measurements get fresh local ids.
                    response.Data.Readings.ForEach(r =>
                    {
                        readings.Add(new ReadingDbModel
                        {
                            CreatedDate = DateTime.ParseExact(r.CreatedDate, "dd-MM-yyyy HH:mm:ss", null),
                            DeviceTypeId = r.DeviceTypeId,
                            ReadingTypeId = r.ReadingTypeId,
                            ReadingId = Guid.Parse(r.ReadingId),
                            KioskId = Guid.Parse(r.KioskId),
                            Measurements = r.Measurements.Select(m => new MeasurementDbModel
                            {
                                BodyMetricTypeId = m.BodyMetricTypeId,
                                BodyMetricValue = m.BodyMetricValue,
                                MeasurementId = Guid.NewGuid()
                            }).ToList()
                        });
                    });

                    await readingDatabaseService.CreateAsync(readings);
                }

                if (response.Data.Contact != null)
                    await contactDatabaseService.CreateAsync(userId, response.Data.Contact.CityId,
                        response.Data.Contact.StateId, response.Data.Contact.CountryId, user.CloudUserId.Value,
                        response.Data.Contact.PostCode);

                if (response.Data.Goals != null)
                    foreach (var g in response.Data.Goals)
                    {
                        // A null or empty completion date is stored as null, but the start date is
                        // parsed unconditionally.
                        var completedDate = !string.IsNullOrEmpty(g.CompletedDate)
                            ? DateTime.ParseExact(g.CompletedDate, "dd-MM-yyyy HH:mm:ss", null)
                            : (DateTime?)null;

                        await goalDatabaseService.CreateAsync(Guid.Parse(g.GoalId), userId, user.CloudUserId.Value,
                            g.BodyMetricTypeId, g.StartValue, g.TargetValue,
                            DateTime.ParseExact(g.StartDate, "dd-MM-yyyy HH:mm:ss", null), completedDate);
                    }

                if (response.Data.Unit != null)
                {
                    await userUnitDatabaseService.CreateAsync(userId, user.CloudUserId.Value,
                        response.Data.Unit.MassUnitId, response.Data.Unit.LengthUnitId);

                    await userDatabaseService.UpdateUnitStatusAsync(userId, true);
                }

                if (response.Data.ProfilePhoto != null) 
                    await userDatabaseService.UpdatePhotoAsync(response.Data.ProfilePhoto.Photo, response.Data.ProfilePhoto.Thumbnail, false);

                await locationService.DownloadLocationAsync(userId, user.CloudUserId.Value);
            }

            return response;
        }
        catch (Exception ex)
        {
            // Errors are reported, and the caller gets a failure with no data.
            SentrySdk.CaptureException(ex);
        }

        // Reached only through the catch, because every path inside the try returns.
        return Response<GetLoginDataResponse>.Fail("Unknown", (int)ApiInternalStatusCode.Unknown, true);
    }
}
