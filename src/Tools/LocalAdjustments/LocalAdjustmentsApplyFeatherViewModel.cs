/*
 * Drives the feather-mask dialog. Slider changes go to a background preview processor. The session
 * ends with one ApplyOrCancelFeatherMaskResult call, which stops the processor and then either
 * writes the feather into the core layer and caches the value, or cancels it and restores the
 * viewer. A spinner shows while the processor reports work, or once a one-second timer fires
 * during apply or cancel. Mask visibility, viewer restore and value caching are callbacks passed
 * to the constructor.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Windows;
using GARTARO.C1.Cloud;
using GARTARO.C1.Core;
using GARTARO.C1.Core.LocalAdjustments;
using GARTARO.C1.Core.LocalAdjustments.Container;
using GARTARO.C1.Framework.TestFrameworkServiceLocator;
using GARTARO.C1.ImageCoreWrapper.LocalAdjustments;
using GARTARO.C1.Localization;
using GARTARO.C1.Plugins;
using GARTARO.C1.Plugins.Common;
using GARTARO.C1.PluginsAI;
using GARTARO.C1.PluginsAI.ObjectSelection;
using GARTARO.C1.PluginsAI.ObjectSelection.Autocrop;
using GARTARO.C1.ViewModels.Camera.CameraSelection;
using GARTARO.C1.ViewModels.CameraProfiles;
using GARTARO.C1.ViewModels.Commands;




namespace GARTARO.C1.ViewModels.Tools.LocalAdjustments
{
  [TestFrameworkServiceLocatableAttribute(register: false, registerInterface: true)]
  public class LocalAdjustmentsApplyFeatherViewModel : ViewModelBase
  {
    /// <summary>
    /// Asked only when the user applies; only an explicit false turns the apply into a cancel.
    /// </summary>
    private readonly Func<bool> m_approveMaskRasterizationCallback;
    private readonly IBackgroundProcessor<float> m_backgroundProcessor;
    /// <summary>
    /// Started at the beginning of apply or cancel and stopped at the end, so the spinner appears
    /// only if that work takes more than a second.
    /// </summary>
    private System.Timers.Timer m_processTimer;
    private float                      m_featherValue;
    private bool                       m_showMask;


    public string ShowMaskCaption
    {
      get;
    }


    public event Action m_TakeViewerValue;

    public event Action<bool> m_UpdateMaskVisibility;

    public event Action<float> m_cacheValue;

    private ICoreImage m_coreImage
    {
      get;
    }

    private IMaskedCoreLocalAdjustmentsLayer m_coreLayer
    {
      get;
    }

    public decimal SliderMinimum
    {
      get;
      set;
    }



    /// <summary>
    /// Combined with SliderMinimum's default of zero, the slider runs from 0 to 100.
    /// </summary>
    public decimal SliderMaximum { get; set; } = 1 * 100;



    public float SliderValue
    {
      get
      {
        return m_featherValue;
      }
      set
      {
        // Only real changes reach the processor, so setting the same value again starts no new
        // preview.
        if( m_featherValue != value )
        {
          m_featherValue = value;
          m_backgroundProcessor.SetParameter(m_featherValue);
        }
      }
    }

    public bool ShowMask
    {
      get
      {
        return m_showMask;
      }
      set
      {
        // Each change goes to the visibility callback; the constructor relies on this to apply the
        // starting checkbox state.
        if( m_showMask != value )
        {
          m_showMask = value;
          m_UpdateMaskVisibility?.Invoke(value);
        }
      }
    }


    private Visibility m_spinnerVisibility = Visibility.Collapsed;
    public Visibility SpinnerVisibility
    {
      get
      {
        return m_spinnerVisibility;
      }
      set
      {
        if ( m_spinnerVisibility != value )
        {
          m_spinnerVisibility = value;
          OnPropertyChanged(nameof(SpinnerVisibility));
        }
      }
    }


    private bool m_featherControlsEnabled = true;
    public bool FeatherControlsEnabled
    {
      get
      {
        return m_featherControlsEnabled;
      }
      set
      {
        if (m_featherControlsEnabled != value)
        {
          m_featherControlsEnabled = value;
          OnPropertyChanged(nameof(FeatherControlsEnabled));
        }
      }
    }


    public LocalAdjustmentsApplyFeatherViewModel(IMaskedCoreLocalAdjustmentsLayer argAdjustmentLayer, ICoreImage argCoreImage, float argCachedSliderValue, bool argFeatherCheckBoxValue, string argShowMaskCaption, Action argTakeViewerValue, Action<bool> argUpdateVisibilityOfmask, Action<float> argCacheValue, Func<bool> argApproveMaskRasterizationCallback, IBackgroundProcessor<float> argPreviewWorker )
    {

      m_backgroundProcessor = argPreviewWorker;
      m_approveMaskRasterizationCallback = argApproveMaskRasterizationCallback;


      m_processTimer = new System.Timers.Timer(1000);
      m_processTimer.Elapsed += (s, e) => { SpinnerVisibility = Visibility.Visible; };


      m_coreImage = argCoreImage;
      m_coreLayer = argAdjustmentLayer;

      // These events are assigned directly from the constructor callbacks, which replaces any
      // handlers added earlier.
      m_cacheValue = argCacheValue;

      ShowMaskCaption = argShowMaskCaption;
      SliderValue = argCachedSliderValue;
      // Assigned before ShowMask is set below, so a true starting value reaches this callback.
      m_UpdateMaskVisibility = argUpdateVisibilityOfmask;
      m_TakeViewerValue = argTakeViewerValue;
      ShowMask = argFeatherCheckBoxValue;


      argPreviewWorker.IsProcessingStateChanged += OnBackgroundProcessor_IsProcessingStateChanged;
      argPreviewWorker.Start();




      // Pushed again after Start because the SliderValue setter above ran before the processor
      // started, and it skips a value equal to the field's default of 0.
      argPreviewWorker.SetParameter(SliderValue);
    }


    private void OnBackgroundProcessor_IsProcessingStateChanged(bool argIsProcessing)
    {
      SpinnerVisibility = argIsProcessing ? Visibility.Visible : Visibility.Collapsed;
    }

    public void BringBackOriginalValueForViewer()
    {
      m_TakeViewerValue?.Invoke();
    }

    /// <summary>
    /// Returns false if applying or cancelling throws, with the spinner hidden and the timer
    /// stopped. In every case the instance is unregistered, so a session is finished by exactly
    /// one call.
    /// </summary>
    public bool ApplyOrCancelFeatherMaskResult( bool argMaskApplied )
    {
      try
      {
        if( argMaskApplied )
        {
          // A missing callback yields null, which is not false, so the mask is applied; only a
          // callback returning false cancels.
          if( m_approveMaskRasterizationCallback?.Invoke() != false )
          {
            FeatherMaskApply();
          }
          else
          {
            FeatherMaskCancel();
          }
        }
        else
        {
          FeatherMaskCancel();
        }
        return true;
      }
      catch
      {
        HideSpinnerAndStopTimer();
        return false;
      }
      finally
      {
        // In finally, so the instance leaves the service locator whether the call applied,
        // cancelled or threw.
        TestFrameworkServiceLocator.Unregister(this);
      }
    }


    public void FeatherMaskApply()
    {
      m_processTimer.Start();

      // The preview processor is stopped before the feather is written into the layer.
      WaitForPreviousTaskToEnd();

      m_coreLayer.ApplyFeatherMask(m_coreImage, m_featherValue);

      // The applied value goes to the owner, for example to seed the slider the next time the
      // dialog opens.
      m_cacheValue?.Invoke(m_featherValue);

      HideSpinnerAndStopTimer();
    }

    public void HideSpinnerAndStopTimer()
    {
      // After this, processing reports can no longer switch the spinner, because the session is
      // over.
      m_backgroundProcessor.IsProcessingStateChanged -= OnBackgroundProcessor_IsProcessingStateChanged;

      m_processTimer.Stop();
      SpinnerVisibility = Visibility.Collapsed;
    }

    private void WaitForPreviousTaskToEnd()
    {
      // Waits at most 20 seconds for the processor to stop.
      m_backgroundProcessor.Stop(TimeSpan.FromSeconds(20));
    }

    private void FeatherMaskCancel()
    {
      m_processTimer.Start();

      WaitForPreviousTaskToEnd();
      // Reverts on the core layer first, then asks the owner to put the viewer back to its earlier
      // value.
      m_coreLayer.CancelFeatherMask();

      BringBackOriginalValueForViewer();

      HideSpinnerAndStopTimer();

    }
  }
}
