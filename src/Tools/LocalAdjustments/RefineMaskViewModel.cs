/*
 * Holds the refine-mask dialog state. Radius changes are sent to a background worker. The worker's
 * processing reports are sent to the main thread and drive MaskIsUpdating, and a spinner appears
 * only if an update lasts more than one second. Closing happens in two steps: BeginClose disables
 * the controls and stops new radius updates, then RequestClose is raised once no mask update is
 * running.
 */
using GARTARO.C1.Core;
using GARTARO.C1.Core.LocalAdjustments;
using GARTARO.C1.ParallelAlgorithms;
using GARTARO.C1.Plugins.Common;
using GARTARO.C1.PluginsAI;
using GARTARO.C1.PluginsAI.ObjectSelection;
using System;
using System.Collections.Immutable;
using GARTARO.C1.Localization;
using GARTARO.ResharperAnnotations;
using System.Windows.Threading;
using System.Windows;



namespace GARTARO.C1.ViewModels.Tools.LocalAdjustments
{
  public class RefineMaskViewModel : ViewModelBase
  {
    public decimal              SliderMinimum { get; }
    /// <summary>
    /// With SliderMinimum at its default of zero, the slider range is 0 to 300.
    /// </summary>
    public decimal             SliderMaximum { get; } = 1 * 300;
    private DispatcherTimer     m_spinnerDelayTimer = new DispatcherTimer();
    private Visibility          m_spinnerVisibility = Visibility.Collapsed;

    /// <summary>Controls allow the user to send a "close" event.  When that request is received, there may be pending re-rendering operations.</summary>
    private bool m_isClosing;

    private float m_refineRadius_px = Single.NaN;
    private IBackgroundProcessor<float> m_worker;
    private bool m_showMask;
    private bool m_maskIsUpdating;
    public event Action RequestClose;

    public bool ControlsEnabled => !m_isClosing;

    /// <summary>Refine Radius in image pixels.</summary>
    public float Radius
    {
      get { return m_refineRadius_px; }
      set
      {
        // Equal values are ignored. A NaN value never compares equal, though, so assigning NaN
        // always goes through.
        if (m_refineRadius_px == value) { return; }
        m_refineRadius_px = value;

        HandleRadiusUpdated();

        OnPropertyChanged(nameof(Radius));
      }
    }

    public string ShowMaskCaption { get; }
    
    public bool ShowMask { 
      get => m_showMask; 
      set => NotifyIfValueChanged(value, ref m_showMask);
    }

    public bool MaskIsUpdating
    {
      get => m_maskIsUpdating;
      set
      {
        // Each real change resets the delay timer and hides the spinner. On true the timer
        // restarts, so the spinner shows only if the update is still running one second later.
        if(value == m_maskIsUpdating)
          return;

        m_maskIsUpdating = value;
        OnPropertyChanged(nameof(MaskIsUpdating));
        m_spinnerDelayTimer.Stop();
        SpinnerVisibility = Visibility.Collapsed;
        if(value)
        {
          m_spinnerDelayTimer.Start();
        }
      }
    }

    public Visibility SpinnerVisibility
    {
      get => m_spinnerVisibility;
      set => NotifyIfValueChanged(value, ref m_spinnerVisibility);
    }

    public RefineMaskViewModel([NotNull] IBackgroundProcessor<float> argWorker,
      [NotNull] Action<Action> argDispatchToMainThread,
      float argRefineRadius_px, string argShowMaskCaption, bool argDisplayMask)
    {
      m_worker = argWorker;
      // Set through the field rather than Radius, so no worker update is sent during construction.
      m_refineRadius_px = argRefineRadius_px;
      m_showMask = argDisplayMask;
      ShowMaskCaption = argShowMaskCaption;

      // A one-shot tick: the handler stops the timer before it shows the spinner.
      m_spinnerDelayTimer.Interval = new TimeSpan(0, 0, 1); // seconds
      m_spinnerDelayTimer.Tick += (s, e) =>
      {
        m_spinnerDelayTimer.Stop();
        SpinnerVisibility = Visibility.Visible;
      };

      m_worker.IsProcessingStateChanged += isProcessing =>
      {
        // The worker may report from another thread, so the state change is routed through the
        // dispatch callback before it touches bound properties.
        argDispatchToMainThread(() => HandleIsProcessingStateChanged(isProcessing));
      };
    }

    public void BeginClose()
    {
      m_isClosing = true;
      OnPropertyChanged(nameof(ControlsEnabled));
      CheckForClosure();
    }

    private void HandleRadiusUpdated()
    {
      // Update preview only if it can happen safely.  If operation is denied, probably it's being closed.
      if (!m_isClosing)
      {
        m_worker.SetParameter(m_refineRadius_px);
      }
    }

    private void HandleIsProcessingStateChanged(bool argIsProcessing)
    {
      MaskIsUpdating = argIsProcessing;
      CheckForClosure();
    }

    private void CheckForClosure()
    {
      // Example: BeginClose is called during an update. MaskIsUpdating is true, so nothing happens
      // yet. When the worker then reports false, this check raises RequestClose.
      if(m_isClosing  &&  !MaskIsUpdating)
      {
        RequestClose?.Invoke();
      }
    }
  }
}
