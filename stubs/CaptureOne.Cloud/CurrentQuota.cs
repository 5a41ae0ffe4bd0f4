// Stand-in for the live-sharing service's protocol messages (plain data): the user's sharing quota.
namespace CaptureOne.Cloud
{
    /// <summary>
    /// The sharing quota of the signed-in user, sent with most answers of the service.
    /// </summary>
    public class CurrentQuota
    {
        public Types.QuotaStatus State { get; set; }

        public string PromptToUpgradeUrl { get; set; } = string.Empty;

        public static class Types
        {
            public enum QuotaStatus
            {
                Active,
                LimitReached,
                Free,
                Starter
            }
        }
    }
}
