using GARTARO.C1.Core.LocalAdjustments;

namespace GARTARO.C1.ViewModels.ExtensionMethods
{
    public static class LocalAdjustmentsLayerCollectionExtensions
    {
        /// <summary>
        /// A variant holds at most 16 layers, the background included.
        /// </summary>
        internal const int c_maxLayersWithBackground = 16;

        public static bool CanMoreLayersBeAdded(this ILocalAdjustmentsLayerCollection argLayers, int argLayersToAdd)
        {
            return argLayers.Count + 1 + argLayersToAdd <= c_maxLayersWithBackground;
        }
    }
}
