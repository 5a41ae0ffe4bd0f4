namespace GARTARO.C1.Common.OpenCore
{
    /// <summary>
    /// A colour with its representations in several colour spaces.
    /// </summary>
    public class MultiColor
    {
    }
}
