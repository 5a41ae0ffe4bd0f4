/*
 * Turns a list of metadata nodes into a list of node view models for the metadata tool.
 */
using System.Collections.Generic;
using GARTARO.C1.ViewModels.Tools.Metadata.NodeVMs;
using GARTARO.C1.ViewModels.Tools.Metadata.Nodes;

namespace GARTARO.C1.ViewModels.Tools.Metadata
{
    public interface IMetadataEntryViewModelFactory
    {
        List<IMetadataNodeViewModel> Convert(List<IMetadataNode> argModel);
    }
}
