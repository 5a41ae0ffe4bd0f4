/*
 * Controls an export queue: it pauses, removes tasks from the process list or the history,
 * reorders queued tasks, and restores or clears history. Events report total progress, resets,
 * development pauses and single-task completion. MoveTasks places the given tasks before or after
 * argInsertAt, depending on argInsertBefore.
 */
using System;
using System.Threading.Tasks;
using GARTARO.C1.Core.DestinationProcessing;

namespace GARTARO.C1.ViewModels.Tools.ExportQueueTool
{
    public interface IExportQueueControl
    {
        event EventHandler<TaskTotalProgressStateEventArgs>? TotalProgress;
        event EventHandler? ResetProgress;
        event EventHandler<DevelopmentPauseEventArgs>? DevelopmentPauseEvent;
        event EventHandler<SingleTaskCompletedEventArgs>? SingleTaskCompleted;

        bool Pause { get; set; }

        void RemoveFromProcessList(IExportTask[] argTasksToRemove);
        void RemoveFromHistoryList(IExportTask[] argTasksToRemove);
        Task RestoreHistoryAsync();
        void ClearHistory();
        void MoveTasks(IExportTask argInsertAt, bool argInsertBefore, IExportTask[] argItemsToMove);
    }
}
