namespace GARTARO.C1.ViewModels.Tools.Metadata.Nodes
{
    /// <summary>
    /// Ids never change after construction, so they can serve as dictionary keys.
    /// </summary>
    public interface IMetadataNode
    {
        // This ID, based on GroupID, is set in the ctor and never changed.
        string Id { get; }
    }
}
