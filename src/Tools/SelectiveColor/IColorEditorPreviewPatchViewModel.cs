/*
 * Preview patch view model that can sleep and depends on a document; it holds calculated display
 * colors and a readouts flag, and takes an optional correction to show.
 */
using GARTARO.C1.Core;
using GARTARO.ModelCoreWrapper;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.ViewModels.Tools.SelectiveColor;

public interface IColorEditorPreviewPatchViewModel : Framework.Behaviours.ISleepable, IDocumentDependent
{
    CalculatedColors DisplayColors { get; set; }
        
    bool ShowReadouts { get; }
        
    void SetShownColorCorrection([CanBeNull] ColorCorrection? argCorrection);
}
