/*
 * Exposes the ordered layer list with its selection, edit flags and context menu items. Dialog and
 * rename requests are surfaced as events, one per kind, for a view to handle. Layers are addressed
 * by view index, both in the lookups and in the mask operations and MoveLayer. The Try methods
 * report success as a bool and hand back the layer or the new index through an out parameter.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using GARTARO.C1.ViewModels.Menu;
using GARTARO.C1.ViewModels.Tools.LocalAdjustments.Layers;
using GARTARO.C1.ImageCoreWrapper.LocalAdjustments;

namespace GARTARO.C1.ViewModels.Tools.LocalAdjustments
{
    /// <summary>
    /// View model for a layer list data list.
    /// Apart from data the following operations are supported:
    /// - layers can be reordered and list selection updated with MoveLayer
    /// - image selection can be updated using SelectLayer or SelectBackgroundLayer
    /// - new layers can be added using TryAddNewLayer
    /// </summary>
    public interface ILayersListViewModel : INotifyPropertyChanged
    {
        bool AreLayersEditable { get; set; }
        bool SelectedLayerEditable { get; }
        bool SelectedLayerEnabled { get; }

        ObservableCollection<LayerListItemViewModel> LayersList { get; }
        ObservableCollection<IMenuItemViewModel> LayersMenuItems { get; }

        bool IsDraggingLayer { get; set; }
        bool IsContextMenuOpened { get; set; }
        int SelectedLayerIndex { get; set; }

        event Action? SelectedLayerIndexChanged;
        event Action? ShowFeatherDialogRequested;
        event Action? ShowRefineMaskDialogRequested;
        event Action? ShowCloneHealNotAllowedWarningDialogRequested;
        event Action? ShowEditLuminosityRangeDialogRequested;
        event Action<LayerListItemViewModel>? BeginNameEditingRequested;

        int GetLayerIndex(LayerListItemViewModel argLayerListItem);
        bool TryGetSelectedLayer(out LayerListItemViewModel argLayer);
        /// <summary>
        /// GetLayerByIndex returns a layer directly, while TryGetLayerByIndex reports through its
        /// bool whether the view index resolved to one.
        /// </summary>
        LayerListItemViewModel GetLayerByIndex(int argViewIndex);
        bool TryGetLayerByIndex(int argViewIndex, out LayerListItemViewModel argLayer);
        int GetLayersWithBackgroundCount();
        void SetSelectedLayerIndexWithNotification(int argViewIndex);
        bool IsNoLayerSelected();

        bool CanMoreLayersBeAdded();
        
        void RequestShowFeatherDialog();
        void RequestShowRefineMaskDialog();
        void RequestShowCloneHealNotAllowedWarningDialog();
        void ShowEditLuminosityRangeDialog();
        void RequestBeginNameEditing(int argLayerIndex);

        /// <summary>
        /// Callers that omit argAddFromBackground pass false; argNewLayerIndex returns the view
        /// index of the added layer.
        /// </summary>
        bool TryAddNewLayer(ILayerViewModelSettings argLayerSettings, out int argNewLayerIndex, bool argAddFromBackground = false);
        bool TryDuplicateLayer(out int argNewLayerIndex);
        void MoveLayer(int argFromViewIndex, int argToViewIndex);
        void RemoveSelectedLayer();
        void SetLayersMenu(ObservableCollection<IMenuItemViewModel> argLayersMenuItems);

        bool IsBackgroundSelected { get; }
        CoreCloneMethod CloneMethod { get; }

        /// <summary>
        /// Source and target are both view indexes into the list, and the bool reports the outcome,
        /// as it does for the fill, clear, invert and rasterize operations below.
        /// </summary>
        bool CopyMaskFromOtherAdjustmentLayer(int argSourceLayerViewIndex, int argTargetLayerViewIndex);
        bool FillMask(int argLayerViewIndex);
        bool ClearMask(int argLayerViewIndex);
        bool InvertMask(int argLayerViewIndex);
        bool RasterizeMask(int argLayerViewIndex);
        bool CanAddLuma { get; }
        bool HasLuma();
    }
}
