using System.Collections.Generic;
using System.Linq;

namespace GARTARO.C1.Core.DestinationProcessing
{
    /// <summary>
    /// Describes a file format that processing writes: its name, the bit depths it holds and which
    /// of a recipe's settings apply to it.
    /// </summary>
    public class DeveloperFileTypeDescriptor
    {
        /// <summary>
        /// The bit depths per channel that a format can hold.
        /// </summary>
        public enum BitsPerPixel
        {
            _8,
            _8_OR_16
        }

        private DeveloperFileTypeDescriptor(FileFormat argFileType, string argDisplayName, BitsPerPixel argBitsPerPixel,
            bool argSupportsQuality, bool argSupportsCompression)
        {
            DeveloperFileType = argFileType;
            DisplayName = argDisplayName;
            SupportedBitsPerPixel = argBitsPerPixel;
            SupportsSettingQuality = argSupportsQuality;
            SupportsSettingCompression = argSupportsCompression;
        }

        /// <summary>
        /// The formats processing writes, in the order they are offered.
        /// </summary>
        public static IReadOnlyList<DeveloperFileTypeDescriptor> Descriptors { get; } = new[]
        {
            new DeveloperFileTypeDescriptor(FileFormat.Jpeg, "JPEG", BitsPerPixel._8, true, false),
            new DeveloperFileTypeDescriptor(FileFormat.TIF, "TIFF", BitsPerPixel._8_OR_16, false, true),
            new DeveloperFileTypeDescriptor(FileFormat.PsdExt, "PSD", BitsPerPixel._8_OR_16, false, false)
        };

        public FileFormat DeveloperFileType { get; }

        public string DisplayName { get; }

        public BitsPerPixel SupportedBitsPerPixel { get; }

        public bool SupportsSettingQuality { get; }

        public bool SupportsSettingCompression { get; }

        /// <summary>
        /// Every format written carries an ICC profile.
        /// </summary>
        public bool SupportsSettingColorProfile => true;

        /// <summary>
        /// Every format written carries a resolution.
        /// </summary>
        public bool SupportsSettingResolution => true;

        /// <summary>
        /// Every format written can be scaled.
        /// </summary>
        public bool SupportsSettingScale => true;

        /// <summary>
        /// The descriptor of <paramref name="argFileType"/>.
        /// </summary>
        public static DeveloperFileTypeDescriptor GetDescriptor(FileFormat argFileType)
        {
            return Descriptors.First(d => d.DeveloperFileType == argFileType);
        }
    }
}
