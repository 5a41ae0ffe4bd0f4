// Stand-in for the licence's capability lookup: the licence is read by the program outside this
// library, and none is loaded here, so no feature is granted.
namespace GARTARO.C1
{
    public static class Caps
    {
        /// <summary>
        /// Whether the licence grants <paramref name="argFeature"/>; always false without a licence.
        /// </summary>
        public static bool Has(Feature argFeature)
        {
            return false;
        }
    }
}
