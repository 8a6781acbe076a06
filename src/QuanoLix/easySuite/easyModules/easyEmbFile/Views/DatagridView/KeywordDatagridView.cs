/*
 * Shows one module's keywords in a grid, sorted by name. The constructor takes the column names
 * from the Keywords data object and records the module's id. Load fetches only that module's
 * keywords, adds the column styles once, then binds and selects the first row. Save writes the
 * table through Keywords and clears IsDirty only when that succeeds.
 */
using System;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.DatagridView
{
	/// <summary>
	/// The keywords table's grid: the module's keywords, with their id, name and last update.
	/// </summary>
	public class KeywordDatagridView : IDatagridView
	{
		private const string MODULENAME = "KeywordDatagridView.cs";

		public KeywordDatagridView(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule)
		{
			InitializeComponent();

			TableName = tableName;
			suiteStatusBar = suitestatusbar;
			currentModule = currentmodule;

			Keywords keywords = new Keywords();
			COLUMNNAME_ID = keywords.FIELD_KEYWORDID;
			// The row-number column is the id itself, so the base ResetRowIDs leaves these rows
			// unchanged.
			COLUMNNAME_ROWID = keywords.FIELD_KEYWORDID;
			COLUMNNAME_NAME = keywords.FIELD_KEYWORDNAME;
			COLUMNNAME_LASTUPDATED = keywords.FIELD_KEYWORDLASTUPDATED;
			// No parent column is set, so the base filter only hides deleted rows. LoadByModule is
			// what limits the rows to the module.
			COLUMNNAME_ISDELETED = keywords.FIELD_KEYWORDISDELETED;
			sort = keywords.FIELD_KEYWORDNAME;
			keywords = null;

			if (currentModule != null)
			{
				CurrentParentID = currentModule.currentModuleID;
			}
		}

		/// <summary>
		/// Loads the module's keywords and shows them.
		/// </summary>
		public override void Load()
		{
			Keywords keywords = new Keywords();

			// Uses the stored parent id when the grid has no module.
			int moduleID = (currentModule != null) ? currentModule.currentModuleID : CurrentParentID;
			dataTable = keywords.LoadByModule(moduleID);
			if (dataTable != null)
			{
				dataTable.TableName = keywords.TABLE_NAME;
				TableName = keywords.TABLE_NAME;

				// The styles are added only on the first load, so a reload keeps any headings and
				// widths changed since.
				if (dgTableStyle.GridColumnStyles.Count == 0)
				{
					AddColumn(COLUMNNAME_ID, "ID", 30, HorizontalAlignment.Right);
					AddColumn(COLUMNNAME_NAME, "Name", 250, HorizontalAlignment.Left);
					AddColumn(COLUMNNAME_LASTUPDATED, "Last Updated", 130, HorizontalAlignment.Left);
					// Width 0 hides the deleted flag until ApplyFilter is called with showDeleted
					// true.
					AddColumn(COLUMNNAME_ISDELETED, "", 0, HorizontalAlignment.Center);
				}

				SetDataBinding();
				SetCurrentRow(0);
			}

			keywords = null;
		}

		/// <summary>
		/// Writes the keywords' changes.
		/// </summary>
		public override bool Save()
		{
			bool isSaved = true;
			if (dataTable != null)
			{
				Keywords keywords = new Keywords();
				isSaved = keywords.Save(dataTable);
				keywords = null;
			}
			// With no table, nothing is written and the grid counts as saved.
			if (isSaved)
			{
				IsDirty = false;
			}
			return isSaved;
		}
	}
}
