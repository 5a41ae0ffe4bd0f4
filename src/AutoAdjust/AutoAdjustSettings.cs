/*
 * Holds an on/off choice for each of eight automatic image adjustments and turns them into the
 * core adjustment parameters. The constructor is private, so instances come from two factory
 * methods. NewDefault turns on exposure, HDR and levels only, and NewAllFalse turns everything
 * off.
 */
using System;

namespace GARTARO.C1.ViewModels.AutoAdjust;

[Serializable]
public class AutoAdjustSettings
{
    public bool AutoWhiteBalance { get; set; }

    public bool AutoLevels { get; set; }

    public bool AutoHDR { get; set; }

    public bool AutoExposure { get; set; }

    public bool AutoKeystone { get; set; }

    public bool AutoRotation { get; set; }

    public bool AutoDustRemoval { get; set; }

    public bool AutoBrightnessContrast { get; set; }

    /// <summary>
    /// Private, so callers must pick a starting set through NewDefault or NewAllFalse.
    /// </summary>
    private AutoAdjustSettings()
    {
    }

    public static AutoAdjustSettings NewDefault()
    {
        return new AutoAdjustSettings
        {
            AutoExposure = true,
            AutoHDR = true,
            AutoKeystone = false,
            AutoLevels = true,
            AutoRotation = false,
            AutoWhiteBalance = false,
            AutoBrightnessContrast = false,
            AutoDustRemoval = false,
        };
    }

    public static AutoAdjustSettings NewAllFalse()
    {
        return new AutoAdjustSettings
        {
            AutoExposure = false,
            AutoHDR = false,
            AutoKeystone = false,
            AutoLevels = false,
            AutoRotation = false,
            AutoWhiteBalance = false,
            AutoBrightnessContrast = false,
            AutoDustRemoval = false,
        };
    }

    /// <summary>
    /// AutoKeystone drives vertical keystone only, and the camera-data, horizontal and combined
    /// keystone modes are always sent as false. For example, AutoKeystone = true gives
    /// AutoKeystoneVertical = true and the other three false.
    /// </summary>
    public GARTARO.C1.Core.AutoAdjustParameters ToCalculateAutoAdjustParameters()
    {
        return new GARTARO.C1.Core.AutoAdjustParameters
        {
            AutoWhiteBalance = AutoWhiteBalance,
            AutoHDR = AutoHDR,
            AutoKeystoneVertical = AutoKeystone,
            AutoExposure = AutoExposure,
            AutoLevels = AutoLevels,
            AutoRotation = AutoRotation,
            AutoBrightnessContrast = AutoBrightnessContrast,
            AutoDustRemoval = AutoDustRemoval,
            AutoKeystoneUsingCameraData = false,
            AutoKeystoneHorizontal = false,
            AutoKeystoneBoth = false,
        };
    }
}
