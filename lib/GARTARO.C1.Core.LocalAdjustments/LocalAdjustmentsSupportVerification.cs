using GARTARO.C1.ImageCoreWrapper.LocalAdjustments;
using GARTARO.ModelCoreWrapper;

namespace GARTARO.C1.Core.LocalAdjustments
{
    public static class LocalAdjustmentsSupportVerification
    {
        /// <summary>
        /// Healing needs the variant's processing engine; a variant without one can take every
        /// other method.
        /// </summary>
        public static bool IsMethodAllowed(CoreCloneMethod argMethod, CoProcessingEngine? argProcessingEngine)
        {
            return argMethod != CoreCloneMethod.Heal || argProcessingEngine != null;
        }
    }
}
