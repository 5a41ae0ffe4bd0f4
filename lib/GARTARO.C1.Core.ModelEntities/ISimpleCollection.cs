using System.Collections.Generic;
using GARTARO.C1.Core.Properties;

namespace GARTARO.C1.Core.ModelEntities
{
    /// <summary>
    /// A collection as the browser shows it: its variants in browsing order and their selection.
    /// </summary>
    public interface ISimpleCollection
    {
        /// <summary>The variants that pass the filter, in their sort order.</summary>
        IReadOnlyList<IVariant> Variants { get; }

        IVariant? PrimaryVariant { get; }

        IReadOnlyList<IVariant> SelectedVariants { get; }

        void SetSelection(IVariant? argPrimaryVariant, IReadOnlyList<IVariant> argSelectedVariants);

        void SortBy(SortedOrder argSortedOrder);
    }
}
