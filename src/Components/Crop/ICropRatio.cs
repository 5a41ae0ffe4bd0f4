using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using GARTARO.C1.ImageCoreWrapper;

namespace GARTARO.C1.ViewModels.Components.Crop;

/// <summary>
/// Name is localized for display; UnlocalizedName stays stable, so it suits storage and matching.
/// </summary>
public interface ICropRatio
{
    /// <summary>
    /// The name of the aspect ratio. This name will be shown to the user.
    /// </summary>
    string Name { get; }

    string UnlocalizedName { get; }

    /// <summary>
    /// True if the ratio is unconstrained, it has no ratio.
    /// </summary>
    bool IsUnconstrained { get; }

    /// <summary>
    /// The aspect ratio.
    /// </summary>
    ImageCoreWrapper.ImageCore.Rational Aspect { get; }

    /// <summary>
    /// Constrains the given size to this aspect ratio. This method will not enlarge
    /// the size, only shrink it until it conforms to the ratio.
    /// </summary>
    /// <param name="argSize">The size to constrain</param>
    /// <returns>The constrained size</returns>
    SizeF Constrain(SizeF argSize);
}
