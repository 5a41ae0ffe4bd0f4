using System.Collections.Generic;
using System.ComponentModel;

namespace GARTARO.C1.Core.StylesSupport
{
    /// <summary>
    /// The styles of the application and the style brush in use.
    /// </summary>
    public interface IStyleManager : INotifyPropertyChanged
    {
        IEnumerable<IStyle>? Styles { get; }

        /// <summary>
        /// The style brush selected for painting, or null when none is.
        /// </summary>
        IStyle? ActiveBrushableStyle { get; set; }

        BrushStyleApplicationTarget BrushableStyleApplicationTarget { get; set; }

        bool IsStyleBrushActivelySelected { get; set; }

        void ApplyBrushStyle(IStyle argStyle);
    }
}
