/*
 * Creates a hidden CheckBox named after its column, and looks up a category item's ID by its name
 * through the CategoryItems data access object.
 */
using System;
using System.Windows.Forms;
using System.Data;

namespace QuanoLix.easySuite.easyModules.zalteRex.Controllers.DatagridController
{
	public class DatagridControllerCheckBoxColumn : IDatagridController 
	{
		#region	Member Variables
		private const string MODULENAME = "DatagridControllerCheckBoxColumn.cs";
		#endregion

		#region	Constructors
		public DatagridControllerCheckBoxColumn(string mappingName, string colName)
		{
			_checkBox = new CheckBox();
			_checkBox.Name = colName;
			_checkBox.Visible = false;
		}
		#endregion

		#region	Database Access Functions
		public int getCategoryItemID(string categoryItemName)
		{
			// Stays 0 when Find returns no row for the name, so callers get 0 for an unknown item.
			int categoryItemID = 0;
			//Get the DAO object
			SystemUserDAO.CategoryItems categories_DAO = new SystemUserDAO.CategoryItems();
			DataRow dataRow = categories_DAO.Find(categoryItemName);
			if(dataRow != null)
			{
				// The ID is read as text and then parsed to an int.
				categoryItemID = System.Convert.ToInt32(
					dataRow[categories_DAO.FIELD_CATEGORYITEMID].ToString());
			}

			//Cleanup
			categories_DAO = null;

			return categoryItemID;
		}
		#endregion
	}
}
