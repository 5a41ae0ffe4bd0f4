namespace GARTARO.C1.ViewModels.MVVM.Interfaces
{
    /// <summary>
    /// Tells whether a command or feature is available at all (as opposed to executable now).
    /// </summary>
    public interface IAvailabilityProvider
    {
        bool IsAvailable { get; }
    }
}
