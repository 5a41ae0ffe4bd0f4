namespace GARTARO.C1.ViewModels.ProxyProcessing
{
    /// <summary>
    /// Creates and keeps the proxy images of variants.
    /// </summary>
    public interface IProxyManager
    {
    }
}
