using System;
using GARTARO.C1.Core.ModelEntities;
using GARTARO.C1.ModelEntities;

namespace GARTARO.C1.Core
{
    /// <summary>
    /// A style or preset of the style library: a named set of adjustment values.
    /// </summary>
    public interface IStyle : IPropertySet
    {
        string UUID { get; }

        string StyleName { get; }

        string DisplayName { get; }

        /// <summary>
        /// Where the style sits in the preset hierarchy, as a folder path.
        /// </summary>
        string StyleSource { get; }

        StyleOrigins Origin { get; }

        /// <summary>
        /// True for a style, false for a preset.
        /// </summary>
        bool IsStyle { get; }

        bool IsModified { get; }

        ICaptureOneDocument Document { get; }

        /// <summary>
        /// Raised with the style as sender when its checkmark in the menus changes.
        /// </summary>
        event EventHandler CheckmarkChangedEvent;

        /// <summary>
        /// Whether this LCC preset can be applied to the image.
        /// </summary>
        bool IsLCCCompatible(IImage argImage);

        /// <summary>
        /// How well this LCC preset matches the variant; zero or less is no match.
        /// </summary>
        int GetLCCMatch(IVariant argVariant);
    }
}
