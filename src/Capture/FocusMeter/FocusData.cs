/*
 * Carries one focus reading with its peak, fine-tuning fraction and status, and Clone returns a
 * memberwise copy.
 */
using System;

namespace GARTARO.C1.ViewModels.Capture.FocusMeter
{
  public class FocusData : ICloneable
  {
    public double Focus { get; set; }

    public double Peak { get; set; }

    public double FineTuningFraction { get; set; }

    public FocusRectStatus Status { get; set; }

    public object Clone()
    {
      return MemberwiseClone();
    }
  }
}
