using GARTARO.C1.Core;

namespace GARTARO.C1.Components.Styles
{
    /// <summary>
    /// A list of styles shown in a styles view, which may hide some of them.
    /// </summary>
    public interface IObservableStyleList
    {
        bool StyleFilteredOut(IStyle argStyle);
    }
}
