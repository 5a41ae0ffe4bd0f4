/*
 * Connects one variant and its local adjustments layer collection to the layer view models. It
 * keeps the current variant, listens to the collection's property changes through a weak
 * subscription, and turns them into LayersUpdated and SelectedLayerIndexChanged. Creating, adding
 * from background and duplicating layers go through the injected layer factory. Removing, moving
 * and the mask operations index the hooked collection directly, after checking the index against
 * GetCount. Before any of this works, the constructor or UpdateVariant must set a variant. Without
 * a variant or collection, queries return 0, -1 or an empty list, and most commands return false.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using GARTARO.C1.Core;
using GARTARO.C1.Core.Interfaces;
using GARTARO.C1.Core.LocalAdjustments;
using GARTARO.C1.Core.LocalAdjustments.Wrapper.Interfaces;
using GARTARO.C1.Core.LocalAdjustments.Wrapper.Types;
using GARTARO.C1.Core.StylesSupport;
using GARTARO.C1.Framework;
using GARTARO.C1.ImageCoreWrapper.LocalAdjustments;
using GARTARO.ModelCoreWrapper;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.ViewModels.Tools.LocalAdjustments.Core
{
  public class LocalAdjustmentsLayersAdapter : ILocalAdjustmentsLayersAdapter
  {
    /// <summary>
    /// Adds, duplicates and creates layers on the variant. The parameterless constructor passes a
    /// SimpleLocalAdjustmentsLayerFactory whose name callback returns "Layer".
    /// </summary>
    [NotNull] private readonly ILocalAdjustmentsLayerFactory m_localAdjustmentsLayerFactory;
    private IVariant? m_variant;
    /// <summary>
    /// The collection whose PropertyChanged is subscribed. Only HookUpWithLayerCollection sets or
    /// clears it, and index-based operations use it as their null check.
    /// </summary>
    private ILocalAdjustmentsLayerCollection? m_hookedUpCollection;

    /// <summary>
    /// May stay null. Only FillMask receives it.
    /// </summary>
    [CanBeNull] private readonly Func<bool>? m_approveMaskRasterizationCallback;

    public event Action? LayersUpdated;
    public event Action? SelectedLayerIndexChanged;

    public LocalAdjustmentsLayersAdapter(IVariant? argVariant = null) : this(argVariant,
      new SimpleLocalAdjustmentsLayerFactory(() => "Layer"))
    {
    }

    public LocalAdjustmentsLayersAdapter(
      [CanBeNull] IVariant? argVariant,
      [NotNull] ILocalAdjustmentsLayerFactory argLocalAdjustmentsLayerFactory,
      [CanBeNull] Func<bool>? argApproveMaskRasterizationCallback = null)
    {
      m_localAdjustmentsLayerFactory = argLocalAdjustmentsLayerFactory;
      m_approveMaskRasterizationCallback = argApproveMaskRasterizationCallback;
      // Hooks up at once, so GetCount and the events reflect the initial variant. With null, the
      // adapter starts with no collection.
      UpdateVariant(argVariant);
    }

    /// <summary>
    /// Always re-hooks, even when the new variant exposes the same collection, so listeners get
    /// both update events again.
    /// </summary>
    public void UpdateVariant(IVariant? argVariant)
    {
      m_variant = argVariant;
      HookUpWithLayerCollection(argVariant);
    }

    public void HandleLayerCollectionChanged(IVariant? argVariant)
    {
      // Unlike UpdateVariant, this never changes m_variant. It re-hooks only when nothing is
      // subscribed or argVariant's collection differs from the subscribed one.
      if (m_hookedUpCollection != null && argVariant?.LocalAdjustmentsLayers == m_hookedUpCollection) return;
      HookUpWithLayerCollection(argVariant);
    }

    public int GetCount()
    {
      // 0 when no collection is hooked.
      return m_hookedUpCollection?.Count ?? 0;
    }

    public int GetSelectedLayerIndex()
    {
      // -1 means no collection is hooked.
      return m_hookedUpCollection?.SelectedLayerIndex ?? -1;
    }

    public bool SetSelectedLayerIndex(int argIndex)
    {
      if (m_hookedUpCollection is not ILocalAdjustmentsLayerCollection layerCollection) return false;
      layerCollection.SelectedLayerIndex = argIndex;
      // Reads the value back after the assignment. If the collection holds a different index, the
      // request counts as refused and returns false instead of throwing.
      if (layerCollection.SelectedLayerIndex != argIndex) return false;
      return true;
    }

    public bool AddAdjustmentLayer(bool argFilled)
    {
      if (m_variant == null) return false;
      // CoreCloneMethod.Invalid is the method the settings factory maps to a plain adjustment
      // layer.
      return m_localAdjustmentsLayerFactory.TryAddLayer(m_variant, CoreCloneMethod.Invalid, argFilled);
    }

    public bool AddAdjustmentLayerFromBackground()
    {
      if (m_variant == null) return false;
      return m_localAdjustmentsLayerFactory.TryAddLayerFromBackground(m_variant);
    }

    public bool DuplicateLayer()
    {
      if (m_variant == null) return false;
      return m_localAdjustmentsLayerFactory.TryDuplicateLayer(m_variant);
    }

    public bool AddRepairLayer(CoreCloneMethod argCloneMethod)
    {
      if (m_variant == null) return false;
      // Same factory call as an adjustment layer, but with the chosen clone method and the
      // factory's default for the fill argument.
      return m_localAdjustmentsLayerFactory.TryAddLayer(m_variant, argCloneMethod);
    }

    public bool RemoveLayer(int argLayerCoreIndex)
    {
      if (m_hookedUpCollection == null) return false;
      // Without a collection this returns false before validation. With one, an out-of-range index
      // throws.
      ThrowIfNotValidCoreIndex(argLayerCoreIndex);
      CoreLocalAdjustmentsLayer layer = m_hookedUpCollection[argLayerCoreIndex];
      // If the collection refuses the removal, styles are left untouched.
      if (!m_variant!.LocalAdjustmentsLayers!.Remove(layer, m_variant.Image)) return false;
      // Runs only after a successful removal, dropping styles on the variant that no longer apply.
      StyleSetter.RemoveStylesNotInEffect(m_variant);
      return true;
    }

    public bool MoveLayer(int argFromIndex, int argToIndex)
    {
      if (m_hookedUpCollection == null) return false;
      ThrowIfNotValidCoreIndex(argFromIndex);
      ThrowIfNotValidCoreIndex(argToIndex);
      // The result of Move isn't checked, so any pair of valid indices returns true.
      m_hookedUpCollection.Move(argFromIndex, argToIndex, m_variant!.Image);
      return true;
    }

    /// <summary>
    /// Tracks only the variant, so a valid adapter can still have no collection.
    /// </summary>
    public bool IsValid => m_variant != null;

    public bool IsEngineUpdateWarningRequired(CoreCloneMethod argCloneMethod)
    {
      if (m_variant == null) return false;
      CoProcessingEngine? processingEngine = m_variant.SafeGetChild(v => v.ProcessingEngine);
      // A warning is required exactly when the clone method isn't allowed for the variant's
      // engine; the engine may be null.
      return !LocalAdjustmentsSupportVerification.IsMethodAllowed(argCloneMethod, processingEngine);
    }

    public IEnumerable<ICoreLocalAdjustmentsLayer> GetLayersOrderedAscending()
    {
      if (m_variant == null || m_hookedUpCollection == null)
        return Array.Empty<CoreLocalAdjustmentsLayer>();
      // ToList builds a separate list, so later changes to the collection don't affect what
      // callers iterate.
      return m_hookedUpCollection.ToList();
    }

    public bool CopyMaskFromOtherAdjustmentLayer(int argSourceLayerCoreIndex, int argTargetLayerCoreIndex)
    {
      if (m_variant == null || m_hookedUpCollection == null)
        return false;
      // Both indices are validated before either layer is read, so an out-of-range index throws
      // IndexOutOfRangeException rather than returning false.
      ThrowIfNotValidCoreIndex(argSourceLayerCoreIndex);
      ThrowIfNotValidCoreIndex(argTargetLayerCoreIndex);
      CoreLocalAdjustmentsLayer sourceLayer = m_hookedUpCollection[argSourceLayerCoreIndex];
      CoreLocalAdjustmentsLayer targetLayer = m_hookedUpCollection[argTargetLayerCoreIndex];
      // A null layer at a valid index is logged and reported as false instead of throwing.
      if (sourceLayer == null || targetLayer == null)
      {
        Log.LogLineAndDebugFail("CopyMaskFromOtherAdjustmentLayer: SourceLayer was null: " +
                                $"{sourceLayer == null} TargetLayer was null: {targetLayer == null}");
        return false;
      }
      targetLayer.CopyMaskFromOtherAdjustmentLayer(sourceLayer, m_variant);
      return true;
    }

    /// <summary>
    /// Shared path for FillMask, InvertMask, RasterizeMask and ClearMask. It needs a variant, a
    /// collection and a core image, or returns false. It then validates the index, which throws if
    /// out of range, and runs the action on the layer at that index.
    /// </summary>
    private bool ApplyActionToLayer([NotNull] Action<CoreLocalAdjustmentsLayer, ICoreVariant> argAction,
      int argLayerCoreIndex)
    {
      if (m_variant == null || m_hookedUpCollection == null || m_variant.CoreImage == null)
        return false;

      ThrowIfNotValidCoreIndex(argLayerCoreIndex);

      CoreLocalAdjustmentsLayer? layer = m_hookedUpCollection?[argLayerCoreIndex];
      if (layer == null) return false;
      argAction(layer, m_variant);
      return true;
    }

    public bool FillMask(int argLayerCoreIndex)
    {
      // Only this mask operation receives the rasterization approval callback given to the
      // constructor.
      return ApplyActionToLayer((l, v) => l?.FillMask(v, m_approveMaskRasterizationCallback), argLayerCoreIndex);
    }

    public bool InvertMask(int argLayerCoreIndex)
    {
      return ApplyActionToLayer((l, v) => l?.InvertMask(v), argLayerCoreIndex);
    }

    public bool RasterizeMask(int argLayerCoreIndex)
    {
      return ApplyActionToLayer((l, v) => l?.RasterizeMask(v, false), argLayerCoreIndex);
    }

    public bool ClearMask(int argLayerCoreIndex)
    {
      return ApplyActionToLayer((l, v) =>
          l?.ClearMask(v, m_variant?.Document?.MessageBus),
        argLayerCoreIndex);
    }

    /// <summary>
    /// CallerMemberName names the calling method in the message. For example, RemoveLayer(3) with
    /// three layers throws "LocalAdjustmentsLayersAdapter.RemoveLayer() Invalid core index
    /// 'argLayerCoreIndex': 3".
    /// </summary>
    public void ThrowIfNotValidCoreIndex(int argLayerCoreIndex,
      [System.Runtime.CompilerServices.CallerMemberName] string argCallerMethodName = "")
    {
      if (!IsValidCoreIndex(argLayerCoreIndex))
      {
        throw new IndexOutOfRangeException($"{nameof(LocalAdjustmentsLayersAdapter)}.{argCallerMethodName}() " +
                                           $"Invalid core index '{nameof(argLayerCoreIndex)}': {argLayerCoreIndex}");
      }
    }

    private bool IsValidCoreIndex(int argCoreIndex)
    {
      // The valid range is 0 to GetCount() - 1. With three layers, 0, 1 and 2 pass while -1 and 3
      // fail. With no collection the count is 0, so every index fails.
      return argCoreIndex != -1 &&
             argCoreIndex >= 0 && argCoreIndex < GetCount();
    }

    /// <summary>
    /// Unsubscribes the old collection, then subscribes the new one, raising both events after each
    /// step. Switching between two collections therefore raises each event twice. Without a new
    /// collection, listeners see the cleared state.
    /// </summary>
    private void HookUpWithLayerCollection(IVariant? argVariant)
    {
      if (m_hookedUpCollection != null)
      {
        PropertyChangedEventManager.RemoveHandler(m_hookedUpCollection, ConvertPropertyChangedToEvents, string.Empty);
        m_hookedUpCollection = null;
        LayersUpdated?.Invoke();
        SelectedLayerIndexChanged?.Invoke();
      }

      if (argVariant?.LocalAdjustmentsLayers is {} collection)
      {
        m_hookedUpCollection = collection;
        // PropertyChangedEventManager holds a weak reference, so the collection doesn't keep the
        // adapter alive. string.Empty subscribes to every property name.
        PropertyChangedEventManager.AddHandler(m_hookedUpCollection, ConvertPropertyChangedToEvents, string.Empty);
        LayersUpdated?.Invoke();
        SelectedLayerIndexChanged?.Invoke();
      }
    }

    private void ConvertPropertyChangedToEvents(
      object? sender, PropertyChangedEventArgs e)
    {
      switch (e.PropertyName)
      {
        // Both names count as a change to the layer list. Any name not listed here is ignored.
        case "LocalAdjustmentsLayers":
        case "LayerType":
          LayersUpdated?.Invoke();
          break;
        case nameof(ILocalAdjustmentsLayerCollection.SelectedLayerIndex):
          SelectedLayerIndexChanged?.Invoke();
          break;
      }
    }
  }
}
