/*
 * Panorama settings for the projection warp type and the stitch scale, with property change
 * notification.
 */
using System.ComponentModel;
using GARTARO.C1.ImageCoreWrapper.MultiImaging;

namespace GARTARO.C1.ViewModels.Tools.Panorama
{
    public interface IPanoramaAppSettingsBridge : INotifyPropertyChanged
    {
        WarpType PanoramaProjectionType { get; set; }
        double PanoramaStitchScale { get; set; }
    }
}
