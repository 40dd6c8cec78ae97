/*
 * Contract to download a user's location, given both a user id and a cloud user id.
 */
using bravivan.shared.api.contract.model;
using bravivan.shared.api.contract.model.Identity;

namespace bravivan.mobile
{
    public interface ILocationService
    {
        Task<Response<GetUserLocationResponse>>
            DownloadLocationAsync(Guid userId, Guid cloudUserId);
    }
}
