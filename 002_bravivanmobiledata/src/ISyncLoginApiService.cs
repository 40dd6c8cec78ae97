/*
 * Declares one API call that fetches login data for a user id, with the latest reading date passed
 * as a string.
 */
using bravivan.shared.api.contract.model.Mobile;
using bravivan.shared.api.contract.model;

namespace bravivan.mobile.data;

public interface ISyncLoginApiService
{
    Task<Response<GetLoginDataResponse>> GetAsync(Guid userId, string latestReadingDate);
}
