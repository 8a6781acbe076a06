using System;
using System.Windows.Forms;
using System.Data;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.DatagridController
{
	/// <summary>
	/// Controller of a check box column: holds the check box the column edits its cells with.
	/// </summary>
	public class DatagridControllerCheckBoxColumn : IDatagridController 
	{
		#region	Member Variables
		private const string MODULENAME = "DatagridControllerCheckBoxColumn.cs";
		#endregion

		#region	Constructors
		/// <summary>
		/// mappingName is not used; the check box only takes colName.
		/// </summary>
		public DatagridControllerCheckBoxColumn(string mappingName, string colName)
		{
			_checkBox = new CheckBox();
			_checkBox.Name = colName;
			_checkBox.Visible = false;
		}
		#endregion
	}
}
