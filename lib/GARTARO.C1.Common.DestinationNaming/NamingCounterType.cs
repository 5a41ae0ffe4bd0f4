namespace GARTARO.C1.Common.DestinationNaming
{
    /// <summary>
    /// Which counter a counter token counts with.
    /// </summary>
    public enum NamingCounterType
    {
        /// <summary>
        /// The counter of processed output.
        /// </summary>
        Output
    }
}
