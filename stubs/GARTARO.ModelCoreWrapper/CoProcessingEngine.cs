// Stand-in for the model core's CoProcessingEngine enum (GARTARO.ModelCoreWrapper): the processing
// engine a variant was developed with; holds only the values the files use.
namespace GARTARO.ModelCoreWrapper
{
    public enum CoProcessingEngine
    {
        None
    }
}
