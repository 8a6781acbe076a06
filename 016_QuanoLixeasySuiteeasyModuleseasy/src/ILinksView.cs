using System;
using System.Data;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.LinksView
{
	public class ILinksView : System.Windows.Forms.Panel
	{
			public virtual bool Add(int categoryItemID, int embroideryDesignID) { return false; }
		public virtual bool Delete(int categoryItemID, int embroideryDesignID) { return false; }
		public virtual bool Save() { return true; }
		public virtual string GetDeleteMessage() { return ""; }
		public virtual void ApplyFilter(int id) { }
		public virtual void ApplyFilter(int id, bool showdeleted) { }
		public virtual void Load() { }
		public virtual void Reload() { }
		public virtual void Reload(bool clearDataTables) { }
		public virtual void Reload(int width, int height) { }
		public virtual void SetHeaderInfo() { }
		public virtual void SetStatusBar() { }
		public virtual void WriteTextColumn(string text, System.Drawing.Font font, System.Drawing.Rectangle rectangle, System.Drawing.Brush foreBrush, System.Drawing.StringFormat stringFormat, System.Drawing.Printing.PrintPageEventArgs e) { }
		public virtual void resizeLinksView(int containerWidth, int containerHeight, int top) { }
	}
}
