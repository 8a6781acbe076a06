/*
 * Builds a hidden TextBox for a datagrid column; the two constructors differ only in that the
 * second also sets ReadOnly from its argument.
 */
using System;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.zalteRex.Controllers.DatagridController
{
	public class ColumnStyleController : IDatagridController
	{
		private const string MODULENAME = "ColumnStyleController.cs";

		public ColumnStyleController()
		{
			_textBox = new TextBox();
			_textBox.Visible = false;
		}
		public ColumnStyleController(Boolean readOnly)
		{
			_textBox = new TextBox();
			_textBox.Visible = false;
			_textBox.ReadOnly = readOnly;
		}
	}
}
