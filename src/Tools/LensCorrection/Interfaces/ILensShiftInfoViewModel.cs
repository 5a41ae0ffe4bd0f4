/*
 * Describes lens shift for display and editing: X and Y values with a shared minimum, maximum and
 * unit text. A presenter carries its own enabled flag, shift values and range. The value and
 * direction visibility contract is inherited from the other lens parameters.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;

namespace GARTARO.C1.ViewModels.Tools.LensCorrection.Interfaces
{
    // ReSharper disable once InconsistentNaming
    public interface ILensShiftInfoViewModel : ILensPropertyVisibilityUpdater
    {
        float X { get; set; }
        float Y { get; set; }
        float Min { get; }
        float Max { get; }
        string Units { get; }

        ILensShiftPresenter PrimaryVariantPresenter { get; }
    }

    public interface ILensShiftPresenter: INotifyPropertyChanged
    {
        bool Enabled { get; }
        float ShiftX { get; set; }
        float ShiftY { get; set; }
        float Min { get; }
        float Max { get; }     
    }
}
