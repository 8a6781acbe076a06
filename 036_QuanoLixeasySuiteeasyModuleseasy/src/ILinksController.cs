using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.LinksController
{
	// SKELETON
	public class ILinksController
	{
		private const string MODULENAME = "ILinksController.cs";

		public ILinksController()
		{
		}

		public virtual bool Add(DataTable dataTable, int lineID, string name, string url, string description, int colorFamilyID, int ratingID, string imageFileName, string embeddedImage)
		{ return false; }

		public virtual bool Add(int keywordID, int fabricID)
		{ return false; }

		public virtual bool Add(DataTable dataTable, int fabricID, decimal amount, int measurementid, int precutid, int ratingid, string description)
		{ return false; }

		public virtual bool Delete(DataTable dataTable, int fabricID)
		{ return false; }

		public virtual bool Delete(int fabricID)
		{ return false; }

		public virtual bool Delete(int keywordID, int fabricID)
		{ return false; }

		public virtual bool Edit(DataTable dataTable, int id, int fabricID, decimal amount, int measurementid, int precutid, int ratingid, string description)
		{ return false; }

		public virtual void EnableMenuItems_File()
		{ }

		public virtual void EnableMenuItems_Tools()
		{ }

		public virtual string GetDeleteMessage(string linkName)
		{ return null; }

		public virtual void InitializeDataTable()
		{ }

		public virtual void InitializeVariables()
		{ }

		public virtual bool Save(DataTable datatable)
		{ return false; }
	}
}
