using System;

namespace GARTARO.C1.Core.DestinationProcessing
{
    /// <summary>
    /// Reports that processing was paused or resumed.
    /// </summary>
    public class DevelopmentPauseEventArgs : EventArgs
    {
    }
}
