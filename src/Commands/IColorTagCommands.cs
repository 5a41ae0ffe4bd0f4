/*
 * Groups the eight color tag commands, from none to purple; each is an IEditMultipleCommand, so it
 * carries an Affects setting and the multiple-edit update and execute events.
 */
namespace GARTARO.C1.ViewModels.Commands;

public interface IColorTagCommands : ICommands
{
    IEditMultipleCommand ColorTagNone { get; }
    IEditMultipleCommand ColorTagRed { get; }
    IEditMultipleCommand ColorTagOrange { get; }
    IEditMultipleCommand ColorTagYellow { get; }
    IEditMultipleCommand ColorTagGreen { get; }
    IEditMultipleCommand ColorTagBlue { get; }
    IEditMultipleCommand ColorTagPink { get; }
    IEditMultipleCommand ColorTagPurple { get; }
}
