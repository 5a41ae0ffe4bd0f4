namespace GARTARO.C1.Core.Interfaces
{
    /// <summary>
    /// Computes the focus masks shown over images.
    /// </summary>
    public interface IFocusMaskManager
    {
    }
}
