using bravivan.mobile.model;
using bravivan.shared.api.contract.model;
using bravivan.shared.metric;

namespace bravivan.mobile
{
    public interface IIdentityHubService
    {
        /// <summary>
        /// The website flag is passed through to the login call along with the code.
        /// </summary>
        Task<bool> LoginWithCodeAsync(string code, bool website);
    }
}
