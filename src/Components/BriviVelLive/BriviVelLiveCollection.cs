using System;

namespace GARTARO.C1.ViewModels.Components.BriviVelLive;

/// <summary>
/// Holds the live-sharing status of one collection or project type and tells its subscribers when
/// the status or the loading state changes.
/// </summary>
public class BriviVelLiveCollection : IBriviVelLiveCollection
{
    private IBriviVelLiveCollection.BriviVelLiveSharingStatus m_cloudStatus;
    private bool m_loading;
    private EventHandler? m_statusChanged;

    public string? CloudUuid { get; set; }
    public string? ParentUuid { get; set; }
    public string? CloudResourceUuid { get; set; }
    public string? ProcessRecipeName { get; set; }

    public IBriviVelLiveCollection.BriviVelLiveSharingStatus CloudStatus
    {
        get => m_cloudStatus;
        set
        {
            if (m_cloudStatus == value)
            {
                return;
            }
            m_cloudStatus = value;
            m_statusChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public bool Loading
    {
        get => m_loading;
        set
        {
            if (m_loading == value)
            {
                return;
            }
            m_loading = value;
            m_statusChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public void SubscribeToEvent(EventHandler argEventHandler)
    {
        // Removed first, so a handler that subscribes again is still called once.
        m_statusChanged -= argEventHandler;
        m_statusChanged += argEventHandler;
    }

    public void UnsubscribeEventFromHandler()
    {
        m_statusChanged = null;
    }
}
