/*
 * Groups the selection commands. They select, deselect or invert everything, select by star rating
 * or color tag, pick grid and guide colors, select from a filename list, and move the selection
 * through items, sets and collections.
 */
namespace GARTARO.C1.ViewModels.Commands;

public interface ISelectionCommands : ICommands
{
    Command SelectAll { get; }
    Command DeselectAll { get; }

    Command InvertSelection { get; }

    Command SelectUnrated { get; }

    Command SelectRated1Star { get; }

    Command SelectRated2Stars { get; }

    Command SelectRated3Stars { get; }

    Command SelectRated4Stars { get; }

    Command SelectRated5Stars { get; }

    Command SelectColorTagNone { get; }

    Command SelectColorTagRed { get; }

    Command SelectColorTagOrange { get; }

    Command SelectColorTagYellow { get; }

    Command SelectColorTagGreen { get; }

    Command SelectColorTagBlue { get; }

    Command SelectColorTagPink { get; }

    Command SelectColorTagPurple { get; }

    /// <summary>
    /// Six grid color choices follow, then the same six choices for guides.
    /// </summary>
    Command SelectGridColorBlack { get; }

    Command SelectGridColorWhite { get; }

    Command SelectGridColorRed { get; }

    Command SelectGridColorYellow { get; }

    Command SelectGridColorMagenta { get; }

    Command SelectGridColorCyan { get; }

    Command SelectGuidesColorBlack { get; }

    Command SelectGuidesColorWhite { get; }

    Command SelectGuidesColorRed { get; }

    Command SelectGuidesColorYellow { get; }

    Command SelectGuidesColorMagenta { get; }

    Command SelectGuidesColorCyan { get; }

    Command SelectFromFilenameList { get; }

    /// <summary>
    /// These commands move the selection by direction or to the first or last item. They narrow the
    /// selection to the primary item or drop it, and step between sets or between parent and child
    /// collections.
    /// </summary>
    Command SelectPrevious { get; }
    Command SelectDown { get; }
    Command SelectNext { get; }
    Command SelectUp { get; }
    Command SelectFirst { get; }
    Command SelectLast { get; }
    Command SelectPrimaryOnly { get; }
    Command DeselectPrimary { get; }
    Command SelectNextSet { get; }
    Command SelectPreviousSet { get; }
    Command SelectNextCollection { get; }
    Command SelectPreviousCollection { get; }
    Command SelectChildCollection { get; }
    Command SelectParentCollection { get; }
}
