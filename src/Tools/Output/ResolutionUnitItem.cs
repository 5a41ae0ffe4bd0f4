using GARTARO.C1.Core.DestinationProcessing;

namespace GARTARO.C1.ViewModels.Tools.Output
{
    /// <summary>
    /// A resolution unit as the resolution menu offers it: its text, the range of resolutions it
    /// allows and the decimal places they are shown with.
    /// </summary>
    public abstract class ResolutionUnitItem
    {
        public string Text { get; protected set; } = string.Empty;

        public decimal MinResolution { get; protected set; }

        public decimal MaxResolution { get; protected set; }

        public int DecimalPlaces { get; protected set; }

        public abstract ResolutionUnit ResUnit { get; }
    }
}
