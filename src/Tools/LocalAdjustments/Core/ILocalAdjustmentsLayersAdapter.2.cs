using System;
using System.Collections.Generic;
using GARTARO.C1.Core.LocalAdjustments;
using GARTARO.C1.ImageCoreWrapper.LocalAdjustments;

namespace GARTARO.C1.ViewModels.Tools.LocalAdjustments.Core
{
    /// <summary>
    /// Connects the layer view models to the core layers. Indices here are core indices, not list
    /// view indices.
    /// </summary>
    public interface ILocalAdjustmentsLayersAdapter
    {
        bool IsValid { get; }
        event Action LayersUpdated;
        event Action SelectedLayerIndexChanged;
        
        int GetCount();
        int GetSelectedLayerIndex();
        bool SetSelectedLayerIndex(int argIndex);
        /// <summary>
        /// Layers come in ascending core order, which may differ from the order the view list
        /// shows.
        /// </summary>
        IEnumerable<ICoreLocalAdjustmentsLayer> GetLayersOrderedAscending();

        bool AddAdjustmentLayer(bool argFilled);
        bool AddAdjustmentLayerFromBackground();
        bool DuplicateLayer();
        bool AddRepairLayer(CoreCloneMethod argCloneMethod);
        /// <summary>
        /// Each bool result reports whether the core carried out the operation, so callers must
        /// check it.
        /// </summary>
        bool RemoveLayer(int argLayerCoreIndex);
        bool MoveLayer(int argFromIndex, int argToIndex);
        bool IsEngineUpdateWarningRequired(CoreCloneMethod argCloneMethod);
        bool CopyMaskFromOtherAdjustmentLayer(int argSourceLayerCoreIndex, int argTargetLayerCoreIndex);
        bool FillMask(int argLayerCoreIndex);
        bool ClearMask(int argLayerCoreIndex);
        bool InvertMask(int argLayerCoreIndex);
        bool RasterizeMask(int argLayerCoreIndex);
    }
}
