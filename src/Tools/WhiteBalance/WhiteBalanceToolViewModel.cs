using GARTARO.C1.Core;

namespace GARTARO.C1.ViewModels.Tools.WhiteBalance
{
    /// <summary>
    /// The white balance tool.
    /// </summary>
    public class WhiteBalanceToolViewModel
    {
        /// <summary>
        /// The preset shown when no preset applies.
        /// </summary>
        public static readonly WhiteBalancePreset NonePreset = new();
    }
}
