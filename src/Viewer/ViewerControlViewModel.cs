/*
 * Holds the document and primary variant that the viewer control shows, and whether its toolstrip
 * is visible. Changing Document moves the PrimaryVariantChangedMessage subscription from the old
 * document's message bus to the new one, hands the document to the layers view model, and then
 * loads the new document's primary variant. Incoming messages replace the document or the variant.
 * ShowToolstrip mirrors an injected value presenter, whose change events are forwarded from
 * construction until Dispose.
 */
namespace GARTARO.C1.ViewModels.Viewer
{
    #region Using Directives

    using System;
    using System.ComponentModel;

    using GARTARO.C1.Core;
    using GARTARO.C1.Core.Messaging.ModelMessages;
    using GARTARO.C1.Core.ModelEntities;
    using GARTARO.C1.Framework.Messaging;
    using GARTARO.C1.ViewModels.MVVM.Interfaces;

    #endregion

    public sealed class ViewerControlViewModel : ViewModelBase,
        IHandleMessage<ActiveDocumentChangedMessage>,
        IHandleMessage<PrimaryVariantChangedMessage>,
        IDisposable
    {
        #region Construction

        public ViewerControlViewModel(
            Func<ICaptureOneDocument, IMessageSubscribeService> argGetDocumentBusSubscriber,
            IDocumentDependent argDocumentDependentLayersViewModel,
            IValuePresenter<bool> argShowToolstripModel)
        {
            m_getDocumentBusSubscriber = argGetDocumentBusSubscriber;
            m_documentDependentLayersViewModel = argDocumentDependentLayersViewModel;
            m_showToolstripModel = argShowToolstripModel;

            Register();
        }

        #endregion

        #region Functions

        /// <summary>
        /// Any property change on the presenter re-announces ShowToolstrip, which reads Value
        /// again.
        /// </summary>
        private void NotifyShowToolstrip(object _s, PropertyChangedEventArgs _e)
        {
            NotifyChange(nameof(ShowToolstrip));
        }

        private void Register()
        {
            m_showToolstripModel.PropertyChanged += NotifyShowToolstrip;
        }

        private void Unregister()
        {
            m_showToolstripModel.PropertyChanged -= NotifyShowToolstrip;
        }

        #endregion

        #region Public Properties

        public ICaptureOneDocument Document
        {
            get
            {
                return m_document;
            }

            set
            {
                // With no current document this guard never returns, so assigning null while
                // already null still runs the full sequence.
                if (m_document?.Equals(value) ?? false)
                {
                    return;
                }

                //Set Variant here before, otherwise its set late and the BorderBrushes
                //aren't updated correctly since the switch over with the document
                Variant = null;

                if (m_document != null)
                {
                    // The bus lookup may return null, in which case no unsubscription happens.
                    m_getDocumentBusSubscriber(m_document)?.Unsubscribe<PrimaryVariantChangedMessage>(this);
                }

                m_document = value;
                // The layers view model gets the new document, including null, before the new
                // subscription is made and before Document is announced.
                m_documentDependentLayersViewModel.SetDocument(m_document);

                if (m_document != null)
                {
                    m_getDocumentBusSubscriber(m_document)?.Subscribe<PrimaryVariantChangedMessage>(this);
                }

                OnPropertyChanged(nameof(Document));
                // The variant is reloaded last, after listeners have seen the new Document; it is
                // null when there is no document.
                Variant = m_document?.PrimaryVariantOrNull();
            }
        }

        public IVariant Variant
        {
            get
            {
                return m_variant;
            }

            set
            {
                NotifyIfValueChanged(value, ref m_variant);
            }
        }

        public bool ShowToolstrip => m_showToolstripModel.Value;

        #endregion

        #region Interface Functions

        public void Handle(ActiveDocumentChangedMessage argMessage)
        {
            Document = argMessage.ActiveDocument;
        }

        public void Handle(PrimaryVariantChangedMessage argMessage)
        {
            Variant = argMessage.NewPrimary;
        }

        #endregion

        #region Private Properties

        private readonly Func<ICaptureOneDocument, IMessageSubscribeService> m_getDocumentBusSubscriber;
        private readonly IDocumentDependent m_documentDependentLayersViewModel;
        private readonly IValuePresenter<bool> m_showToolstripModel;

        private ICaptureOneDocument m_document;
        private IVariant m_variant;

        #endregion

        /// <summary>
        /// Removes the toolstrip handler added by the constructor.
        /// </summary>
        public void Dispose()
        {
            Unregister();
        }
    }
}
