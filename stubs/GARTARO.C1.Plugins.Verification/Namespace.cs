// Stand-in for the namespace of the plug-in verification: it is imported, but none of its types is used.
namespace GARTARO.C1.Plugins.Verification
{
    // Imported by the cloud sync manager's interfaces and the live-sharing interfaces, which use none of its types; declared so that the import resolves.
}
