namespace GARTARO.C1.Core.Interfaces
{
    /// <summary>
    /// Manages the locations that files are transferred to.
    /// </summary>
    public interface IDestinationLocationManager
    {
    }
}
