namespace GARTARO.C1.Core.Interfaces.Crop
{
    /// <summary>
    /// The part of the crop ratio manager that adds user ratios.
    /// </summary>
    public interface IAddCropRatioManager
    {
    }
}
