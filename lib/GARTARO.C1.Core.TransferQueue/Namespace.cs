namespace GARTARO.C1.Core.TransferQueue
{
    // Imported by the cloud sync manager's interfaces, which uses none of its types; declared so that the import resolves.
}
