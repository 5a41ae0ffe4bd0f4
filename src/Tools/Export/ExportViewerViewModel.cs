using System;
using System.ComponentModel;
using System.Linq;
using GARTARO.C1.Core;
using GARTARO.C1.Core.ModelEntities;

namespace GARTARO.C1.ViewModels.Tools.Export
{
	/// <summary>
	///   ExportViewerViewModel
	/// </summary>
	public class ExportViewerViewModel : ViewModelBase, IDisposable
	{
		/// <summary>
		/// Initial value is null. It stays null until the constructor's ExportCollection assignment
		/// or a later change supplies a primary variant.
		/// </summary>
		private ISimpleCollection m_exportCollection;
		private IVariant           m_variant = null;
		private double             m_infoPanelPosition;
		private bool               m_viewerShown;

		/// <summary>
		///   Gets document
		/// </summary>
		public ICaptureOneDocument Document { get; }

		/// <summary>
		///   Gets a value indicating whether always recipe proof
		/// </summary>
		public bool AlwaysRecipeProof { get; }

		/// <summary>
		///   Gets or sets a variant
		/// </summary>
		public IVariant Variant
		{
			get
			{
				return m_variant;
			}
			set
			{
				NotifyIfValueChanged(value, ref m_variant, "Variant");
			}
		}

		/// <summary>
		///   Gets or sets an export collection
		/// </summary>
		public ISimpleCollection ExportCollection
		{
			get
			{
				return m_exportCollection;
			}
			private set
			{
				// Assigning the same collection again is a no-op. Without this check, the handler
				// would be removed and re-added for nothing.
				if (m_exportCollection == value)
				{
					return;
				}

				if (m_exportCollection != null)
				{
					// The handler is unhooked from the old collection before the swap.
					// PropertyChangedEventManager is a weak event manager, so the collection does
					// not keep this view model alive.
					PropertyChangedEventManager.RemoveHandler(m_exportCollection, ExportCollection_OnPropertyChanged, "PrimaryVariant");
				}

				m_exportCollection = value;

				if (m_exportCollection != null)
				{
					PropertyChangedEventManager.AddHandler(m_exportCollection, ExportCollection_OnPropertyChanged, "PrimaryVariant");
					// Variant is synced as soon as a collection is attached. Assigning null leaves
					// Variant as it was.
					Variant = m_exportCollection.PrimaryVariant;
				}
			}
		}

		/// <summary>
		///   Gets or sets a value of the amount to which the information panel should appear to be slid off screen. 
		///   A value of 0 means that the panel is fully visible. A value of 1 means the panel is invisible.
		/// </summary>
		public double InfoPanelRenderPosition
		{
			get
			{
				return m_infoPanelPosition;
			}
			set
			{
				NotifyIfValueChanged(value, ref m_infoPanelPosition, "InfoPanelRenderPosition");
			}
		}

		/// <summary>
		///   Gets or whether the viewer is shown
		/// </summary>
		public bool ViewerShown
		{
			get
			{
				return m_viewerShown;
			}

			set
			{
				// Setting the same value again returns here, so re-showing an already shown viewer
				// does not reload the variant.
				if (!NotifyIfValueChanged(value, ref m_viewerShown, "ViewerShown"))
				{
					return;
				}

				if (value)
				{
					// Enable: find the proofed variant or the first in the export collection and load it
					var variant = m_exportCollection?.PrimaryVariant ?? m_exportCollection?.GetAllFilteredVariants().FirstOrDefault();
					if (variant != null)
					{
						Variant = variant;
						m_exportCollection?.SelectedVariants.Select(variant);
					}
				}
				else
				{
					// Disable: deselect the variant (this will release resource)
					Variant = null;
				}
			}
		}

		/// <summary>
		///   Constructs a new instance of the <see cref="ExportViewerViewModel" />.
		/// </summary>
		public ExportViewerViewModel(ICaptureOneDocument argDocument, ISimpleCollection argExportCollection)
			: base()
		{
			Document = argDocument;
			ExportCollection = argExportCollection;
			AlwaysRecipeProof = true;
		}

		private void ExportCollection_OnPropertyChanged(object argSender, PropertyChangedEventArgs argArgs)
		{
			// Follows the collection's primary variant, including when it becomes null.
			Variant = ExportCollection?.PrimaryVariant;
		}

		/// <summary>
		///   Release the export collection and unregister event handler
		/// </summary>
		public void Dispose()
		{
			// Goes through the property setter, so the PrimaryVariant handler is removed. Variant
			// keeps its last value.
			ExportCollection = null;
		}
	}
}
