/*
 * A layer list whose last item is always the given background layer. Both rebuild methods dispose
 * the current items, refill the list, add the background at the end, and raise a single Reset
 * instead of one event per change, because notifications are suppressed in between. ClearItems
 * disposes every item it removes.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using GARTARO.ResharperAnnotations;




namespace GARTARO.C1.ViewModels.Tools.LocalAdjustments
{
  public class ObservableLayersListWithBackground : ObservableCollection<LayerListItemViewModel>
  {
    private readonly LayerListItemViewModel m_background;
    private bool m_doSuspendNotifications = false;

    public ObservableLayersListWithBackground([NotNull] LayerListItemViewModel argBackground)
    {
      m_background = argBackground;
    }

    public void ClearKeepBackground()
    {
      SuspendNotifications();
      ClearItems();
      Add(m_background);
      ResumeNotifications();
    }

    public void ReplaceKeepBackground([NotNull] IEnumerable<LayerListItemViewModel> argLayers)
    {
      SuspendNotifications();
      ClearItems();
      foreach(var layer in argLayers)
      {
        Add(layer);
      }
      Add(m_background);
      ResumeNotifications();
    }

    protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs argE)
    {
      // While suppressed, change events are dropped rather than queued; ResumeNotifications makes
      // up for them with one Reset.
      if(!m_doSuspendNotifications)
      {
        base.OnCollectionChanged(argE);
      }
    }

    private void SuspendNotifications()
    {
      m_doSuspendNotifications = true;
    }

    private void ResumeNotifications()
    {
      m_doSuspendNotifications = false;
      OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
    }

    protected override void ClearItems()
    {
      // This runs on every clear, including the clears inside both rebuild methods, so each item
      // removed is disposed.
      foreach(var layer in this)
      {
        layer.Dispose();
      }
      base.ClearItems();
    }
  }
}
