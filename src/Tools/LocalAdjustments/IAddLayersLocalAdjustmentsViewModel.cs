using System.Collections.Generic;
using System.Windows.Input;
using GARTARO.C1.ViewModels.Menu;
using GARTARO.C1.ViewModels.Tools.LocalAdjustments.Layers;

namespace GARTARO.C1.ViewModels.Tools.LocalAdjustments
{
    /// <summary>
    /// ViewModel interface for Add Layers part of Local Adjustments tool
    /// </summary>
    public interface IAddLayersLocalAdjustmentsViewModel
    {
        /// <summary>
        /// Checks if a selected variant is editable to allow layer management
        /// </summary>
        bool IsVariantSelectedAndEditable { get; }
        
        /// <summary>
        ///  Command executed when the "Add Adjustments layer" button is clicked.
        /// </summary>
        ICommand AddAdjustmentsLayerCommand { get; }
        
        /// <summary>
        /// Items for "Add Adjustments layer" context menu.
        /// </summary>
        IEnumerable<IMenuItemViewModel> AddAdjustmentsLayerMenuItems { get; }

        /// <summary>
        /// Checks if adding more layers is allowed
        /// </summary>
        bool CanMoreLayersBeAdded();
        
        /// <summary>
        /// Adds new layer with requested settings
        /// </summary>
        /// <param name="argLayerSettings">Requested layer settings</param>
        void AddLayer(ILayerViewModelSettings argLayerSettings);
        
        /// <summary>
        /// Adds new masked layer and copies the background opacity
        /// </summary>
        void AddLayerFromBackground();
        
        /// <summary>
        /// Duplicates selected layer
        /// </summary>
        void DuplicateLayer();
    }
}
