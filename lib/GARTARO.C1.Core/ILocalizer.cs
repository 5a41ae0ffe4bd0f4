namespace GARTARO.C1.Core
{
    /// <summary>
    /// Gives the display names of adjustment settings.
    /// </summary>
    public interface ILocalizer
    {
        string GetValueName(string argValueName);
    }
}
