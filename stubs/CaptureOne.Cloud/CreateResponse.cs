// Stand-in for the live-sharing service's protocol messages (plain data): the answer to creating a session.
namespace CaptureOne.Cloud
{
    /// <summary>
    /// The session the service created, with the quota left after it.
    /// </summary>
    public class CreateResponse
    {
        public CloudSession CloudSession { get; set; } = new CloudSession();

        public CurrentQuota? CurrentQuota { get; set; }
    }
}
