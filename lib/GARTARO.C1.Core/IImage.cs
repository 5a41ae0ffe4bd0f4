using System.Collections.Generic;
using System.ComponentModel;
using GARTARO.C1.Core.ModelEntities;

namespace GARTARO.C1.Core
{
    /// <summary>
    /// An image of a document, which holds one or more variants.
    /// </summary>
    public interface IImage : INotifyPropertyChanged
    {
        /// <summary>The file name without its extension.</summary>
        string DisplayName { get; }

        ICaptureOneDocument Document { get; }

        IEnumerable<IVariant> Variants { get; }
    }
}
