namespace GARTARO.C1.Core.Interfaces
{
    /// <summary>
    /// Creates the activities that the application shows with their progress.
    /// </summary>
    public interface IActivityManager
    {
        IActivity CreateNewActivity(string argType, string[] argTitles, double argTotalSteps, IActivity? argParentActivity, bool argCanCancel, bool argShowProgress);
    }
}
