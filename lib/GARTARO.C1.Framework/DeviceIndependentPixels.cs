namespace GARTARO.C1.Framework
{
    /// <summary>
    /// A length in device-independent pixels (1/96 inch).
    /// </summary>
    public readonly record struct DeviceIndependentPixels(double Value);
}
