namespace GARTARO.C1.Core.Utility
{
    // Imported by the live-sharing interfaces, which uses none of its types; declared so that the import resolves.
}
