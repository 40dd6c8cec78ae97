/*
 * Two login calls, each taking a code and a user ID and returning success as a bool.
 */
using System.Threading.Tasks;

namespace bravivan.mobile.data;

public interface IIdentityHubApiService
{
    Task<bool> LoginUsingIdentityAsync(string code, string userId);
    Task<bool> LoginUsingWebsiteAsync(string code, string userId);
}
