/*
 * Decides whether before/after labels are shown: they appear only when a before view exists and
 * the selected variant is not a movie. The owner passes a viewer-refresh callback and a movie test
 * at construction; setting HasBeforeView recomputes the label flag and then calls the refresh
 * callback.
 */
namespace GARTARO.C1.ViewModels.Viewer
{
    #region Using Directives

    using System;

    #endregion

    public class BeforeAfterLabelsViewModel : ViewModelBase
    {
        #region private variables

        private readonly Action m_updateViewer;

        #endregion

        #region Public Constructors

        public BeforeAfterLabelsViewModel(Action argUpdateViewer, Func<bool> argIsSelectedVariantMovie)
        {
            m_updateViewer = argUpdateViewer;
            m_isSelectedVariantMovie = argIsSelectedVariantMovie;
        }

        #endregion

        #region Public Properties

        public bool HasBeforeView
        {
            get
            {
                return m_hasBeforeView;
            }

            // Every assignment recomputes the label flag and refreshes the viewer, even when the
            // value is unchanged.
            set
            {
                NotifyIfValueChanged(value, ref m_hasBeforeView);
                UpdateBeforeAfterLabels();
                m_updateViewer.Invoke();
            }
        }

        public bool ShowBeforeAfterLabels
        {
            get
            {
                return m_showBeforeAfterLabels;
            }

            private set
            {
                NotifyIfValueChanged(value, ref m_showBeforeAfterLabels);
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Calls the movie test again on each call; e.g. HasBeforeView true with a movie selected
        /// gives false.
        /// </summary>
        public void UpdateBeforeAfterLabels()
        {
            ShowBeforeAfterLabels = HasBeforeView && !m_isSelectedVariantMovie();
        }

        #endregion

        #region Private Properties

        private bool m_showBeforeAfterLabels;
        private Func<bool> m_isSelectedVariantMovie;
        private bool m_hasBeforeView;

        #endregion
    }
}
