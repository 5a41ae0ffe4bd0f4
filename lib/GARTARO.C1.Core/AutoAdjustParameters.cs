/*
 * Holds one on/off flag for each automatic correction. Every flag starts false, so a new instance
 * asks for nothing until a caller sets the flags it wants.
 */
namespace GARTARO.C1.Core
{
    /// <summary>
    /// Which automatic corrections the image core calculates for a variant.
    /// </summary>
    public class AutoAdjustParameters
    {
        public bool AutoWhiteBalance { get; set; }

        public bool AutoHDR { get; set; }

        public bool AutoKeystoneVertical { get; set; }

        public bool AutoExposure { get; set; }

        public bool AutoLevels { get; set; }

        public bool AutoRotation { get; set; }

        public bool AutoBrightnessContrast { get; set; }

        public bool AutoDustRemoval { get; set; }

        public bool AutoKeystoneUsingCameraData { get; set; }

        public bool AutoKeystoneHorizontal { get; set; }

        /// <summary>
        /// Sits beside the separate vertical and horizontal flags, and nothing here keeps the
        /// keystone flags consistent with each other.
        /// </summary>
        public bool AutoKeystoneBoth { get; set; }
    }
}
