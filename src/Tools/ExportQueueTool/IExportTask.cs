/*
 * Describes one export task for display: its name, output dimension and estimated size text, an
 * active flag, an optional bitmap and a per-task progress event, with property change
 * notification.
 */
using System;
using System.ComponentModel;
using System.Drawing;

namespace GARTARO.C1.ViewModels.Tools.ExportQueueTool
{
    public interface IExportTask : INotifyPropertyChanged
    {
        string TaskName { get; }
        string OutputDimensionDescription { get; }
        string EstimatedSizeDescription { get; }
        bool IsActive { get; }
        event EventHandler<SingleTaskProgressStateEventArgs>? SingleTaskProgress;
        Bitmap? Bitmap { get; }
    }
}
