/*
 * Keys each node's expanded flag by keyword library and path; state can be saved, read back or
 * deleted per node, or cleared for the shared library as a whole.
 */
using GARTARO.C1.Core.Keyword;

namespace GARTARO.C1.ViewModels.Tools.Keywords
{
    /// <summary>
    /// Saves open/close state of the library nodes
    /// </summary>
    public interface IKeywordExpandedDecider
    {
        void SaveExpandedState(IKeywordLibrary argLibrary, string argPath, bool argExpanded);
        void DeleteExpandedState(IKeywordLibrary argLibrary, string argPath);
        bool IsExpanded(IKeywordLibrary argLibrary, string argPath);
        void ClearSharedLibraryExpandedState();
    }
}
