/*
 * Backs an external viewer window: it exposes the menu and viewer control view models and a window
 * title, and follows active document changes. A changing message clears the document and a changed
 * message installs the new one. Both go through SetDocument, which updates the title before
 * passing the document to the viewer control.
 */
namespace GARTARO.C1.ViewModels.Windows.ExternalViewer
{
    #region Using Directives

    using System;

    using GARTARO.C1.Core;
    using GARTARO.C1.Core.Messaging.ModelMessages;
    using GARTARO.C1.Core.ModelEntities;
    using GARTARO.C1.Framework.Messaging;
    using GARTARO.C1.ViewModels.Viewer;

    #endregion

    public sealed class ViewerWindowViewModel :
        ViewModelBase,
        IHandleMessage<ActiveDocumentChangingMessage>,
        IHandleMessage<ActiveDocumentChangedMessage>
    {
        #region Private Constants

        private const string c_defaultWindowTitle = "";

        #endregion Private Constants

        #region Private Properties

        private readonly Func<ICaptureOneDocument, string> m_getDocumentName;

        public MenuBarViewModel MenuViewModel { get; }

        public ViewerControlViewModel ViewerControlViewModel { get; }

        // initialize with default to ensure window doesn't flash incorrect name during initialization
        private string m_title = c_defaultWindowTitle;

        public string Title
        {
            get
            {
                return m_title;
            }

            private set
            {
                NotifyIfValueChanged(value, ref m_title);
            }
        }

        #endregion Private Properties

        #region Construction

        public ViewerWindowViewModel(MenuBarViewModel argMenuViewModel, ViewerControlViewModel argViewerControlViewModel, Func<ICaptureOneDocument, string> argGetDocumentName)
        {
            MenuViewModel = argMenuViewModel;
            ViewerControlViewModel = argViewerControlViewModel;
            m_getDocumentName = argGetDocumentName;
        }

        #endregion

        #region Public Methods

        public void SetDocument(ICaptureOneDocument argDocument)
        {
            // The title is set first; the viewer control then swaps its bus subscription and
            // variant for the new document.
            Title = GetTitle(argDocument);
            ViewerControlViewModel.Document = argDocument;
        }

        public void Handle(ActiveDocumentChangingMessage argMessage)
        {
            // Clearing while the change is under way detaches the viewer from the outgoing
            // document before the new one arrives.
            SetDocument(null);
        }

        public void Handle(ActiveDocumentChangedMessage argMessage)
        {
            SetDocument(argMessage.ActiveDocument);
        }

        #endregion

        private string GetTitle(ICaptureOneDocument argDocument)
        {
            // A null document gets the default title without calling the name function.
            return argDocument != null ? m_getDocumentName(argDocument) : c_defaultWindowTitle;
        }
    }
}
