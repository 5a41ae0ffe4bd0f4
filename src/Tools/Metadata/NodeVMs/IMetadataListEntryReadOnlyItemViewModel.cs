namespace GARTARO.C1.ViewModels.Tools.Metadata.NodeVMs
{
    /// <summary>
    /// Represents a single item in a read-only list metadata group.
    /// </summary>
    public interface IMetadataListEntryReadOnlyItemViewModel
    {
        /// <summary>
        /// The unique identifier of the item.
        /// </summary>
        string Id { get; }
        
        /// <summary>
        /// The value of the item.
        /// </summary>
        string Value { get; }
        
        /// <summary>
        /// Sets the initial value of the item.
        /// This may be refactored in the future.
        /// </summary>
        /// <param name="argValue">The value to set.</param>
        void SetInitialValue(string argValue);
    }
}
