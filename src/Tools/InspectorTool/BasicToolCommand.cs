/*
 * Pairs an ICommand with a tooltip for IToolCommand. The tooltip always comes from a delegate: a
 * fixed string is wrapped in a lambda, and a supplied function is run again on every read.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.ViewModels.Tools.InspectorTool
{
	public sealed class BasicToolCommand : IToolCommand
	{
		private readonly Func<string> m_tooltipSource;

		/// <summary>
		/// Captures the string once, so ToolTip always returns this same text.
		/// </summary>
		public BasicToolCommand([NotNull] ICommand argCommand, string argToolTip)
			: this(argCommand, () => argToolTip)
		{
		}

		public BasicToolCommand([NotNull] ICommand argCommand, [NotNull] Func<string> argToolTip)
		{
			Command = argCommand;
			m_tooltipSource = argToolTip;
		}

		[NotNull]
		public ICommand Command { get; }

		/// <summary>
		/// Evaluated on every get, so the text can change without this object raising
		/// PropertyChanged.
		/// </summary>
		public string ToolTip
			=> m_tooltipSource();

		public event PropertyChangedEventHandler? PropertyChanged;
		private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
