namespace GARTARO.C1.Common.DestinationNaming
{
    /// <summary>
    /// The value a <see cref="NameToken"/> stands for.
    /// </summary>
    public enum NameTokenType
    {
        /// <summary>
        /// The name of the image.
        /// </summary>
        Name
    }
}
