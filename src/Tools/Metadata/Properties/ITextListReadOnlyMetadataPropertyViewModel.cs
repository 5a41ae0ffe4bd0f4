using System.Collections.Generic;
using System.ComponentModel;

namespace GARTARO.C1.ViewModels.Tools.Metadata.Properties
{
    /// <summary>
    /// A text list metadata property view model that only supports reading the metadata.
    /// </summary>
    public interface ITextListReadOnlyMetadataPropertyViewModel : IMetadataPropertyViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// The property has only a getter, but the returned List itself can still be changed.
        /// </summary>
        List<string> Value { get; }
    }
}
