// Stand-in for Android's network state behind MAUI Essentials' Connectivity: Internet, or the
// NetworkAccess value named by the NETWORK_ACCESS setting (e.g. None), read at each check.
using Microsoft.Maui.Networking;

namespace bravivan.stubs.Platform;

internal sealed class StandInConnectivity : IConnectivity
{
    public NetworkAccess NetworkAccess => Environment.GetEnvironmentVariable("NETWORK_ACCESS") is { Length: > 0 } access
        ? Enum.Parse<NetworkAccess>(access, ignoreCase: true)
        : NetworkAccess.Internet;

    public IEnumerable<ConnectionProfile> ConnectionProfiles => throw new NotSupportedException("The app reads no connection profiles.");

    public event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged
    {
        add { }
        remove { }
    }
}
