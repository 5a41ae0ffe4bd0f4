using System.IO;

namespace GARTARO.C1.Framework.Validation
{
    /// <summary>
    /// Accepts a file name that is not blank and has none of the characters a file name cannot
    /// hold.
    /// </summary>
    public class FileNameValidator : IValidator<string>
    {
        public bool IsValid(string argValue)
        {
            return !string.IsNullOrWhiteSpace(argValue)
                && argValue.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }
    }
}
