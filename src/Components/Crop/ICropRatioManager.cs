using System.ComponentModel;
using GARTARO.C1.Core;
using GARTARO.C1.Core.Interfaces.Crop;

namespace GARTARO.C1.ViewModels.Components.Crop;

/// <summary>
/// Ratios come from app presets and user ratios; Current must be one of them.
/// </summary>
public interface ICropRatioManager: IFilenameSupport, IAddCropRatioManager
{
    /// <summary>
    /// The presets, as read from the selected preset file.
    /// </summary>
    ICropRatio[] AppRatios { get; }


    /// <summary>
    /// The user defined ratios.
    /// </summary>
    ICropRatio[] UserRatios { get; }

    /// <summary>
    /// Removes a ratio from UserRatios
    /// </summary>
    /// <param name="ratio">user ratio to remove</param>
    /// <returns>true if the removal is successfull, falso otherwise</returns>
    bool Remove(ICropRatio ratio);

    /// <summary>
    /// This property sets the current crop ratio. It is only possible to
    /// change this value by writing to it - or by going through the API
    /// methods of the interface. It is only possible to set the value to be one
    /// of the ratios pressent in Presets.
    /// </summary>
    ICropRatio Current { get; set; }

    /// <summary>
    /// Constrains the given variant according to the current crop ratio. This method
    /// will not enlarge the variants's crop size, only shrink it until it conforms to 
    /// the ratio.
    /// </summary>
    /// <param name="variant">The variant to constrain</param>
    void Constrain(ICoreVariant variant);

    /// <summary>
    /// Raised when Current or other properties change.
    /// </summary>
    event PropertyChangedEventHandler PropertyChanged;

    void Dispose();

    /// <summary>
    /// Unconstrained ratio, AKA Free form.
    /// </summary>
    ICropRatio Unconstrained { get; }

    /// <summary>
    /// Well known ratio for Output
    /// </summary>
    ICropRatio Output { get; }

    /// <summary>
    /// Well known ratio for OriginalImage
    /// </summary>
    ICropRatio OriginalImage { get; }
    /// <summary>
    /// Creates a clone of the parameter variant's crop ratio.
    /// </summary>
    /// <param name="argVariant"></param>
    /// <returns></returns>
    ICropRatio GetCropAspectRatioFromVariant(ICoreVariant argVariant);

    /// <summary>
    /// Creates a clone of the application seeting's crop ratio.
    /// </summary>
    /// <returns></returns>
    ICropRatio GetCropAspectRatioFromApplicationSetting();
}
