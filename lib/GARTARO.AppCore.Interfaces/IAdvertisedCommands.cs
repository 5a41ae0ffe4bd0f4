namespace GARTARO.AppCore.Interfaces
{
    /// <summary>
    /// The commands that the application advertises to the user.
    /// </summary>
    public interface IAdvertisedCommands
    {
    }
}
