/*
 * Contract that syncs the database for login by user id and returns login data.
 */
using bravivan.shared.api.contract.model;
using bravivan.shared.api.contract.model.Mobile;

namespace bravivan.mobile
{
    public interface ISyncService
    {
        Task<Response<GetLoginDataResponse>> SyncDatabaseForLoginAsync(Guid userId);
    }
}
