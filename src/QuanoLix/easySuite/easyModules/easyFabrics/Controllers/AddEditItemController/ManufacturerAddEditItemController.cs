using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.easyModules;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.AddEditItemController
{
	/// <summary>
	/// Control the initial loading of controls, based on Add,Edit,Delete,View, and combo box values on the ManufacturerAddEdit forms.
	/// </summary>
	/// <version> 1.0.0 </version>
	public class ManufacturerAddEditItemController : IAddEditItemController
	{
		#region DECLARATIONS
		private const string MODULENAME = "ManufacturerAddEditItemController.cs";
		#endregion DECLARATIONS

		#region CONSTANTS
		#endregion CONSTANTS

		#region ENUMERATIONS
		#endregion ENUMBERATIONS

		#region CUSTOM_EVENT_HANDLERS	
		#endregion CUSTOM_EVENT_HANDLERS

		#region CONSTRUCTORS

		/// <summary>
		/// create a new ManufacturerAddEditItemController
		/// </summary>
		/// <param name="datarow">DataRow - the row of the Manufacturer being edited / selected</param>
		/// <param name="mode">string - the mode for which the dialog is called. This could be ADD, EDIT, DELETE, or VIEW.</param>
		/// <param name="mdiparent">the current MDIParent of the form.</param>
		/// <param name="currentmodule">the current easySuite module in focus.</param>
		public ManufacturerAddEditItemController(DataRow datarow, string mode, Form mdiparent, easyModule currentmodule)
		{
			currentDataRow = datarow;
			mdiParent = mdiparent;
			currentModule = currentmodule;
		}

		#endregion CONSTRUCTORS

		#region METHODS

		#endregion
	}
}
