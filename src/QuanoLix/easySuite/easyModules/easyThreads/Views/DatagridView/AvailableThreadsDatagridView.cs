using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using QuanoLix;
using QuanoLix.easySuite;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.DatagridController;
using CommonFunctions = QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView
{
    /// <summary>
    /// The AvailableThreadsDatagridView is a user control derived from an IDatagridView, used to present available
    /// thread data to the user in a tabular format.
    /// </summary>
	public class AvailableThreadsDatagridView : IDatagridView
	{
        /// <summary>
        /// Module name passed to the error logger so logged errors identify this file.
        /// </summary>
        private const string MODULENAME = "AvailableThreadsDatagridView.cs";

		/// <summary>
		/// The value of the thread BrandDisplayName in the thread at the currently selected row of the datagrid.
		/// </summary>
		public string CurrentThreadBrandDisplayName
		{
			get
			{
				// Empty unless the brand of the current row's parent ID is found in the brands
				// table.
				string brand = "";
				
				SystemUserDAO.Brands brands = new SystemUserDAO.Brands();
				// The brand is looked up by CurrentParentID in brandsDataTable, which
				// InitializeVariables fills, so this returns empty until Load has run.
				DataRow brandDataRow = brands.Find(brandsDataTable, CurrentParentID);
				if (brandDataRow != null)
				{
					CommonFunctions.CommonFormatFunctions commonFormat = new CommonFunctions.CommonFormatFunctions();
					brand = commonFormat.FormatStringForDisplay(brandDataRow[brands.FIELD_BRANDDISPLAYNAME].ToString());
					commonFormat = null;
				}
				brands = null;

				return brand;
			}
		}

		/// <summary>
		/// The thread color in the currently selected row of the datagrid.
		/// </summary>
		public string CurrentThreadColor
		{
			get
			{
				if (CurrentDataRow != null)
				{
					// Returns the raw cell text; an empty string is returned when no row is
					// selected, which SetStatusBar relies on.
					return CurrentDataRow[this.COLUMNNAME_THREADCOLOR].ToString();
				}
				else
				{
					return "";
				}
			}
		}

		/// <summary>
		/// The thread name in the currently selected row of the datagrid.
		/// </summary>
		public string CurrentThreadName
		{
			get
			{
				if (CurrentDataRow != null)
				{
					return CurrentDataRow[this.COLUMNNAME_THREADNAME].ToString();
				}
				else
				{
					return "";
				}
			}
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="tablename">Brands</param>
		/// <param name="suitestatusbar"></param>
		/// <param name="currentmodule"></param>
		public AvailableThreadsDatagridView(string tablename, SuiteStatusBar suitestatusbar, easyModule currentmodule)
		{
			InitializeComponent();
            
			TableName = tablename;
			suiteStatusBar = suitestatusbar;
			currentModule = currentmodule;
			CurrentChartType = ChartTypes.AvailableThreads;

			if (currentModule != null)
			{
				mdiParent = currentModule.mdiParent;
			}
			InitializeToolTip();
			InitializeDatagridView();

			// The controller is created after the grid is initialized so it can share the table
			// style set up there.
			datagridController = new Controllers.DatagridController.AvailableThreadsDatagridController(tablename, suitestatusbar, currentmodule);
			datagridController.SetChartTypeID();
			// The chart type ID comes from the controller, so SetChartTypeID must run before it is
			// copied.
			CurrentChartTypeID = datagridController.CurrentChartTypeID;

			datagridController.dgTableStyle = this.dgTableStyle;
		}

		/// <summary>
		/// Initializes the variables, loads the dataview of available threads from the controller and binds it
		/// to the datagrid.
		/// </summary>
		public override void Load()
		{
			// InitializeVariables must run before the controller load, because it hands the brands
			// table to the controller.
			InitializeVariables();

			if (datagridController != null)
			{
                CurrentDataView = datagridController.Load();
            }

			SetColumns();
			// Bound with an empty data member so the grid shows the view itself rather than a
			// child relation.
			SetDataBinding(CurrentDataView, "");
			// This grid is read-only for structure: rows are added to a chart by double-click, not
			// typed in or deleted here.
			SetAllowNew(false);
			AllowNavigation = false;
			SetAllowDelete(false);

			Dock = DockStyle.None;

			HorizScrollBar.Visible = true;
			VertScrollBar.Visible = true;

			ScrollToRow(0);
		}

		/// <summary>
		/// Reloads the dataview from the controller and resets the rows to their minimum height.
		/// </summary>
		public override void Reload()
		{
			if (datagridController != null)
			{
                this.CurrentDataView = datagridController.Reload();
            }

			// The reloaded view is not rebound here; only the row heights are reset.
			setRowsToMinimumHeight();
		}

		/// <summary>
		/// Called by the easySuiteController object after a row in the (linked to) related datagrid has been selected.
		/// </summary>
		public override void SetCurrentSelectedRows()
		{
			setRowsToMinimumHeight();
		}

		/// <summary>
		/// Initializes the variables for the available threads View.
		/// </summary>
		public override void InitializeVariables()
		{
			SetProgramDirectory();
			SetCurrentEditionType();

			SystemUserDAO.Threads threads = new SystemUserDAO.Threads();

			// COLUMNNAME_ID is set to the brand ID field, not the thread ID, while
			// CurrentIDFieldName is the thread ID.
			COLUMNNAME_ID = threads.FIELD_THREADBRANDID;
			COLUMNNAME_BRANDID = threads.FIELD_THREADBRANDID;
			CurrentIDFieldName = threads.FIELD_THREADID;
			CurrentParentIDFieldName = threads.FIELD_THREADBRANDID;

			SystemUserDAO.Brands brands = new SystemUserDAO.Brands();
			// Loaded with true; the brands table is kept to resolve brand display names for the
			// status bar.
			brandsDataTable = brands.Load(true);

			if (datagridController != null)
			{
				datagridController.brandsDataTable = brandsDataTable;
			}
			threads = null;
			brands = null;
		}

		/// <summary>
		/// Event handler for a mouse double-click on the datagrid.  Double-clicking a row adds the thread in that
		/// row to the current chart.
		///
		/// If the heading row was clicked, the columns are sized to their content.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public override void dataGrid_DoubleClick(object sender, System.EventArgs e)
		{
			System.Windows.Forms.DataGridCell currentCell = CurrentCell;

            // Row number -1 means the column heading row was double-clicked.
            if (currentCell.RowNumber == -1)
			{
				SizeColumnsToContent();
			}
			else
            {
				if (currentChartsDatagridView != null)
				{
					SetCursor(Cursors.WaitCursor, "Adding thread to chart ... ");
					// Adds the thread identified by the current brand (parent) ID and thread ID to
					// the linked chart; nothing happens if no chart grid is linked.
					currentChartsDatagridView.AddRow(CurrentParentID, CurrentID);
					SetCursor(Cursors.Default, "");
				}
			}
            // Recorded so that MouseUp only treats a double click as such when both clicks land on
            // the same row.
            this.previouslySelectedRowIndex = CurrentCell.RowNumber;
		}

		/// <summary>
		/// Called from the application when the application detects a mouse up event in the datagrid.
		/// 
		/// If the left mouse button was clicked at least twice on the previously selected row, the
		/// double-click handler is called.
		/// </summary>
		/// <param name="e"></param>
		public override void dataGrid_MouseUp(System.Object sender, MouseEventArgs e)
		{
			// Masked test so a left click still counts when another button is held too.
			if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
			{
				if (e.Clicks >= 2)
				{
					if (CurrentCell.RowNumber == this.previouslySelectedRowIndex)
					{
						// Forwarded only when the second click is on the row selected by the
						// earlier double click.
						dataGrid_DoubleClick(sender, e);
					}
				}
			}
		}

		public override void AddRow(int rowIndex, int brandid, int threadid, string threadname, string threadcolor, string threadswatch, int colorfamilyid, bool isininventory, string amount, string location, string notes)
		{
			if (datagridController != null)
			{
				datagridController.AddRow(brandid, threadid, threadname, threadcolor, threadswatch, colorfamilyid, isininventory, amount, location, notes);
			}
			if (CurrentDataView != null)
			{
				if (rowIndex >= CurrentDataView.Count)
				{
					// Clamps an index past the end to the last row; with an empty view this gives
					// -1.
					rowIndex = CurrentDataView.Count - 1;
				}
			}
			SetCurrentRow(rowIndex);
			resizeHeadingColumn();
			setRowsToMinimumHeight();
		}

		public override void AddDefaultColumns()
		{
			AddColumn(Type.GetType("System.String"), false, "ThreadSwatch", "Swatch", "", 100, true, false, 50, HorizontalAlignment.Center);
			AddColumn(Type.GetType("System.String"), true, "ThreadColor", "Color", "", 25, true, false, 40, HorizontalAlignment.Left);
			AddColumn(Type.GetType("System.String"), false, "ThreadName", "Name", "", 50, true, false, 90, HorizontalAlignment.Left);
			// Width 0 keeps the ColorFamilyID column in the table style but not visible.
			AddColumn(Type.GetType("System.Int32"), false, "ColorFamilyID", "", "0", 10, true, false, 0, HorizontalAlignment.Left);
			AddColumn(Type.GetType("System.String"), true, "ColorFamilyDisplayName", "Color Family", "", 50, true, false, 100, HorizontalAlignment.Left);
			AddColumn(Type.GetType("System.Boolean"), true, "IsInInventory", "In Inventory?", "false", 1, false, false, 70, HorizontalAlignment.Center);
			AddColumn(Type.GetType("System.String"), true, "InventoryAmount", "Amount", "0", 4, true, false, 50, HorizontalAlignment.Left);
			AddColumn(Type.GetType("System.String"), true, "InventoryLocation", "Location", "", 50, true, false, 100, HorizontalAlignment.Left);
			AddColumn(Type.GetType("System.String"), true, "InventoryNotes", "Notes", "", 50, true, false, 200, HorizontalAlignment.Left);

			AddTableStyle();
		}

		/// <summary>
		/// Override from IDatagridView to set the text in the statusbar - overloaded version
		/// </summary>
		public override void SetStatusBar()
		{
			string threadname = CurrentThreadBrandDisplayName + " - " + CurrentThreadColor + " " + CurrentThreadName;
			// " -  " is what the concatenation gives when brand, colour and name are all empty, so
			// no selection shows an empty status bar.
			if (threadname == " -  ")
			{
				threadname = "";
			}
			SetStatusBar(threadname);
		}

		public override void ApplyFilter(int id)
		{
			if (datagridController != null)
			{
				datagridController.ApplyFilter(id);
				
				// The parent ID, table and view are copied from the controller after filtering so
				// this view reflects the filtered data before rebinding.
				this.CurrentParentID = datagridController.CurrentParentID;
				this.dataTable = datagridController.dataTable;
				this.CurrentDataView = datagridController.CurrentDataView;
				SetDataBinding(CurrentDataView, "");
			}
			try
			{
				if (CurrentDataView != null)
                {
					// Row 0 is selected only when the filter leaves at least one row.
					if (CurrentDataView.Count > 0)
					{
						SetCurrentRow(0);
						ScrollToRow(0);
						SetStatusBar();
					}
				}
			}
			catch (Exception err)
			{
				// Errors while selecting the first row are logged rather than thrown.
				errorLogger.LogError(MODULENAME, "ApplyFilter()", err.Message, err.StackTrace, err);
			}
		}
	}
}
