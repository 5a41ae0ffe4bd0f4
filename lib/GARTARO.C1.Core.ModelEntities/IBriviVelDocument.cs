namespace GARTARO.C1.Core.ModelEntities
{
    /// <summary>
    /// An open document as the live-sharing components name it.
    /// </summary>
    public interface IBriviVelDocument : ICaptureOneDocument
    {
    }
}
