using System;

namespace GARTARO.C1.ViewModels.Components.BriviVelLive;

/// <summary>
/// Tells that the thumbnail of a live session or project has arrived, or failed to arrive.
/// </summary>
public class LiveThumbnailFetchedEventArgs : EventArgs
{
    public LiveThumbnailFetchedEventArgs(string argUuid)
    {
        UUID = argUuid;
    }

    /// <summary>
    /// The uuid of the session or project whose thumbnail was fetched.
    /// </summary>
    public string UUID { get; }
}
