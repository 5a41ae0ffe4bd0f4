using System.Net.NetworkInformation;

namespace GARTARO.C1.IdentityManagement
{
    /// <summary>
    /// Tells whether the computer is connected to a network before online services are called.
    /// </summary>
    public static class NetworkStatusHelper
    {
        public static bool IsConnectedToNetwork()
        {
            return NetworkInterface.GetIsNetworkAvailable();
        }
    }
}
