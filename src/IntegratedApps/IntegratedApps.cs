// The zoom slider imports this namespace but uses none of its types.
namespace GARTARO.C1.ViewModels.IntegratedApps
{
}
