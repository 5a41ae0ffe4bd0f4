namespace GARTARO.C1.Core.DestinationProcessing
{
    /// <summary>
    /// The queue of processing tasks.
    /// </summary>
    public interface IDeveloperTaskQueue
    {
    }
}
