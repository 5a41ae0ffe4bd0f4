using System;

namespace GARTARO.C1.ViewModels.Styles
{
    /// <summary>
    /// An entry of the styles tree; disposing it detaches it from what it follows.
    /// </summary>
    public interface IStyleTreeMenuItem : IStyleMenuItem, IDisposable
    {
    }
}
