using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Views.DatagridView
{
	// SKELETON
	public class IDatagridView : System.Windows.Forms.DataGrid
	{
		private const string MODULENAME = "IDatagridView.cs";

		public IDatagridView()
		{
		}

		public virtual void AddDefaultColumns()
		{ }

		public virtual void AddRow(DataRow dataRowNew)
		{ }

		public virtual void AddRow(int rowIndex, int manufacturerID, string name, string description, int parentLineID)
		{ }

		public virtual void AddRow(int rowIndex, string name, string websiteurl, string description)
		{ }

		public virtual void ApplyFilter(int id, bool showDeleted)
		{ }

		public virtual void ApplyFilter(bool showDeleted)
		{ }

		public virtual DataTable GetDataTable()
		{ return null; }

		public virtual DataView GetDataView()
		{ return null; }

		public virtual string GetDeleteMessage()
		{ return null; }

		public virtual DataTable GetParentDataTable()
		{ return null; }

		public virtual string GetRowFilter()
		{ return null; }

		public virtual string GetSort()
		{ return null; }

		public virtual void InitializeVariables()
		{ }

		public virtual void Load()
		{ }

		public virtual void SetColumns()
		{ }

		public virtual void SetStatusBar()
		{ }

		public virtual void UpdateRow(int rowIndex, int lineID, int manufacturerid, string name, string description, int parentLineID)
		{ }

		public virtual void resizeGrid(int containerWidth, int containerHeight, int top)
		{ }

		public virtual void setHeaderInfo()
		{ }
	}
}
