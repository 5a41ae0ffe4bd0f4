namespace GARTARO.C1.ViewModels.Tools.SelectiveColor;

/// <summary>
/// Contains information about the basic color correction cursor slider tool's status.
/// </summary>
public struct BasicColorCorrectionCursorStatusMessage
{
    /// <summary>
    /// This is a public field on a struct, so each copy carries its own Status.
    /// </summary>
    public StatusCode Status;
        
    /// <summary>
    /// Started is 0, so a default-constructed message reads as Started.
    /// </summary>
    public enum StatusCode
    {
        /// <summary>
        /// If the tool has successfully started.
        /// </summary>
        Started,
        
        /// <summary>
        /// If the tool has ended
        /// </summary>
        Ended,
    }
}
