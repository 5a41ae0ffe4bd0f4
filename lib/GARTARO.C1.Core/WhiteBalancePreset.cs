namespace GARTARO.C1.Core
{
    /// <summary>
    /// A white balance preset of the white balance tool.
    /// </summary>
    public class WhiteBalancePreset
    {
    }
}
