using System.Collections.Generic;
using System.ComponentModel;
using GARTARO.C1.Core.UndoSupport;

namespace GARTARO.C1.Core.LocalAdjustments
{
    /// <summary>
    /// The local adjustments layers of a variant in ascending core order. SelectedLayerIndex is -1
    /// when the background is selected. Raises PropertyChanged for "LocalAdjustmentsLayers" when
    /// layers are added, removed or moved, and for SelectedLayerIndex.
    /// </summary>
    public interface ILocalAdjustmentsLayerCollection : IEnumerable<CoreLocalAdjustmentsLayer>, INotifyPropertyChanged
    {
        int Count { get; }

        int SelectedLayerIndex { get; set; }

        int SelectedLayerIndexIgnoringDisabledLayers { get; }

        /// <summary>
        /// The selected layer; <c>null</c> when the background is selected.
        /// </summary>
        CoreLocalAdjustmentsLayer? ActiveLayer { get; }

        CoreLocalAdjustmentsLayer this[int argIndex] { get; }

        /// <summary>
        /// Adds the layer on top and selects it; false when the collection takes no more layers.
        /// </summary>
        bool Add(CoreLocalAdjustmentsLayer argLayer, IImage argImage);

        bool Remove(CoreLocalAdjustmentsLayer argLayer, IImage argImage);

        void Move(int argFromIndex, int argToIndex, IImage argImage);

        ILocalAdjustmentsLayerCollection FastClone(NoUndoManager argUndoManager, string argName);
    }
}
