namespace GARTARO.C1.ViewModels.Capture.FocusMeter
{
  /// <summary>
  /// The state of a focus meter's measuring rectangle.
  /// </summary>
  public enum FocusRectStatus
  {
  }
}
