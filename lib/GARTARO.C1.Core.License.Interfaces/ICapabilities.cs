namespace GARTARO.C1.Core.License.Interfaces
{
    /// <summary>
    /// The features that the current licence includes.
    /// </summary>
    public interface ICapabilities
    {
        bool HasFeature(Feature argFeature);
    }
}
