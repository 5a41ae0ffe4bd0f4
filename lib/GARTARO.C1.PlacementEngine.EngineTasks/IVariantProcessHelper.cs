using GARTARO.C1.Core;

namespace GARTARO.C1.PlacementEngine.EngineTasks
{
    /// <summary>
    /// Prepares variants for processing.
    /// </summary>
    public interface IVariantProcessHelper
    {
        /// <summary>
        /// Creates the variant's proxy when it has none; false when no proxy exists and none could be made.
        /// </summary>
        bool CreateProxyForVariantIfNeeded(IVariant argVariant);
    }
}
