using System;
using GARTARO.C1.Core.ModelEntities;
using GARTARO.ModelCoreWrapper;

namespace GARTARO.C1.ViewModels.Tools.InspectorTool.LayerSupport
{
    /// <summary>
    /// Decides whether a tool can adjust the document's primary variant: its background and
    /// resetting it.
    /// </summary>
    public class LayerSupportLogic
    {
        private readonly Func<ICaptureOneDocument> m_getDocument;
        private readonly Func<ICaptureOneDocument, bool> m_isPrimaryVariantEditable;

        public LayerSupportLogic(Func<ICaptureOneDocument> argGetDocument,
            Func<ICaptureOneDocument, bool> argIsPrimaryVariantEditable, CoProcessingEngine argRequiredEngine)
        {
            m_getDocument = argGetDocument;
            m_isPrimaryVariantEditable = argIsPrimaryVariantEditable;
        }

        /// <summary>
        /// The variant is writable and its background, not a layer, is selected.
        /// </summary>
        public virtual bool IsEditableBackgroundSelected()
        {
            if (!IsVariantWritable()) return false;
            int selectedLayerIndex = m_getDocument().PrimaryVariantOrNull()?.LocalAdjustmentsLayers?.SelectedLayerIndex ?? -1;
            return selectedLayerIndex < 0;
        }

        public virtual bool CanReset()
        {
            return IsEditableBackgroundSelected();
        }

        /// <summary>
        /// A document is open, it is not read-only, and its primary variant can be edited.
        /// </summary>
        protected bool IsVariantWritable()
        {
            var document = m_getDocument();
            return document is not null && !document.IsReadonly && m_isPrimaryVariantEditable(document);
        }
    }
}
