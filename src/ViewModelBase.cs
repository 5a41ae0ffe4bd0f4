using GARTARO.C1.ViewModels.Notification;

namespace GARTARO.C1.ViewModels
{
    /// <summary>
    /// Base of the view models: property change notification through <see cref="PropertyChangedNotifier"/>.
    /// </summary>
    public abstract class ViewModelBase : PropertyChangedNotifier
    {
    }
}
