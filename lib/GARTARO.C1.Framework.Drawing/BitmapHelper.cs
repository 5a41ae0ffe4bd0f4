using System.IO;
using System.Windows.Media.Imaging;

namespace GARTARO.C1.Framework.Drawing
{
    /// <summary>
    /// Conversions between GDI+ images and WPF bitmaps.
    /// </summary>
    public static class BitmapHelper
    {
        /// <summary>
        /// A frozen WPF bitmap with the pixels of the GDI+ image, so it can be used on any thread.
        /// </summary>
        public static BitmapSource BitmapToBitmapSource(System.Drawing.Image argImage)
        {
            using var stream = new MemoryStream();
            argImage.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
            stream.Position = 0;
            var bitmap = BitmapFrame.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
            bitmap.Freeze();
            return bitmap;
        }
    }
}
