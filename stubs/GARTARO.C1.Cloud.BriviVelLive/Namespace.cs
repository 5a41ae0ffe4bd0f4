// Stand-in for the namespace of the live-sharing service client: it is imported, but none of its types is used.
namespace GARTARO.C1.Cloud.BriviVelLive
{
    // Imported by the live auto-resume manager, which uses none of its types; declared so that the import resolves.
}
