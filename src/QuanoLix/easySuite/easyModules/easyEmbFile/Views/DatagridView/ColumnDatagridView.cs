using System;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.DatagridView
{
	/// <summary>
	/// The columns table's grid: the columns of the chart type the info panel picks, with their
	/// id, field, name, width and alignment.
	/// </summary>
	public class ColumnDatagridView : IDatagridView
	{
		private const string MODULENAME = "ColumnDatagridView.cs";

		public ColumnDatagridView(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule)
		{
			InitializeComponent();

			TableName = tableName;
			suiteStatusBar = suitestatusbar;
			currentModule = currentmodule;

			Columns columns = new Columns();
			COLUMNNAME_ID = columns.FIELD_COLUMNID;
			COLUMNNAME_ROWID = columns.FIELD_COLUMNID;
			COLUMNNAME_NAME = columns.FIELD_COLUMNNAME;
			COLUMNNAME_ISDELETED = columns.FIELD_COLUMNISDELETED;
			COLUMNNAME_PARENTID = columns.FIELD_COLUMNCHARTTYPEID;
			sort = columns.FIELD_COLUMNID;
			columns = null;
		}

		/// <summary>
		/// Loads the columns and shows those of the current chart type.
		/// </summary>
		public override void Load()
		{
			Columns columns = new Columns();

			dataTable = columns.Load();
			if (dataTable != null)
			{
				dataTable.TableName = columns.TABLE_NAME;
				TableName = columns.TABLE_NAME;

				if (dgTableStyle.GridColumnStyles.Count == 0)
				{
					AddColumn(COLUMNNAME_ID, "ID", 30, HorizontalAlignment.Right);
					AddColumn(columns.FIELD_COLUMNMAPPINGNAME, "Field", 150, HorizontalAlignment.Left);
					AddColumn(COLUMNNAME_NAME, "Name", 150, HorizontalAlignment.Left);
					AddColumn(columns.FIELD_COLUMNWIDTH, "Width", 60, HorizontalAlignment.Right);
					AddColumn(columns.FIELD_COLUMNALIGNMENT, "Alignment", 80, HorizontalAlignment.Left);
					AddColumn(COLUMNNAME_ISDELETED, "", 0, HorizontalAlignment.Center);
				}

				SetDataBinding();
				SetCurrentRow(0);
			}

			columns = null;
		}

		/// <summary>
		/// Writes the columns' changes.
		/// </summary>
		public override bool Save()
		{
			bool isSaved = true;
			if (dataTable != null)
			{
				Columns columns = new Columns();
				isSaved = columns.Save(dataTable);
				columns = null;
			}
			if (isSaved)
			{
				IsDirty = false;
			}
			return isSaved;
		}
	}
}
