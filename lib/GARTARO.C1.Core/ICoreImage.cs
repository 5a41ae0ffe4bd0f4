using System.ComponentModel;

using GARTARO.C1.Common;
using GARTARO.C1.Core.LocalAdjustments;

namespace GARTARO.C1.Core
{
    /// <summary>
    /// The image of a variant in the image core.
    /// </summary>
    public interface ICoreImage : INotifyPropertyChanged
    {
        void ConvertWhiteBalanceToTemperatureAndTint(ColorRGB argWhiteBalance, out float argTemperature, out float argTint);

        void ConvertTemperatureAndTintToWhiteBalance(float argTemperature, float argTint, out ColorRGB argWhiteBalance);

        string Aperture { get; }

        string ShutterSpeed { get; }

        string ISO { get; }

        string FocalLength { get; }
        string DisplayNameWithExtension { get; }

        /// <summary>The extension of the image file, with its dot.</summary>
        string FileNameExtension { get; }

        string PathToImageDirectory { get; }

        IFileNode? ImageFileNode { get; }
        void FillLayerMask(CoreLocalAdjustmentsLayer argLayer);

        void ClearLayerMask(CoreLocalAdjustmentsLayer argLayer);

        void InvertLayerMask(CoreLocalAdjustmentsLayer argLayer);

        void RasterizeLayerMask(CoreLocalAdjustmentsLayer argLayer, bool argIsPreview);

        void CopyLayerMask(CoreLocalAdjustmentsLayer argSourceLayer, CoreLocalAdjustmentsLayer argTargetLayer);

        void FeatherLayerMask(CoreLocalAdjustmentsLayer argLayer, float argFeather);

        /// <summary>Drops the feather preview of the layer, leaving its mask as it was.</summary>
        void CancelLayerMaskFeather(CoreLocalAdjustmentsLayer argLayer);
    }
}
