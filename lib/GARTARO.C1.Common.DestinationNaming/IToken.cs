namespace GARTARO.C1.Common.DestinationNaming
{
    /// <summary>
    /// A token of a naming format, which naming replaces with a value of the image, the variant or
    /// the process.
    /// </summary>
    public interface IToken
    {
    }
}
