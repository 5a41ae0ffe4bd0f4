using System.ComponentModel;

using GARTARO.C1.Common;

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
    }
}
