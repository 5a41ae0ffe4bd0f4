using GARTARO.C1.Core;

namespace GARTARO.C1.ViewModels.Tools.Metadata
{
    /// <summary>
    /// Shared state store for Metadata group node state 
    /// </summary>
    /// <remarks> Written as interface that may be refactored away once ui state saving through core is in place </remarks>
    public interface IMetadataGroupExpandedProvider
    {
        /// <summary>
        /// argFallbackValue is returned when nothing is stored for argId.
        /// </summary>
        bool IsExpanded(string argId, bool argFallbackValue);
        
        void SetExpanded(string argId, bool argIsExpanded);
    }
}
