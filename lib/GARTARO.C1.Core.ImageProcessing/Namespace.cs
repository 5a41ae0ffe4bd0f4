namespace GARTARO.C1.Core.ImageProcessing
{
    // Imported by the live popup view model, which uses none of its types; declared so that the import resolves.
}
