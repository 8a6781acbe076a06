/*
 * Supplies a hidden CheckBox, named after the column, as the editor for a grid column, and looks
 * up category item IDs by name.
 */
using System;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.easyModules.easyWebsites.Controllers.DatagridController;
using QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO;
using QuanoLix.easySuite.Views;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easyWebsites.Controllers.DatagridController
{
	/// <summary>
	/// Summary description for DatagridControllerCheckBoxColumn.
	/// </summary>
	public class DatagridControllerCheckBoxColumn : IDatagridController
	{
		private const string MODULENAME		= "DatagridControllerCheckBoxColumn.cs";

		#region Class Construction, Destruction
		public DatagridControllerCheckBoxColumn(string mappingName, string colName) : base()
		{
			_checkBox				= new CheckBox();
			this._checkBox.Name		= colName;
			this._checkBox.Visible	= false;
		}
		#endregion

		/// <summary>
		/// Returns 0 when no category item has the given name. A found row's ID is read through its
		/// string form and converted with Convert.ToInt32.
		/// </summary>
		public int getCategoryItemID(string categoryItemName)
		{
			int			retVal			= 0;
			CategoryItems categoryitems	= new CategoryItems();
			DataRow		new_CategoryItem = categoryitems.Find(categoryItemName);
			
			if(new_CategoryItem != null)
			{
				retVal = Convert.ToInt32(new_CategoryItem[categoryitems.FIELD_CATEGORYITEMID].ToString());
			}
			categoryitems = null;
			return retVal;
		}
	}
}
