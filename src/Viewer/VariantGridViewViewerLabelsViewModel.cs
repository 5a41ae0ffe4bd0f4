/*
 * Supplies aperture, shutter speed, ISO and focal length label texts for one variant shown in a
 * grid view. Setting Variant moves a weak property-change subscription from the old variant to the
 * new one and refreshes all four texts. Later, a variant property change named Aperture or
 * FocalLength refreshes them again. Each text becomes "--" when the variant, its core image or
 * that value is null or empty, and the private setters raise a notification only when the text
 * differs.
 */
namespace GARTARO.C1.ViewModels.Viewer
{
    using System.ComponentModel;

    using GARTARO.C1.Core;

    public class VariantGridViewViewerLabelsViewModel : ViewModelBase
    {
        #region Public Properties

        public ICoreVariant Variant
        {
            get
            {
                return m_variant;
            }

            set
            {
                // Equals also covers null-to-null, so clearing an already cleared variant does
                // nothing.
                if (Equals(value, m_variant))
                {
                    return;
                }

                // The old subscription is removed first so a replaced variant no longer drives
                // these texts.
                if (m_variant != null)
                {
                    PropertyChangedEventManager.RemoveHandler(m_variant, OnVariantPropertyChanged, string.Empty);
                }

                m_variant = value;

                if (m_variant != null)
                {
                    PropertyChangedEventManager.AddHandler(m_variant, OnVariantPropertyChanged, string.Empty);
                }

                // Texts are refreshed before Variant is announced, so listeners reacting to
                // Variant already see the new texts.
                UpdateValues();
                OnPropertyChanged(nameof(Variant));
            }
        }

        public string ApertureText
        {
            get
            {
                return m_apertureText;
            }

            private set
            {
                // Ordinal string comparison: an equal text leaves the field alone and raises
                // nothing.
                if (value == m_apertureText)
                {
                    return;
                }

                m_apertureText = value;
                OnPropertyChanged(nameof(ApertureText));
            }
        }

        public string ShutterSpeedText
        {
            get
            {
                return m_shutterSpeedText;
            }

            private set
            {
                if (value == m_shutterSpeedText)
                {
                    return;
                }

                m_shutterSpeedText = value;
                OnPropertyChanged(nameof(ShutterSpeedText));
            }
        }

        public string IsoText
        {
            get
            {
                return m_isoText;
            }

            private set
            {
                if (value == m_isoText)
                {
                    return;
                }

                m_isoText = value;
                OnPropertyChanged(nameof(IsoText));
            }
        }

        public string FocalLengthText
        {
            get
            {
                return m_focalLengthText;
            }

            private set
            {
                if (value == m_focalLengthText)
                {
                    return;
                }

                m_focalLengthText = value;
                OnPropertyChanged(nameof(FocalLengthText));
            }
        }

        #endregion

        #region Private Functions

        private void OnVariantPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // nameof yields only the last name, so this compares against the plain names Aperture
            // and FocalLength as raised by the variant. Any other name, or a null event argument,
            // causes no refresh.
            if (e?.PropertyName is nameof(ICoreVariant.CoreImage.Aperture)
                                or nameof(ICoreVariant.CoreImage.FocalLength))
            {
                UpdateValues();
            }
        }

        /// <summary>
        /// Each line reads the value twice, once for the null-or-empty test and again to return it;
        /// e.g. an Aperture of "f/2.8" gives "f/2.8", while a missing core image gives "--" for all
        /// four.
        /// </summary>
        private void UpdateValues()
        {
            ApertureText = string.IsNullOrEmpty(Variant?.CoreImage?.Aperture) ? "--" : Variant.CoreImage.Aperture;
            ShutterSpeedText = string.IsNullOrEmpty(Variant?.CoreImage?.ShutterSpeed) ? "--" : Variant.CoreImage.ShutterSpeed;
            IsoText = string.IsNullOrEmpty(Variant?.CoreImage?.ISO) ? "--" : Variant.CoreImage.ISO;
            FocalLengthText = string.IsNullOrEmpty(Variant?.CoreImage?.FocalLength) ? "--" : Variant.CoreImage.FocalLength;
        }

        #endregion

        #region Private Properties

        private ICoreVariant m_variant;

        /// <summary>   Values that represent aperture. </summary>
        private string m_apertureText = string.Empty;

        /// <summary>   The shutter speed text. </summary>
        private string m_shutterSpeedText = string.Empty;

        /// <summary>   Values that represent ISO. </summary>
        private string m_isoText = string.Empty;

        /// <summary>   Values that represent FocalLength. </summary>
        private string m_focalLengthText = string.Empty;

        #endregion Private Properties
    }
}
