namespace GARTARO.C1.Framework.Behaviours
{
    /// <summary>
    /// Which properties a sleep request is delegated to.
    /// </summary>
    public enum SleepingDelegatedProperties
    {
        AllPropertiesDelegated
    }
}
