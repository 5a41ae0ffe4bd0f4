namespace GARTARO.C1.Framework.Behaviours
{
    /// <summary>
    /// A view model that can be put to sleep while its view is hidden or collapsed.
    /// </summary>
    public interface ISleepable
    {
        void SetSleeping(bool argIsSleeping, SleepingDelegatedProperties argDelegatedProperties);
    }
}
