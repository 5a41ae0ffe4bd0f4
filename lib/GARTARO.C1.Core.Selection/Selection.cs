// The thumbnail browser imports this namespace; none of the types it uses from the selection
// core lives directly in it.
namespace GARTARO.C1.Core.Selection
{
}
