/*
 * Disposable view model that shows its dialog for a given variant.
 */
using System;
using GARTARO.C1.Core;

namespace GARTARO.C1.ViewModels.Tools.SelectiveColor
{
    public interface IBasicColorEditRangesViewModel : IDisposable
    {
        public void ShowDialog(ICoreVariant argVariant);
    }
}
