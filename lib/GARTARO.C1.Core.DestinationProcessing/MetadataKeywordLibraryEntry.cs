using System;

namespace GARTARO.C1.Core.DestinationProcessing
{
    /// <summary>
    /// A keyword library as a recipe stores it: its UUID, and its name so that it can still be shown
    /// while the library is not available. Two entries are equal when their UUIDs are, so a renamed
    /// library is still the same entry.
    /// </summary>
    public sealed class MetadataKeywordLibraryEntry : IEquatable<MetadataKeywordLibraryEntry>
    {
        public MetadataKeywordLibraryEntry(Guid argUUID, string argName)
        {
            UUID = argUUID;
            Name = argName;
        }

        public Guid UUID { get; }

        public string Name { get; }

        public bool Equals(MetadataKeywordLibraryEntry? argOther)
        {
            return argOther != null && UUID == argOther.UUID;
        }

        public override bool Equals(object? argObject)
        {
            return Equals(argObject as MetadataKeywordLibraryEntry);
        }

        public override int GetHashCode()
        {
            return UUID.GetHashCode();
        }
    }
}
