using GARTARO.C1.ViewModels.MVVM.Commands;

namespace GARTARO.C1.ViewModels.Tools.Export
{
	/// <summary>
	///   ViewModel for displaying individual recipe items
	/// </summary>
	public class RecipeItemViewModel : ViewModelBase
	{
		/// <summary>
		///   Fires when the item enters edit mode.
		/// </summary>
		/// <param name="argItemName">
		///   ExportRecipeItemModel's Name before enterig edit mode. Used on the view
		///   model to identify the item being edited.
		/// </param>
		public delegate void EditModeActivated(string argItemName);

		/// <summary>
		/// Starts empty rather than null, so bindings never see null before the constructor runs.
		/// </summary>
		private string m_name = string.Empty;
		private bool   m_isActive;
		private bool   m_isVisible;
		private bool   m_editMode;
		private bool   m_showItemCheckBox;
		private int    m_sortIndex;
		private DropBorderType m_borderType;

		/// <summary>
		///   Recipe's name
		/// </summary>
		public string Name
		{
			get => m_name;
			set => NotifyIfValueChanged(value, ref m_name, "Name");
		}

		/// <summary>
		///   Whether the recipe is enabled
		/// </summary>
		public bool IsActive
		{
			get => m_isActive;
			set => NotifyIfValueChanged(value, ref m_isActive, "IsActive");
		}

		/// <summary>
		///   Whether the recipe is to be shown in the recipe list. When certain output settings are
		///   selected, some recipes should be unavailable to select.
		/// </summary>
		public bool IsVisible
		{
			get => m_isVisible;
			set => NotifyIfValueChanged(value, ref m_isVisible, "IsVisible");
		}

		/// <summary>
		///   Whether the recipe is in edit mode, in which case the IsActive property
		///   would be unbound from the checkbox and instead EditableTextBox element
		///   is displayed that is bound both to this model's Name property.
		/// </summary>
		public bool EditMode
		{
			get => m_editMode;
			set => NotifyIfValueChanged(value, ref m_editMode, "EditMode");
		}

		/// <summary>
		///   Whether the checkbox that toggles recipe activity should be visible.
		///   The property should be true when there's only one item in the list.
		/// </summary>
		public bool ShowItemCheckBox
		{
			get => m_showItemCheckBox;
			set => NotifyIfValueChanged(value, ref m_showItemCheckBox, "ShowItemCheckBox");
		}

		/// <summary>
		///   Order index (row number)
		/// </summary>
		public int SortIndex
		{
			get => m_sortIndex;
			set => NotifyIfValueChanged(value, ref m_sortIndex, "SortIndex");
		}

		/// <summary>
		///   BorderType (None, Top or Bottom)
		/// </summary>
		public DropBorderType BorderType
		{
			get => m_borderType;
			set => NotifyIfValueChanged(value, ref m_borderType, "BorderType");
		}

		/// <summary>
		///   Handler for entering edit (rename) mode.
		/// </summary>
		public SimpleCommand DoubleClickCommand { get; }

		/// <summary>
		///   Constructs a new instance of the <see cref="RecipeItemViewModel" />.
		/// </summary>
		public RecipeItemViewModel(string argRecipeName, bool argIsRecipeActive, bool argIsRecipeVisible,
			bool argShowItemCheckBox, int argSortIndex)
		{
			// These assignments go through the notifying setters. They do not depend on each
			// other, so their order can change.
			Name = argRecipeName;
			IsActive = argIsRecipeActive;
			SortIndex = argSortIndex;
			IsVisible = argIsRecipeVisible;
			ShowItemCheckBox = argShowItemCheckBox;

			// The command only ever turns EditMode on. Leaving edit mode has to be done by whoever
			// owns this item.
			DoubleClickCommand = new SimpleCommand(obj => 
			{
				EditMode = true;
			}, true);
		}
	}
}
