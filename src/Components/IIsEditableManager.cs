using System;
using GARTARO.C1.Core;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.ViewModels.Components;

/// <summary>
/// Listens for metadata changes from any source, and fires an event when the result of IsEditable changes.
/// </summary>
public interface IIsEditableManager : IDisposable
{
    /// <summary>
    /// Raised when editability might have changed, so handlers must query it again rather than
    /// assume it flipped.
    /// </summary>
    [CanBeNull]event EventHandler IsEditableMightHaveChanged;
}
