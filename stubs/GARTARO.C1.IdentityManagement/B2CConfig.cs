// Stand-in for the sign-in client's settings: only the client version that an activation request carries.
using System.Reflection;

namespace GARTARO.C1.IdentityManagement
{
    /// <summary>
    /// Settings of the sign-in client.
    /// </summary>
    public static class B2CConfig
    {
        /// <summary>
        /// The major and minor version of the running program, as "major.minor".
        /// </summary>
        public static string ClientMajorMinorVersionString
        {
            get
            {
                var version = (Assembly.GetEntryAssembly() ?? typeof(B2CConfig).Assembly).GetName().Version;
                return version.Major + "." + version.Minor;
            }
        }
    }
}
