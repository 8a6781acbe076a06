/*
 * Gives a grid column style a hidden TextBox editor: each constructor runs the base constructor,
 * creates the TextBox and hides it, and the second one also applies a read-only setting.
 */
using System.Windows.Forms;
using System.Resources;
using System.ComponentModel;

using QuanoLix.easySuite.easyModules.easyWebsites.Controllers.DatagridController;
using QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.DatagridView;

namespace QuanoLix.easySuite.easyModules.easyWebsites.Controllers.DatagridController
{
	/// <summary>
	/// Summary description for ColumnStyleController.
	/// </summary>
	public class ColumnStyleController : QuanoLix.easySuite.easyModules.easyWebsites.Controllers.DatagridController.IDatagridController
	{
		private const string MODULENAME		= "ColumnStyleController.cs";

		#region Class Construction, Destruction
		public ColumnStyleController() : base()
		{
			_textBox					= new TextBox();
			this._textBox.Visible		= false;
		}

		/// <summary>
		/// When readOnly is true, the user cannot change the editor's text.
		/// </summary>
		public ColumnStyleController(bool readOnly) :base()
		{
			_textBox					= new TextBox();
			this._textBox.Visible		= false;
			this._textBox.ReadOnly		= readOnly;
		}
		#endregion
	}
}
