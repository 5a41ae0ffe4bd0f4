using System;

namespace GARTARO.C1.Core.DestinationProcessing
{
    /// <summary>
    /// Reports that one export task completed.
    /// </summary>
    public class SingleTaskCompletedEventArgs : EventArgs
    {
    }
}
