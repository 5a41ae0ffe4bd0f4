/*
 * Ties an inspector tool's header and content view models to its expanded and visible state.
 * Expanded is the inverse of the Collapsed flag held by the layout notifier, and IsVisible is
 * Visible only when the tool is both visible and expanded. Whenever either input changes,
 * sleepable content is put to sleep while the tool is hidden or collapsed and woken otherwise.
 */
using System.Windows;
using System.Windows.Input;
using GARTARO.C1.ViewModels.MVVM.Commands;
using GARTARO.ResharperAnnotations;
using System.ComponentModel;
using GARTARO.C1.Core.ModelEntities;
using GARTARO.C1.Framework.Behaviours;
using GARTARO.C1.ViewModels.Tours.Presentation;

namespace GARTARO.C1.ViewModels.Tools.InspectorTool
{
	public class InspectorToolViewModel : ViewModelBase, IControlAssociation, IActivatable
	{
		[NotNull]
		private readonly IToolLayoutNotifier m_collapsedProvider;
		private bool m_visible;

		public IElementAssociation AssociatedElements { get; } = new ElementAssociation();

		public InspectorToolViewModel(
			[NotNull] InspectorToolHeaderViewModel argHeaderViewModel, [CanBeNull] IInspectorToolContentViewModel argContentViewModel,
			[NotNull] IToolLayoutNotifier argCollapsedProvider, bool argIsContextualTool)
		{
			m_collapsedProvider = argCollapsedProvider;
			IsContextualTool = argIsContextualTool;
			HeaderViewModel = argHeaderViewModel;
			ContentViewModel = argContentViewModel;
			// Runs before any visibility change; since m_visible starts false, sleepable content
			// begins asleep.
			UpdateSleeping();
			ToggleExpanded = new SimpleCommand(o => ToggleExpandedExecute(), !argIsContextualTool);
			// Uses the WPF weak event manager, filtered to the Collapsed property, so the handler
			// does not let the notifier keep this view model alive.
			PropertyChangedEventManager.AddHandler(m_collapsedProvider, OnCollapsedChanged, nameof(IToolLayoutNotifier.Collapsed));
		}

		private void OnCollapsedChanged(object argSender, PropertyChangedEventArgs argE)
		{
			OnPropertyChanged(nameof(Expanded));
			UpdateSleeping();
			OnPropertyChanged(nameof(IsVisible));
		}

		public ICaptureOneDocument? Document { get; set; }
		public bool IsContextualTool { get; }
		public bool Visible
		{
			get => m_visible;
			set
			{
				if (NotifyIfValueChanged(value, ref m_visible))
				{
					UpdateSleeping();
					OnPropertyChanged(nameof(IsVisible));
				}
			}
		}

		public bool Expanded
		{
			get => !m_collapsedProvider.Collapsed;
			// Writes go to the notifier. If it raises a Collapsed change, OnCollapsedChanged then
			// refreshes Expanded, the sleeping state and IsVisible.
			set => m_collapsedProvider.Collapsed = !value;
		}

		public Visibility IsVisible
		{
			get
			{
				if (!Visible || !Expanded)
				{
					return Visibility.Collapsed;
				}

				return Visibility.Visible;
			}
		}

		[NotNull]
		public InspectorToolHeaderViewModel HeaderViewModel { get; }

		[CanBeNull]
		public IInspectorToolContentViewModel ContentViewModel { get; }

		[NotNull]
		public ICommand ToggleExpanded { get; }

		private void ToggleExpandedExecute()
		{
			Expanded = !Expanded;
		}

		private void UpdateSleeping()
		{
			if (ContentViewModel is ISleepable content)
				content.SetSleeping(!Visible || !Expanded, SleepingDelegatedProperties.AllPropertiesDelegated);
		}

		void IActivatable.Activate()
		{
			// Activating a tool always expands it.
			Expanded = true;
		}
	}
}
