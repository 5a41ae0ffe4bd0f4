namespace GARTARO.C1.Framework.Validation
{
    /// <summary>
    /// Decides whether a value may be used.
    /// </summary>
    public interface IValidator<in T>
    {
        bool IsValid(T argValue);
    }
}
