using System.Windows;

namespace GARTARO.C1.ViewModels.Tools.LensCorrection.Interfaces
{
    /// <summary>
    /// A lens parameter made of a value and a direction, each with its own units and presenter.
    /// </summary>
    public interface IDirectionDependentLensViewModel : ILensPropertyVisibilityUpdater
    {
        ILensBasicInformationViewModel Value { get; }
        ILensBasicInformationViewModel Direction { get; }
    }

    public interface ILensBasicInformationViewModel
    {
        string Units { get; }
        Presenters.IPrimaryVariantPropertyPresenter<float> PrimaryVariantPresenter { get; }
    }

    public interface ILensPropertyVisibilityUpdater // this is used for the directional parameters, since sometimes we show them because one of the values is not default, rather than because the user wants to tweak it
    {
        Visibility ValueVisible { get; }
        Visibility DirectionVisible { get; }
        /// <summary>
        /// Call this when lens support changes. As the note above says, visibility can also come
        /// from non-default values.
        /// </summary>
        void UpdateLensPropertyVisibility(bool argPropertySupported, bool argDirectionSupported);
    }
}
