/*
 * Captures a variant's settings and local adjustment layers before a style preview so they can be
 * restored later. CreateSnapshot deep-copies the settings representation, records the keys the
 * style sets, and moves the variant onto a fast clone of its layers while keeping the originals.
 * ApplySnapshot writes the copied settings back for those keys and puts the original layer
 * collection back, with undo disabled during the restore.
 */
namespace GARTARO.C1.ViewModels.Styles.Preview;

using System.Collections.Generic;
using Core;
using Core.LocalAdjustments;
using Core.UndoSupport;
using ModelCoreWrapper;
using ResharperAnnotations;

public class StylePreviewSnapshot : IStylePreviewSnapshot
{
    private readonly ILocalAdjustmentsLayerCollection m_layers;
    private ICoreVariant Variant { get; }
    private McVariantManagedHandle McRep { get; }
    private IEnumerable<string> ModifiedKeys { get; }
    
    private StylePreviewSnapshot(ICoreVariant argVariant, McVariantManagedHandle argMcRep, IEnumerable<string> argModKeys,
        ILocalAdjustmentsLayerCollection argLayers)
    {
        Variant = argVariant;
        McRep = argMcRep;
        ModifiedKeys = argModKeys;
        m_layers = argLayers;
    }

    [NotNull]
    public static StylePreviewSnapshot CreateSnapshot([NotNull] IStyle argStyle, ICoreVariant argVariant)
    {
        // Only these keys are written back on restore.
        var modifiedKeys = argStyle.GetSetKeys();

        var mcRep = argVariant?.Settings?.GetMcVariantDeepCopy();
        
        // deep clone layers
        var originalLayers = argVariant?.Settings.LocalAdjustmentsLayers;

        // The variant works on the clone from here on, so preview edits leave the saved original
        // layers untouched; the clone uses a no-undo manager.
        if (originalLayers != null)
            argVariant.LocalAdjustmentsLayers = originalLayers.FastClone(NoUndoManager.CreateForNoUndo(nameof(CreateSnapshot)),
                "StylePreviewSnapshot");

        return new StylePreviewSnapshot(argVariant, mcRep, modifiedKeys, originalLayers);
    }

    public void ApplySnapshot()
    {
        Variant?.Settings?.DisableUndo();

        try
        {
            if (Variant != null)
            {
                // Restores the settings for the recorded keys only, then swaps the saved original
                // layers back in.
                Variant.Settings?.SetMcRepresentation(McRep, ModifiedKeys, false, false);
                Variant.LocalAdjustmentsLayers = m_layers;
            }               
        }
        finally
        {
            // Inside finally, so undo is turned back on even if restoring throws.
            Variant?.Settings?.EnableUndo();
        }
    }
}
