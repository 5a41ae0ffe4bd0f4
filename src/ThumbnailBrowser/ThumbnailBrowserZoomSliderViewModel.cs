/*
 * Drives a thumbnail zoom slider. Settings are copied once from an IThumbnailBrowserZoomSlider,
 * and each change of SliderValue becomes a thumbnail size, which is pushed to OnZoomValueChanged
 * along with the minimum and maximum sizes. The increase and decrease commands step the value
 * through the same setter, and that setter also refreshes a percentage label while the label is
 * visible.
 */
using GARTARO.C1.Core.Slipstream.Interfaces;
using System.Windows;
using System;
using GARTARO.C1.ViewModels.Admin;
using GARTARO.C1.ViewModels.IntegratedApps;
using GARTARO.C1.ViewModels.MVVM;
using GARTARO.C1.ViewModels.MVVM.Commands;
using GARTARO.C1.ViewModels.Notifications;
using GARTARO.C1.ViewModels.Settings;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.ViewModels.ThumbnailBrowser;

public class ThumbnailBrowserZoomSliderViewModel : ViewModelBase
{
    /// <summary>
    /// Assigned by the owner after construction and invoked as (remapped size, minimum size,
    /// maximum size); any set of SliderValue before it is assigned skips the call.
    /// </summary>
    public Action<int, int, int>? OnZoomValueChanged;
    private double m_sliderValue;
    private int MinimumThumbnailSize { get; }

    private int MaximumThumbnailSize { get; }

    private int ZoomCommandIncreaseRatioButton { get; }

    public float SliderMinimum { get; }
    public float SliderMaximum { get; }
    public float IncrementValue { get; }
    public MVVMGenericCommand IncreaseZoomCommand { get; }
    public MVVMGenericCommand DecreaseZoomCommand { get; }
    private Visibility m_sliderValueLabelVisible = Visibility.Collapsed;
    public Visibility SliderValueLabelVisible
    {
        get => m_sliderValueLabelVisible;
        set => NotifyIfValueChanged(value, ref m_sliderValueLabelVisible);
    }

    private string m_zoomValueLabel = string.Empty;
    public string ZoomValueLabel
    {
        get => m_zoomValueLabel;
        set => NotifyIfValueChanged(value, ref m_zoomValueLabel);
    }

    private string m_zoomSliderToolTip = string.Empty;
    public string ZoomTextToolTip
    {
        get => m_zoomSliderToolTip;
        set => NotifyIfValueChanged(value, ref m_zoomSliderToolTip);
    }

    public ThumbnailBrowserZoomSliderViewModel([NotNull] IThumbnailBrowserZoomSlider argSliderValues)
    {
        MinimumThumbnailSize = argSliderValues.MinimumThumbnailSize;
        MaximumThumbnailSize = argSliderValues.MaximumThumbnailSize;
        ZoomCommandIncreaseRatioButton = argSliderValues.ZoomCommandIncreaseRatioButton;
        SliderMaximum = argSliderValues.SliderMaximum;
        SliderMinimum = argSliderValues.SliderMinimum;
        IncrementValue = argSliderValues.IncrementValue;
        ZoomTextToolTip = argSliderValues.ZoomTextToolTip;
        SliderValueLabelVisible = argSliderValues.ShowSliderValueLabel ? Visibility.Visible : Visibility.Collapsed;

        // Each press moves by ZoomCommandIncreaseRatioButton and clamps at the slider limit: with
        // a maximum of 100, a value of 97 and a step of 5, Math.Min(100, 102) gives 100. Both
        // commands can always execute.
        IncreaseZoomCommand = new MVVMGenericCommand(action: (o) => SliderValue = Math.Min(SliderMaximum, SliderValue + ZoomCommandIncreaseRatioButton), canExecuteFunc: (s) => true);
        DecreaseZoomCommand = new MVVMGenericCommand(action: (o) => SliderValue = Math.Max(SliderMinimum, SliderValue - ZoomCommandIncreaseRatioButton), canExecuteFunc: (s) => true);
    }

    public double SliderValue
    {
        get
        {
            return m_sliderValue;
        }
        // There is no equality check, so every assignment, even of an unchanged value, calls the
        // callback and raises the notification.
        set
        {
            m_sliderValue = value;
            // The double is cast to int first, so 30.7 is remapped as 30.
            OnZoomValueChanged?.Invoke(RemapZoomValue((int)m_sliderValue), MinimumThumbnailSize, MaximumThumbnailSize);
            // While the label is collapsed it is not refreshed and keeps its last text.
            if (SliderValueLabelVisible == Visibility.Visible)
            {
                UpdateZoomLabel((int)m_sliderValue);
            }
            OnPropertyChanged(nameof(SliderValue));
        }
    }

    /// <summary>
    /// The mapping is piecewise. Up to 50 it returns the minimum size plus the value; for example,
    /// a minimum of 100 and a value of 30 give 130. From 51 to 95 it returns the value times 4, so
    /// 60 gives 240, kept between the size at 50 and the maximum size. Above 95 it returns the
    /// maximum size.
    /// </summary>
    private int RemapZoomValue([NotNull] int argValue)
    {
        // Negative values fall into the first branch and give sizes below the minimum: a minimum
        // of 100 and a value of -10 give 90.
        int result = 0;
        if (argValue <= 50)
        {
            result = MinimumThumbnailSize + argValue;
        }
        else if (argValue > 50 && argValue <= 95)
        {
            // With a minimum of 100, a value of 50 maps to 150 while 51 maps to 204, so the size
            // jumps at this boundary.
            result = Math.Min(MaximumThumbnailSize, Math.Max(MinimumThumbnailSize + 50, argValue * 4));
        }
        else if (argValue > 95 && argValue <= 100)
        {
            result = MaximumThumbnailSize;
        }
        else
        {
            return MaximumThumbnailSize;
        }

        return result;
    }

    private void UpdateZoomLabel(int argSliderValue)
    {
        // Shows the truncated slider position, not the remapped size, so a value of 30 shows as
        // 30%.
        ZoomValueLabel = argSliderValue + "%";
    }
    
}

/// <summary>
/// Plain mutable settings holder: the numbers start at zero, the flag at false and the tooltip at
/// null until set.
/// </summary>
public class ThumbnailBrowserZoomSliderSettings : IThumbnailBrowserZoomSlider
{
    public ThumbnailBrowserZoomSliderSettings()
    {
    }

    public int MinimumThumbnailSize { get; set; }
    public int MaximumThumbnailSize { get; set; }
    public int ZoomCommandIncreaseRatioButton { get; set; }
    public float SliderMinimum { get; set; }
    public float SliderMaximum { get; set; }
    public float IncrementValue { get; set; }
    public bool ShowSliderValueLabel { get; set; }
    public string ZoomTextToolTip { get; set; }
}
