/*
 * Fetches login data for a user from the remote sync service, turning any thrown exception into a
 * failed Response through BaseApiService.
 */
using bravivan.shared.api.contract.model;
using bravivan.shared.api.contract.model.Mobile;
using bravivan.shared.api.contract.service.MobileApi;

namespace bravivan.mobile.data;

public class SyncLoginApiService : BaseApiService, ISyncLoginApiService
{
    private ISyncLoginService _syncLoginMobileApiService;

    public SyncLoginApiService(ISyncLoginService syncLoginMobileApiService)
    {
        _syncLoginMobileApiService = syncLoginMobileApiService;
    }

    public async Task<Response<GetLoginDataResponse>> GetAsync(Guid userId, string latestReadingDate)
    {
        try
        {
            // With no stored reading date, a fixed early date is sent instead, formatted as
            // "01-01-2000 00:00:00", so the request always carries an AfterDate in day-month-year
            // form.
            if (string.IsNullOrEmpty(latestReadingDate))
                latestReadingDate = new DateTime(2000, 1, 1).ToString("dd-MM-yyyy HH:mm:ss");
            
            return await _syncLoginMobileApiService.GetAsync(new GetLoginDataRequest
            {
                UserId = userId.ToString(),
                AfterDate = latestReadingDate,
                PhysiqueDetail = false
            });
        }
        catch (Exception ex)
        {
            return HandleException<GetLoginDataResponse>(ex);
        }
    }
}
