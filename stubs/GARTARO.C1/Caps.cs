// Stand-in for the licence's capability check (licence server): no licence is verified here, so it
// grants no feature.
namespace GARTARO.C1
{
    public static class Caps
    {
        public static bool Has(Feature argFeature)
        {
            return false;
        }
    }
}
