using System;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.AddEditItemController
{
	/// <summary>
	/// Control the initial loading of controls, based on Add,Edit,Delete,View, and combo box values on the LineAddEdit forms.
	/// </summary>
	/// <version> 1.0.0 </version>
	public class LineAddEditItemController : IAddEditItemController
	{
		#region DECLARATIONS
		private const string MODULENAME = "LineAddEditItemController.cs";
		#endregion DECLARATIONS

		#region CONSTANTS
		#endregion CONSTANTS

		#region ENUMERATIONS
		#endregion ENUMBERATIONS

		#region CUSTOM_EVENT_HANDLERS	
		#endregion CUSTOM_EVENT_HANDLERS

		#region CONSTRUCTORS

		/// <summary>
		/// create a new LineAddEditItemController
		/// </summary>
		/// <param name="datarow">DataRow - the row of the Line being edited / selected</param>
		/// <param name="mode">string - the mode for which the dialog is called. This could be ADD, EDIT, DELETE, or VIEW.</param>
		/// <param name="mdiparent">the current MDIParent of the form.</param>
		/// <param name="currentmodule">the current easySuite module in focus.</param>
		public LineAddEditItemController(DataRow datarow, string mode, Form mdiparent, easyModule currentmodule)
		{
			currentDataRow = datarow;
			mdiParent = mdiparent;
			currentModule = currentmodule;

			if (currentModule != null)
			{
				currentModuleID = currentModule.currentModuleID;
			}

		}

		#endregion CONSTRUCTORS

		#region METHODS

		public override ComboBox LoadFabricManufacturerComboBox(ComboBox comboBox)
		{
			this.ClearComboBox(comboBox);
			
			Manufacturers manufacturersDAO = new Manufacturers();
			DataTable dt = manufacturersDAO.LoadByModule(currentModuleID);
			string DV_Filter = "Convert(" + manufacturersDAO.FIELD_MANUFACTURERISDELETED + ", 'System.Boolean') = false";
			string TableName = manufacturersDAO.TABLE_NAME;
			string DV_Sort = manufacturersDAO.FIELD_MANUFACTURERNAME;
			DataView dv =  new DataView(dt, DV_Filter, DV_Sort, DataViewRowState.CurrentRows);

			this.LoadComboBox(comboBox, dv, manufacturersDAO.FIELD_MANUFACTURERNAME);

			return comboBox;
		}

		public override ComboBox LoadParentLineComboBox(ComboBox comboBox)
		{

			this.ClearComboBox(comboBox);
			
			Lines linesDAO = new Lines();
			DataTable dt = linesDAO.Load();
			string DV_Filter = "Convert(" + linesDAO.FIELD_LINEISDELETED + ", 'System.Boolean') = false";
			string TableName = linesDAO.TABLE_NAME;
			string DV_Sort = linesDAO.FIELD_LINENAME;
			DataView dv =  new DataView(dt, DV_Filter, DV_Sort, DataViewRowState.CurrentRows);

			this.LoadComboBox(comboBox, dv, linesDAO.FIELD_LINENAME);
			comboBox.Items.Add("-- None --");
			
			return comboBox;

		}

		#endregion
	}
}
