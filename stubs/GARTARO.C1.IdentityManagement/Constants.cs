// Stand-in for the sign-in client's constants: the timeout of an interactive sign-in.
namespace GARTARO.C1.IdentityManagement
{
    /// <summary>
    /// Constants of the sign-in client.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// 180 minutes, in seconds: how long an interactive sign-in may take.
        /// </summary>
        public const int C_180_MINUTES_CONNECTION_TIMEOUT = 180 * 60;
    }
}
