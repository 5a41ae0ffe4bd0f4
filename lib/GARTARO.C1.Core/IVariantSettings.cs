namespace GARTARO.C1.Core
{
    /// <summary>
    /// The adjustment settings of a variant.
    /// </summary>
    public interface IVariantSettings
    {
        T GetDefaultValue<T>(string argPropertyName);
    }
}
