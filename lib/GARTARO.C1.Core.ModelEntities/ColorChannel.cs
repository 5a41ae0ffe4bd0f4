namespace GARTARO.C1.Core.ModelEntities
{
    /// <summary>
    /// The colour channel a curve or histogram shows.
    /// </summary>
    public enum ColorChannel
    {
    }
}
