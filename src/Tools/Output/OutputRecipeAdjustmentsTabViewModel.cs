using GARTARO.C1.ViewModels.Presenters;
using GARTARO.C1.ViewModels.Tools.Export;

namespace GARTARO.C1.ViewModels.Tools.Output
{
    /// <summary>
    /// The adjustments tab of the output recipe tool: the recipe's crop and output sharpening, as
    /// the export dialog shows them.
    /// </summary>
    public class OutputRecipeAdjustmentsTabViewModel : ExportAdjustmentsViewModel
    {
        public OutputRecipeAdjustmentsTabViewModel(bool argHasPhotoshopExportCapability,
            IPrimaryVariantPropertyPresenter<float> argUnsharpMaskAmountPropertyPresenter,
            IPrimaryVariantPropertyPresenter<float> argUnsharpMaskRadiusPropertyPresenter,
            IPrimaryVariantPropertyPresenter<float> argUnsharpMaskThresholdPropertyPresenter)
            : base(argHasPhotoshopExportCapability, argUnsharpMaskAmountPropertyPresenter,
                   argUnsharpMaskRadiusPropertyPresenter, argUnsharpMaskThresholdPropertyPresenter)
        {
        }
    }
}
