namespace GARTARO.C1.ViewModels.Notification
{
    /// <summary>
    /// Registers objects for the document, primary variant and message bus changes and for disposal,
    /// by the interfaces they implement.
    /// </summary>
    public interface ILifeCycleRegistrationService
    {
        void Register(object? argToRegister);
    }
}
