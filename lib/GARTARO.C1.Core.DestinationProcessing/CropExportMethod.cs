namespace GARTARO.C1.Core.DestinationProcessing
{
    /// <summary>
    /// How a variant's crop is applied to the processed file.
    /// </summary>
    public enum CropExportMethod
    {
        RespectCrop,
        IgnoreCrop,
        CropToPath
    }
}
