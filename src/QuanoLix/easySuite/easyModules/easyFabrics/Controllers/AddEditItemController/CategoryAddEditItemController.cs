using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.AddEditItemController
{
	/// <summary>
	/// Control the initial loading of controls, based on Add,Edit,Delete,View, and combo box values on the CategoryAddEdit forms.
	/// </summary>
	/// <version> 1.0.0 </version>
	public class CategoryAddEditItemController : IAddEditItemController
	{
		#region DECLARATIONS
		private const string MODULENAME = "CategoryAddEditItemController.cs";
		#endregion DECLARATIONS

		#region CONSTANTS
		#endregion CONSTANTS

		#region ENUMERATIONS
		#endregion ENUMBERATIONS

		#region CUSTOM_EVENT_HANDLERS	
		#endregion CUSTOM_EVENT_HANDLERS

		#region CONSTRUCTORS
		/// <summary>
		/// create a new CategoryAddEditItemController
		/// </summary>
		/// <param name="datarow">DataRow - the row of the Category being edited / selected</param>
		/// <param name="mode">string - the mode for which the dialog is called. This could be ADD, EDIT, DELETE, or VIEW.</param>
		public CategoryAddEditItemController(DataRow datarow, string mode)
		{
			currentDataRow = datarow;
			currentMode = this.GetMode(mode);
		}

		/// <summary>
		/// create a new CategoryAddEditItemController
		/// </summary>
		/// <param name="datarow">DataRow - the row of the Category being edited / selected</param>
		/// <param name="mode">string - the mode for which the dialog is called. This could be ADD, EDIT, DELETE, or VIEW.</param>
		/// <param name="currentmodule">the current easySuite module in focus.</param>
		public CategoryAddEditItemController(DataRow datarow, string mode, easyModule currentmodule)
		{
			currentDataRow = datarow;
			currentMode = this.GetMode(mode);
			currentModule = currentmodule;
		}
		#endregion CONSTRUCTORS

		#region METHODS

		public override void LoadCategoryParentComboBox(ComboBox comboBoxParent)
		{
			this.ClearComboBox(comboBoxParent);

			Categories categories = new Categories();
			CommonFormatFunctions commonFormat = new CommonFormatFunctions();
			string TableName;			
			string DV_Filter;
			string DV_Sort;
			DataView dv;

			if (categoriesDataTable == null)
			{
				categoriesDataTable = categories.Load();
			}
			TableName = categories.TABLE_NAME;
			DV_Filter = "Convert(" + categories.FIELD_CATEGORYID + ", 'System.Int32') <> 0";
			DV_Sort = categories.FIELD_CATEGORYNAME;
			dv = new DataView(categoriesDataTable, DV_Filter, DV_Sort, DataViewRowState.CurrentRows);

			if (comboBoxParent != null)
			{
				if (dv != null)
				{
					for (int i = 0; i < dv.Count; i++)
					{
						comboBoxParent.Items.Add(commonFormat.FormatStringForDisplay(dv[i].Row[categories.FIELD_CATEGORYNAME].ToString()));
					}
				}

				comboBoxParent.Sorted = true;
			}

			#region RELEASE_RESOURCES
			dv = null;
			categories = null;
			commonFormat = null;
			#endregion RELEASE_RESOURCES


		}				
		#endregion METHODS
	}
}
