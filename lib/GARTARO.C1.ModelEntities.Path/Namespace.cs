namespace GARTARO.C1.ModelEntities.Path
{
    // Imported by the live popup manager, which uses none of its types; declared so that the import resolves.
}
