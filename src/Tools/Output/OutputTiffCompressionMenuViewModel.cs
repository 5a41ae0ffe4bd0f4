using System;
using System.ComponentModel;
using GARTARO.C1.Core.DestinationProcessing;
using GARTARO.C1.Localization;
using GARTARO.C1.ViewModels.Collections;
using GARTARO.C1.ViewModels.Tools.Export.DefaultExportSettings;

namespace GARTARO.C1.ViewModels.Tools.Output
{
    /// <summary>
    /// The TIFF compression choice of a recipe, offered while the format and bit depth allow it.
    /// </summary>
    public class OutputTiffCompressionMenuViewModel : ViewModelBase
    {
        private readonly Func<bool> m_isAvailable;
        private readonly ITiffCompressionProcessingSettings m_fallbackSettings = DefaultBasicProcessingSettings.Default;
        private ITiffCompressionProcessingSettings m_settings;

        /// <param name="argIsAvailable">Tells whether the recipe's format and bit depth allow compression.</param>
        public OutputTiffCompressionMenuViewModel(Func<bool> argIsAvailable)
        {
            m_isAvailable = argIsAvailable;
            m_settings = m_fallbackSettings;
        }

        /// <summary>
        /// The recipe's settings; null gives default settings.
        /// </summary>
        public ITiffCompressionProcessingSettings Settings
        {
            get => m_settings;
            set
            {
                m_settings.PropertyChanged -= Settings_PropertyChanged;
                m_settings = value ?? m_fallbackSettings;
                m_settings.PropertyChanged += Settings_PropertyChanged;
                OnPropertyChanged(string.Empty);
            }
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

        private void Settings_PropertyChanged(object? argSender, PropertyChangedEventArgs argE)
        {
            if (argE.PropertyName == nameof(ITiffCompressionProcessingSettings.TiffCompression))
            {
                OnPropertyChanged(nameof(Compression));
            }
        }
    }
}
