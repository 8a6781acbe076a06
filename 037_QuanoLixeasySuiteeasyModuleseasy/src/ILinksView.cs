using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Views.LinksView
{
	// SKELETON
	public class ILinksView : System.Windows.Forms.Panel
	{
		private const string MODULENAME = "ILinksView.cs";

		public ILinksView()
		{
		}

		public virtual bool Add(int lineID, string name, string url, string description, int colorFamilyId, int ratingId, string imageFileName, string embeddedImage)
		{ return false; }

		public virtual bool Add(int keywordID, int fabricID)
		{ return false; }

		public virtual bool Add(int fabricID)
		{ return false; }

		public virtual bool Add(int fabricID, decimal amount, int measurementid, int precutid, int ratingid, string description)
		{ return false; }

		public virtual void ApplyFilter(int id)
		{ }

		public virtual void ApplyFilter(int id, bool showDeleted)
		{ }

		public virtual bool Delete(int fabricID)
		{ return false; }

		public virtual bool Delete(int keywordID, int fabricID)
		{ return false; }

		public virtual bool Edit(int id, int fabricID, decimal amount, int measurementid, int precutid, int ratingid, string description)
		{ return false; }

		public virtual Panel FindPanel(int myInventoryFabricID)
		{ return null; }

		public virtual string GetDeleteMessage()
		{ return null; }

		public virtual void Load()
		{ }

		public virtual void OpenAddEditItem(string modeName)
		{ }

		public virtual void OpenAddEditItem(string modeName, int fabricid)
		{ }

		public virtual void Reload()
		{ }

		public virtual bool Save()
		{ return false; }

		public virtual bool SetCurrentFabricID()
		{ return false; }

		public virtual void SetHeaderInfo()
		{ }

		public virtual void SetStatusBar()
		{ }

		public virtual void panelDesignImage_DoubleClick(object sender, EventArgs e)
		{ }

		public virtual void resizeLinksView(int containerWidth, int containerHeight, int top)
		{ }

		public virtual void setCurrentIDs()
		{ }
	}
}
