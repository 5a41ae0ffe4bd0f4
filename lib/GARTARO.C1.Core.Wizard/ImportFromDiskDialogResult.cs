using System.Collections.Generic;

namespace GARTARO.C1.Core.Wizard
{
    /// <summary>
    /// What the user chose in the file dialog that selects images to import from disk.
    /// </summary>
    public class ImportFromDiskDialogResult
    {
        public ImportFromDiskDialogResult(bool argSuccess, IEnumerable<string> argFiles)
        {
            Success = argSuccess;
            Files = argFiles;
        }

        /// <summary>
        /// Did the user close the dialog by choosing to import.
        /// </summary>
        public bool Success { get; }

        /// <summary>
        /// The files chosen for import.
        /// </summary>
        public IEnumerable<string> Files { get; }
    }
}
