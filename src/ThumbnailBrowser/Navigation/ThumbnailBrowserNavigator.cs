/*
 * Turns an arrow-key operation into a selection the same way a click would. The base class
 * predicts the variant that the operation's direction leads to, and that variant is then selected
 * through HandleVariantSelection, with a range for Extend and a single selection for Move.
 */
using System;
using GARTARO.C1.Core.ModelEntities;
using GARTARO.C1.Core.Selection.Manipulators;

namespace GARTARO.C1.ViewModels.ThumbnailBrowser.Navigation
{
    /// <summary>
    /// Moves the selection to, or extends it up to, the variant that the operation's direction
    /// leads to.
    /// </summary>
    public class ThumbnailBrowserNavigator : BaseThumbnailBrowserNavigator
    {
        public ThumbnailBrowserNavigator(Func<int> argStepCountProvider)
            : base(argStepCountProvider)
        {
        }

        public override bool HandleOperation(ISimpleCollection argCollection, SelectionOperation argOperation)
        {
            // Only the first element of the predicted tuple is used. A null variant ends the
            // operation with false, so the caller skips scrolling and the selection stays as it
            // was.
            var (variant, _) = PredictNextSelection(argCollection, argOperation.Direction);
            if (variant == null)
            {
                return false;
            }
            // Any operation type other than Extend falls back to single selection.
            var mode = argOperation.OperationType == SelectionOperationType.Extend
                ? VariantSelectionMode.Range
                : VariantSelectionMode.Single;
            return HandleVariantSelection(argCollection, variant, mode);
        }
    }
}
