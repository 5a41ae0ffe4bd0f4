namespace GARTARO.C1.Core.Messaging.ModelMessages
{
    /// <summary>
    /// Posted while the variants of a live session are uploaded; keyed by the uuid of the session or project it reports on.
    /// </summary>
    public class COLiveProgressUpdatedMessage
    {
        public COLiveProgressUpdatedMessage(string argUuid, int? argProgress, bool argHasAbandonedVariants)
        {
            Uuid = argUuid;
            Progress = argProgress;
            HasAbandonedVariants = argHasAbandonedVariants;
        }

        /// <summary>
        /// The key the message is delivered by.
        /// </summary>
        public string Uuid { get; }

        /// <summary>
        /// The upload progress in percent; <c>null</c> when nothing is being uploaded.
        /// </summary>
        public int? Progress { get; }

        /// <summary>
        /// True when some variants failed to upload and wait in the abandoned queue.
        /// </summary>
        public bool HasAbandonedVariants { get; }
    }
}
