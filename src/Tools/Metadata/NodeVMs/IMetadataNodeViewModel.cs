using System.Collections.Generic;
using GARTARO.C1.ViewModels.Tools.Metadata.Properties;

namespace GARTARO.C1.ViewModels.Tools.Metadata.NodeVMs
{
    // For simplicity, the names are the same as the old "MetadataElementGroupViewModel" class.
    public interface IMetadataNodeViewModel
    {
        public string Id { get; }
        public string DisplayName { get; }

        void ClearProperty();
        /// <summary>
        /// Replaces the node's property view models with the given list. ClearProperty empties it.
        /// </summary>
        void SetProperty(List<IMetadataPropertyViewModel> argProperties);
    }
}
