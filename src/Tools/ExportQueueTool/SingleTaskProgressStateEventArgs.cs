using System;

namespace GARTARO.C1.ViewModels.Tools.ExportQueueTool
{
    /// <summary>
    /// Reports the progress of one export task.
    /// </summary>
    public class SingleTaskProgressStateEventArgs : EventArgs
    {
    }
}
