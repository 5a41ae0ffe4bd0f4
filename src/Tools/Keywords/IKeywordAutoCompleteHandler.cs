using GARTARO.C1.Core.Keyword;
using GARTARO.C1.ViewModels.Controls;

namespace GARTARO.C1.ViewModels.Tools.Keywords
{
    /// <summary>
    /// Provides suggestions based on Document or Shared keyword library in addition to the basic Suggestion Provider functionality 
    /// </summary>
    public interface IKeywordAutoCompleteHandler : ISuggestionProvider
    {
        /// <summary>
        /// Sets the document keyword library that supplies suggestions alongside the shared
        /// library.
        /// </summary>
        void SetDocumentLibrary(IKeywordLibrary argDocumentLibrary);
    }
}
