using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.DatagridController
{
	// SKELETON
	public class IDatagridController
	{
		private const string MODULENAME = "IDatagridController.cs";

		public IDatagridController()
		{
		}

		public virtual void Add(int categoryID, string name, string description, int parentid, string imagefilename, string embeddedimage)
		{ }

		public virtual void Add(int charttypeid, string mappingname, string name, int width, string alignment)
		{ }

		public virtual bool Add(int lineid, string name, string url, string description, int ratingid, int colorfamilyid, string imagefilename, string embeddedimage)
		{ return false; }

		public virtual void Add(int manufacturerID, string name, string description, int parentID)
		{ }

		public virtual void Delete(int categoryItemID)
		{ }

		public virtual void EnableMenuItems_File(bool isDirty)
		{ }

		public virtual void EnableMenuItems_Tools(DataView currentDataView)
		{ }

		public virtual DataRow Find(int lineID, string fabricName)
		{ return null; }

		public virtual void InitializeVariables()
		{ }

		public virtual bool Save()
		{ return false; }

		public virtual DataTable Update(int categoryItemID, int categoryID, string name, string description, int parentid, string imagefilename, string embeddedimage)
		{ return null; }

		public virtual DataTable Update(int columnid, int charttypeid, string mappingname, string name, int width, string alignment)
		{ return null; }

		public virtual DataTable Update(int fabricID, int lineid, string name, string url, string description, int ratingid, int colorfamilyid, string imagefilename, string embeddedimage)
		{ return null; }

		public virtual DataTable Update(int lineID, int manufacturerID, string name, string description, int parentID)
		{ return null; }
	}
}
