/*
 * Asynchronous contract for logging in with a code and a website flag, returning a bool.
 */
namespace bravivan.mobile
{
    public interface IIdentityHubService
    {
        Task<bool> LoginWithCodeAsync(string code, bool website);
    }
}
