namespace GARTARO.C1.ViewModels.Tools.Normalizer
{
    /// <summary>
    /// A preset of the normalize tool.
    /// </summary>
    public class NormalizePreset
    {
    }
}
