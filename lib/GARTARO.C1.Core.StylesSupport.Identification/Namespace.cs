// The brush style view models import this namespace but use none of its types; it is declared so
// that their import resolves.
namespace GARTARO.C1.Core.StylesSupport.Identification
{
}
