namespace GARTARO.C1.Framework.Extensions
{
    /// <summary>
    /// Helpers for strings.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// True when the string is <c>null</c> or empty.
        /// </summary>
        public static bool IsNullOrEmpty(this string? argText)
        {
            return string.IsNullOrEmpty(argText);
        }
    }
}
