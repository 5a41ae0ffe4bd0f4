/*
 * Exposes the primary and compare variants of a document's primary selected collection selection
 * and raises change notifications for them. Assigning Document moves the event subscriptions from
 * the old document's selection to the new one and announces both variants. After that, a selection
 * property change named PrimaryVariant or CompareVariant re-announces the matching variant, and
 * any collection change re-announces both. Dispose clears Document, which detaches the handlers.
 */
namespace GARTARO.C1.ViewModels.Viewer
{
    #region Using Directives

    using System;
    using System.Collections.Specialized;
    using System.ComponentModel;

    using GARTARO.C1.Core;
    using GARTARO.C1.Core.Interfaces;
    using GARTARO.C1.Core.ModelEntities;

    #endregion

    public class PrimaryAndCompareVariantViewModel : ViewModelBase,
        IDisposable, IPrimaryAndCompareVariantViewModel

    {
        #region Public Properties

        /// <summary>
        /// Null when there is no document or no selection.
        /// </summary>
        public ICoreVariant PrimaryVariant => m_document?.PrimarySelectedCollectionSelection?.PrimaryVariant;

        public ICoreVariant CompareVariant => m_document?.PrimarySelectedCollectionSelection?.CompareVariant;

        public ICaptureOneDocument Document
        {
            get
            {
                return m_document;
            }

            set
            {
                // Assigning the current document again returns early, so handlers are never
                // attached a second time to the same selection.
                if (m_document == value)
                {
                    return;
                }

                // Handlers come off the old selection before the field changes, because removal
                // reaches the selection through the document passed in.
                RemoveChangedHandlers(m_document);
                m_document = value;
                AddChangedHandlers(m_document);
                NotifyChange(nameof(PrimaryVariant));
                NotifyChange(nameof(CompareVariant));
            }
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// Requires the document's PrimarySelectedCollectionSelection to be non-null, as it is
        /// dereferenced directly. The empty property name subscribes to changes of all properties.
        /// </summary>
        private void AddChangedHandlers(ICaptureOneDocument argDocument)
        {
            if (argDocument == null)
            {
                return;
            }

            // ReSharper disable once PossibleNullReferenceException
            argDocument.PrimarySelectedCollectionSelection.CollectionChanged
                += PrimarySelectedCollectionSelection_CollectionChanged;
            PropertyChangedEventManager.AddHandler(
                argDocument.PrimarySelectedCollectionSelection,
                PrimarySelectedCollectionSelection_PropertyChanged,
                string.Empty);
        }

        private void RemoveChangedHandlers(ICaptureOneDocument argDocument)
        {
            if (argDocument == null)
            {
                return;
            }

            // ReSharper disable once PossibleNullReferenceException
            argDocument.PrimarySelectedCollectionSelection.CollectionChanged
                -= PrimarySelectedCollectionSelection_CollectionChanged;
            PropertyChangedEventManager.RemoveHandler(
                argDocument.PrimarySelectedCollectionSelection,
                PrimarySelectedCollectionSelection_PropertyChanged,
                string.Empty);
        }

        private void PrimarySelectedCollectionSelection_PropertyChanged(object argSender, PropertyChangedEventArgs argEventArgs)
        {
            // Other property names are ignored.
            switch (argEventArgs.PropertyName)
            {
                case nameof(ISelectedCollectionSelection.PrimaryVariant):
                    NotifyChange(nameof(PrimaryVariant));
                    break;
                case nameof(ISelectedCollectionSelection.CompareVariant):
                    NotifyChange(nameof(CompareVariant));
                    break;
            }
        }

        /// <summary>
        /// Raises both notifications for every collection change, whatever its kind.
        /// </summary>
        private void PrimarySelectedCollectionSelection_CollectionChanged(object argSender, NotifyCollectionChangedEventArgs argE)
        {
            NotifyChange(nameof(PrimaryVariant));
            NotifyChange(nameof(CompareVariant));
        }

        #endregion

        #region Private Properties

        private ICaptureOneDocument m_document;

        #endregion

        public void Dispose()
        {
            Document = null;
        }
    }
}
