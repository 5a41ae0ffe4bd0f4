/*
 * Remembers which keystone cursor tool was last active and runs the matching auto-keystone command
 * on request. The four auto-keystone commands are assigned from outside after construction and may
 * be null. The two public commands call ApplyAutoKeystone and ApplyCameraData, which skip any
 * command not yet set. Once SetDocument subscribes this view model to the document's message bus,
 * every cursor tool change that names a keystone tool updates the remembered choice.
 */
using System.Windows.Input;
using GARTARO.C1.Core;
using GARTARO.C1.Core.ModelEntities;
using GARTARO.C1.Framework.Behaviours;
using GARTARO.C1.Framework.Messaging;
using GARTARO.C1.ViewModels.CursorTools;
using GARTARO.C1.ViewModels.MVVM.Commands;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.ViewModels.Tools.Keystone
{
	public class KeystoneToolViewModel : ToolContentViewModelBase, IDocumentDependent, IHandleMessage<ActiveCursorToolChangedMessage>
	{
		/// <summary>
		/// Used when the view model is created while a non-keystone cursor tool is active.
		/// </summary>
		private const CursorTool c_defaultKeystoneCursorTool = CursorTool.KeystoneLinesVertical;
		public ICommand ApplyAutoKeystoneCommand { get; }
		public ICommand ApplyCameraDataCommand { get; }
		private ICommand m_autoKeystoneCameraDataCommand;
		private ICommand m_autoKeystoneVerticalCommand;
		private ICommand m_autoKeystoneHorizontalCommand;
		private ICommand m_autoKeystoneBothCommand;

		public ICommand AutoKeystoneCameraDataCommand
		{
			get => m_autoKeystoneCameraDataCommand;
			set
			{
				m_autoKeystoneCameraDataCommand = value;
				OnPropertyChanged(nameof(AutoKeystoneCameraDataCommand));
			}
		}

		public ICommand AutoKeystoneVerticalCommand
		{
			get => m_autoKeystoneVerticalCommand;
			set
			{
				m_autoKeystoneVerticalCommand = value;
				OnPropertyChanged(nameof(AutoKeystoneVerticalCommand));
			}
		}

		public ICommand AutoKeystoneHorizontalCommand
		{
			get => m_autoKeystoneHorizontalCommand;
			set
			{
				m_autoKeystoneHorizontalCommand = value;
				OnPropertyChanged(nameof(AutoKeystoneHorizontalCommand));
			}
		}

		public ICommand AutoKeystoneBothCommand
		{
			get => m_autoKeystoneBothCommand;
			set
			{
				m_autoKeystoneBothCommand = value;
				OnPropertyChanged(nameof(AutoKeystoneBothCommand));
			}
		}

		private CursorTool m_lastSelectedKeystoneCursorTool;

		public CursorTool LastSelectedKeystoneCursorTool
		{
			get => m_lastSelectedKeystoneCursorTool;
			set => this.NotifyIfValueChanged(value, ref m_lastSelectedKeystoneCursorTool, nameof(LastSelectedKeystoneCursorTool));
		}

		public KeystoneToolViewModel(CursorTool argActiveCursor)
		{
			ApplyAutoKeystoneCommand = new SimpleCommand<object>(parameter =>
			{
				ApplyAutoKeystone();
			});

			ApplyCameraDataCommand = new SimpleCommand<object>(parameter =>
			{
				ApplyCameraData();
			});

			// Only the three keystone tools are kept here; any other active tool falls back to the
			// vertical default.
			if (IsKeystoneCursorTool(argActiveCursor))
				LastSelectedKeystoneCursorTool = argActiveCursor;
			else
				LastSelectedKeystoneCursorTool = c_defaultKeystoneCursorTool;
		}

		public void ApplyAutoKeystone()
		{
			// Vertical runs the vertical command, horizontal runs the horizontal command, and
			// rectangular runs the command for both directions. Because the setter is public,
			// other values can be assigned, and those do nothing here.
			switch (LastSelectedKeystoneCursorTool)
			{
				case CursorTool.KeystoneLinesVertical:
					AutoKeystoneVerticalCommand?.Execute(null);
					break;
				case CursorTool.KeystoneLinesHorizontal:
					AutoKeystoneHorizontalCommand?.Execute(null);
					break;
				case CursorTool.KeystoneRectangular:
					AutoKeystoneBothCommand?.Execute(null);
					break;
			}
		}

		public void ApplyCameraData()
		{
			AutoKeystoneCameraDataCommand?.Execute(null);
		}
		public void Handle(ActiveCursorToolChangedMessage argMessage)
		{
			var cursorTool = argMessage.ActiveTool;
			// Non-keystone tools are ignored, so switching away from keystone keeps the last
			// keystone choice for the next ApplyAutoKeystone.
			if (!IsKeystoneCursorTool(cursorTool))
				return;

			LastSelectedKeystoneCursorTool = cursorTool;
		}

		private static bool IsKeystoneCursorTool(CursorTool argCursorTool)
		{
			return argCursorTool == CursorTool.KeystoneRectangular
					|| argCursorTool == CursorTool.KeystoneLinesVertical
					|| argCursorTool == CursorTool.KeystoneLinesHorizontal;
		}

		public void SetDocument(ICaptureOneDocument argDocument)
		{
			// A null document is skipped. Without this subscription, the remembered tool follows
			// only the constructor argument and direct assignments.
			argDocument?.MessageBus.Subscribe(this);
		}
	}
}
