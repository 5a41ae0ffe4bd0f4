namespace GARTARO.C1.ViewModels.ThumbnailBrowser;

/// <summary>
/// The items the thumbnail browser shows, with the message shown instead of them.
/// </summary>
public class ThumbnailBrowserCollectionViewModel : ViewModelBase
{
    private string? m_customStatusMessage;

    public string? CustomStatusMessage
    {
        get => m_customStatusMessage;
        set => NotifyIfValueChanged(value, ref m_customStatusMessage);
    }
}
