namespace GARTARO.C1.Framework.Behaviours
{
    /// <summary>
    /// A view model that can be put to sleep while its view is hidden.
    /// </summary>
    public interface ISleepable
    {
        void SetSleeping(bool argSleeping, SleepingDelegatedProperties argDelegatedProperties);
    }
}
