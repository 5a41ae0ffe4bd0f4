// Stand-in for the model core's processing engine enum: the engine generations a variant can be
// processed with, oldest first.
namespace GARTARO.ModelCoreWrapper
{
    public enum CoProcessingEngine
    {
        None
    }
}
