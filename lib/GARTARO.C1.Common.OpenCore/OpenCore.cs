namespace GARTARO.C1.Common.OpenCore
{
    /// <summary>
    /// The colour types shared with the image core.
    /// </summary>
    public static class OpenCore
    {
        /// <summary>
        /// One colour picked on the image.
        /// </summary>
        public struct ColorSelection
        {
        }
    }
}
