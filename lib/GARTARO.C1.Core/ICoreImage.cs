using GARTARO.C1.Common;
using GARTARO.C1.Core.LocalAdjustments;

namespace GARTARO.C1.Core
{
    /// <summary>
    /// The image of a variant in the image core.
    /// </summary>
    public interface ICoreImage
    {
        void ConvertWhiteBalanceToTemperatureAndTint(ColorRGB argWhiteBalance, out float argTemperature, out float argTint);

        void ConvertTemperatureAndTintToWhiteBalance(float argTemperature, float argTint, out ColorRGB argWhiteBalance);

        void FillLayerMask(CoreLocalAdjustmentsLayer argLayer);

        void ClearLayerMask(CoreLocalAdjustmentsLayer argLayer);

        void InvertLayerMask(CoreLocalAdjustmentsLayer argLayer);

        void RasterizeLayerMask(CoreLocalAdjustmentsLayer argLayer, bool argIsPreview);

        void CopyLayerMask(CoreLocalAdjustmentsLayer argSourceLayer, CoreLocalAdjustmentsLayer argTargetLayer);
    }
}
