/*
 * Only full internet access from the platform's network state counts, so local or constrained
 * access returns false.
 */
using Microsoft.Maui.Networking;

namespace bravivan.mobile
{
    public class InternetService : IInternetService
    {
        public async Task<bool> IsInternetConnected()
        {
            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
            {
                return false;
            }

            return true;
        }
    }
}
