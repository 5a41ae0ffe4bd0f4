// Stand-in for the licence's capability lookup: it asks the capabilities of the licence in force
// (GlobalCapabilities), and as none is loaded here, no feature is granted.
namespace GARTARO.C1
{
    public static class Caps
    {
        /// <summary>
        /// Whether the licence grants <paramref name="argFeature"/>.
        /// </summary>
        public static bool Has(Feature argFeature)
        {
            return GlobalCapabilities.HasFeature(argFeature);
        }
    }
}
