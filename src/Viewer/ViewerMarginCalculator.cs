/*
 * Computes the uniform margin around the image in the viewer and publishes it as TruncatedMargin.
 * The preferred margin comes from settings (the proof margin when proof margin display is on,
 * otherwise the viewer margin) and is converted through the injected inverse DPI scaling.
 * UpdateMargin moves from the last published margin toward that preference only as far as the
 * content bounds allow while keeping the minimum view size, raises the result to the border width,
 * and caps it so the content keeps that minimum. Setting and variant changes only call the update
 * callback, so the owner calls UpdateMargin again.
 */
namespace GARTARO.C1.ViewModels.Viewer
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;

    using GARTARO.C1.Framework.Settings;

    public class ViewerMarginCalculator : ViewModelBase, IDisposable
    {
        public static readonly Size ZeroSize = new Size( 0, 0 );
        /// <summary>
        /// The smallest width or height the content area may shrink to: the rounded result of
        /// passing 73 through the inverse DPI scaling, fixed at construction.
        /// </summary>
        protected readonly double m_minimumDesiredViewSize;
        private readonly Action m_needsUpdateCallback;
        private readonly Func<double, double> m_performInverseDpiScaling;
        /// <summary>
        /// The last published margin. Zero means none has been published yet, which makes
        /// GetRecentlyUpdatedMarginOrFallback use the caller's fallback.
        /// </summary>
        private double m_recentlyUpdatedTruncatedMargin;
        private readonly IPrimaryAndCompareVariantViewModel m_primaryAndCompareVariantViewModel;
        private readonly ISettingsProvider<bool> m_showProofMargin;
        private readonly ISettingsProvider<int> m_proofMargin;
        private readonly ISettingsProvider<int> m_viewerMargin;

        public Thickness TruncatedMargin => new Thickness( m_recentlyUpdatedTruncatedMargin );

        public ViewerMarginCalculator(Action argNeedsUpdateCallback,
                                      Func<double, double> argPerformInverseDpiScaling,
                                      ISettingsProvider<bool> argShowProofMargin,
                                      ISettingsProvider<int> argProofMargin,
                                      ISettingsProvider<int> argViewerMargin,
                                      IPrimaryAndCompareVariantViewModel argPrimaryAndCompareVariantViewModel)
        {
            m_primaryAndCompareVariantViewModel = argPrimaryAndCompareVariantViewModel;
            m_needsUpdateCallback = argNeedsUpdateCallback;
            m_performInverseDpiScaling = argPerformInverseDpiScaling;
            m_showProofMargin = argShowProofMargin;
            m_proofMargin = argProofMargin;
            m_viewerMargin = argViewerMargin;

            m_minimumDesiredViewSize = Math.Round(m_performInverseDpiScaling(73));
            // ReSharper disable twice ExplicitCallerInfoArgument
            PropertyChangedEventManager.AddHandler(m_showProofMargin, OnMarginPreferenceChanged, nameof(m_showProofMargin.Value));
            PropertyChangedEventManager.AddHandler(m_proofMargin, OnMarginPreferenceChanged, nameof(m_proofMargin.Value));
            PropertyChangedEventManager.AddHandler(m_viewerMargin, OnMarginPreferenceChanged, nameof(m_viewerMargin.Value));
            // ReSharper disable twice ExplicitCallerInfoArgument
            PropertyChangedEventManager.AddHandler(
                m_primaryAndCompareVariantViewModel,
                OnPrimaryOrCompareChanged,
                nameof(m_primaryAndCompareVariantViewModel.PrimaryVariant));
            PropertyChangedEventManager.AddHandler(
                m_primaryAndCompareVariantViewModel,
                OnPrimaryOrCompareChanged,
                nameof(m_primaryAndCompareVariantViewModel.CompareVariant));
        }

        private void OnMarginPreferenceChanged( object sender, PropertyChangedEventArgs e )
        {
            m_needsUpdateCallback?.Invoke();
        }

        private void OnPrimaryOrCompareChanged(object sender, PropertyChangedEventArgs e)
        {
            m_needsUpdateCallback?.Invoke();
        }

        /// <summary>
        /// The steps run in a fixed order: adjusted margin, then raised to at least the border
        /// width, then capped by the outer bounds, so the cap always wins; e.g. an adjusted 3 with
        /// a top border of 2 becomes 4 before truncation.
        /// </summary>
        public void UpdateMargin( bool argShowBorder, Border argBorder, Size argOuterContentBounds, Size argInnerContentBounds, double argFallbackMargin, bool argIsViewerVisible )
        {
            double adjustedMargin = CalculateAdjustedMargin(argInnerContentBounds, argFallbackMargin, argIsViewerVisible);

            double borderThickness = CalculateBorderThickness(argShowBorder, argBorder);

            // WHY: Small images cause problems when adjustments are necessary
            double newMargin = Math.Max( borderThickness, adjustedMargin );
            newMargin = Truncate(argOuterContentBounds, newMargin);
            // Stored in the field and announced as TruncatedMargin, which wraps the value into a
            // uniform Thickness.
            NotifyIfValueChanged(newMargin, ref m_recentlyUpdatedTruncatedMargin, nameof(TruncatedMargin));
        }

        /// <summary>
        /// While the viewer is visible, the starting point is the last published margin (or the
        /// fallback); otherwise it is the preferred margin itself. The adjustment then moves it
        /// toward the preference as far as the inner bounds permit.
        /// </summary>
        protected double CalculateAdjustedMargin( Size argBounds, double argFallbackMargin, bool argIsViewerVisible )
        {
            int preferredMarginInCaptureOne = m_showProofMargin.Value ? m_proofMargin.Value : m_viewerMargin.Value;
            double preferredMarginInDeviceRelativePixels = m_performInverseDpiScaling( preferredMarginInCaptureOne );

            double marginUsedToCalculateBounds = EnsureValidMargin(argIsViewerVisible,
                                                                   preferredMarginInDeviceRelativePixels,
                                                                   argFallbackMargin);

            double adjustment = CalculateAllowableMarginChange( argBounds, preferredMarginInDeviceRelativePixels, marginUsedToCalculateBounds );

            return marginUsedToCalculateBounds + adjustment;
        }

        /// <summary>
        /// Takes the smaller of the width and height limits; e.g. 400x300 content with a minimum of
        /// 73 caps a margin of 150 at 113.5.
        /// </summary>
        protected double Truncate(Size argContentActualSize, double argNewMargin)
        {
            argNewMargin = Math.Min( CalculateUpperLimitMarginInOneDimension( argContentActualSize.Width ),
                                     argNewMargin );
            argNewMargin = Math.Min( CalculateUpperLimitMarginInOneDimension( argContentActualSize.Height ),
                                     argNewMargin );
            return argNewMargin;
        }

        protected double CalculateUpperLimitMarginInOneDimension(double argContentActualDimension)
        {
            // Half of what remains after reserving the minimum view size, because the margin
            // applies on both sides; negative when the dimension is below the minimum.
            return (argContentActualDimension - m_minimumDesiredViewSize) / 2;
        }


        /// <summary>
        /// Returns zero for empty bounds; otherwise returns the change the bounds can absorb, which
        /// may be smaller than wanted or negative.
        /// </summary>
        protected double CalculateAllowableMarginChange( Size argBounds, double argPreferredMargin, double argCurrentMargin )
        {
            double newMargin = 0;
            if( !argBounds.Equals( ZeroSize ) )   // ZeroSize if TotalContentMargin greater than bounds
            {
                double marginChangeWanted = argPreferredMargin - argCurrentMargin;
                // protects UI with a Minimum size for which images shrink for the UI
                Size newBounds = CalculateNewBoundsDueToMarginChange( argBounds, marginChangeWanted );
                newMargin = CalculateMarginChangeBasedOnContentBoundsChange( argBounds, newBounds );
            }
            return newMargin;
        }

        protected static double CalculateMarginChangeBasedOnContentBoundsChange( Size argBounds, Size argUpdatedBounds )
        {
            // The smaller per-axis shrink wins, so the margin stays uniform; e.g. 100x90 bounds
            // with 20 wanted shrink to 73x73, giving min(13.5, 8.5) = 8.5.
            return Math.Min( ( argBounds.Width - argUpdatedBounds.Width ) / 2, ( argBounds.Height - argUpdatedBounds.Height ) / 2 );
        }

        protected Size CalculateNewBoundsDueToMarginChange( Size argBounds, double argChangeInMargin )
        {
            // Each side loses twice the change but never drops below the minimum view size; a
            // negative change grows the bounds.
            double minumumWidthAfterMarginAdjustment = Math.Max( argBounds.Width - 2 * argChangeInMargin, m_minimumDesiredViewSize );
            double minumumHeightafterMarginAdjustment = Math.Max( argBounds.Height - 2 * argChangeInMargin, m_minimumDesiredViewSize );
            return new Size( minumumWidthAfterMarginAdjustment, minumumHeightafterMarginAdjustment );
        }

        protected double EnsureValidMargin( bool argIsViewerVisible, double argPreferredMargin, double argFallbackMargin )
        {
            double result = argPreferredMargin;
            if( argIsViewerVisible )
            {
                // The preferred margin is replaced rather than combined; the preference only comes
                // back in through the adjustment step.
                result = GetRecentlyUpdatedMarginOrFallback(argFallbackMargin);
            }

            return result;
        }

        protected double GetRecentlyUpdatedMarginOrFallback( double argFallbackMargin )
        {
            if( m_recentlyUpdatedTruncatedMargin == 0d )
            {
                return argFallbackMargin;
            }

            return m_recentlyUpdatedTruncatedMargin;
        }

        protected static double CalculateBorderThickness( bool argShowBorder, Border argBorder )
        {
            double borderThickness = 0;
            if( argShowBorder )
            {
                // Doubles the top thickness and rounds it. Other sides are not read, and argBorder
                // is only touched when the border is shown.
                borderThickness = Math.Round( 2 * argBorder.BorderThickness.Top );
            }

            return borderThickness;
        }

        /// <summary>
        /// Removes the five handlers registered in the constructor. The property name passed
        /// resolves to Value for all three settings, matching the registration.
        /// </summary>
        public void Dispose()
        {
            // ReSharper disable twice ExplicitCallerInfoArgument
            PropertyChangedEventManager.RemoveHandler(m_showProofMargin, OnMarginPreferenceChanged, nameof(m_showProofMargin.Value));
            PropertyChangedEventManager.RemoveHandler(m_proofMargin, OnMarginPreferenceChanged, nameof(m_showProofMargin.Value));
            PropertyChangedEventManager.RemoveHandler(m_viewerMargin, OnMarginPreferenceChanged, nameof(m_showProofMargin.Value));
            // ReSharper disable twice ExplicitCallerInfoArgument
            PropertyChangedEventManager.RemoveHandler(
                m_primaryAndCompareVariantViewModel,
                OnPrimaryOrCompareChanged,
                nameof(m_primaryAndCompareVariantViewModel.PrimaryVariant));
            PropertyChangedEventManager.RemoveHandler(
                m_primaryAndCompareVariantViewModel,
                OnPrimaryOrCompareChanged,
                nameof(m_primaryAndCompareVariantViewModel.CompareVariant));
        }
    }
}
