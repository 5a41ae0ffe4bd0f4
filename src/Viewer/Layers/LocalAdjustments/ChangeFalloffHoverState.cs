/*
 * Immutable value wrapping a radial falloff key; Empty holds Undefined, and IsEmpty checks for
 * that key.
 */
using GARTARO.C1.ImageCoreWrapper.ImageCore;

namespace GARTARO.C1.ViewModels.Viewer.Layers.LocalAdjustments
{
  public readonly struct ChangeFalloffHoverState
  {
    public static ChangeFalloffHoverState Empty { get; } =
      new( RadialFalloffKey.Undefined );

    public readonly RadialFalloffKey Key;

    public ChangeFalloffHoverState( RadialFalloffKey argKey )
    {
      Key = argKey;
    }

    public bool IsEmpty() => Key == RadialFalloffKey.Undefined;
  }
}
