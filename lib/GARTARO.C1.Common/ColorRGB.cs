namespace GARTARO.C1.Common
{
    /// <summary>
    /// A colour of three float channels.
    /// </summary>
    public readonly record struct ColorRGB(float R, float G, float B);
}
