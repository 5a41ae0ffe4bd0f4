using System;

namespace GARTARO.C1.Core.DestinationProcessing
{
    /// <summary>
    /// Reports the progress of the whole export queue.
    /// </summary>
    public class TaskTotalProgressStateEventArgs : EventArgs
    {
    }
}
