using System;
using System.Collections.Generic;
using GARTARO.C1.Core;
using GARTARO.C1.Core.LocalAdjustments;
using GARTARO.C1.Core.LocalAdjustments.Wrapper.Interfaces;
using GARTARO.C1.Core.LocalAdjustments.Wrapper.Types;
using GARTARO.C1.ImageCoreWrapper.LocalAdjustments;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.ViewModels.Tools.LocalAdjustments.Core
{
  /// <summary>
  /// Connects the layer view models to the core layers. Indices here are core indices, not list
  /// view indices.
  /// Layer operations for the view models. The bool results are false when there is no variant or
  /// collection, or when the core refused. Bad indices throw.
  /// </summary>
  public interface ILocalAdjustmentsLayersAdapter
  {
    event Action? LayersUpdated;
    event Action? SelectedLayerIndexChanged;

    bool IsValid { get; }

    void UpdateVariant(IVariant? argVariant);

    void HandleLayerCollectionChanged(IVariant? argVariant);

    int GetCount();

    int GetSelectedLayerIndex();

    bool SetSelectedLayerIndex(int argIndex);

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

    /// <summary>
    /// A snapshot in core order, or empty with no variant or collection.
    /// Layers come in ascending core order, which may differ from the order the view list
    /// shows.
    /// </summary>
    IEnumerable<ICoreLocalAdjustmentsLayer> GetLayersOrderedAscending();

    bool CopyMaskFromOtherAdjustmentLayer(int argSourceLayerCoreIndex,
      int argTargetLayerCoreIndex);

    /// <summary>
    /// Each mask operation acts on one layer, given by core index, and throws for an index out of
    /// range.
    /// </summary>
    bool FillMask(int argLayerCoreIndex);
    bool InvertMask(int argLayerCoreIndex);
    bool RasterizeMask(int argLayerCoreIndex);
    bool ClearMask(int argLayerCoreIndex);
  }
}
