/*
 * API call that fetches a user's location by user ID string.
 */
using System.Threading.Tasks;
using bravivan.shared.api.contract.model;
using bravivan.shared.api.contract.model.Identity;

namespace bravivan.mobile.data;

public interface ILocationApiService
{
    Task<Response<GetUserLocationResponse>> GetAsync(string userId);
}
