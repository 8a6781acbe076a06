using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyEmbFile.ConfigDAO;
using QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.InfoPanelController
{
	/// <summary>
	/// Base controller for easyEmbFile's info panels. It keeps the panel's tables and current row,
	/// looks up categories, category items and chart types, and offers the load, save, add, edit
	/// and delete hooks the panels' controllers override. The base hooks do nothing and give
	/// false (true for Save, which has nothing to write).
	/// </summary>
	public class IInfoPanelController
	{
		private const string MODULENAME = "IInfoPanelController.cs";

		#region Variables
		public DataTable categoriesDataTable;
		public DataTable categoryItemsDataTable;

		public DataTable currentDataTable;
		public DataRow currentDataRow;
		public DataTable parentDataTable;

		public int currentID;
		public int currentChartNumber;
		public int currentModuleID = 0;
		public int embroideryDesignChartTypeID;

		public easyModule currentModule;
		public SuiteStatusBar suiteStatusBar;
		public Form mdiParent;
		#endregion

		#region Constructors
		public IInfoPanelController()
		{
		}

		public IInfoPanelController(SuiteStatusBar suitestatusbar)
		{
			suiteStatusBar = suitestatusbar;
		}

		public IInfoPanelController(SuiteStatusBar suitestatusbar, Form mdiparent)
		{
			suiteStatusBar = suitestatusbar;
			mdiParent = mdiparent;
		}
		#endregion

		#region General methods
		public virtual void InitializeCurrentID()
		{
		}

		/// <summary>
		/// Empties the combo box.
		/// </summary>
		public void ClearComboBox(ComboBox combobox)
		{
			if (combobox != null)
			{
				combobox.Items.Clear();
			}
		}

		public virtual void LoadComboBox()
		{
		}

		public virtual void LoadComboBox(ComboBox combobox)
		{
		}

		public virtual void SetCurrentDataRow(string name)
		{
		}

		/// <summary>
		/// Clears the status bar's current item; the panels that show one override this.
		/// </summary>
		public virtual void SetStatusBar()
		{
			if (suiteStatusBar != null)
			{
				suiteStatusBar.UpdateCurrentParentPanel("");
			}
		}

		public virtual bool Save()
		{
			return true;
		}

		/// <summary>
		/// Shows an information message with an OK button.
		/// </summary>
		public DialogResult DisplayMessage(string message, string caption)
		{
			CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
			DialogResult button = commonFormFunctions.MsgBox(mdiParent, message, caption, MessageBoxButtons.OK);
			commonFormFunctions = null;
			return button;
		}
		#endregion

		#region Lookups
		/// <summary>
		/// The id of the chart type of the given name; 0 when there is none.
		/// </summary>
		public int GetChartTypeID(string chartTypeName)
		{
			int chartTypeID = 0;

			ChartTypes chartTypes = new ChartTypes();
			DataRow chartTypeRow = chartTypes.Find(chartTypeName);
			if (chartTypeRow != null)
			{
				chartTypeID = Convert.ToInt32(chartTypeRow[chartTypes.FIELD_CHARTTYPEID].ToString());
			}
			chartTypes = null;

			return chartTypeID;
		}

		/// <summary>
		/// The id of the category of the given name; 0 when there is none. The categories are
		/// loaded once per controller.
		/// </summary>
		public int GetCategoryID(string categoryName)
		{
			int categoryID = 0;

			Categories categories = new Categories();
			if (categoriesDataTable == null)
			{
				categoriesDataTable = categories.Load();
			}
			DataRow currentRow = categories.Find(categoriesDataTable, categoryName);
			if (currentRow != null)
			{
				categoryID = Convert.ToInt32(currentRow[categories.FIELD_CATEGORYID].ToString());
			}
			categories = null;

			return categoryID;
		}

		/// <summary>
		/// The id of the item of the given name in the given category; 0 when there is none.
		/// </summary>
		public int GetCategoryItemID(int categoryID, string categoryItemName)
		{
			int categoryItemID = 0;

			CategoryItems categoryItems = new CategoryItems();
			if (categoryItemsDataTable == null)
			{
				categoryItemsDataTable = categoryItems.Load();
			}
			DataRow currentRow = categoryItems.Find(categoryItemsDataTable, categoryID, categoryItemName);
			if (currentRow != null)
			{
				categoryItemID = Convert.ToInt32(currentRow[categoryItems.FIELD_CATEGORYITEMID].ToString());
			}
			categoryItems = null;

			return categoryItemID;
		}

		/// <summary>
		/// The id of the category item of the given name, in any category; 0 when there is none.
		/// </summary>
		public int GetCategoryItemIDFromCategoryItemName(string categoryItemName)
		{
			int categoryItemID = 0;

			CategoryItems categoryItems = new CategoryItems();
			if (categoryItemsDataTable == null)
			{
				categoryItemsDataTable = categoryItems.Load();
			}
			DataRow currentRow = categoryItems.Find(categoryItemsDataTable, categoryItemName);
			if (currentRow != null)
			{
				categoryItemID = Convert.ToInt32(currentRow[categoryItems.FIELD_CATEGORYITEMID].ToString());
			}
			categoryItems = null;

			return categoryItemID;
		}
		#endregion

		#region System user methods
		public virtual Image EditPicture(string embroideryDesignName, string imageFileName, string embeddedImage)
		{
			return null;
		}

		public virtual bool Add(int categoryItemID, int embroideryDesignID)
		{
			return false;
		}

		public virtual bool Add(string name, string description, string imageFileName, string embeddedImage)
		{
			return false;
		}

		public virtual bool Edit(int id, string name, string description, string imageFileName, string embeddedImage)
		{
			return false;
		}

		public virtual bool Edit(int id, string name, string filelocation,
		                         int stitchCount, int designSize_Width, int designSize_Height, string designSize_Measurement,
		                         string designedBy, string companyName, int ratingID, string embeddedImage,
		                         string description, bool needsToBeImported)
		{
			return false;
		}

		public virtual bool Delete()
		{
			return false;
		}

		public virtual bool Delete(int categoryItemID, int embroideryDesignID)
		{
			return false;
		}
		#endregion
	}
}
