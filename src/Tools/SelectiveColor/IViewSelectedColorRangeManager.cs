using GARTARO.C1.Core;

namespace GARTARO.C1.ViewModels.Tools.SelectiveColor
{
    /// <summary>
    /// The ViewSelectedColorRangeManager's responsibility is to set the color correction that is being previewed on the canvas.
    /// 
    /// This interface primarily allows for controls on the canvas to interact with the Selective Color tool (i.e., the
    /// SelectiveColor2ViewModel and the BasicColorEditorViewModel).
    /// Examples are:
    /// - Triggering cursor updates.
    /// - Using the Color Dropper.
    /// - Triggering color previews when sliders are released.
    /// </summary>
    public interface IViewSelectedColorRangeManager
    {
        /// <summary>
        /// Setting this changes which color correction the canvas previews. Reading it gives the
        /// correction currently previewed.
        /// </summary>
        ColorCorrectionType PreviewWhichCorrection { set; get; }
    }
}
