namespace GARTARO.C1.Core
{
    /// <summary>
    /// The kinds of colour correction that the canvas can preview.
    /// </summary>
    public enum ColorCorrectionType
    {
    }
}
