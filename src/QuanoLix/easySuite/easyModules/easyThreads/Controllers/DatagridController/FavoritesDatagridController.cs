/*
 * Drives a grid of the threads saved under one favorite. Load fills a child table of
 * favorite-thread rows and a parent table of favorites. It then builds a DataView that keeps only
 * the current favorite's non-deleted rows, sorted by the favorite's stored sort or else by row
 * number. Adds, matches and deletes go through FavoriteThreads against the shared dataTable, set
 * IsDirty and refresh menu items. Save writes that table first and only then the column data.
 * InitializeVariables, called by Load, must run before SetRowIDs, ResetRowIDs or the row methods,
 * because it sets the column names they index by.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;

using QuanoLix.easySuite;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.DatagridController {
    public class FavoritesDatagridController : IDatagridController {
        private const string MODULENAME = "FavoritesDatagridController.cs";

        /// <summary>
        /// CurrentChartType is set to Favorites before SetChartTypeID runs, so that call sees the
        /// Favorites chart type.
        /// </summary>
        public FavoritesDatagridController (string tableName, QuanoLix.easySuite.Views.StatusBarView.SuiteStatusBar suitestatusbar, easyModule currentmodule) {
            this.TableName = tableName;
            this.suiteStatusBar = suitestatusbar;
            this.currentModule = currentmodule;
            this.CurrentChartType = ChartTypes.Favorites;
            this.SetChartTypeID();
        }

        /// <summary>
        /// InitializeVariables runs first so the column names exist before any table work. The
        /// parent table is loaded before GetDataView because the view takes its sort and its
        /// favorite ID from the parent's first row.
        /// </summary>
        public override DataView Load () {
			this.InitializeVariables();
            
            this.dataTable = this.GetDataTable();
            this.parentDataTable = this.GetParentDataTable();

			if (this.currentModule != null) {
				currentModule.UpdateUnsavedDataInChart(this.CurrentChartTypeID);
			}
            
            this.CurrentDataView = this.GetDataView();
            return this.CurrentDataView;
        }

        public override DataTable GetDataTable () {
            FavoriteThreads favoriteThreads = new FavoriteThreads();

						// DataTable to fill
			this.dataTable = favoriteThreads.Load();
			// The table's name and the controller's TableName are both replaced by
			// FavoriteThreads.TABLE_NAME, overriding the tableName passed to the constructor.
			this.dataTable.TableName = favoriteThreads.TABLE_NAME;
            this.TableName = favoriteThreads.TABLE_NAME;

			return this.dataTable;
        }

        public override DataTable GetParentDataTable () {
            Favorites favorites = new Favorites();

						// DataTable to fill
			this.parentDataTable = favorites.Load();
			this.parentDataTable.TableName = favorites.TABLE_NAME;

			return this.parentDataTable;
        }

        /// <summary>
        /// Builds the view from the parent's first row. If that row's sort value is empty, or there
        /// is no parent row, the sort falls back to the row-number field followed by " ASC". With
        /// no parent rows, rowFilter keeps whatever value it already held. If dataTable is null,
        /// the previous CurrentDataView is returned unchanged.
        /// </summary>
        public override DataView GetDataView () {
            Favorites favorites = new Favorites();
            FavoriteThreads favoriteThreads = new FavoriteThreads();

            sort = "";
            if (this.parentDataTable != null  &&  this.parentDataTable.Rows.Count > 0) {
                sort = this.parentDataTable.Rows[0][favorites.FIELD_FAVORITESORT].ToString();
            }
			if (sort == "") {
				sort = favoriteThreads.FIELD_FAVORITETHREADROWNUMBER + " ASC";
			}

			if (this.parentDataTable != null  &&  this.parentDataTable.Rows.Count > 0) {
				// Convert in the filter expression compares the ID numerically and the deleted
				// flag as a boolean. For favorite ID 7 this gives "Convert(<favorite id field>,
				// 'System.Int32') = 7 and Convert(<deleted field>, 'System.Boolean') = false". A
				// non-numeric ID makes Convert.ToInt32 throw a FormatException.
				this.rowFilter = "Convert(" + favoriteThreads.FIELD_FAVORITETHREADFAVORITEID + ", 'System.Int32') = " + Convert.ToInt32(this.parentDataTable.Rows[0][favorites.FIELD_FAVORITEID].ToString()) + " and Convert(" + favoriteThreads.FIELD_FAVORITETHREADISDELETED + ", 'System.Boolean') = false";
			}

			if (this.dataTable != null) {
				this.CurrentDataView = new DataView(this.dataTable, this.rowFilter, sort, DataViewRowState.CurrentRows);
			}
            return this.CurrentDataView;
        }

				// This method initializes class-level field values.
		public override void InitializeVariables() {
            // These setup calls run before the column names are assigned. InitializeColumnWidths
            // runs last, after every name is set.
            this.InitializeCategoryInfo();
            this.SetProgramDirectory();
            this.SetCurrentEditionType();
			FavoriteThreads favoriteThreads = new FavoriteThreads();

            this.COLUMNNAME_ROWID = favoriteThreads.FIELD_FAVORITETHREADID;
            this.COLUMNNAME_ROWNUMBER = favoriteThreads.FIELD_FAVORITETHREADROWNUMBER;
            this.COLUMNNAME_PARENTID = favoriteThreads.FIELD_FAVORITETHREADFAVORITEID;
            this.COLUMNNAME_THREADID = favoriteThreads.FIELD_FAVORITETHREADTHREADID;
            // Thread type and brand both resolve to the same brand field, and their match
            // counterparts both resolve to the match brand field.
            this.COLUMNNAME_THREADTYPEID = favoriteThreads.FIELD_FAVORITETHREADBRANDID;
            this.COLUMNNAME_BRANDID = favoriteThreads.FIELD_FAVORITETHREADBRANDID;
            // Unlike the surrounding assignments, these columns are named by literal strings
            // rather than by FavoriteThreads fields.
            this.COLUMNNAME_THREADBRANDDISPLAYNAME = "BRANDDISPLAYNAME";
            this.COLUMNNAME_THREADSWATCH = "THREADSWATCH";
            this.COLUMNNAME_THREADCOLOR = "THREADCOLOR";
            this.COLUMNNAME_THREADNAME = "THREADNAME";
            this.COLUMNNAME_THREADCOLORFAMILYID = "COLORFAMILYID";
            this.COLUMNNAME_THREADCOLORFAMILYDISPLAYNAME = "COLORFAMILYDISPLAYNAME";
            this.COLUMNNAME_SPACERSWATCH = "SPACERSWATCH";

            this.COLUMNNAME_MATCHTHREADID = favoriteThreads.FIELD_FAVORITETHREADMATCHTHREADID;
            this.COLUMNNAME_MATCHTHREADTYPEID = favoriteThreads.FIELD_FAVORITETHREADMATCHBRANDID;
            this.COLUMNNAME_MATCHBRANDID = favoriteThreads.FIELD_FAVORITETHREADMATCHBRANDID;
            this.COLUMNNAME_MATCHTHREADBRANDDISPLAYNAME = "MATCHBRANDDISPLAYNAME";
            this.COLUMNNAME_MATCHSWATCH = "MATCHTHREADSWATCH";
            this.COLUMNNAME_MATCHTHREADCOLOR = "MATCHTHREADCOLOR";
            this.COLUMNNAME_MATCHTHREADNAME = "MATCHTHREADNAME";
            this.COLUMNNAME_MATCHCOLORFAMILYID = "MATCHCOLORFAMILYID";
            this.COLUMNNAME_MATCHCOLORFAMILYDISPLAYNAME = "MATCHCOLORFAMILYDISPLAYNAME";

            this.COLUMNNAME_ISININVENTORY = "ISININVENTORY";
            this.COLUMNNAME_INVENTORYAMOUNT = "INVENTORYAMOUNT";
            this.COLUMNNAME_INVENTORYLOCATION = "INVENTORYLOCATION";
            this.COLUMNNAME_INVENTORYNOTES = "INVENTORYNOTES";

            this.COLUMNNAME_ISDELETED = favoriteThreads.FIELD_FAVORITETHREADISDELETED;

            // Sets the ID hierarchy: thread as the item, brand as its parent and favorite as
            // grandparent. CurrentGrandparentID therefore holds a favorite ID wherever AddRow,
            // SetMatch and SetHeaderInfo use it.
            this.CurrentIDFieldName = favoriteThreads.FIELD_FAVORITETHREADTHREADID;
            this.CurrentParentIDFieldName = favoriteThreads.FIELD_FAVORITETHREADBRANDID;
            this.CurrentGrandparentIDFieldName = favoriteThreads.FIELD_FAVORITETHREADFAVORITEID;
            this.InitializeColumnWidths();
            favoriteThreads = null;
		}

		/// <summary>
		/// Looks up the thread's brand, then hands off to the two-argument overload.
		/// </summary>
		public override void AddRow (int threadid) {
			int brandID = this.GetBrandID(threadid);
			this.AddRow(brandID, threadid);
		}

		/// <summary>
		/// A row is added only when AddRowPermitted accepts the limit from SetRowLimit. AllowNew is
		/// switched on just for the Add call and then switched off again. The options panel buttons
		/// are refreshed even when the add was refused.
		/// </summary>
		public override void AddRow (int brandID, int threadid) {
            int rowLimit = this.SetRowLimit();

            if (this.AddRowPermitted(rowLimit)) {
                FavoriteThreads favoriteThreads = new FavoriteThreads();
				string rowNumber = this.SetInternalRowNumbers();
                if (this.CurrentDataView != null) {
                    this.CurrentDataView.AllowNew = true;
                }
				bool success = favoriteThreads.Add(this.dataTable, this.CurrentGrandparentID, brandID, threadid, 0, 0);
                if (this.CurrentDataView != null) {
                    this.CurrentDataView.AllowNew = false;
                }
				this.IsDirty = true;
				this.EnableMenuItems();
                favoriteThreads = null;
            }
            if (this.currentModule != null) {
                currentModule.EnableOptionsPanelButtons();
            }
		}

		public override void AddMatch (int threadid) {
			int brandID = this.GetBrandID(threadid);
			// The brand is looked up for the match thread and passed through AddMatch to the
			// two-argument SetMatch.
			this.AddMatch(threadid, brandID);
		}

		public override void AddMatch (int matchthreadid, int matchbrandid) {
            this.SetMatch(matchthreadid, matchbrandid);
		}

		public override void SetMatch (int matchthreadid) {
			int matchbrandid = this.GetBrandID(matchthreadid);
            this.SetMatch(matchthreadid, matchbrandid);
		}

		/// <summary>
		/// The row is changed only if the match brand passes isBrandEligible. Otherwise a message
		/// box names the special edition and the table stays untouched. Change applies to the row
		/// given by favoriteThreadID under the current favorite.
		/// </summary>
		public override void SetMatch (int favoriteThreadID, int rowNumber, int threadid, int brandid, int matchthreadid, int matchbrandid) {
			bool isvalid = this.isBrandEligible(matchbrandid);
			if (isvalid) {
				FavoriteThreads favoriteThreads = new FavoriteThreads();
				bool success = favoriteThreads.Change(this.dataTable, favoriteThreadID, rowNumber, this.CurrentGrandparentID, brandid, threadid, matchbrandid, matchthreadid);
				this.IsDirty = true;
				this.EnableMenuItems();
				favoriteThreads = null;
			} else {
				string specialeditionname = this.getSpecialEditionName();
				string errormessage = "This is the " + specialeditionname + " Special Edition.  You cannot add a match that is not an " + specialeditionname + " thread.";
                this.MsgBox(errormessage, "", MessageBoxButtons.OK);
			}
		}

		/// <summary>
		/// Numbers the rows in table order, not view order, so three rows get 1, 2 and 3 regardless
		/// of sorting. The ID column is unlocked for the writes and locked again afterwards.
		/// </summary>
		public override void SetRowIDs () {
			if (this.dataTable != null) {
	            dataTable.Columns[COLUMNNAME_ROWID].ReadOnly = false;
				for (int i=0; i < this.dataTable.Rows.Count; i++) {
					DataRow drw = this.dataTable.Rows[i];
					drw[COLUMNNAME_ROWID] = i+1;
				}
	            dataTable.Columns[COLUMNNAME_ROWID].ReadOnly = true;
			}
        }

		/// <summary>
		/// Renumbers in view order, skipping deleted rows, and writes only when the stored value
		/// differs. For example, rows numbered 1, 3, 4 become 1, 2, 3, and only the last two are
		/// written. Each write leaves the column read-only again when done.
		/// </summary>
		public override void ResetRowIDs () {
			if (this.CurrentDataView != null) {
	            this.CurrentDataView.Table.Columns[COLUMNNAME_ROWNUMBER].ReadOnly = false;
				int rownumber = 1;
				for (int i=0; i < this.CurrentDataView.Count; i++) {
					DataRow drw = this.CurrentDataView[i].Row;
					if (drw.RowState != DataRowState.Deleted) {
						if (Convert.ToInt32(drw[COLUMNNAME_ROWNUMBER]) != rownumber) {
							drw[COLUMNNAME_ROWNUMBER] = rownumber;
						}
						rownumber++;
					}
				}

	            this.CurrentDataView.Table.Columns[COLUMNNAME_ROWNUMBER].ReadOnly = true;
			}
        }

		/// <summary>
		/// Removes the row through FavoriteThreads, then marks the grid dirty and refreshes menus
		/// and option buttons.
		/// </summary>
		public override void DeleteRow (int id) {
			FavoriteThreads favoriteThreads = new FavoriteThreads();
			favoriteThreads.Remove (this.dataTable, id);
			
			this.IsDirty = true;
			this.EnableMenuItems();
            if(this.currentModule != null) {
                currentModule.EnableOptionsPanelButtons();
            }
            favoriteThreads = null;
		}

		/// <summary>
		/// Fills a 9×4 grid; each row holds value, font name, size and style, all preset to an
		/// empty value, the default font and Regular.
		/// </summary>
		public override void SetHeaderInfo () {
			string strValueToSet = "";

			string Tab = "\t";
			string strREPEATCHAR = "_";
			Char UNDERSCORECHAR = Convert.ToChar(strREPEATCHAR);

			int FIELD_PAGEHEADERVALUE = 0;
			int FIELD_PAGEHEADERFONTNAME = 1;
			int FIELD_PAGEHEADERFONTSIZE = 2;
			int FIELD_PAGEHEADERFONTSTYLE = 3;

			string defaultFontName = this.GetDefaultFontName();
			decimal defaultFontSize = this.GetDefaultFontSize();

			this.pageHeaderRowsCount = 9;
			this.pageHeaderRows = new string[this.pageHeaderRowsCount, 4];
			for (int i=0; i < pageHeaderRowsCount; i++) {
				this.pageHeaderRows[i, FIELD_PAGEHEADERVALUE] = strValueToSet;
				this.pageHeaderRows[i, FIELD_PAGEHEADERFONTNAME] = defaultFontName;
				this.pageHeaderRows[i, FIELD_PAGEHEADERFONTSIZE] = Convert.ToString(defaultFontSize);
				this.pageHeaderRows[i, FIELD_PAGEHEADERFONTSTYLE] = Convert.ToString(FontStyle.Regular);
			}

			// Row 0 stays blank. Row 1 holds the favorite's name, large and bold. Row 2 is a
			// 100-underscore rule. Rows 3 and 4 hold notes and last-updated date at medium size.
			// Row 5 is a 150-underscore rule. Rows 6 to 8 keep their defaults.
			int row = 0;
			// Sizes are scaled from the default font size. A size of 10 with a multiplier of 1.5
			// gives 15.0.
			string strLargeFontSize = Convert.ToString(defaultFontSize * (decimal)largeMultiplier);
			string strMediumFontSize = Convert.ToString(defaultFontSize * (decimal)mediumMultiplier);

			Favorites favorites = new Favorites();
			// If no favorite matches CurrentGrandparentID, the name, notes and date rows keep
			// their empty values but still take their larger font sizes.
			DataRow favoriteInfo = favorites.Find(this.CurrentGrandparentID);

			pageHeaderRows[row, FIELD_PAGEHEADERVALUE] = strValueToSet;
			row++;
			if (favoriteInfo != null) {
				pageHeaderRows[row, FIELD_PAGEHEADERVALUE] = favoriteInfo[favorites.FIELD_FAVORITENAME].ToString();
			}
			pageHeaderRows[row, FIELD_PAGEHEADERFONTSIZE] = strLargeFontSize;
			pageHeaderRows[row, FIELD_PAGEHEADERFONTSTYLE] = Convert.ToString(FontStyle.Bold);
			row++;
			// PadRight pads the single "_" out to a total length of 100, so the rule is 100
			// underscores.
			pageHeaderRows[row, FIELD_PAGEHEADERVALUE] = strREPEATCHAR.PadRight(100, UNDERSCORECHAR);
			row++;
			pageHeaderRows[row, FIELD_PAGEHEADERVALUE] = strValueToSet;
			if (favoriteInfo != null) {
				pageHeaderRows[row, FIELD_PAGEHEADERVALUE] = "Notes:" + Tab + favoriteInfo[favorites.FIELD_FAVORITENOTES].ToString();
			}
			pageHeaderRows[row, FIELD_PAGEHEADERFONTSIZE] = strMediumFontSize;
			row++;
			if (favoriteInfo != null) {
				pageHeaderRows[row, FIELD_PAGEHEADERVALUE] = "Last Updated:" + Tab + favoriteInfo[favorites.FIELD_FAVORITELASTUPDATED].ToString();
			}
			pageHeaderRows[row, FIELD_PAGEHEADERFONTSIZE] = strMediumFontSize;
			row++;
			pageHeaderRows[row, FIELD_PAGEHEADERVALUE] = strREPEATCHAR.PadRight(150, UNDERSCORECHAR);
			row++;
			favorites = null;
		}

        /// <summary>
        /// Storing the ID in CurrentGrandparentID makes later adds, matches and header rows use
        /// this favorite. The filter is rebuilt only when both columns exist; otherwise the
        /// previous rowFilter is applied again.
        /// </summary>
        public override void ApplyFilter (int id) {
            FavoriteThreads favoriteThreads = new FavoriteThreads();
            this.CurrentGrandparentID = id;
			if (this.CurrentDataView.Table.Columns.Contains(favoriteThreads.FIELD_FAVORITETHREADFAVORITEID)  &&  this.CurrentDataView.Table.Columns.Contains(favoriteThreads.FIELD_FAVORITETHREADISDELETED)) {
				this.rowFilter = "Convert(" + favoriteThreads.FIELD_FAVORITETHREADFAVORITEID + ", 'System.Int32') = " + id + " and Convert(" + favoriteThreads.FIELD_FAVORITETHREADISDELETED + ", 'System.Boolean') = false";
			}

            if (this.CurrentDataView != null) {
                this.CurrentDataView.RowFilter = this.rowFilter;
            }

            this.SetStatusBar();
            favoriteThreads = null;
        }

        #region Show/Hide/Enable Menu Items

		/// <summary>
		/// Save is offered only while there are unsaved changes. Search matches and options stay
		/// hidden for favorites.
		/// </summary>
		public override void EnableMenuItems_File (bool isDirty) {
            bool show_NewItemControl = true;
            bool show_SaveItemControl = isDirty;
            bool show_CloseDropdown = true;
            bool show_SearchMatchesControl = false;
            bool show_PrintItemControl = true;
            bool show_DesignerItemControl = true;
            bool show_OptionsItemControl = false;
            bool show_TabControl = true;
            bool show_DeleteItemControl = true;

			if (this.currentModule != null) {
				if (this.currentModule.fileMenuUtility != null) {
					currentModule.fileMenuUtility.EnableMenuItems(show_NewItemControl, show_SaveItemControl, show_CloseDropdown, show_SearchMatchesControl, show_PrintItemControl, show_DesignerItemControl, show_OptionsItemControl, show_TabControl, show_DeleteItemControl);
				}
			}
		}

		/// <summary>
		/// When the view has no rows, every tool except color labels and materials-supplies reports
		/// is hidden. The barcode generator is hidden in every case.
		/// </summary>
		public override void EnableMenuItems_Tools () {
			this.EnableMenuItems_Tools_SystemTables();

            bool show_ConfigurationItem = true;
            bool show_CalculatorItemControl = true;
            bool show_ConvertItemControl = true;
            bool show_BarcodeGeneratorItemControl = false;
            bool show_MetallicGeneratorItemControl = true;
            bool show_MetallicPatternGeneratorItemControl = true;
            bool show_SpotColorLabelReportItemControl = true;
            bool show_InventoryReportItemControl = true;
            bool show_ColorLabelReportItemControl = true;
            bool show_MaterialsSuppliesReportItemControl = true;
            bool show_CampaignPlannerReportItemControl = true;

            if (this.CurrentDataView != null) {
                if (this.CurrentDataView.Count == 0) {
                    show_ConfigurationItem = false;
                    show_CalculatorItemControl = false;
                    show_ConvertItemControl = false;
                    show_MetallicGeneratorItemControl = false;
                    show_MetallicPatternGeneratorItemControl = false;
                    show_SpotColorLabelReportItemControl = false;
                    show_InventoryReportItemControl = false;
                    show_CampaignPlannerReportItemControl = false;
                }
            }

			if (this.currentModule != null) {
				if (this.currentModule.toolsMenuUtility != null) {
					currentModule.toolsMenuUtility.EnableMenuItems(show_ConfigurationItem, show_CalculatorItemControl, show_ConvertItemControl, show_BarcodeGeneratorItemControl, show_MetallicGeneratorItemControl, show_MetallicPatternGeneratorItemControl, show_SpotColorLabelReportItemControl, show_InventoryReportItemControl, show_ColorLabelReportItemControl, show_MaterialsSuppliesReportItemControl, show_CampaignPlannerReportItemControl);
				}
			}
		}

		#endregion

		#region Save and Delete

		/// <summary>
		/// Column data is saved only after the table save succeeds, so a failed table save returns
		/// false without touching the columns.
		/// </summary>
		public override bool Save () {
			bool success = false;
			FavoriteThreads favoriteThreads = new FavoriteThreads();
			success = favoriteThreads.Save (this.dataTable);
			if (success) {
				success = this.SaveColumnData();
			}
			favoriteThreads = null;
			return success;
		}
		
		/// <summary>
		/// More than two selected rows give "these N Favorite Threads". One or two rows are named,
		/// walking from the last selected back to the first. Each index other than the last adds "
		/// and " before its name and switches to the plural.
		/// </summary>
		public override string GetDeleteMessage () {
			FavoriteThreads favoriteThreads = new FavoriteThreads();
			string strAND = " and ";

			string strTHE = " the ";

			string strFAVORITETHREAD = " Favorite Thread";

			if (this.CurrentSelectedRowIndexes != null) {
				int selectedcount = this.CurrentSelectedRowIndexes.Length;
				if (selectedcount > 2) {
					strTHE = " these " + selectedcount;
					strFAVORITETHREAD = " Favorite Threads";
				} else {
					int lastrowindex = 0;
					if (this.CurrentSelectedRowIndexes.Length > 0) {
						lastrowindex = this.CurrentSelectedRowIndexes[this.CurrentSelectedRowIndexes.Length -1];
					}
					// For two rows [2, 5] named A and B, index 5 adds " the B" and index 2 adds "
					// and A". The message then reads "delete the B and A Favorite Threads?".
					for (int j=selectedcount-1; j >= 0; j--) {
						int dataviewrowindex = Convert.ToInt32(this.CurrentSelectedRowIndexes[j]);
						if (dataviewrowindex != lastrowindex) {
							strTHE += strAND;
							strFAVORITETHREAD = " Favorite Threads";
						}
						if (this.CurrentDataView != null) {
							strTHE += CurrentDataView[dataviewrowindex][favoriteThreads.FIELD_THREADNAME].ToString();
						}
					}
				}
			}	

			string strConfirmMessage = "Are you sure you want to delete" + strTHE + strFAVORITETHREAD + "?";
			// With no selection, " the " + " Favorite Thread" leaves a double space. The replace
			// folds it so the message reads "delete the Favorite Thread?".
			strConfirmMessage = strConfirmMessage.Replace("  ", " ");

			favoriteThreads = null;

			return strConfirmMessage;
		}
		
		#endregion
	}
}
