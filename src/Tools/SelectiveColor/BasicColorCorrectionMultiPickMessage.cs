/*
 * Message carrying an array of color selections from a multi-point pick.
 */
using GARTARO.C1.Common.OpenCore;

namespace GARTARO.C1.ViewModels.Tools.SelectiveColor;

public struct BasicColorCorrectionMultiPickMessage
{
    public OpenCore.ColorSelection[] ColorPick;
}
