using System;
using System.Data;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.LinksController
{
	public class ILinksController
	{
			public virtual bool Add(int categoryItemID, int embroideryDesignID) { return false; }
		public virtual bool Delete(int categoryItemID, int embroideryDesignID) { return false; }
		public virtual bool Save(DataTable datatable) { return true; }
		public virtual string GetDeleteMessage(string linkName) { return ""; }
		public virtual void EnableMenuItems_File() { }
		public virtual void EnableMenuItems_Tools() { }
		public virtual void InitializeDataTable() { }
		public virtual void InitializeVariables() { }
	}
}
