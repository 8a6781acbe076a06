/*
 * Shows the ratings in a grid sorted by their value column, with id, name, value and last update.
 * The constructor takes the column names from the Ratings data object, including a value column
 * that only this grid has. Load fetches every rating with Ratings.Load, not per module, adds the
 * column styles once, then binds. Save writes the table and clears IsDirty only on success.
 */
using System;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.DatagridView
{
	/// <summary>
	/// The ratings table's grid: the ratings, with their id, name, value and last update.
	/// </summary>
	public class RatingDatagridView : IDatagridView
	{
		private const string MODULENAME = "RatingDatagridView.cs";

		private string COLUMNNAME_VALUE = "";

		public RatingDatagridView(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule)
		{
			InitializeComponent();

			TableName = tableName;
			suiteStatusBar = suitestatusbar;
			currentModule = currentmodule;

			Ratings ratings = new Ratings();
			COLUMNNAME_ID = ratings.FIELD_RATINGID;
			COLUMNNAME_ROWID = ratings.FIELD_RATINGID;
			COLUMNNAME_NAME = ratings.FIELD_RATINGNAME;
			COLUMNNAME_VALUE = ratings.FIELD_RATINGVALUE;
			COLUMNNAME_LASTUPDATED = ratings.FIELD_RATINGLASTUPDATED;
			COLUMNNAME_ISDELETED = ratings.FIELD_RATINGISDELETED;
			// Ascending sort by value, so the lowest value comes first.
			sort = ratings.FIELD_RATINGVALUE;
			ratings = null;

			if (currentModule != null)
			{
				// Recorded as the parent, but with no parent column set it does not filter the
				// ratings.
				CurrentParentID = currentModule.currentModuleID;
			}
		}

		/// <summary>
		/// Loads the ratings and shows them.
		/// </summary>
		public override void Load()
		{
			Ratings ratings = new Ratings();

			dataTable = ratings.Load();
			if (dataTable != null)
			{
				dataTable.TableName = ratings.TABLE_NAME;
				TableName = ratings.TABLE_NAME;

				if (dgTableStyle.GridColumnStyles.Count == 0)
				{
					AddColumn(COLUMNNAME_ID, "ID", 30, HorizontalAlignment.Right);
					AddColumn(COLUMNNAME_NAME, "Name", 200, HorizontalAlignment.Left);
					AddColumn(COLUMNNAME_VALUE, "Value", 60, HorizontalAlignment.Right);
					AddColumn(COLUMNNAME_LASTUPDATED, "Last Updated", 130, HorizontalAlignment.Left);
					AddColumn(COLUMNNAME_ISDELETED, "", 0, HorizontalAlignment.Center);
				}

				SetDataBinding();
				SetCurrentRow(0);
			}

			ratings = null;
		}

		/// <summary>
		/// Writes the ratings' changes.
		/// </summary>
		public override bool Save()
		{
			bool isSaved = true;
			if (dataTable != null)
			{
				Ratings ratings = new Ratings();
				isSaved = ratings.Save(dataTable);
				ratings = null;
			}
			// IsDirty stays set after a failed save, so the changes still count as unsaved.
			if (isSaved)
			{
				IsDirty = false;
			}
			return isSaved;
		}
	}
}
