using System;
using GARTARO.C1.Core;

namespace GARTARO.C1.ViewModels.ProxyProcessing
{
    /// <summary>
    /// Tells that the proxy of an image is ready.
    /// </summary>
    public class ProxyReadyEventArgs : EventArgs
    {
        public ProxyReadyEventArgs(IImage argImage)
        {
            Image = argImage;
        }

        public IImage Image { get; }
    }
}
