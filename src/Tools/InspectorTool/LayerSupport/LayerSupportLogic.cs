using System;
using GARTARO.C1.Core;
using GARTARO.C1.Core.ModelEntities;
using GARTARO.ModelCoreWrapper;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.ViewModels.Tools.InspectorTool.LayerSupport
{
    /// <summary>
    /// Layer support of a tool that works on the primary variant of the document. The tool works
    /// on the selected local adjustment layer unless the variant's processing engine is older than
    /// the one the tool needs on layers; otherwise it works on the background, which must then be
    /// the selection.
    /// </summary>
    public class LayerSupportLogic : ILayerSupportLogic
    {
        [NotNull]
        private readonly Func<ICaptureOneDocument> m_getDocument;
        [NotNull]
        private readonly Func<ICaptureOneDocument, bool> m_isPrimaryVariantEditable;
        private readonly CoProcessingEngine m_requiredEngine;

        public LayerSupportLogic([NotNull] Func<ICaptureOneDocument> argGetDocument,
            [NotNull] Func<ICaptureOneDocument, bool> argIsPrimaryVariantEditable, CoProcessingEngine argRequiredEngine)
        {
            m_getDocument = argGetDocument;
            m_isPrimaryVariantEditable = argIsPrimaryVariantEditable;
            m_requiredEngine = argRequiredEngine;
        }

        public bool SupportLayers => !DisabledByEngine();

        public bool CanLayerBeAdjusted()
        {
            return WorkOnActiveLayers() ? IsVariantWritable() : IsEditableBackgroundSelected();
        }

        public virtual bool CanReset()
        {
            return SupportLayers && CanLayerBeAdjusted();
        }

        public virtual bool IsEditableBackgroundSelected()
        {
            return IsVariantWritable() && GetPrimaryVariant()?.LocalAdjustmentsLayers.ActiveLayer == null;
        }

        public bool IsVariantWritable()
        {
            var document = m_getDocument();
            return document != null && !document.IsReadonly && m_isPrimaryVariantEditable(document);
        }

        public bool WorkOnActiveLayers()
        {
            return SupportLayers && GetPrimaryVariant()?.LocalAdjustmentsLayers.ActiveLayer != null;
        }

        public bool DisabledByEngine()
        {
            var variant = GetPrimaryVariant();
            return m_requiredEngine != CoProcessingEngine.None && variant != null && variant.ProcessingEngine < m_requiredEngine;
        }

        private IVariant? GetPrimaryVariant()
        {
            return m_getDocument().PrimaryVariantOrNull();
        }
    }
}
