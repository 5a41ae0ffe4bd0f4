/*
 * Supplies the selection logic shared by thumbnail-browser navigators. A derived class implements
 * HandleOperation for SelectionOperation values, while direct selection of a variant goes through
 * HandleVariantSelection to the selection manipulator. PredictNextSelection asks the navigator
 * where a move in a given direction would land. The navigator and manipulator default to a
 * wrapping navigator and a standard manipulator, and both are virtual so a subclass can replace
 * them.
 */
using System;
using GARTARO.ResharperAnnotations;
using GARTARO.C1.Core;
using GARTARO.C1.Core.ModelEntities;
using GARTARO.C1.Core.Selection.Manipulators;
using GARTARO.C1.Core.Selection.Navigators;

namespace GARTARO.C1.ViewModels.ThumbnailBrowser.Navigation
{
    /// <summary>
    /// An immutable pair of a direction and an operation type, passed to HandleOperation.
    /// </summary>
    public struct SelectionOperation
    {
        public Direction Direction { get; }

        public SelectionOperationType OperationType { get; }

        public SelectionOperation(Direction argDirection, SelectionOperationType argOperationType)
        {
            Direction = argDirection;
            OperationType = argOperationType;
        }
    }

    public abstract class BaseThumbnailBrowserNavigator : IThumbnailBrowserNavigator
    {
        /// <summary>
        /// Supplies the step count used when a direction is converted into a number of steps. It is
        /// handed to the helper as a delegate rather than as a fixed value.
        /// </summary>
        protected readonly Func<int> m_stepCountProvider;

        public virtual ISelectionNavigator      Navigator      { get; } = 
            new WrappingSelectionNavigator();

        public virtual ISelectionManipulator    SelectionManipulator { get; } = 
            new SelectionManipulator();

        public BaseThumbnailBrowserNavigator(Func<int> argStepCountProvider)
        {
            m_stepCountProvider = argStepCountProvider;
        }

        public virtual bool HandleVariantSelection(
            [NotNull] ISimpleCollection     argCollection, 
            [NotNull] IVariant              argVariant, 
                      VariantSelectionMode  argSelectionMode)
        {
            return SelectionManipulator.UpdateSelection(argCollection, argVariant, argSelectionMode);
        }

        public abstract bool HandleOperation(ISimpleCollection argCollection, SelectionOperation argOperation);
        public (IVariant Variant, bool ResultIsStartOrEnd) PredictNextSelection(
            [NotNull] ISimpleCollection argCollection,
            Direction                   argDirection)
        {
            int stepCount = ThumbnailBrowserNavigationHelper.DirectionToStepCount(
                argDirection, 
                m_stepCountProvider);

            var possibility = 
                Navigator.PredictNavigateToNextPrimaryVariant(argCollection, stepCount);
            // The navigator returns a triple. Only its first item (the variant) and its third item
            // (whether the result is at the start or the end) are kept.
            return (possibility.Item1, possibility.Item3);
        }
    }
}
