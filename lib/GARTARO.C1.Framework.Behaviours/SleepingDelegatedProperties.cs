namespace GARTARO.C1.Framework.Behaviours
{
    /// <summary>
    /// Which properties a sleeping view model hands on to its children.
    /// </summary>
    public enum SleepingDelegatedProperties
    {
        AllPropertiesDelegated,
    }
}
