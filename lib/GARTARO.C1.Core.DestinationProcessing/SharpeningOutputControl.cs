namespace GARTARO.C1.Core.DestinationProcessing
{
    /// <summary>
    /// The output sharpening a process recipe applies. UnspecifiedFromCrdData is read from stored recipes that name no mode; Strength is a stored mode that the mode list does not offer.
    /// </summary>
    public enum SharpeningOutputControl
    {
        None,
        ForScreen,
        ForPrint,
        Disable,
        UnspecifiedFromCrdData,
        Strength
    }
}
