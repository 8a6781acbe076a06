using System;
using System.Data;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.zalteRex.Views.DatagridView
{
	public class IDatagridView : System.Windows.Forms.DataGrid
	{
		public virtual DataTable GetDataTable() { return null; }
		public virtual DataTable GetParentDataTable() { return null; }
		public virtual DataView GetDataView() { return null; }
		public virtual bool AddRow(int rowIndex, string name, string description, int ratingid, string imagefilename, string embeddedimage) { return false; }
		public virtual string GetDeleteMessage() { return ""; }
		public virtual string GetRowFilter() { return ""; }
		public virtual string GetSort() { return ""; }
		public virtual void AddDefaultColumns() { }
		public virtual void AddRow(DataRow dataRowNew) { }
		public virtual void ApplyFilter(bool showDeleted) { }
		public virtual void InitializeVariables() { }
		public virtual void Load() { }
		public virtual void SetColumns() { }
		public virtual void SetStatusBar() { }
		public virtual void UpdateRow(int rowIndex, int projectID, string name, string description) { }
		public virtual void UpdateRow(int rowIndex, int projectID, string name, string description, int ratingid, string imagefilename, string embeddedimage) { }
		public virtual void resizeGrid(int containerWidth, int containerHeight, int top) { }
		public virtual void setHeaderInfo() { }
	}
}
