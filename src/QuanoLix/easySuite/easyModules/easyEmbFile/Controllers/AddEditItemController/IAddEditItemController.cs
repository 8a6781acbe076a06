using System;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.AddEditItemController
{
	/// <summary>
	/// Base controller of easyEmbFile's add/edit item dialogs. It fills their combo and list boxes
	/// and looks up categories, category items, keywords and ratings by name and id; the list
	/// loaders a dialog needs are overridden by its controller, and do nothing here.
	/// </summary>
	public class IAddEditItemController
	{
		private const string MODULENAME = "IAddEditItemController.cs";

		#region Variables
		public easyModule currentModule;
		public Form mdiParent;

		public DataRow currentDataRow;
		public DataTable categoriesDataTable;
		public DataTable categoryItemsDataTable;
		public DataTable keywordsDataTable;
		public DataTable ratingsDataTable;

		public Mode currentMode;

		public int currentID = 0;
		public int parentID = 0;
		public int currentModuleID = 0;
		public int currentKeywordID;
		public string currentRatingName;
		public string currentRatingValue;
		public string currentLastUpdated;
		public string currentImageFileName;
		public string currentEmbeddedImage;

		private string tableName = "";
		#endregion

		#region Properties
		/// <summary>
		/// The table the dialog's list shows.
		/// </summary>
		public string TableName
		{
			get { return tableName; }
			set { tableName = value; }
		}
		#endregion

		#region Constructors
		public IAddEditItemController()
		{
		}

		public IAddEditItemController(easyModule currentmodule)
		{
			currentModule = currentmodule;
		}
		#endregion

		#region Combo boxes
		public virtual void ClearComboBox(ComboBox comboBox)
		{
			if (comboBox != null)
			{
				comboBox.Items.Clear();
			}
		}

		/// <summary>
		/// Fills the combo box with the names of the category's items that are not deleted,
		/// sorted, and selects the item whose id is parentID (else the first).
		/// </summary>
		public virtual ComboBox LoadComboBox(ComboBox comboBox, int categoryID)
		{
			CategoryItems categoryItems = new CategoryItems();
			string rowFilter = "Convert(" + categoryItems.FIELD_CATEGORYITEMCATEGORYID + ", 'System.Int32') = " + categoryID
				+ " and Convert(" + categoryItems.FIELD_CATEGORYITEMISDELETED + ", 'System.Boolean') = false";
			LoadComboBox(comboBox, rowFilter);
			categoryItems = null;

			return comboBox;
		}

		/// <summary>
		/// Adds the names of the category items the filter keeps, sorted, and selects the one whose
		/// id is parentID (else the first).
		/// </summary>
		public virtual void LoadComboBox(ComboBox comboBox, string rowFilter)
		{
			if (comboBox == null)
			{
				return;
			}

			CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
			CategoryItems categoryItems = new CategoryItems();

			if (categoryItemsDataTable == null)
			{
				categoryItemsDataTable = categoryItems.Load();
			}

			string selectedName = null;
			DataView dataView = new DataView(categoryItemsDataTable, rowFilter, categoryItems.FIELD_CATEGORYITEMNAME, DataViewRowState.CurrentRows);
			for (int i = 0; i < dataView.Count; i++)
			{
				string name = commonFormatFunctions.FormatStringForDisplay(dataView[i].Row[categoryItems.FIELD_CATEGORYITEMNAME].ToString());
				comboBox.Items.Add(name);
				if (Convert.ToInt32(dataView[i].Row[categoryItems.FIELD_CATEGORYITEMID].ToString()) == parentID)
				{
					selectedName = name;
				}
			}

			comboBox.Sorted = true;
			if (selectedName != null)
			{
				comboBox.SelectedItem = selectedName;
			}
			else if (comboBox.Items.Count > 0)
			{
				comboBox.SelectedIndex = 0;
			}

			categoryItems = null;
			commonFormatFunctions = null;
		}

		public virtual void LoadCategoryParentComboBox(ComboBox comboBoxParent) { }
		public virtual void LoadCategoryItemParentComboBox(ComboBox comboBoxParent) { }
		public virtual void LoadColumnAlignmentComboBox(ComboBox comboBoxParent) { }
		public virtual void LoadEmbroideryDesignRatingComboBox(ComboBox comboBoxEmbroideryDesignRating) { }
		#endregion

		#region List boxes
		public virtual void ClearListBox(ListBox listBox)
		{
			if (listBox != null)
			{
				listBox.Items.Clear();
			}
		}

		/// <summary>
		/// Fills the list box with the names of the category's items that are not deleted.
		/// </summary>
		public virtual void LoadCategoryItemListBox(ListBox listBox, int categoryID)
		{
			CategoryItems categoryItems = new CategoryItems();

			string rowFilter = "Convert(" + categoryItems.FIELD_CATEGORYITEMCATEGORYID + ", 'System.Int32') = " + categoryID
				+ " and Convert(" + categoryItems.FIELD_CATEGORYITEMISDELETED + ", 'System.Boolean') = false";

			if (categoryItemsDataTable == null)
			{
				categoryItemsDataTable = categoryItems.Load();
			}

			DataView dataView = new DataView(categoryItemsDataTable, rowFilter, categoryItems.FIELD_CATEGORYITEMNAME, DataViewRowState.CurrentRows);
			LoadListBox(listBox, dataView, rowFilter, categoryItems.FIELD_CATEGORYITEMNAME);

			categoryItems = null;
		}

		/// <summary>
		/// Adds the name field of every row of the (already filtered) view, sorted by the text
		/// shown.
		/// </summary>
		public virtual void LoadListBox(ListBox listBox, DataView dataView, string rowFilter, string fieldName_NAME)
		{
			if (listBox != null)
			{
				CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
				if (dataView != null)
				{
					for (int i = 0; i < dataView.Count; i++)
					{
						listBox.Items.Add(commonFormatFunctions.FormatStringForDisplay(dataView[i].Row[fieldName_NAME].ToString()));
					}
				}
				listBox.Sorted = true;
				commonFormatFunctions = null;
			}
		}

		public virtual void LoadDesignsListBox(ListBox listBox) { }
		public virtual void LoadEmbroideryDesignCategoryItemsListBox(ListBox listBoxEmbroideryDesignCategoryItems) { }
		public virtual void LoadEmbroideryDesignKeywordsListBox(ListBox listBoxEmbroideryDesignKeywords) { }
		#endregion

		#region Lookups
		/// <summary>
		/// The id of the category of the given name; 0 when there is none.
		/// </summary>
		public int GetCategoryID(string categoryName)
		{
			int categoryID = 0;

			Categories categories = new Categories();
			if (categoriesDataTable == null)
			{
				categoriesDataTable = categories.Load();
			}
			DataRow categoryDataRow = categories.Find(categoriesDataTable, categoryName);
			if (categoryDataRow != null)
			{
				categoryID = Convert.ToInt32(categoryDataRow[categories.FIELD_CATEGORYID].ToString());
			}
			categories = null;

			return categoryID;
		}

		/// <summary>
		/// The display name of the category of the given id; "" when there is none.
		/// </summary>
		public string GetCategoryName(int categoryID)
		{
			string categoryName = "";

			Categories categories = new Categories();
			if (categoriesDataTable == null)
			{
				categoriesDataTable = categories.Load();
			}
			DataRow categoryDataRow = categories.Find(categoriesDataTable, categoryID);
			if (categoryDataRow != null)
			{
				categoryName = FormatStringForDisplay(categoryDataRow[categories.FIELD_CATEGORYNAME].ToString());
			}
			categories = null;

			return categoryName;
		}

		/// <summary>
		/// The id of the category item of the given name; 0 when there is none.
		/// </summary>
		public int GetCategoryItemID(string categoryItemName)
		{
			int categoryItemID = 0;

			CategoryItems categoryItems = new CategoryItems();
			if (categoryItemsDataTable == null)
			{
				categoryItemsDataTable = categoryItems.Load();
			}
			DataRow categoryItemDataRow = categoryItems.Find(categoryItemsDataTable, categoryItemName);
			if (categoryItemDataRow != null)
			{
				categoryItemID = Convert.ToInt32(categoryItemDataRow[categoryItems.FIELD_CATEGORYITEMID].ToString());
			}
			categoryItems = null;

			return categoryItemID;
		}

		/// <summary>
		/// The display name of the category item of the given id; "" when there is none.
		/// </summary>
		public string GetCategoryItemName(int categoryItemID)
		{
			string categoryItemName = "";

			CategoryItems categoryItems = new CategoryItems();
			if (categoryItemsDataTable == null)
			{
				categoryItemsDataTable = categoryItems.Load();
			}
			DataRow categoryItemDataRow = categoryItems.Find(categoryItemsDataTable, categoryItemID);
			if (categoryItemDataRow != null)
			{
				categoryItemName = FormatStringForDisplay(categoryItemDataRow[categoryItems.FIELD_CATEGORYITEMNAME].ToString());
			}
			categoryItems = null;

			return categoryItemName;
		}

		/// <summary>
		/// The id of the module's keyword of the given name; 0 when there is none.
		/// </summary>
		public int GetKeywordID(string keywordName)
		{
			Keywords keywords = new Keywords();
			if (keywordsDataTable == null)
			{
				keywordsDataTable = keywords.LoadByModule(currentModuleID);
			}
			DataRow keywordDataRow = keywords.Find(keywordsDataTable, keywordName);
			keywords = null;

			return GetKeywordID(keywordDataRow, keywordName);
		}

		/// <summary>
		/// The id of the row when it is the keyword of that exact name; 0 otherwise.
		/// </summary>
		public int GetKeywordID(DataRow dataRow, string keywordName)
		{
			int keywordID = 0;

			if (dataRow != null)
			{
				Keywords keywords = new Keywords();
				if (dataRow[keywords.FIELD_KEYWORDNAME].ToString() == keywordName)
				{
					keywordID = Convert.ToInt32(dataRow[keywords.FIELD_KEYWORDID].ToString());
				}
				keywords = null;
			}

			return keywordID;
		}

		/// <summary>
		/// The id of the rating of the given name; 0 when there is none.
		/// </summary>
		public int GetRatingID(string ratingName)
		{
			int ratingID = 0;

			Ratings ratings = new Ratings();
			if (ratingsDataTable == null)
			{
				ratingsDataTable = ratings.Load();
			}
			DataRow ratingDataRow = ratings.Find(ratingsDataTable, ratingName);
			if (ratingDataRow != null)
			{
				ratingID = Convert.ToInt32(ratingDataRow[ratings.FIELD_RATINGID].ToString());
			}
			ratings = null;

			return ratingID;
		}

		/// <summary>
		/// The display name of the rating of the given id; "" when there is none.
		/// </summary>
		public string GetRatingName(int ratingID)
		{
			string ratingName = "";

			Ratings ratings = new Ratings();
			if (ratingsDataTable == null)
			{
				ratingsDataTable = ratings.Load();
			}
			DataRow ratingDataRow = ratings.Find(ratingsDataTable, ratingID);
			if (ratingDataRow != null)
			{
				ratingName = FormatStringForDisplay(ratingDataRow[ratings.FIELD_RATINGNAME].ToString());
			}
			ratings = null;

			return ratingName;
		}

		/// <summary>
		/// "add" in any letter case gives Add; any other text gives Edit.
		/// </summary>
		public Mode GetMode(string modeName)
		{
			Mode mode = Mode.Edit;
			if (modeName != null && modeName.ToLower() == "add")
			{
				mode = Mode.Add;
			}
			return mode;
		}

		public string FormatStringForDisplay(string text)
		{
			CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
			string displayText = commonFormatFunctions.FormatStringForDisplay(text);
			commonFormatFunctions = null;
			return displayText;
		}
		#endregion

		public enum Mode
		{
			Add = 0,
			Edit = 1
		}
	}
}
