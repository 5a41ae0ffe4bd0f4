/*
 * Marks a type that can report whether it edits multiple items at once.
 */
using GARTARO.C1.Framework;

namespace GARTARO.C1.ViewModels.Commands;
public interface ISupportEditMultiple
{
    bool EditsMultiple { get; }
}
