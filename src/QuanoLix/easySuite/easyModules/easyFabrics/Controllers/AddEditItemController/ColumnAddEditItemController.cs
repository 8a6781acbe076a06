using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.AddEditItemController
{
	/// <summary>
	/// Control the initial loading of controls, based on Add,Edit,Delete,View, and combo box values on the Column_AddEdit forms.
	/// </summary>
	/// <version> 1.0.0 </version>
	public class ColumnAddEditItemController : IAddEditItemController
	{
		#region DECLARATIONS
		private const string MODULENAME = "ColumnAddEditItemController.cs";
		#endregion DECLARATIONS

		#region CONSTANTS
		#endregion CONSTANTS

		#region ENUMERATIONS
		#endregion ENUMBERATIONS

		#region CUSTOM_EVENT_HANDLERS	
		#endregion CUSTOM_EVENT_HANDLERS

		#region CONSTRUCTORS
		/// <summary>
		/// create a new ColumnAddEditItemController
		/// </summary>
		/// <param name="datarow">DataRow - the row of the Column being edited / selected</param>
		/// <param name="mode">string - the mode for which the dialog is called. This could be ADD, EDIT, DELETE, or VIEW.</param>
		public ColumnAddEditItemController(DataRow datarow, string mode)
		{
			currentDataRow = datarow;
			currentMode = this.GetMode(mode);
		}

		/// <summary>
		/// create a new ColumnAddEditItemController
		/// </summary>
		/// <param name="datarow">DataRow - the row of the Column being edited / selected</param>
		/// <param name="mode">string - the mode for which the dialog is called. This could be ADD, EDIT, DELETE, or VIEW.</param>
		/// <param name="currentmodule">the current easySuite module in focus.</param>
		public ColumnAddEditItemController(DataRow datarow, string mode, easyModule currentmodule)
		{
			currentDataRow = datarow;
			currentMode = this.GetMode(mode);
			currentModule = currentmodule;
		}
		#endregion CONSTRUCTORS

		#region METHODS

		public override void LoadColumnAlignmentComboBox(ComboBox comboBoxParent)
		{
			//Left = 0, Center = 1, Right = 2
			this.ClearComboBox(comboBoxParent);
			comboBoxParent.Items.Add("Left");
			comboBoxParent.Items.Add("Center");
			comboBoxParent.Items.Add("Right");

			comboBoxParent.Sorted = false;
		}
		#endregion METHODS
	}
}
