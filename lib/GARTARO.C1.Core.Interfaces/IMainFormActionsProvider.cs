using System.Collections.Generic;

namespace GARTARO.C1.Core.Interfaces
{
    /// <summary>
    /// The actions of the loaded main form that the onboarding wizard runs.
    /// </summary>
    public interface IMainFormActionsProvider
    {
        /// <summary>
        /// Imports the files without showing the import dialog.
        /// </summary>
        void PerformSilentImport(List<string> argFiles);
    }
}
