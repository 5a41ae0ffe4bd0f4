// Stand-in for the capabilities of the licence in force: the licence is read by the program outside
// this library, and none is loaded here, so no feature is granted.
using GARTARO.C1.Core.License.Interfaces;

namespace GARTARO.C1
{
    public static class GlobalCapabilities
    {
        /// <summary>
        /// The capabilities of the licence in force.
        /// </summary>
        public static ICapabilities Instance { get; } = new NoLicenseCapabilities();

        /// <summary>
        /// Whether the licence grants <paramref name="argFeature"/>.
        /// </summary>
        public static bool HasFeature(Feature argFeature)
        {
            return Instance.HasFeature(argFeature);
        }

        /// <summary>
        /// The capabilities without a licence: none.
        /// </summary>
        private class NoLicenseCapabilities : ICapabilities
        {
            public bool HasFeature(Feature argFeature)
            {
                return false;
            }
        }
    }
}
