namespace GARTARO.C1.Core.Presets
{
    /// <summary>
    /// Base of the tool presets kept in preset folders.
    /// </summary>
    public abstract class PresetBase
    {
    }
}
