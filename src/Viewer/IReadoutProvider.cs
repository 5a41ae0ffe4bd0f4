namespace GARTARO.C1.ViewModels.Viewer
{
    using System.ComponentModel;

    /// <summary>
    /// The colour readouts and the raw coordinates under the pointer in the viewer; raises
    /// PropertyChanged when they change.
    /// </summary>
    public interface IReadoutProvider : INotifyPropertyChanged
    {
        ReadoutValues ColorReadout { get; }

        string CursorRawCoordinatesText { get; }
    }
}
