namespace GARTARO.C1.Framework.UserAnalytics
{
    /// <summary>
    /// Records which features the user uses; each use is written to the application log.
    /// </summary>
    public static class UserAnalyticsMonitor
    {
        public static void TrackFeature(string argFeatureKey, string argId)
        {
            Log.LogLineApplication($"Feature used: {argFeatureKey} ({argId})");
        }
    }
}
