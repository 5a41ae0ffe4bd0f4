// Stand-in for the model core's CalculatedColors (native model core): plain data.
namespace GARTARO.ModelCoreWrapper
{
    public class CalculatedColors
    {
    }
}
