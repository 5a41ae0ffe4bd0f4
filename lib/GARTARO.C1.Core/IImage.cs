using System;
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

        Guid UUID { get; }

        /// <summary>
        /// The file name of the image, with its extension.
        /// </summary>
        string DisplayNameWithExtension { get; }

        /// <summary>
        /// The folder of the image file, ending with a directory separator.
        /// </summary>
        string PathToImageDirectory { get; }
    }
}
