using System;
using GARTARO.C1.Core.DestinationProcessing;
using GARTARO.C1.Localization;
using GARTARO.C1.ViewModels.Collections;
using GARTARO.C1.ViewModels.Tools.Export.DefaultExportSettings;

namespace GARTARO.C1.ViewModels.Tools.Output
{
    /// <summary>
    /// The TIFF compression choice of a recipe, offered while the format and bit depth allow it.
    /// </summary>
    public class OutputTiffCompressionMenuViewModel : OutputSettingsMenuViewModelBase<ITiffCompressionProcessingSettings>
    {
        private readonly Func<bool> m_isAvailable;

        /// <param name="argIsAvailable">Tells whether the recipe's format and bit depth allow compression.</param>
        public OutputTiffCompressionMenuViewModel(Func<bool> argIsAvailable)
            : base(DefaultBasicProcessingSettings.Default)
        {
            m_isAvailable = argIsAvailable;
        }

        public ImmutableTextValuePair<TiffCompressionMethod>[] Compressions { get; } =
        {
            new(TiffCompressionMethod.None, I18N.TIFF_COMPRESSION_NONE),
            new(TiffCompressionMethod.LZW, "LZW"),
            new(TiffCompressionMethod.ZIP, "ZIP")
        };

        public TiffCompressionMethod Compression
        {
            get => Settings.TiffCompression;
            set => Settings.TiffCompression = value;
        }

        public bool IsAvailable => m_isAvailable();

        /// <summary>
        /// Checks again whether compression is available, after the format or bit depth changed.
        /// </summary>
        public void Update()
        {
            OnPropertyChanged(nameof(IsAvailable));
        }

        protected override void OnSettingsPropertyChanged(string? argPropertyName)
        {
            if (argPropertyName == nameof(ITiffCompressionProcessingSettings.TiffCompression))
            {
                OnPropertyChanged(nameof(Compression));
            }
        }
    }
}
