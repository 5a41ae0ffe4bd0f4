namespace GARTARO.C1
{
    /// <summary>
    /// The features that the licence's capabilities may include.
    /// </summary>
    public enum Feature
    {
        ResumeCaptureSynchronisation
    }
}
