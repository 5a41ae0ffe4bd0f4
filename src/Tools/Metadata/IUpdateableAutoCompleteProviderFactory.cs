/*
 * Creates an updateable suggestion provider for autocompletion of one named metadata property.
 */
using GARTARO.C1.ViewModels.Controls;

namespace GARTARO.C1.ViewModels.Tools.Metadata
{
    public interface IUpdateableAutoCompleteProviderFactory
    {
        IUpdateableSuggestionProvider CreateAutoCompleteProvider(string argMetadataProperty);
    }
}
