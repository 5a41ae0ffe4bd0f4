namespace GARTARO.C1.Core
{
    /// <summary>
    /// A manager whose content is read from a preset file.
    /// </summary>
    public interface IFilenameSupport
    {
    }
}
