using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;

using GARTARO.C1.Core;

namespace GARTARO.C1.Core.ModelEntities
{
    /// <summary>
    /// The selected variants of a collection, in the order they were selected.
    /// </summary>
    public interface ICollectionSelection : IReadOnlyList<IVariant>, INotifyPropertyChanged, INotifyCollectionChanged
    {
        IVariant? PrimaryVariant { get; }

        IVariant? CompareVariant { get; }

        /// <summary>
        /// Makes <paramref name="argVariant"/> the selection.
        /// </summary>
        void Select(IVariant argVariant);
    }
}
