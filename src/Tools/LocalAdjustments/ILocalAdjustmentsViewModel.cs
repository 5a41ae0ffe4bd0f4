/*
 * Extends the add-layers contract with the main tool's state: a settings button flag and a layer
 * editability flag, and an event requesting the brush settings dialog. It also declares handlers
 * the owner calls when the image read-only state, the variant selection or the selected brush
 * changes.
 */
using System;
using GARTARO.C1.ImageCoreWrapper.LocalAdjustments;

namespace GARTARO.C1.ViewModels.Tools.LocalAdjustments
{
    public interface ILocalAdjustmentsViewModel : IAddLayersLocalAdjustmentsViewModel
    {
        bool IsSettingsButtonEnabled { get; }
        bool IsLayerLocalAndEditable { get; }
        
        event Action? ShowBrushSettingsDialogRequested;
        
        void HandleImageReadOnlyChanged(bool argIsImageReadOnly);
        void HandleAnySelectedVariantsChanged(bool argIsAnyVariantsSelected);

        CoreCloneMethod GetSelectedLayerCloneMethod();
        void RequestShowSettingsDialog();
        void HandleSelectedBrushChanged();
        void RemoveSelectedLayer();
    }
}
