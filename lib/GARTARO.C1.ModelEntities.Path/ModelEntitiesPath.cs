// CollectionMenuHelper imports this namespace but uses none of its types; the declaration lets
// the import resolve.
namespace GARTARO.C1.ModelEntities.Path
{
}
