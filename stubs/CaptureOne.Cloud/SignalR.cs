// Stand-in for the live-sharing service's protocol messages (plain data): the live-update connection details and an update request.
namespace CaptureOne.Cloud
{
    /// <summary>
    /// The connection details of the service's live-update channel, handed on to the session managers.
    /// </summary>
    public class SignalR
    {
    }

    /// <summary>
    /// A request that a variant uploader sends over the live-update channel.
    /// </summary>
    public class EmitRequest
    {
    }
}
