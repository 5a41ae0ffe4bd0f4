/*
 * Gives keyword tree nodes a settable selection flag.
 */
namespace GARTARO.C1.ViewModels.Tools.Keywords
{
    public interface IKeywordNode
    {
        public bool IsSelected { get; set; }
    }
}
