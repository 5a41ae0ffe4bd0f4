using System.Collections.Generic;
using System.ComponentModel;
using GARTARO.C1.Core.Properties;

namespace GARTARO.C1.Core.ModelEntities
{
    /// <summary>
    /// A collection as the browser and the export dialog show it: its name, its filtered variants and
    /// their selection. Raises PropertyChanged for <see cref="PrimaryVariant"/>, and for
    /// <see cref="FilteredVariantCount"/> when its filtered variants change.
    /// </summary>
    public interface ISimpleCollection : INotifyPropertyChanged
    {
        string Name { get; }

        IVariant? PrimaryVariant { get; }

        ICollectionSelection SelectedVariants { get; }

        /// <summary>
        /// The number of variants that pass the filter.
        /// </summary>
        int FilteredVariantCount { get; }

        /// <summary>
        /// The variants that pass the filter, in their sort order.
        /// </summary>
        IEnumerable<IVariant> GetAllFilteredVariants();

        void SetSelection(IVariant? argPrimaryVariant, IReadOnlyList<IVariant> argSelectedVariants);

        void SortBy(SortedOrder argSortedOrder);
    }
}
