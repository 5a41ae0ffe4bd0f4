/*
 * Minimal metadata property view model contract: a string identifier.
 */
namespace GARTARO.C1.ViewModels.Tools.Metadata.Properties
{
    public interface IMetadataPropertyViewModel
    {
        public string Id { get; }
    }
}
