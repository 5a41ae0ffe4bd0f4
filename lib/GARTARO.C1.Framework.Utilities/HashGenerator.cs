using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace GARTARO.C1.Framework.Utilities
{
    /// <summary>
    /// Hashes of file contents.
    /// </summary>
    public static class HashGenerator
    {
        /// <summary>
        /// The MD5 hash of the file's contents as lower-case hexadecimal text.
        /// </summary>
        public static string Md5Hash(string argFilePath)
        {
            using var md5 = MD5.Create();
            using var stream = File.OpenRead(argFilePath);
            var builder = new StringBuilder();
            foreach (byte value in md5.ComputeHash(stream))
            {
                builder.Append(value.ToString("x2"));
            }
            return builder.ToString();
        }
    }
}
