namespace GARTARO.C1.Common
{
    /// <summary>
    /// A closed range of float values.
    /// </summary>
    public readonly record struct Range(float Start, float End);
}
