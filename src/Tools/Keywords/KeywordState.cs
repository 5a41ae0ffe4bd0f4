/*
 * Tri-state for a keyword: not applied, fully applied or partially applied.
 */
namespace GARTARO.C1.ViewModels.Tools.Keywords
{
    public enum KeywordState
    {
        NotApplied,
        FullyApplied,
        PartiallyApplied
    }
}
