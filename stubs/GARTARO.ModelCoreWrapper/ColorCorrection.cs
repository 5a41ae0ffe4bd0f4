// Stand-in for the model core's ColorCorrection (native model core): plain data.
namespace GARTARO.ModelCoreWrapper
{
    public class ColorCorrection
    {
    }
}
