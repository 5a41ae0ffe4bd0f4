// Stand-in for the model core's handle on a copy of a variant's settings (native model core): an
// opaque token the variant settings hand out and take back.
namespace GARTARO.ModelCoreWrapper
{
    public sealed class McVariantManagedHandle
    {
    }
}
