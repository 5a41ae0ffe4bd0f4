using System;

namespace GARTARO.C1.ViewModels.Components.BriviVelLive;

/// <summary>
/// The live-sharing status of one collection or project type of the document, with the identifiers
/// of the session or project on record for it.
/// </summary>
public interface IBriviVelLiveCollection
{
    /// <summary>
    /// Initial until the status is known; OfflineWithRecord when the service holds a session that
    /// does not run here.
    /// </summary>
    public enum BriviVelLiveSharingStatus
    {
        Initial = 0,
        Offline,
        OfflineWithRecord,
        Online,
        Error,
    }

    string? CloudUuid { get; set; }
    string? ParentUuid { get; set; }
    string? CloudResourceUuid { get; set; }
    string? ProcessRecipeName { get; set; }
    BriviVelLiveSharingStatus CloudStatus { get; set; }
    /// <summary>
    /// True while a start, stop or resume of the share is pending.
    /// </summary>
    bool Loading { get; set; }

    /// <summary>
    /// The handler is called whenever the status or the loading state changes.
    /// </summary>
    void SubscribeToEvent(EventHandler argEventHandler);
    void UnsubscribeEventFromHandler();
}
