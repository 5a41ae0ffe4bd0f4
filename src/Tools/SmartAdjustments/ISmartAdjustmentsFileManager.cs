using System.Windows.Media.Imaging;

namespace GARTARO.C1.ViewModels.Tools.SmartAdjustments
{
    /// <summary>
    /// File storage for the Smart Adjustments reference image. The Try methods report success as a
    /// bool.
    /// </summary>
    public interface ISmartAdjustmentsFileManager
    {
        /// <summary>
        /// Attempts to load the Smart Adjustment reference image from disk.
        /// </summary>
        bool TryLoadReferenceImage(out BitmapSource? argBitmapSource);
        /// <summary>
        /// Check the result rather than assuming the file is gone.
        /// </summary>
        bool TryDeleteReferenceImage();

        /// <summary>
        /// Assigns Smart Adjustments reference a frozen bitmap. Also attempts to save it to disk.
        /// </summary>
        bool TrySaveBitmapAsPng(BitmapSource argBitmap);

        /// <summary>
        /// Creates Application Settings folder if it does not exist
        /// </summary>
        void CreateSettingsFolderIfDontExist();
    }
}
