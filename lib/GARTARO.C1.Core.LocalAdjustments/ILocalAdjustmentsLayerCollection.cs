using GARTARO.C1.Core.UndoSupport;

namespace GARTARO.C1.Core.LocalAdjustments
{
    /// <summary>
    /// The local adjustments layers of a variant, the background not counted.
    /// </summary>
    public interface ILocalAdjustmentsLayerCollection
    {
        int Count { get; }

        CoreLocalAdjustmentsLayer? ActiveLayer { get; }

        ILocalAdjustmentsLayerCollection FastClone(NoUndoManager argUndoManager, string argName);
    }
}
