namespace GARTARO.AppCore
{
    // Imported by the cloud transfer's error dialog presenter, which uses none of its types; declared so that the import resolves.
}
