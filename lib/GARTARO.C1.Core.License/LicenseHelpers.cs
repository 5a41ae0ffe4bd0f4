using System.Text;

namespace GARTARO.C1.Core.License
{
    /// <summary>
    /// Helpers for licence data.
    /// </summary>
    public static class LicenseHelpers
    {
        /// <summary>
        /// The number of characters between two dashes of a product key.
        /// </summary>
        private const int c_groupLength = 5;

        /// <summary>
        /// Formats a product key as groups of <see cref="c_groupLength"/> characters joined by dashes.
        /// Dashes and spaces already in the key are dropped first, so a formatted key stays as it is.
        /// </summary>
        public static string GetProductKeyWithDashes(string argProductKey)
        {
            if (string.IsNullOrEmpty(argProductKey))
            {
                return argProductKey;
            }
            var builder = new StringBuilder();
            int count = 0;
            foreach (char character in argProductKey)
            {
                if (character == '-' || char.IsWhiteSpace(character))
                {
                    continue;
                }
                if (count > 0 && count % c_groupLength == 0)
                {
                    builder.Append('-');
                }
                builder.Append(character);
                count++;
            }
            return builder.ToString();
        }
    }
}
