/*
 * Chooses inner and outer border brushes for a viewer that shows one variant, based on whether
 * that variant is the current primary variant, the compare variant, or both. The constructor
 * listens through weak events to the primary-and-compare view model for PrimaryVariant and
 * CompareVariant changes, and to the brush provider for its two brushes. Each such change, and
 * each Variant assignment, re-announces both brush properties so bindings read them again. Dispose
 * clears Variant and removes the handlers added in the constructor.
 */
namespace GARTARO.C1.ViewModels.Viewer
{
    using System;
    using System.ComponentModel;
    using System.Windows.Media;

    using GARTARO.C1.Core;

    public class ViewerBorderBrushViewModel : ViewModelBase, IDisposable
    {
        /* Ensure that all events registered are unregistered to keep the viewer from being a memory leak.
         * As a general note: avoid registering handlers to UniversalStateViewModel because those handlers cannot be properly cleaned up. **/

        #region Public Properties

        public ICoreVariant Variant
        {
            get
            {
                return m_variant;
            }

            set
            {
                // There is no equality check: every assignment, including the same variant or
                // null, triggers both brush notifications.
                m_variant = value;
                NotifyBrushUpdate();
            }
        }

        #endregion

        #region Construction

        public ViewerBorderBrushViewModel(IBorderBrushProvider argBorderBrushProvider,
                                          IPrimaryAndCompareVariantViewModel argPrimaryAndCompareVariantViewModel)
        {
            m_primaryAndCompareVariantViewModel = argPrimaryAndCompareVariantViewModel;
            // ReSharper disable twice ExplicitCallerInfoArgument
            PropertyChangedEventManager.AddHandler(
                m_primaryAndCompareVariantViewModel,
                OnPrimaryOrCompareChanged,
                nameof(IPrimaryAndCompareVariantViewModel.PrimaryVariant));
            PropertyChangedEventManager.AddHandler(
                m_primaryAndCompareVariantViewModel,
                OnPrimaryOrCompareChanged,
                nameof(IPrimaryAndCompareVariantViewModel.CompareVariant));

            m_borderBrushProvider = argBorderBrushProvider;

            // The provider instance itself is the lock object, held while registering the two
            // handlers; Dispose takes the same lock to remove them.
            lock (m_borderBrushProvider)
            {
                // ReSharper disable twice ExplicitCallerInfoArgument
                PropertyChangedEventManager.AddHandler(m_borderBrushProvider, BrushProvider_PropertyChanged, nameof(m_borderBrushProvider.VariantSelectedBrush));
                PropertyChangedEventManager.AddHandler(m_borderBrushProvider, BrushProvider_PropertyChanged, nameof(m_borderBrushProvider.VariantCompareBrush));
            }
        }

        #endregion

        #region Private Functions

        private void OnPrimaryOrCompareChanged(object sender, PropertyChangedEventArgs e)
        {
            NotifyBrushUpdate();
        }

        private void BrushProvider_PropertyChanged(object argSender, PropertyChangedEventArgs argE)
        {
            NotifyBrushUpdate();
        }

        /// <summary>
        /// Only raises notifications; the brushes are worked out in the getters when bindings read
        /// them.
        /// </summary>
        private void NotifyBrushUpdate()
        {
            NotifyChange(nameof(InnerBrush));
            NotifyChange(nameof(OuterBrush));
        }

        private bool IsPrimaryVariant()
        {
            // Uses identity comparison rather than Equals, so an equal but distinct variant object
            // does not count as primary.
            return Variant != null && ReferenceEquals(m_primaryAndCompareVariantViewModel.PrimaryVariant, Variant);
        }

        private bool IsCompareVariant()
        {
            return Variant != null && ReferenceEquals(m_primaryAndCompareVariantViewModel.CompareVariant, Variant);
        }

        #endregion

        #region Brush Properties

        /// <summary>
        /// A primary variant (whether or not it is also the compare one) gives black, a
        /// compare-only variant gives the provider's compare brush, and anything else is
        /// transparent.
        /// </summary>
        public Brush InnerBrush
        {
            get
            {
                if (IsPrimaryVariant())
                {
                    return Brushes.Black;
                }

                if (IsCompareVariant())
                {
                    return m_borderBrushProvider.VariantCompareBrush;

                }

                return Brushes.Transparent;
            }
        }

        /// <summary>
        /// Only a primary variant gets an outer border: the compare brush when the same variant is
        /// also the compare one, otherwise the selected brush. A compare-only variant stays
        /// transparent here and shows its colour through InnerBrush.
        /// </summary>
        public Brush OuterBrush
        {
            get
            {
                if (IsPrimaryVariant())
                {
                    return IsCompareVariant()
                        ? m_borderBrushProvider.VariantCompareBrush
                        : m_borderBrushProvider.VariantSelectedBrush;
                }

                return Brushes.Transparent;
            }
        }

        #endregion

        #region Private Properties

        private readonly IBorderBrushProvider m_borderBrushProvider;
        private readonly IPrimaryAndCompareVariantViewModel m_primaryAndCompareVariantViewModel;
        private ICoreVariant m_variant;

        #endregion

        public void Dispose()
        {
            // Clearing Variant first raises one last brush notification, after which both brushes
            // resolve to transparent.
            Variant = null;

            // ReSharper disable twice ExplicitCallerInfoArgument
            PropertyChangedEventManager.RemoveHandler(
                m_primaryAndCompareVariantViewModel,
                OnPrimaryOrCompareChanged,
                nameof(IPrimaryAndCompareVariantViewModel.PrimaryVariant));
            PropertyChangedEventManager.RemoveHandler(
                m_primaryAndCompareVariantViewModel,
                OnPrimaryOrCompareChanged,
                nameof(IPrimaryAndCompareVariantViewModel.CompareVariant));

            lock (m_borderBrushProvider)
            {
                PropertyChangedEventManager.RemoveHandler(m_borderBrushProvider, BrushProvider_PropertyChanged, nameof(m_borderBrushProvider.VariantSelectedBrush));
                PropertyChangedEventManager.RemoveHandler(m_borderBrushProvider, BrushProvider_PropertyChanged, nameof(m_borderBrushProvider.VariantCompareBrush));
            }
        }
    }
}
