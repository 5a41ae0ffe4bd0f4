using System;

namespace GARTARO.C1.ViewModels.ProxyProcessing
{
    /// <summary>
    /// Makes and fetches the proxy files of images.
    /// </summary>
    public interface IProxyManager
    {
        event EventHandler<ProxyReadyEventArgs> ProxyReadyEvent;
    }
}
