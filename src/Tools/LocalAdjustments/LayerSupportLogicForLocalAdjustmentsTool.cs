/*
 * Decides, for the local adjustments tool, whether the background layer can be edited and whether
 * a reset is allowed. It hands the document and primary-variant delegates to the base logic with
 * no co-processing engine, and keeps its own copies for the background check.
 */
using System;
using GARTARO.C1.Core.ModelEntities;
using GARTARO.C1.ViewModels.Tools.InspectorTool.LayerSupport;
using GARTARO.ModelCoreWrapper;
using GARTARO.ResharperAnnotations;


namespace GARTARO.C1.ViewModels.Tools.LocalAdjustments
{
    public class LayerSupportLogicForLocalAdjustmentsTool : LayerSupportLogic {

        [NotNull] private readonly Func<ICaptureOneDocument> m_getDocument;
        [NotNull] private readonly Func<ICaptureOneDocument, bool> m_isPrimaryVariantEditable;
        
        public LayerSupportLogicForLocalAdjustmentsTool([NotNull] Func<ICaptureOneDocument> argGetDocument, 
            [NotNull] Func<ICaptureOneDocument, bool> argIsPrimaryVariantEditable) 
            : base(argGetDocument, argIsPrimaryVariantEditable, CoProcessingEngine.None)
        {
            m_getDocument = argGetDocument;
            m_isPrimaryVariantEditable = argIsPrimaryVariantEditable;
        }

        public override bool IsEditableBackgroundSelected()
        {
            var doc = m_getDocument();
            // True only when a document exists, it is not read-only, and the delegate reports its
            // primary variant editable; a null document stops before the delegate runs.
            return !(doc is null) && !doc.IsReadonly && m_isPrimaryVariantEditable(doc);
        }

        public override bool CanReset()
        {
            if (!IsVariantWritable())
            {
                return false;
            }

            return true;
        }
    }
}
