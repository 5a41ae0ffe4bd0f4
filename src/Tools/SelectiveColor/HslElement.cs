/*
 * Selects hue, saturation or lightness, with zero meaning none.
 */
namespace GARTARO.C1.ViewModels.Tools.SelectiveColor
{
    public enum HslElement
    {
        None = 0,

        Hue = 1,

        Saturation = 2,

        Lightness = 3,
    }
}
