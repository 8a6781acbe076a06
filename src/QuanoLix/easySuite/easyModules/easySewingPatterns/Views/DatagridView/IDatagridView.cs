using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Collections;
using System.Reflection;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.DatagridController;

using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.AddEditItemView;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Views.ThreadedProgressView;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Views.DatagridView
{
	/// <summary>
	/// Summary description for datagridview.
	/// </summary>
	public class IDatagridView : System.Windows.Forms.DataGrid
	{
		#region INITIALIZATION

		private System.ComponentModel.Container components = null;

		private const string MODULENAME = "IDatagridView.cs";

		// A constant used as part of the logic for determining if the DELETE key was pressed.
		private const int WM_KEYDOWN = 0x100;

        //
        // LOGGING
        //
		public ErrorLogger										errorLogger				= new ErrorLogger();

        //
        // DATABINDING
        //
		public IDatagridController datagridController;

		public System.Data.DataSet								dataSet;
		public DataTable										dataTable;
		public DataTable										parentDataTable;
		public DataGridTableStyle								dgTableStyle;
		public System.Windows.Forms.DataGrid					dataGrid;
		public SuiteStatusBar									suiteStatusBar;
		public System.Windows.Forms.Form						mdiParent;
		public IDatagridView									currentChartsDatagridView;
		public easyModule										currentModule;
		public string											currentEmbeddedImage;
		public System.Drawing.Image								currentImage;
		public string											currentFilePath;
		public string											programDirectory;

        //
        //	DATAVIEW INFO
        //
		public ThreadedProgressViewForm threadedProgressView	= new ThreadedProgressViewForm();
		public bool												isCancellingProgress	= false;
		public bool												shouldShowDeleted					= false;
		public int												previouslySelectedRowIndex = 0;

		public bool												isLoading				= false;
		public int												spacerLeft				= 0;

		public Columns											columns;
		public DataTable										columnsDataTable;	
		public Categories										categories;
		public DataTable										categoriesDataTable;
		public DataTable										categoryItemsDataTable;
		public DataTable										brandsDataTable;

		public DataTable										chartTypesDataTable;

        //
        // COLORS
        //
		private Color											colorGray;
		private Color											colorBlack;
		private Color											colorWhite;
		private Pen												grayPen;
		private Pen												blackPen;
		private Pen												whitePen;

        //
        // TIPS
        //
		private ToolTip											toolTip1;
		private	int												hitRow					= 0; 
		private	int												hitCol					= 0;

        //
        // MOUSE
        //
		public MouseButtons										currentMouseButton;

        //
        // PRINTING
        //
		public DatagridViewPrintView								dataGridPrint;
		public System.ComponentModel.PropertyDescriptorCollection	pcol; // properties for each column
		public PageSetupDialog									pageSetupDialog;
		public PrintPreviewDialog								printPreviewDialog;
		public PrintDialog										printDialog;
		public System.Drawing.Printing.PrinterSettings			printerSettings;
		public string[,]										pageHeaderRows;
		
        //
        // SORTING
        //
		public string											rowFilter				= "";
		public string											sort					= "";

        //
        // KEYBOARD
        //
		public bool												preProcessMessage		= false;
	
        //
        // FORMAT
        //
		public CommonFormatFunctions							commonFormatFunctions	= new CommonFormatFunctions();
		public int												mode_Pro				= 2;		// 0=Trial, 1=Standard, 2=Pro
		public bool												doResizeHeadingColumn	= false;
		public int												rowLimit				= 10;

        //
        // COLUMN WIDTHS
        //
		public int[]											defaultColumnWidths;
		public int[]											maximumColumnWidths;
		public string[]											columnNames;
		public int[]											readOnlyColumnIndexes;

		public int												rowIndexUnderMouseToDrag;
		public int												rowIndexUnderMouseToDrop;
		public Rectangle										dragBoxFromMouseDown;
		private Point											screenOffset;
		private Cursor											myNoDropCursor;
		private Cursor											myNormalCursor;
		private string											imagesDirectory			= "images/";
		private string											noDropCursorFileName	= "NODROP01.CUR";
		private string											normalCursorFileName	= "DRAGMOVE.CUR";
		public int												currentDragID;
		public int												currentParentDragID;

        //
        // HEADER
        //
		public int												pageHeaderRowsCount		= 0;
		public int												firstColumnOfPage		= 0;
		public int												firstRowOfPage			= 0;

		public double											largeMultiplier			= 1.5;
		public double											mediumLargeMultiplier	= 1.2;
		public double											mediumMultiplier		= 1.1;
		public double											smallMultiplier			= 0.75;

        //
        // UNDO/REDO
        //
		public int												undoRedo_ActionIndex_Text					= 0;
		public int												undoRedo_ActionIndex_AddRow					= 1;
		public int												undoRedo_ActionIndex_AddMatch				= 2;
		public int												undoRedo_ActionIndex_DeleteRow				= 3;
		public int												undoRedo_ActionIndex_RemoveMatch			= 4;
		public int												undoRedo_ActionIndex_RemoveMatches			= 5;
		public int												undoRedo_ActionIndex_ClearRows				= 6;
		public int												undoRedo_ActionIndex_Convert				= 7;
		public int												undoRedo_ActionIndex_Accept					= 8;
		public int												undoRedo_ActionIndex_MoveRow				= 9;
		public int												undoRedo_ActionIndex_UpdateRow				= 10;

        //
        // CURRENT STATE
        //
		private int												currentID;
		private int												currentParentID;
		private int												currentGrandparentID;

		private string											currentParentDisplayName;
		private bool											currentShowDeleted;
		private string											gridCaptionText;
		private bool											allowAlternativeAdd;
		private string											parentTableName;
		private string											tableName;
		private DataViewRowState								rowState;
		public int[]											currentSelectedRowIndexes;
		private IDatagridView.ChartTypes						currentChartType;
		private int												currentChartIndex;
		private string											currentChildIDFieldName;
		private string											currentIDFieldName;
		private string											currentParentIDFieldName;
		private string											currentGrandparentIDFieldName;
		private DataView										currentDataView;
		private DataRow											currentDataRow;
		public int												spacerSwatchColumnIndex;

		private bool											shouldSetInternalRowNumbers	= true;
		public float											lineHeight				= 0f;
		public int												widthMargin				= 10;
		public int												heightMargin			= 2;
		public int												currentColumnIndex		= 0;
		public string											delimiter				= ",";
		public string											undoRedoDelimiter		= ";";
		private int												currentChartTypeID		= 0;
		private bool											printSourceMatchHeading	= false;
		private bool											isDirty					= false;
		private int												currentEditionTypeNumber	= 0;
		private string											currentEditionTypeName	= "Trial";
		private IDatagridView.EditionType						currentEditionType		= IDatagridView.EditionType.Trial;

		#endregion

		#region PROPERTIES

		public int CurrentID
		{
			get { return currentID; }
			set { currentID = value; }
		}

		public int CurrentParentID
		{
			get { return currentParentID; }
			set { currentParentID = value; }
		}

		public int CurrentGrandparentID
		{
			get { return currentGrandparentID; }
			set { currentGrandparentID = value; }
		}

		public string CurrentChildIDFieldName
		{
			get { return currentChildIDFieldName; }
			set { currentChildIDFieldName = value; }
		}

		public string CurrentIDFieldName
		{
			get { return currentIDFieldName; }
			set { currentIDFieldName = value; }
		}

		public string CurrentParentIDFieldName
		{
			get { return currentParentIDFieldName; }
			set { currentParentIDFieldName = value; }
		}

		public string CurrentGrandparentIDFieldName
		{
			get { return currentGrandparentIDFieldName; }
			set { currentGrandparentIDFieldName = value; }
		}

		public string CurrentParentDisplayName
		{
			get { return currentParentDisplayName; }
			set { currentParentDisplayName = value; }
		}

		public bool CurrentShowDeleted
		{
			get { return currentShowDeleted; }
			set { currentShowDeleted = value; }
		}

		public DataView CurrentDataView
		{
			get { return currentDataView; }
			set { currentDataView = value; }
		}

		public DataRow CurrentDataRow
		{
			get
			{
				DataRow				dataRow			= null;

				if (this.BindingContext != null)
				{
					if (this.DataSource == null)
					{
						return null;
					}

					// The current row is read from the CurrencyManager. When there is no current
					// item, the last cached row is returned instead.
					CurrencyManager		currencyManager	= (CurrencyManager) this.BindingContext[this.DataSource, this.DataMember];
					DataRowView			dataRowView;
					try
					{
						dataRowView							= (DataRowView) currencyManager.Current;
					}
					catch (IndexOutOfRangeException)
					{
						return null;
					}
					dataRow									= dataRowView.Row;
					this.currentDataRow						= dataRow;
				}

				if (dataRow == null)
				{
					dataRow									= this.currentDataRow;
				}
				return dataRow;
			}
			set { currentDataRow = value; }
		}

		public string GridCaptionText
		{
			get { return gridCaptionText; }
			set { gridCaptionText = value; }
		}

		public bool AllowNew
		{
			get
			{
				bool			allowNew		= false;
				if (currentDataView != null)
				{
					allowNew					= currentDataView.AllowNew;
				}
				return allowNew;
			}
			set
			{
				if (currentDataView != null)
				{
					currentDataView.AllowNew	= value;
				}
			}
		}

		public bool AllowAlternativeAdd
		{
			get { return allowAlternativeAdd; }
			set { allowAlternativeAdd = value; }
		}

		public string ParentTableName
		{
			get { return parentTableName; }
			set { parentTableName = value; }
		}

		public string TableName
		{
			get { return tableName; }
			set { tableName = value; }
		}

		public string RowFilter
		{
			get { return rowFilter; }
			set { rowFilter = value; }
		}

		public string Sort
		{
			get { return sort; }
			set { sort = value; }
		}

		public DataViewRowState RowState
		{
			get { return rowState; }
			set { rowState = value; }
		}

		protected string Delimiter
		{
			get { return delimiter; }
			set { delimiter = value; }
		}

		public int[] CurrentSelectedRowIndexes
		{
			get { return currentSelectedRowIndexes; }
			set { currentSelectedRowIndexes = value; }
		}

		public IDatagridView.ChartTypes CurrentChartType
		{
			get { return currentChartType; }
			set { currentChartType = value; }
		}

		public int CurrentChartTypeID
		{
			get { return currentChartTypeID; }
			set { currentChartTypeID = value; }
		}

		public int CurrentChartIndex
		{
			get { return currentChartIndex; }
			set { currentChartIndex = value; }
		}

		public int SpacerSwatchColumnIndex
		{
			get { return spacerSwatchColumnIndex; }
			set { spacerSwatchColumnIndex = value; }
		}

		public bool PrintSourceMatchHeading
		{
			get { return printSourceMatchHeading; }
			set { printSourceMatchHeading = value; }
		}

		public bool IsDirty
		{
			get { return isDirty; }
			set { isDirty = value; }
		}

		public int CurrentEditionTypeNumber
		{
			get { return currentEditionTypeNumber; }
			set { currentEditionTypeNumber = value; }
		}

		public string CurrentEditionTypeName
		{
			get { return currentEditionTypeName; }
			set { currentEditionTypeName = value; }
		}

		public IDatagridView.EditionType CurrentEditionType
		{
			get { return currentEditionType; }
			set { currentEditionType = value; }
		}

		#endregion

		#region INITIALIZATION

		// -------------------------------------------------------------

		// CONSTRUCTOR

		public IDatagridView() : base()
		{
			// Required designer variable.
			InitializeComponent();
			datagridController = new IDatagridController();
		}

		// -------------------------------------------------------------

		// CONSTRUCTOR

		public IDatagridView(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule) : base()
		{
			InitializeComponent();
			this.TableName			= tableName;
			this.ParentTableName	= tableName;
			this.suiteStatusBar		= suitestatusbar;
			this.currentModule		= currentmodule;
			this.CurrentChartType	= IDatagridView.ChartTypes.SewingPatterns;			// default

			//
			// Create DatagridView Object
			//
			InitializeDataGrid();
			InitializeToolTip();

			//
			// Create DatagridView Controller
			//
			this.datagridController				= new IDatagridController(tableName, suitestatusbar, currentmodule);
			this.datagridController.SetChartTypeID();
			this.CurrentChartTypeID				= datagridController.CurrentChartTypeID;
			this.datagridController.dgTableStyle = this.dgTableStyle;
		}

		// -------------------------------------------------------------
		#endregion

		#region DISPOSE

		// DISPOSE

		protected override void Dispose(bool disposing)
		{
			if ( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
				if (this.commonFormatFunctions != null)
				{
					this.commonFormatFunctions = null;
				}
				if (this.columns != null)
				{
					this.columns = null;
				}
				if (this.columnsDataTable != null)
				{
					this.columnsDataTable = null;
				}
				if (this.brandsDataTable != null)
				{
					this.brandsDataTable = null;
				}
				if (this.categoriesDataTable != null)
				{
					this.categoriesDataTable = null;
				}
				if (this.categoryItemsDataTable != null)
				{
					this.categoryItemsDataTable = null;
				}
				if (this.chartTypesDataTable != null)
				{
					this.chartTypesDataTable = null;
				}
			}
			base.Dispose( disposing );
		}

		// -------------------------------------------------------------
		#endregion

		#region INITIALIZE COMPONENTS

		// INITIALIZE COMPONENTS

		public void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		// -------------------------------------------------------------

		// LOAD

		public virtual void Load()
		{
			this.isLoading				= true;
			if (this.datagridController	!= null)
			{
				this.datagridController.currentFilePath					= this.currentFilePath;
				this.datagridController.InitializeVariables();
			}
			this.InitializeVariables();

			// Load data and bind it to control
			this.dataTable			= GetDataTable();
			this.parentDataTable	= GetParentDataTable();
			this.SetColumns();
			this.CurrentDataView	= GetDataView();
			if (this.datagridController	!= null)
			{
				this.datagridController.dataTable					= this.dataTable;
				this.datagridController.parentDataTable				= this.parentDataTable;
				this.datagridController.CurrentDataView					= this.CurrentDataView;
			}
			this.SetDataBinding(this.CurrentDataView, "");
			// New rows are turned off after binding, so rows are added only through AddRow.
			this.SetAllowNew(false);
			this.AllowNavigation	= false;
			this.Dock				= DockStyle.None;

			this.HorizScrollBar.Visible							= true;
			this.VertScrollBar.Visible							= true;
			this.ScrollToRow(0);
			if (this.currentModule != null)
			{
				this.currentModule.UpdateUnsavedDataInChart(CurrentChartTypeID);
			}
			
			this.isLoading			= false;
			this.IsDirty			= false;
		}

		// -------------------------------------------------------------

		// LOAD

		public virtual void Load(int chartindex)
		{
			this.CurrentChartIndex = chartindex;
			this.Load();
		}

		// -------------------------------------------------------------

		// LOAD

		public virtual void Load(int chartid, int chartindex)
		{
			this.CurrentParentID = chartid;
			this.CurrentChartIndex = chartindex;
			this.Load();
		}

		// -------------------------------------------------------------

		// RELOAD

		public virtual void Reload()
		{
			if (this.dataTable != null)
			{
				this.currentDataView				= new DataView(this.dataTable, this.rowFilter, this.sort, DataViewRowState.CurrentRows);
			}
		}

		// -------------------------------------------------------------

		// GET DATA TABLE

		public virtual System.Data.DataTable GetDataTable()
		{
			return this.dataTable;
		}

		// -------------------------------------------------------------

		// SET CONTROLLER DATA TABLE

		public virtual void SetControllerDataTable()
		{
			if (this.datagridController != null)
			{
				this.datagridController.dataTable = this.dataTable;
			}
		}

		// -------------------------------------------------------------

		// GET PARENT DATA TABLE

		public virtual System.Data.DataTable GetParentDataTable()
		{
			return this.parentDataTable;
		}

		// -------------------------------------------------------------

		// GET DATA VIEW

		public virtual DataView GetDataView()
		{
			return this.CurrentDataView;
		}

		// -------------------------------------------------------------

		// GET SORT

		public virtual string GetSort()
		{
			string	sort	= "";

			return sort;
		}
		// -------------------------------------------------------------

		// GET ROW FILTER

		public virtual string GetRowFilter()
		{
			string	rowFilter	= "";

			if (this.dataTable != null)
			{
				if (this.dataTable.Columns.Contains(this.COLUMNNAME_PARENTID) == true)
				{
					// The filter shows only the current parent's rows. It converts the ID text to
					// Int32 so the comparison is numeric, for example
					// "Convert(BRANDMANUFACTURERID, 'System.Int32') = 4 and
					// Convert(MANUFACTURERISDELETED, 'System.Boolean') = false".
					rowFilter	= "Convert(" + this.COLUMNNAME_PARENTID + ", 'System.Int32') = " + this.CurrentParentID;
				}
				if (this.dataTable.Columns.Contains(this.COLUMNNAME_ISDELETED) == true)
				{
					if	(rowFilter != "")
					{
						rowFilter								+= " and ";
					}
					rowFilter								= rowFilter + "Convert(" + this.COLUMNNAME_ISDELETED + ", 'System.Boolean') = false";
				}

			}
			return rowFilter;
		}

		// -------------------------------------------------------------

		// -------------------------------------------------------------

		// GET HORIZONTAL ALIGNMENT FROM NAME

		public HorizontalAlignment GetHorizontalAlignmentFromName ( string name)
		{
			HorizontalAlignment		horizontalAlignment		= System.Windows.Forms.HorizontalAlignment.Left;
			
			switch (name)
			{
				case "Center":
					horizontalAlignment						= System.Windows.Forms.HorizontalAlignment.Center;
					break;
				case "Right":
					horizontalAlignment						= System.Windows.Forms.HorizontalAlignment.Right;
					break;
				default:
					horizontalAlignment						= System.Windows.Forms.HorizontalAlignment.Left;
					break;
			}

			return horizontalAlignment;
		}
		#endregion

		#region EVENT HANDLERS

		// EVENT HANDLERS

		// -------------------------------------------------------------

		// EVENT HANDLER - GRID RESIZE

		public virtual void dataGrid_Resize(object sender, System.EventArgs e)
		{
		}

		// -------------------------------------------------------------

		// EVENT HANDLER - KEYUP

		/// <summary>
		/// Handles the dataGrid_KeyUp event.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="T:System.Windows.Forms.KeyEventArgs"></see> instance containing the event data.</param>
		public void dataGrid_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete)
			{
				// Delete is confirmed and handled on key down in PreProcessMessage.
				e.Handled = true;
			}
		}

		// -------------------------------------------------------------

		// EVENT HANDLER - KEYDOWN

		/// <summary>
		/// Processes a keyboard message.
		/// </summary>
		/// <param name="msg">A <see cref="T:System.Windows.Forms.Message"></see>, passed by reference, that represents the Win32 message to process.</param>
		/// <returns>
		/// true if the message was processed in a derived class; otherwise, false.
		/// </returns>
		public override bool PreProcessMessage(ref System.Windows.Forms.Message msg)
		{
			Keys	keyPressed	= (Keys) (int) msg.WParam & Keys.KeyCode;
			string	deleteMessage;

			// The Delete key is confirmed and handled here, and preProcessMessage is set to true.
			// ProcessCmdKey then sees that flag and swallows the same key once, so the rows are
			// not deleted a second time. The cast assumes DataSource is a DataView.
			if	((msg.Msg == WM_KEYDOWN) && (keyPressed == Keys.Delete) && ((DataView) DataSource).AllowDelete)
			{
				deleteMessage   = GetDeleteMessage();

				if (MessageBox.Show(deleteMessage, "Confirm delete", MessageBoxButtons.YesNo) == DialogResult.No)
				{
					return true;  // Indicate that the message was handled.
				}
				this.DeleteSelectedRows();
				this.preProcessMessage	= true;
			}
			else if ((msg.Msg == WM_KEYDOWN) && (keyPressed == Keys.Delete))
			{
				this.preProcessMessage	= false;
				MessageBox.Show("Deleting is not allowed in the Available Threads grid.", "Deleting Not Allowed", MessageBoxButtons.OK);
				return false;
			}
			return base.PreProcessMessage(ref msg);
		}

		// -------------------------------------------------------------

		// EVENT HANDLER - PROCESS CMD KEY

		/// <summary>
		/// Processes the command key.
		/// </summary>
		/// <param name="msg">The MSG.</param>
		/// <param name="keyData">The key data.</param>
		/// <returns></returns>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == Keys.Delete)
			{
				// When PreProcessMessage has not already handled Delete, it is run from here.
				// Otherwise the flag is cleared and the key is consumed.
				if (!this.preProcessMessage)
				{
					return PreProcessMessage(ref msg);
				}

				preProcessMessage				= false;
				return true;
			}
			else
			{
				return base.ProcessCmdKey (ref msg, keyData);
			}	
		}

		// -------------------------------------------------------------

		// EVENT HANDLER - CLICK

		/// <summary>
		/// Handles the dataGrid_Click event.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="T:System.EventArgs"></see> instance containing the event data.</param>
		public virtual void dataGrid_Click(object sender, System.EventArgs e)
		{
			if (this.currentMouseButton != MouseButtons.Right)
			{
				// Select proper item when the left click happens
				SetCurrentRow();
				SetCurrentIDs();
			}
			this.EnableMenuItems();
		}

		// -------------------------------------------------------------

		// EVENT HANDLER - DOUBLE-CLICK

		/// <summary>
		/// Handles the dataGrid_DoubleClick event.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="T:System.EventArgs"></see> instance containing the event data.</param>
		public virtual void dataGrid_DoubleClick(object sender, System.EventArgs e)
		{
			DataGridCell			dataGridCell;

			// A double-click on the column headings sizes the columns to their contents.
			dataGridCell				= this.CurrentCell;
			if (this.HitTest(this.PointToClient(Control.MousePosition)).Type == DataGrid.HitTestType.ColumnHeader)
			{
				SizeColumnsToContent();
			}

			dataGridCell				= this.CurrentCell;
			previouslySelectedRowIndex	= dataGridCell.RowNumber;
		}

		#endregion

		#region MOUSE BUTTON EVENT HANDLERS
		/// <summary>
		/// Handles the dataGrid_MouseDown event.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="T:System.Windows.Forms.MouseEventArgs"></see> instance containing the event data.</param>
		public virtual void dataGrid_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				bool					canClick			= true;

				this.EnableMenuItems();
				this.setMouseButton(e);

				if	((e.Button & MouseButtons.Right) == MouseButtons.Right)
				{
					canClick						= false;

					if (this.currentModule != null)
					{
						this.currentModule.SetCurrentMdiChild(CurrentChartIndex);
					}
					// Focused after its chart is made current: a focus first made the chart the
					// active one without the chart in front being deactivated (under Mono).
					this.Focus();

					currentColumnIndex				= this.GetCurrentColumnIndex();
				}

				if (canClick)
				{
					this.setCurrentSelectedRows();

					rowIndexUnderMouseToDrag	= this.CurrentRowIndex; 

					currentDragID					= this.CurrentID;
					currentParentDragID				= this.CurrentParentID;
					if	(this.currentModule != null)
					{
						this.currentModule.SetDragIDs(currentParentDragID, currentDragID);
					}

					if (currentSelectedRowIndexes != null)
					{
						if (currentSelectedRowIndexes.Length > 0)
						{
							//Set the drag rectangle over the row header of the first selected row
							Rectangle		cellBounds		= this.GetCellBounds(currentSelectedRowIndexes[0], 0);
							Point			cellPoint		= this.PointToClient(new Point(cellBounds.X, cellBounds.Y));
							dragBoxFromMouseDown = new Rectangle
								(0, cellPoint.Y, this.RowHeaderWidth, this.PreferredRowHeight);
						}
					}
				}
			}
			catch (Exception excep)
			{
				errorLogger.LogError(MODULENAME, "dataGrid_MouseDown()", excep.Message, excep.StackTrace, excep);
			}

		}

		// -------------------------------------------------------------

		/// <summary>
		/// Handles the dataGrid_MouseMove event.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="T:System.Windows.Forms.MouseEventArgs"></see> instance containing the event data.</param>
		private void dataGrid_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			int				hitRow				= this.GetCurrentRowIndex();
			int				hitColumn			= this.GetCurrentColumnIndex();

			Point			cursorPoint;
			DragDropEffects	dropEffect;
	
			// ignore events that occur in Header Row or Caption
			if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
			{
				if ((hitRow == -1) && (hitColumn != -1))
				{
					return;
				}
				else if (e.Y > this.PreferredRowHeight)
				{
					cursorPoint			= this.PointToClient(new Point(e.X, e.Y));

					if (dragBoxFromMouseDown != Rectangle.Empty && !dragBoxFromMouseDown.Contains(cursorPoint.X, cursorPoint.Y)) 
					{
						setCursors();
						screenOffset					= SystemInformation.WorkingArea.Location;
				
						// Rows dragged within a grid carry the row index as an Int32, which
						// DragOver maps to Move.
						if (currentSelectedRowIndexes != null)
						{
							if (currentSelectedRowIndexes.Length > 0)
							{
								dropEffect					= 
									this.DoDragDrop(this.currentSelectedRowIndexes[0], DragDropEffects.Move);
							}
						}
						if (myNormalCursor != null) myNormalCursor.Dispose();
						if (myNoDropCursor != null) myNoDropCursor.Dispose();
					}
				}
			}
		}

		// -------------------------------------------------------------

		/// <summary>
		/// Handles the dataGrid_MouseUp event.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="T:System.Windows.Forms.MouseEventArgs"></see> instance containing the event data.</param>
		public virtual void dataGrid_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			int				hitRow				= this.GetCurrentRowIndex();
			int				hitColumn			= this.GetCurrentColumnIndex();

			// flag a heading column resize when the button is released in the Header Row
			if (((e.Button & MouseButtons.Left) == MouseButtons.Left) && ((hitRow == -1) && (hitColumn != -1)))
			{
				this.doResizeHeadingColumn		= true;
			}
		}

		// -------------------------------------------------------------

		/// <summary>
		/// Handles the dataGrid_MouseHover event.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="T:System.EventArgs"></see> instance containing the event data.</param>
		public virtual void dataGrid_MouseHover(object sender, System.EventArgs e)
		{
		}

		// -------------------------------------------------------------

		private void DoTheDragDrop(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			setCursors();
			screenOffset = SystemInformation.WorkingArea.Location;
			DragDropEffects dropEffect;
			if (currentSelectedRowIndexes != null)
			{
				if (currentSelectedRowIndexes.Length > 0)
				{
					dropEffect = 
						this.DoDragDrop(currentSelectedRowIndexes[0], DragDropEffects.Copy | DragDropEffects.Move);
				}
			}
			else
			{
				dropEffect = 
					this.DoDragDrop(rowIndexUnderMouseToDrag, DragDropEffects.Copy | DragDropEffects.Move);
			}
			if (myNormalCursor != null) myNormalCursor.Dispose();
			if (myNoDropCursor != null) myNoDropCursor.Dispose();
		}

		// -------------------------------------------------------------

		private void dataGrid_GiveFeedback(object sender, System.Windows.Forms.GiveFeedbackEventArgs e)
		{
			e.UseDefaultCursors = false;
			if (((e.Effect & DragDropEffects.Move) == DragDropEffects.Move) || ((e.Effect & DragDropEffects.Copy) == DragDropEffects.Copy))
				Cursor.Current = myNormalCursor;
			else
				Cursor.Current = myNoDropCursor;
		}
		// -------------------------------------------------------------

		/// <summary>
		/// Handles the dataGrid_QueryContinueDrag event.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="T:System.Windows.Forms.QueryContinueDragEventArgs"></see> instance containing the event data.</param>
		private void dataGrid_QueryContinueDrag(object sender, System.Windows.Forms.QueryContinueDragEventArgs e)
		{
		}
		#endregion

		#region DRAG DROP EVENT HANDLERS

		/// <summary>
		/// Handles the dataGrid_DragOver event.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="T:System.Windows.Forms.DragEventArgs"></see> instance containing the event data.</param>
		private void dataGrid_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// A string payload also updates the current IDs as the drag passes over the grid.
			if (e.Data.GetDataPresent(typeof(String)))
			{
				e.Effect				= DragDropEffects.Copy;
				this.SetCurrentIDs();
			}
			else if (e.Data.GetDataPresent(typeof(Int32)))
			{
				e.Effect				= DragDropEffects.Move;
			}
			else
			{
				e.Effect				= DragDropEffects.None;
			}
		}
		// -------------------------------------------------------------

		/// <summary>
		/// Handles the dataGrid_DragDrop event.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="T:System.Windows.Forms.DragEventArgs"></see> instance containing the event data.</param>
		public void dataGrid_DragDrop (object sender, System.Windows.Forms.DragEventArgs e)
		{
			if ((e != null) && (e.Data != null))
			{
				if (e.Data.GetDataPresent(typeof(String)) || e.Data.GetDataPresent(typeof(Int32)))
				{
					// Only rows dragged within the grid (Move) are dropped here: they are re-ordered.
					{
						if (e.Effect == DragDropEffects.Move)
						{
							// re-order rows
							rowIndexUnderMouseToDrop				= GetCurrentRowIndex(e.X, e.Y);

							int					count				= 0;
							if (currentSelectedRowIndexes != null)
							{
								if (currentSelectedRowIndexes.Length > 0)
								{
									foreach	(int i in currentSelectedRowIndexes)
									{
										// Each selected row is moved to the drop index plus the
										// running count, and the drop index is then advanced, so
										// the selected rows land in order below one another.
										MoveRow(i, rowIndexUnderMouseToDrop + count);
										rowIndexUnderMouseToDrop++;
									}
								}
							}
						}
					}
				}
			}
		}

		private void dataGrid_RowHeaderClick(object sender, System.EventArgs e)
		{
			DataGridCell		dataGridCell	= this.CurrentCell;

			if (currentDataRow != null)
			{
				for (int i = 0; i < currentDataRow.Table.Columns.Count; i++)
				{
					if (currentDataRow.Table.Columns[i].ReadOnly == false)
					{
						dataGridCell.ColumnNumber		= i;
						break;
					}
				}
			}

			CurrentCell						= dataGridCell;

		}
		#endregion

        #region SCROLL EVENT HANDLERS
		/// <summary>
		/// Handles the dataGrid_Scroll event.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="T:System.EventArgs"></see> instance containing the event data.</param>
		public virtual void dataGrid_Scroll(object sender, System.EventArgs e)
		{
		}
		#endregion
		#region EDIT EVENT HANDLERS

		#endregion
        #region DISPOSE EVENT HANDLERS

		#endregion

		// INITIALIZE TOOL TIP

		public void InitializeToolTip()
		{
			// Create the ToolTip and associate with the Form container.
			toolTip1								= new System.Windows.Forms.ToolTip();
		
			// Set up the delays for the ToolTip.
			toolTip1.InitialDelay					= 1000;

			// Hook MouseHover event then reset toolTip  
			this.MouseMove							+= new MouseEventHandler(HandleMouseMove);
		}

		// INITIALIZE DATAGRID_VIEW

		public void InitializeDataGrid()
		{
			initializeDataTable();

			this.AllowSorting						= true;
			this.AlternatingBackColor				= System.Drawing.SystemColors.Window;
			this.BackgroundColor					= System.Drawing.Color.LightGray;
			this.CaptionText						= this.GridCaptionText;
			this.DataMember							= "";
			this.Dock								= DockStyle.Fill;
			this.Padding							= new Padding(5);
			this.GridLineColor						= System.Drawing.SystemColors.Control;
			this.HeaderBackColor					= System.Drawing.SystemColors.Control;
			this.HeaderForeColor					= System.Drawing.SystemColors.ControlText;
			this.LinkColor							= System.Drawing.SystemColors.HotTrack;
			this.Location							= new System.Drawing.Point(100, 100);
			this.Name								= "dataGrid";
			this.SelectionBackColor					= System.Drawing.SystemColors.ActiveCaption;
			this.SelectionForeColor					= System.Drawing.SystemColors.ActiveCaptionText;
			this.Size								= new System.Drawing.Size(1008, 360);
			this.TabIndex							= 0;

			// Register grid Event handlers
			this.Scroll								+= new System.EventHandler(dataGrid_Scroll);
			this.KeyUp								+= new System.Windows.Forms.KeyEventHandler(dataGrid_KeyUp);
			this.Click								+= new System.EventHandler(dataGrid_Click);
			this.DoubleClick						+= new System.EventHandler(dataGrid_DoubleClick);
			this.RowHeaderClick						+= new EventHandler(dataGrid_RowHeaderClick);
			this.CurrentCellChanged					+= new EventHandler(dataGrid_CurrentCellChanged);

			// This binds before the controller exists. Load later rebinds to the filtered view.
			SetDataBinding (dataSet, TableName);

			this.Resize								+= new System.EventHandler(dataGrid_Resize);
			this.SetAutoSizeMode(AutoSizeMode.GrowAndShrink);

			this.MouseDown							+= new MouseEventHandler(dataGrid_MouseDown);
			this.MouseMove							+= new MouseEventHandler(dataGrid_MouseMove);
			this.MouseUp							+= new MouseEventHandler(dataGrid_MouseUp);
			this.MouseHover							+= new EventHandler(dataGrid_MouseHover);
			
			this.GiveFeedback						+= new GiveFeedbackEventHandler(dataGrid_GiveFeedback);
			this.QueryContinueDrag					+= new QueryContinueDragEventHandler(dataGrid_QueryContinueDrag);
			this.DragOver							+= new DragEventHandler(dataGrid_DragOver);
			this.DragDrop							+= new DragEventHandler(dataGrid_DragDrop);
			this.AllowDrop							= true;

			if (this.datagridController != null)
			{
				if	(this.datagridController.currentModule == null)
				{
					this.datagridController.currentModule = this.currentModule;
				}
				this.Font							= this.datagridController.GetUneditableFont();
			}
			this.lineHeight							= this.Font.GetHeight() + 3F;
			this.dgTableStyle						= new DataGridTableStyle();

			if	(this.currentModule != null)
			{
				this.ContextMenu					= this.currentModule.ContextMenu;
			}

		}

		#region INITIALIZE VARIABLES

		// INITIALIZE VARIABLES

		public virtual void InitializeVariables()
		{
			InitializeCategoryInfo();
			this.SetProgramDirectory();
			if (this.datagridController != null)
			{
				this.datagridController.SetRowLimit();
				this.rowLimit = this.datagridController.rowLimit;
			}

			// Enum.Parse throws unless the edition name is exactly Trial, Standard or Pro.
			this.currentEditionType					= (IDatagridView.EditionType) System.Enum.Parse(typeof(IDatagridView.EditionType), this.currentEditionTypeName);

			// CHANGE COLUMN WIDTHS

			this.InitializeColumnWidths();
		}
		// -------------------------------------------------------------

		public virtual void InitializeVariables(int currentid)
		{
		}

		// INITIALIZE CATEGORY INFO

		public virtual void InitializeCategoryInfo()
		{
			if (this.categories == null)
			{
				this.categories							= new SystemUserDAO.Categories();
				this.categoriesDataTable				= this.categories.Load();
			}
		}

		// -------------------------------------------------------------

		// INITIALIZE COLUMN WIDTHS

		public virtual void InitializeColumnWidths()
		{
			this.columns							= new SystemUserDAO.Columns();
			System.Data.DataRow[]		dataRows;
			int							index;

			if (this.columnsDataTable == null)
			{
				this.columnsDataTable				= this.columns.LoadByChartType(this.currentChartTypeID);																				// get column settings from database
			}
			dataRows								= this.columnsDataTable.Select
				("Convert(" + this.columns.FIELD_COLUMNCHARTTYPEID + ", 'System.Int32') = " + this.currentChartTypeID);
			index									= 0;

			this.defaultColumnWidths				= new int[dataRows.Length];						// width of columns
			this.maximumColumnWidths				= new int[dataRows.Length];
			this.columnNames						= new string[dataRows.Length];					// variable names of columns from database
			this.readOnlyColumnIndexes				= new int[dataRows.Length];
			foreach	(System.Data.DataRow dataRow in dataRows)
			{
				this.defaultColumnWidths[index]		= System.Convert.ToInt32(dataRow[this.columns.FIELD_COLUMNWIDTH].ToString());
				this.maximumColumnWidths[index]		= System.Convert.ToInt32(dataRow[this.columns.FIELD_COLUMNWIDTH].ToString());
				this.columnNames[index]				= dataRow[this.columns.FIELD_COLUMNMAPPINGNAME].ToString();
				// Every column index is recorded here, so all configured columns are listed as
				// read-only indexes.
				readOnlyColumnIndexes[index]		= index;
				index++;
			}
			dataRows								= null;
		}
		#endregion
		#region INITIALIZE PREFERENCES

		#endregion
		#region SET CURSORS

		// SET CURSORS

		private void setCursors()
		{
			this.myNormalCursor			= new Cursor(this.programDirectory + this.imagesDirectory + this.normalCursorFileName);
			this.myNoDropCursor			= new Cursor(this.programDirectory + this.imagesDirectory + this.noDropCursorFileName);
		}
		#endregion

		#region DATA

		// INITIALIZE DATA TABLE

		private void initializeDataTable()
		{
			if (dataTable == null)
			{
				dataTable						= new DataTable();
			}
			dataTable.RowChanged				+= new DataRowChangeEventHandler(dataTable_RowChanged);
			dataTable.ColumnChanged				+= new DataColumnChangeEventHandler(dataTable_ColumnChanged);
		}

		/// <summary>
		/// Sets the allow new.
		/// </summary>
		/// <param name="allowNew">if set to <c>true</c> [allow new].</param>
		public void SetAllowNew(bool allowNew)
		{
			CurrencyManager			cm;
			cm = null;
			if (this.BindingContext != null) 
			{
				cm						= (CurrencyManager) this.BindingContext[this.dataTable];
			}
			if (cm != null)
			{
				((System.Data.DataView) cm.List).AllowNew		= allowNew;
			}
			cm						= null;

			if (this.currentDataView != null)
			{
				this.currentDataView.AllowNew					= allowNew;
			}
		}

		/// <summary>
		/// Sets the allow delete.
		/// </summary>
		/// <param name="allowDelete">if set to <c>true</c> [allow delete].</param>
		public void SetAllowDelete (bool allowDelete)
		{
			CurrencyManager			cm;
			cm						= null;
			if (this.BindingContext != null) 
			{
				cm						= (CurrencyManager) this.BindingContext[this.dataTable];
			}
			if (cm != null)
			{
				((System.Data.DataView) cm.List).AllowDelete	= allowDelete;
			}
			cm						= null;

			if (this.currentDataView != null)
			{
				this.currentDataView.AllowDelete				= allowDelete;
			}
		}
		#endregion
		#region DATAGRID_VIEW

		#endregion

		/// <summary>
		/// Sets the current selected rows.
		/// </summary>
		public virtual void setCurrentSelectedRows()
		{
			int					count				= this.getNumberOfSelectedRows();
			string				exceptionMessage;
			string				stackTrace;
			DataGridCell		dataGridCell;

			if	(count == 0)
			{
				if (this.CurrentDataView != null)
				{
					// When nothing is selected, the current row is selected so that a single-row
					// action still has a target.
					if	(this.CurrentRowIndex >= 0 && this.CurrentRowIndex < this.CurrentDataView.Count)
					{
						try
						{
							this.Select(this.CurrentRowIndex);
							count							= 1;
						}
						catch (System.Exception excep)
						{
							exceptionMessage				= excep.Message;
							stackTrace						= excep.StackTrace;
						}
					}
				}
			}
			this.currentSelectedRowIndexes	= new int[count];

			if (count != 0)
			{
				dataGridCell					= CurrentCell;

				if (this.currentSelectedRowIndexes.Length == 0)
				{
					this.currentSelectedRowIndexes	= new int[1];
				}

				int				counter				= 0;
				if (this.currentDataView != null)
				{
					for (int i = 0; i < this.currentDataView.Count; i++)
					{
						// The current cell's row is collected even when it is not selected. Any
						// indexes beyond the counted size are dropped by the bounds check.
						if (this.isSelected(i, 0) || dataGridCell.RowNumber == i)
						{
							if((counter)	< this.currentSelectedRowIndexes.Length)
							{
								this.currentSelectedRowIndexes[counter]		= i;
							}
							counter											+= 1;
						}
					}
				}
			}

			if (datagridController != null)
			{
				datagridController.currentSelectedRowIndexes	= this.currentSelectedRowIndexes;
			}
		}

		public void resetCurrentSelectedRows()
		{
			this.unselectAllRows();
			if (this.currentSelectedRowIndexes != null)
			{
				for (int i = 0; i < this.currentSelectedRowIndexes.Length; i++)
				{
					// Stored indexes that are now beyond the end of the view are skipped, because
					// rows may have been removed since they were saved. After this the stored
					// selection is cleared to null.
					if(this.CurrentDataView.Count > this.currentSelectedRowIndexes[i])
					{
						this.Select(this.currentSelectedRowIndexes[i]);
					}
				}
				DataGridCell		dataGridCell			= CurrentCell;

				if (this.currentSelectedRowIndexes.Length > 0)
				{
					dataGridCell.RowNumber				= this.currentSelectedRowIndexes[0];
				}
				else
				{
					dataGridCell.RowNumber				= 0;
				}
				
				try
				{
					CurrentCell								= dataGridCell;
				}
				catch (System.Exception)
				{
				}
				this.currentSelectedRowIndexes			= null;
			}

			if (datagridController != null)
			{
				datagridController.currentSelectedRowIndexes	= this.currentSelectedRowIndexes;
			}
		}

		#region CURSOR

		/// <summary>
		/// Sets the cursor.
		/// </summary>
		/// <param name="cursor">The cursor.</param>
		public void SetCursor(System.Windows.Forms.Cursor cursor)
		{
			if (this.datagridController != null)
			{
				this.datagridController.SetCursor(cursor);
			}
		}

		/// <summary>
		/// Sets the cursor.
		/// </summary>
		/// <param name="cursor">The cursor.</param>
		/// <param name="currentProcessText">The current process text.</param>
		public void SetCursor(System.Windows.Forms.Cursor cursor, string currentProcessText)
		{
			if (this.datagridController != null)
			{
				this.datagridController.SetCursor(cursor, currentProcessText);
			}
		}

		#endregion
		// RESIZE GRID

		/// <summary>
		/// Resizes the grid.
		/// </summary>
		/// <param name="containerWidth">Width of the container.</param>
		/// <param name="containerHeight">Height of the container.</param>
		/// <param name="top">The top.</param>
		public virtual void resizeGrid(int containerWidth, int containerHeight, int top)
		{
			this.Dock					= DockStyle.None;
			Point				dataGridLocation	= new Point(2, top);
			if	(this.Location != dataGridLocation)
			{
				this.Location			= dataGridLocation;
			}

			Size				dataGridSize	= new Size(containerWidth - this.widthMargin - this.Left, containerHeight - top - this.heightMargin);
			if (this.Size != dataGridSize)
			{
				this.Size				= dataGridSize;
			}

			this.setRowsToMinimumHeight();
		}

		/// <summary>
		/// Resizes the grid.
		/// </summary>
		public virtual void resizeGrid()
		{
			int					width		= this.Parent.Width;
			int					height		= this.Parent.Height;
			int					top			= this.heightMargin;

			resizeGrid(width, height, top);
		}

		/// <summary>
		/// Resizes the heading column.
		/// </summary>
		public virtual void resizeHeadingColumn()
		{
		}

		/// <summary>
		/// Sets the height of the row.
		/// </summary>
		/// <returns></returns>
		public bool setRowHeight()
		{
			bool				isRowHeightSet			= false;
			Point				mousePoint				= this.getMousePositionPoint();
			// A row ends 41 pixels (taken here as the header offset) plus PreferredRowHeight times
			// (row + 1). For row 2 at a height of 20 this is 41 + 60 = 101. A mouse above that
			// line snaps the row back to its minimum height.
			int					tempRowValue			= 41 + (this.PreferredRowHeight * (this.CurrentCell.RowNumber + 1));

			System.Collections.ArrayList			rows;
			if (mousePoint.Y < tempRowValue)
			{
				mousePoint.Y					= tempRowValue;
				rows							= this.GetDataGridRowsArray();
				isRowHeightSet					= this.setRowToMinimumHeight(rows, this.CurrentRowIndex);
				rows							= null;
		
				this.Cursor						= System.Windows.Forms.Cursors.Default;
			}
			return isRowHeightSet;
		}

		/// <summary>
		/// Sets the rows to minimum height.
		/// </summary>
		/// <returns></returns>
		public bool setRowsToMinimumHeight()
		{
			bool				isRowHeightSet			= false;
			int					dataCount				= 0;

			if (this.currentDataView != null)
			{
				dataCount							= this.currentDataView.Count;
			}

			System.Collections.ArrayList			rows	= this.GetDataGridRowsArray();
			
			//	Resize all rows to line height; try to preserve preferred height if possible
			int					preferredRowHeight		= this.PreferredRowHeight;
			int					newRowHeight			= preferredRowHeight;
			// Rows are never made shorter than the font line height, which is the font height plus
			// 3.
			if (this.lineHeight > preferredRowHeight)
			{
				newRowHeight						= (int) this.lineHeight;
			}
			this.PreferredRowHeight					= newRowHeight;
			
			if (rows.Count > 0)
			{
				for (int i = 0; i < dataCount; i++)
				{
					isRowHeightSet					= this.setRowToHeight(rows, i, newRowHeight);
				}
			}
			else
			{
				this.PreferredRowHeight				= newRowHeight;
				isRowHeightSet						= true;
			}
			this.Refresh();
			return isRowHeightSet;
		}

		/// <summary>
		/// Sets the row to minimum height.
		/// </summary>
		/// <param name="datagridViewRows">The datagrid view rows.</param>
		/// <param name="rowIndex">Index of the row.</param>
		/// <returns></returns>
		public bool setRowToMinimumHeight(System.Collections.ArrayList datagridViewRows, int rowIndex)
		{
			bool				isRowHeightSet			= false;

			//	Resize specified row to line height
			int					preferredRowHeight		= this.PreferredRowHeight;
			
			if ((datagridViewRows != null) && (rowIndex < datagridViewRows.Count))
			{
				if (datagridViewRows[rowIndex] != null)
				{
					int				newRowHeight			= preferredRowHeight;
					if (this.lineHeight > preferredRowHeight)
					{
						newRowHeight						= (int) this.lineHeight;
					}

					this.PreferredRowHeight					= newRowHeight;
					isRowHeightSet							= setRowToHeight(datagridViewRows, rowIndex, newRowHeight);
				}
			}

			this.Refresh();
			return isRowHeightSet;
		}

		/// <summary>
		/// Sets the row to height.
		/// </summary>
		/// <param name="datagridViewRows">The datagrid view rows.</param>
		/// <param name="rowIndex">Index of the row.</param>
		/// <param name="rowHeight">Height of the row.</param>
		/// <returns></returns>
		public bool setRowToHeight(System.Collections.ArrayList datagridViewRows, int rowIndex, int rowHeight)
		{
			if ((datagridViewRows != null) && (rowIndex < datagridViewRows.Count))
		    {
				// Height is read and set through reflection on the internal row object. The cursor
				// is then shifted by the change in height.
				System.Reflection.PropertyInfo		propertyInfo	= datagridViewRows[rowIndex].GetType().GetProperty("Height");
				if (System.Convert.ToInt32(propertyInfo.GetValue(datagridViewRows[rowIndex], null)) != rowHeight)
				{
					propertyInfo.SetValue (datagridViewRows[rowIndex], rowHeight, null);									// readjust expanded row to desired size
					Rectangle		myCursor					= new Rectangle(Cursor.Position, this.Cursor.Size);
					myCursor.Y								= Cursor.Position.Y
																+ (rowHeight
																- System.Convert.ToInt32(propertyInfo.GetValue(datagridViewRows[rowIndex], null)));															// set rect's upper left vertical corner to be where the hotspot is
					Cursor.Position							= myCursor.Location;					// move the cursor to hotspot
				}			
			}

			return true;
		}
		#region SET DATAGRID ROWS ARRAY

		/// <summary>
		/// Gets the data grid rows array.
		/// </summary>
		/// <returns></returns>
		public System.Collections.ArrayList GetDataGridRowsArray()
		{
			// The row objects come from the non-public DataGridRows getter, found through
			// reflection, and only DataGridRelationshipRow instances are kept.
			System.Reflection.MethodInfo		methodInfo	= this.GetType().GetMethod("get_DataGridRows", 
															  BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Static | 
															  BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy);
		
			System.Array						localArray	= (System.Array) methodInfo.Invoke(this, null);
			System.Collections.ArrayList		dataGridRows	= new System.Collections.ArrayList();
			foreach (object obj in localArray)
			{
				if(obj.ToString().EndsWith("DataGridRelationshipRow"))
					dataGridRows.Add(obj);	
			}

			return dataGridRows;
		}

		#endregion
		// GET MOUSE POSITION POINT

		/// <summary>
		/// Gets the mouse position point relative to the grid.
		/// </summary>
		/// <returns></returns>
		public System.Drawing.Point getMousePositionPoint()
		{
			int				X			= System.Windows.Forms.Control.MousePosition.X;
			int				Y			= System.Windows.Forms.Control.MousePosition.Y;
			Point			mousePoint	= new Point(0, 0);

			if	(this.IsDisposed == false)
			{
				mousePoint				= PointToClient(new Point(X, Y));
			}

			return mousePoint;
		}

		// SET MOUSE BUTTON

		/// <summary>
		/// Sets the current mouse button.
		/// </summary>
		/// <param name="e">The <see cref="T:System.Windows.Forms.MouseEventArgs"></see> instance containing the event data.</param>
		public void setMouseButton(System.Windows.Forms.MouseEventArgs e)
		{
			if	((e.Button & MouseButtons.Right) == MouseButtons.Right)
			{
				this.currentMouseButton			= MouseButtons.Right;
			}
			else
			{
				this.currentMouseButton			= MouseButtons.Left;
			}
		}
		#region ROW HEIGHT EVENT HANDLERS

		#region MOUSE EVENT HANDLER
		/// <summary>
		/// Handles the HandleMouseMove event.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="T:System.Windows.Forms.MouseEventArgs"></see> instance containing the event data.</param>
		private void HandleMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			//	Get hit test info.
			//	Find the cell underneath the mouse.
			//	only show if the cell is over a cell and different than the last cell we were over.
			System.Windows.Forms.DataGrid.HitTestInfo			hitInfo		= this.HitTest(new Point(e.X,e.Y));

			// The tooltip text is reset only when the mouse enters a different cell.
			if (hitInfo.Type == System.Windows.Forms.DataGrid.HitTestType.Cell && !(hitInfo.Row == this.hitRow && hitInfo.Column == hitCol))
			{
				//	New cell, is there a tip for this cell?
				this.hitRow									= hitInfo.Row;
				this.hitCol									= hitInfo.Column;

				if (this.toolTip1 != null)
				{
					if (this.toolTip1.Active)
						this.toolTip1.Active				= false;
				}
				try
				{
					if (this.toolTip1 != null)
					{
						this.toolTip1.SetToolTip((System.Windows.Forms.Control) this, this[hitRow, hitCol].ToString());
						this.toolTip1.Active				= true;
					}
				}
				catch	{}
			} 
			// A header resize flagged on MouseUp is applied on the next mouse move and marks the
			// grid dirty.
			if (this.doResizeHeadingColumn == true)
			{
				resizeHeadingColumn();
				this.doResizeHeadingColumn					= false;
				this.IsDirty								= true;
				this.EnableMenuItems();
			}

			if	(this.Cursor == Cursors.SizeNS)
			{
				setRowHeight();
			}
		}
		#endregion
		#endregion

		#region MOUSE USER SELECTION
		/// <summary>
		/// Gets the current column index under the mouse.
		/// </summary>
		/// <returns></returns>
		public int GetCurrentColumnIndex()
		{
			int				colIndex			= 0;
			int				X					= System.Windows.Forms.Control.MousePosition.X;
			int				Y					= System.Windows.Forms.Control.MousePosition.Y;

			colIndex							= this.GetCurrentColumnIndex(X,Y);
	
			return colIndex;
		}

		/// <summary>
		/// Gets the current column index at the given screen position.
		/// </summary>
		/// <param name="x">The x.</param>
		/// <param name="y">The y.</param>
		/// <returns></returns>
		public int GetCurrentColumnIndex(int x, int y)
		{
			int				colIndex			= 0;
			try
			{
				if(this.IsDisposed == false)
				{
					Point			cursorPoint			= this.PointToClient(new Point(x, y));
					DataGrid.HitTestInfo		hitInfo				= HitTest(cursorPoint.X, cursorPoint.Y);

					int				rowIndex			= hitInfo.Row;
					colIndex							= hitInfo.Column;
				}

			}
			catch(ObjectDisposedException excep)
			{
				this.errorLogger.LogError(MODULENAME, "GetCurrentColumnIndex()", excep.Message, "HANDLED ERROR - " + excep.StackTrace, excep);
			}
			catch (System.Exception excep)
			{
				this.errorLogger.LogError(MODULENAME, "GetCurrentColumnIndex()", excep.Message, "HANDLED ERROR - " + excep.StackTrace, excep);
			}

			return colIndex;
		}

		/// <summary>
		/// Gets the current row index under the mouse.
		/// </summary>
		/// <returns></returns>
		public int GetCurrentRowIndex()
		{
			int				X					= System.Windows.Forms.Control.MousePosition.X;
			int				Y					= System.Windows.Forms.Control.MousePosition.Y;
			int				rowIndex			= GetCurrentRowIndex(X,Y);
	
			return rowIndex;
		}

		/// <summary>
		/// Gets the current row index at the given screen position.
		/// </summary>
		/// <param name="x">The x.</param>
		/// <param name="y">The y.</param>
		/// <returns></returns>
		public int GetCurrentRowIndex(int x, int y)
		{
			int				rowIndex			= 0;

			if(this.IsDisposed == false)
			{
				Point			cursorPoint			= this.PointToClient(new Point(x, y));
				DataGrid.HitTestInfo		hitInfo				= HitTest(cursorPoint.X, cursorPoint.Y);

				rowIndex							= hitInfo.Row;
				int				colIndex			= hitInfo.Column;
			}

			return rowIndex;
		}
		#endregion

		#region DATABINDING
		// -------------------------------------------------------------

		public virtual void DeleteRow(int rowIndex)
		{
			SetCurrentRow(rowIndex);
			DeleteRow();
		}

		// delete rows in data set - not the database

		public virtual void DeleteRow()
		{
			string				undoData, redoData;

			if (this.datagridController != null)
			{
				undoData							= this.getUndoDataForSelectedRows();

				// The selected rows are flagged deleted (the row filter then hides them) and each
				// id is handed to the controller, which removes what the chart links to the row.
				setCurrentSelectedRows();
				if (this.CurrentSelectedRowIndexes != null && this.CurrentDataView != null)
				{
					System.Collections.ArrayList	dataRows	= new System.Collections.ArrayList();
					foreach (int rowIndex in this.CurrentSelectedRowIndexes)
					{
						if (rowIndex >= 0 && rowIndex < this.CurrentDataView.Count)
						{
							dataRows.Add(this.CurrentDataView[rowIndex].Row);
						}
					}
					// The current row is set back before the rows go, as easyWebsites' DeleteRow does:
					// Mono's grid keeps its current row, and an edit begun there (an Add leaves one),
					// on a row that leaves the view, and the next click throws. A first row has no row
					// before it, so its cell and row edits are ended where they are, as easyWebsites'
					// DeleteRows does (the only row left has no row after it either), and the row after
					// the rows deleted is taken.
					if (dataRows.Count > 0)
					{
						if (this.CurrentSelectedRowIndexes[0] > 0)
						{
							this.SetCurrentRow(this.CurrentSelectedRowIndexes[0] - 1);
						}
						else
						{
							this.EndEdit(this.dgTableStyle.GridColumnStyles[this.CurrentCell.ColumnNumber], this.CurrentRowIndex, false);
							this.ListManager.EndCurrentEdit();
							this.SetCurrentRow(this.CurrentSelectedRowIndexes[this.CurrentSelectedRowIndexes.Length - 1] + 1);
						}
					}
					foreach (System.Data.DataRow dataRow in dataRows)
					{
						int		id					= 0;
						if (dataRow.Table.Columns.Contains(this.COLUMNNAME_ID))
						{
							int.TryParse(dataRow[this.COLUMNNAME_ID].ToString(), out id);
						}
						if (dataRow.Table.Columns.Contains(this.COLUMNNAME_ISDELETED))
						{
							dataRow[this.COLUMNNAME_ISDELETED]	= true;
						}
						this.datagridController.Delete(id);
						this.datagridController.DeleteRow(id);
					}
				}

				if (undoData != "")
				{
					undoData							= this.getUndoMetaData() + undoData;
					redoData							= undoData;
					this.AddToUndoRedoList(this.undoRedo_ActionIndex_DeleteRow, undoData, redoData);
				}
		
				this.IsDirty						= true;
			}
		}
		#endregion
		#region CHART DATAGRID

		// -------------------------------------------------------------

		// DELETE SELECTED ROWS

		public virtual void DeleteSelectedRows()
		{
			SetCursor(Cursors.WaitCursor, "Deleting Row(s) ... ");
			int				currentRowIndex						= 0;
			// The undo data is captured before any row is deleted. After the deletes, the rows are
			// gone from the view and could no longer be serialized.
			string			undoData							= this.getUndoDataForSelectedRows();

			setCurrentSelectedRows();
			int[]			selectedRows						= this.CurrentSelectedRowIndexes;

			if (selectedRows != null)
			{
				if (selectedRows.Length == 0)
				{
					if (this.CurrentDataView != null)
					{
						if	(this.CurrentRowIndex != -1 && this.CurrentRowIndex >= 0 && this.CurrentRowIndex < this.CurrentDataView.Count)
						{
							this.Select(this.CurrentRowIndex);
							this.setCurrentSelectedRows();
							selectedRows					= this.CurrentSelectedRowIndexes;
						}
					}
				}
			}

			if (selectedRows != null)
			{
				int				length						= selectedRows.Length;
				int				startIndex					= 0;
				if (selectedRows.Length > 0)
				{
					startIndex							= selectedRows[selectedRows.Length - 1];
				}

				// Rows are deleted from the highest selected index down to the lowest. Deleting
				// lower rows first would shift the indexes still to be deleted.
				for (int i = length - 1; i >= 0; i--)
				{
					if (i < selectedRows.Length)
					{
						currentRowIndex					= System.Convert.ToInt32(selectedRows[i]);
						this.DeleteRow(currentRowIndex);
					}
				}
				// This moves the current row back by the number of deleted rows, counted from the
				// last selected index. A negative result is passed on to SetCurrentRow as it
				// stands.
				this.SetCurrentRow(startIndex - length);
				this.SetCurrentRow(startIndex - length);
				this.unselectAllRows();
		
				this.EnableMenuItems();
			}

			if (this.currentModule != null)
			{
				this.currentModule.EnableOptionsPanelButtons();
			}
			SetCursor(Cursors.Default, "");
		}

		// -------------------------------------------------------------

		/// <summary>
		/// Gets the undo meta data.
		/// </summary>
		/// <returns></returns>
		public virtual string getUndoMetaData()
		{
			string				data;

			setCurrentSelectedRows();
			// The metadata is the count of selected rows, the chart type and the chart index,
			// joined by the undo/redo delimiter ";". With 3 rows selected in a DesignChart at
			// index 0 it reads "3;DesignChart;0;". This call reselects rows, so it has to run
			// while the rows to be recorded are still selected.
			data								= this.CurrentSelectedRowIndexes.Length + undoRedoDelimiter + 
													System.Convert.ToString(CurrentChartType) + undoRedoDelimiter +
													System.Convert.ToString(CurrentChartIndex) + undoRedoDelimiter;

			return data;
		}
		/// <summary>
		/// Gets the undo data for the selected rows.
		/// </summary>
		/// <returns></returns>
		public virtual string getUndoDataForSelectedRows()
		{
			System.Data.DataRow				dataRow;
			string							data			= "";

			setCurrentSelectedRows();
			if (this.CurrentSelectedRowIndexes != null)
			{
				// Rows are written last-selected first. Each entry is the row's field values, then
				// the delimiter ",", then the row's index in the view, then ";". Rows already
				// marked deleted are skipped.
				for (int i = this.CurrentSelectedRowIndexes.Length - 1; i >= 0; i--)	// BEGIN WITH LAST ROW SELECTED
				{
					dataRow							= null;

					if (this.datagridController != null)
					{
						dataRow						= this.datagridController.GetDataFromRow(this.CurrentSelectedRowIndexes[i]);
					}
					if (dataRow != null)
					{
						if (dataRow.RowState != DataRowState.Deleted)
						{
							if (this.datagridController != null)
							{
								data					= data + this.datagridController.getDataFromRow(dataRow) + Delimiter;
								data					= data + this.getRowIndex(dataRow) + undoRedoDelimiter;
							}
						}
					}
				}
			}

			return data;
		}

		// -------------------------------------------------------------

		// ADD TO UNDO REDO LIST

		public void AddToUndoRedoList(int actionIndex, string undoData, string redoData)
		{
			if (this.currentModule != null)
			{
				this.currentModule.AddToUndoRedoList(actionIndex, undoData, redoData);
			}
		}
		#endregion
		#region CHART DATAGRID COLUMN
		/// <summary>
		/// Adds the default columns.
		/// </summary>
		public virtual void AddDefaultColumns()
		{
		}

		/// <summary>
		/// Adds the column.
		/// </summary>
		/// <param name="dataType">Type of the data.</param>
		/// <param name="allowDBNull">if set to <c>true</c> [allow DB null].</param>
		/// <param name="columnName">Name of the column.</param>
		/// <param name="caption">The caption.</param>
		/// <param name="defaultValue">The default value.</param>
		/// <param name="maxLength">Maximum length.</param>
		/// <param name="isReadOnly">if set to <c>true</c> [is read only].</param>
		/// <param name="isIncrementColumn">if set to <c>true</c> [is increment column].</param>
		/// <param name="width">The width.</param>
		/// <param name="horizontalAlignment">The horizontal alignment.</param>
		public void AddColumn(System.Type dataType, bool allowDBNull, string columnName, string caption, string defaultValue, 
			int maxLength, bool isReadOnly, bool isIncrementColumn, int width, HorizontalAlignment horizontalAlignment)
		{
			System.Data.DataColumn			dataColumn;

			if (this.dataTable != null)
			{
				if (this.dataTable.Columns[columnName] != null)
				{
					dataColumn					= this.dataTable.Columns[columnName];
				}
				else
				{
					dataColumn					= new DataColumn();
					dataColumn.DataType			= dataType;
					dataColumn.ReadOnly			= isReadOnly;
				}

				dataColumn.AllowDBNull			= allowDBNull;
				dataColumn.Caption				= caption;
				dataColumn.ColumnName			= columnName;

				if (dataType == System.Type.GetType("System.String"))
				{
					if (isIncrementColumn == false)
					{
						dataColumn.DefaultValue	= defaultValue;
					}
					dataColumn.MaxLength		= maxLength;
				}
				else if (dataType == System.Type.GetType("System.Boolean"))
				{
					if (isIncrementColumn == false)
					{
						dataColumn.DefaultValue	= System.Convert.ToBoolean(defaultValue);
					}
				}
				else if (dataType == System.Type.GetType("System.Int32"))
				{
					if	(isIncrementColumn == true)
					{
						dataColumn.AutoIncrement		= true;
						dataColumn.AutoIncrementSeed	= 1;
						dataColumn.AutoIncrementStep	= 1;
					}
					else
					{
						dataColumn.DefaultValue			= System.Convert.ToInt32(defaultValue);
					}
				}
				else if (dataType == System.Type.GetType("System.Decimal"))
				{
					if (isIncrementColumn == false)
					{
						dataColumn.DefaultValue			= System.Convert.ToDecimal(defaultValue);
					}
				}
				else
				{
					if (isIncrementColumn == false)
					{
						dataColumn.DefaultValue			= defaultValue;
					}
					dataColumn.MaxLength			= maxLength;
				}
				if (this.dataTable.Columns[columnName] == null)
				{
					this.dataTable.Columns.Add(dataColumn);
				}
				SetColumnStyle(dataType, columnName, caption, isReadOnly, width, horizontalAlignment);
			}
		}

		/// <summary>
		/// Sets the columns.
		/// </summary>
		public virtual void SetColumns()
		{
			bool				gotData;

			if (this.dataTable != null)
			{
				if (this.dgTableStyle != null)
				{
					if (this.dgTableStyle.GridColumnStyles != null)
					{
						if (this.dgTableStyle.GridColumnStyles.Count == 0)
						{
							AddDefaultColumns();
						}
						if (this.datagridController != null)
						{
							this.datagridController.SetChartTypeID();
							this.CurrentChartTypeID			= this.datagridController.CurrentChartTypeID;
							this.datagridController.dgTableStyle	= this.dgTableStyle;
							gotData						= this.datagridController.SetUserColumns();
						}
					}
				}
			}
		}

		/// <summary>
		/// Sets the column style.
		/// </summary>
		/// <param name="dataType">Type of the data.</param>
		/// <param name="columnName">Name of the column.</param>
		/// <param name="caption">The caption text.</param>
		/// <param name="isReadOnly">if set to <c>true</c> [is read only].</param>
		/// <param name="width">The width.</param>
		/// <param name="horizontalAlignment">The horizontal alignment.</param>
		public void SetColumnStyle(System.Type dataType, string columnName, string caption, bool isReadOnly, int width, HorizontalAlignment horizontalAlignment)
		{
			Manufacturers						manufacturers;
			CategoryItems						categoryitems;
			SewingPatterns						sewingpatterns;
			DataGridColumnStyle					dataGridColumnStyle;
			DataGridTextBoxColumn				dataGridTextBoxColumn;
			DatagridViewCheckBoxColumn			dataGridCheckBoxColumn;
			DataTable							comboBoxDataTable;
			DataGridColumnStyle					removeDataGridColumnStyle;
			
			if (this.datagridController != null)
			{
				this.datagridController.InitializeCategoryInfo();
			}

			manufacturers			= new Manufacturers();
			categoryitems			= new CategoryItems();
			sewingpatterns			= new SewingPatterns();
			dataGridColumnStyle		= null;
			dataGridTextBoxColumn	= null;
			dataGridCheckBoxColumn	= null;

			if (this.dgTableStyle != null)
			{
				this.dgTableStyle.MappingName	= this.TableName;
			}
			if (dataType == System.Type.GetType("System.Boolean"))			// bit fields to make them a check box
			{
				dataGridCheckBoxColumn			= new DatagridViewCheckBoxColumn(columnName, caption, this, this.currentModule);
			}
			else if (isReadOnly == true)
			{
				dataGridColumnStyle				= new ColumnStyleView(this, isReadOnly);
			}
			else if ((columnName == sewingpatterns.FIELD_SEWINGPATTERNMANUFACTURERID) && (CurrentChartType == IDatagridView.ChartTypes.SewingPatterns))
			{
				// The pattern's maker is picked from the makers (the grid's parent table).
				dataGridColumnStyle				= new DatagridViewComboBoxColumn(manufacturers.TABLE_NAME, parentDataTable, manufacturers.FIELD_MANUFACTURERNAME, manufacturers.FIELD_MANUFACTURERID, this);
				dataGridColumnStyle.NullText	= "0";
			}
			else if ((columnName == categoryitems.FIELD_CATEGORYITEMPARENTID) && (CurrentChartType == IDatagridView.ChartTypes.CategoryItems))
			{
				// The parent is picked from the items of the same category.
				comboBoxDataTable					= this.getCategoryComboBoxTable(CurrentParentID);
				comboBoxDataTable.TableName			= "ParentCategoryItems";

				dataGridColumnStyle				= new DatagridViewComboBoxColumn("ParentCategoryItems", comboBoxDataTable, "Name", "ID", this);
				dataGridColumnStyle.NullText		= "0";

				if (this.dgTableStyle != null)
				{
					if (this.dgTableStyle.GridColumnStyles != null)
					{
						// The combo style replaces an existing style for the same column.
						// Otherwise the Add guard below would keep the old style.
						if	(this.dgTableStyle.GridColumnStyles[columnName] != null)
						{
							removeDataGridColumnStyle	= this.dgTableStyle.GridColumnStyles[columnName];
							this.dgTableStyle.GridColumnStyles.Remove(removeDataGridColumnStyle);
						}
					}
				}
			}
			else
			{
				dataGridTextBoxColumn				= new ColumnStyleView(this, isReadOnly);
			}

			if (dataGridTextBoxColumn != null)
			{
				dataGridTextBoxColumn.MappingName	= columnName;
				dataGridTextBoxColumn.HeaderText	= caption;
				dataGridTextBoxColumn.Width			= width;
				dataGridTextBoxColumn.Alignment		= horizontalAlignment;
				dataGridTextBoxColumn.TextBox.TextAlign	= horizontalAlignment;
				dataGridTextBoxColumn.ReadOnly		= isReadOnly;

				if(columnName.IndexOf("Percent")!=-1)
				{
					dataGridTextBoxColumn.Format=
						"p";
					dataGridTextBoxColumn.Format=
						"##0.00";
				}
				if (this.dgTableStyle != null)
				{
					if (this.dgTableStyle.GridColumnStyles != null)
					{
						if	(this.dgTableStyle.GridColumnStyles[columnName] == null)
						{
							this.dgTableStyle.GridColumnStyles.Add(dataGridTextBoxColumn);
						}
					}
				}
				if (this.datagridController != null)
				{
					if (isReadOnly)
					{
						dataGridTextBoxColumn.TextBox.Font			= this.datagridController.GetUneditableFont();
						dataGridTextBoxColumn.TextBox.ForeColor		= this.datagridController.GetUneditableFontColor();
					}
					else
					{
						dataGridTextBoxColumn.TextBox.Font			= this.datagridController.GetEditableFont();
						dataGridTextBoxColumn.TextBox.ForeColor		= this.datagridController.GetEditableFontColor();
					}
				}
			}
			else if (dataGridCheckBoxColumn != null)
			{
				dataGridCheckBoxColumn.MappingName					= columnName;
				dataGridCheckBoxColumn.HeaderText					= caption;
				dataGridCheckBoxColumn.Width						= width;
				dataGridCheckBoxColumn.Alignment					= horizontalAlignment;
				dataGridCheckBoxColumn.ReadOnly						= isReadOnly;
				if (this.dgTableStyle != null)
				{
					if (this.dgTableStyle.GridColumnStyles != null)
					{
						if	(this.dgTableStyle.GridColumnStyles[columnName] == null)
						{
							this.dgTableStyle.GridColumnStyles.Add(dataGridCheckBoxColumn);
						}
					}
				}
			}
			else if (dataGridColumnStyle != null)
			{
				dataGridColumnStyle.MappingName		= columnName;
				dataGridColumnStyle.HeaderText		= caption;
				dataGridColumnStyle.Width			= width;
				dataGridColumnStyle.Alignment		= horizontalAlignment;
				dataGridColumnStyle.ReadOnly		= isReadOnly;
				if (this.dgTableStyle != null)
				{
					if (this.dgTableStyle.GridColumnStyles != null)
					{
						if	(this.dgTableStyle.GridColumnStyles[columnName] == null)
						{
							this.dgTableStyle.GridColumnStyles.Add(dataGridColumnStyle);
						}
					}
				}
			}

			manufacturers							= null;
			categoryitems							= null;
			sewingpatterns							= null;
		}

		/// <summary>
		/// The ID/Name table of the category's items, with a leading "none" row, for a combo box
		/// column.
		/// </summary>
		/// <param name="categoryID">The category ID.</param>
		/// <returns></returns>
		public DataTable getCategoryComboBoxTable(int categoryID)
		{
			DataTable		dataTable		= null;
			if (this.datagridController != null)
			{
				dataTable					= this.datagridController.getCategoryComboBoxTable(categoryID);
			}
			return dataTable;
		}

		/// <summary>
		/// Gets the data from the current row.
		/// </summary>
		/// <returns></returns>
		public string GetDataFromRow()
		{
			string			data			= "";

			if (this.datagridController != null)
			{
				data						= datagridController.getDataFromRow(this.CurrentDataRow);
			}
			return data;
			
		}

		/// <summary>
		/// Gets the data row at the given index.
		/// </summary>
		/// <param name="rowIndex">Index of the row.</param>
		/// <returns></returns>
		public System.Data.DataRow GetDataFromRow(int rowIndex)
		{
			System.Data.DataRow		dataRow				= null;

			if (this.CurrentDataView != null)
			{
				if	(this.CurrentDataView[rowIndex] != null)
				{
					dataRow							= this.CurrentDataView[rowIndex].Row;
				}
			}

			return dataRow;
			
		}

		/// <summary>
		/// Gets the data from the row.
		/// </summary>
		/// <param name="dataRow">The data row.</param>
		/// <returns></returns>
		public string GetDataFromRow(System.Data.DataRow dataRow)
		{
			string				data			= "";

			if (dataRow != null)
			{
				if (dataRow.RowState	!= System.Data.DataRowState.Deleted)
				{
					if (this.dataTable != null)
					{
						for (int i = 0; i < this.dataTable.Columns.Count; i++)
						{
							if	(dataRow.ItemArray.Length > i)
							{
								data						= data + dataRow[i] + delimiter;
							}
						}
					}
				}
			}

			return data;
		}

		/// <summary>
		/// Gets the data from the row.
		/// </summary>
		/// <param name="dataRowView">The data row view.</param>
		/// <returns></returns>
		public string GetDataFromRow(System.Data.DataRowView dataRowView)
		{
			string				data;

			data						= "";

			if (dataRowView != null)
			{
				data					= GetDataFromRow(dataRowView.Row);
			}

			return data;
		}

		/// <summary>
		/// Gets the data from the row without the row index.
		/// </summary>
		/// <param name="dataRow">The data row.</param>
		/// <returns></returns>
		public string getDataFromRowWithoutRowIndex(System.Data.DataRow dataRow)
		{
			string				data;

			data						= GetDataFromRow(dataRow);

			return data;
		}

		/// <summary>
		/// Gets the data from the row without the row index.
		/// </summary>
		/// <param name="dataRowView">The data row view.</param>
		/// <returns></returns>
		public string getDataFromRowWithoutRowIndex(System.Data.DataRowView dataRowView)
		{
			string				data;

			data						= GetDataFromRow(dataRowView);

			return data;
		}

		/// <summary>
		/// Adds the row. Each chart's view overrides this with the columns of its own table.
		/// </summary>
		/// <param name="dataRowNew">The data row new.</param>
		public virtual void AddRow(System.Data.DataRow dataRowNew)
		{
		}

		/// <summary>
		/// Adds the row (sewing patterns).
		/// </summary>
		public virtual bool AddRow(int rowIndex, int manufacturerid, string name, string url, string description, int ratingid, string imagefilename, string embeddedimage)
		{
			return false;
		}

		/// <summary>
		/// Adds the row (category items).
		/// </summary>
		public virtual void AddRow(int rowIndex, int categoryid, string name, string description, int parentid, string imagefilename, string embeddedimage)
		{
		}
		
		/// <summary>
		/// Adds the row (columns).
		/// </summary>
		public virtual void AddRow(int rowIndex, int charttypeid, string mappingname, string name, int width, string alignment)
		{
		}

		/// <summary>
		/// Adds the row (keywords).
		/// </summary>
		public virtual void AddRow(int rowIndex, int moduleid, string name)
		{
		}

		/// <summary>
		/// Adds the row (ratings).
		/// </summary>
		public virtual void AddRow(int rowIndex, int moduleid, string name, string value, string imagefilename, string embeddedimage)
		{
		}

		/// <summary>
		/// Adds the row (manufacturers).
		/// </summary>
		public virtual void AddRow(int rowIndex, string name, string websiteurl, string description)
		{
		}

		/// <summary>
		/// Updates the row (sewing patterns).
		/// </summary>
		public virtual void UpdateRow(int rowIndex, int sewingPatternID, int manufacturerid, string name, string description)
		{
		}

		/// <summary>
		/// Updates the row (category items and ratings).
		/// </summary>
		public virtual void UpdateRow(int rowIndex, int id, int parentid, string name, string value, int grandparentid, string imagefilename, string embeddedimage)
		{
		}

		/// <summary>
		/// Updates the row (keywords).
		/// </summary>
		public virtual void UpdateRow(int rowIndex, int keywordid, int moduleid, string name)
		{
		}

		#endregion
		#region SET CURRENT ROWS
		/// <summary>
		/// Sets the current row.
		/// </summary>
		public void SetCurrentRow()
		{							
			int				X						= System.Windows.Forms.Control.MousePosition.X;
			int				Y						= System.Windows.Forms.Control.MousePosition.Y;
			int				rowCounter				= 0;
			int				colCounter				= 0;

			if(this.IsDisposed == false)
			{
				Point			cursorPoint				= this.PointToClient(new Point(X, Y));
				DataGrid.HitTestInfo		hitInfo					= HitTest(cursorPoint.X, cursorPoint.Y);

				rowCounter				= hitInfo.Row;
				colCounter				= hitInfo.Column;
			}

			SetCurrentRow(rowCounter);
			SetCurrentColumn(colCounter);

		}

		/// <summary>
		/// Selects a row. A grid that is not on screen yet has laid out no rows to select (Mono's
		/// grid throws for them), so there the call selects nothing.
		/// </summary>
		public new void Select(int row)
		{
			if (this.IsHandleCreated)
			{
				base.Select(row);
			}
		}

		/// <summary>
		/// Sets the current row.
		/// </summary>
		/// <param name="rowIndex">Index of the row.</param>
		public void SetCurrentRow(int rowIndex)
		{
			DataGridCell	currentCell;
			if (rowIndex != -1)
			{
				if (this.CurrentDataView != null)
				{
					if (rowIndex < this.CurrentDataView.Count)
					{
						try
						{
							if (this.CurrentCell.RowNumber != rowIndex)
							{
								currentCell					= this.CurrentCell;
								currentCell.RowNumber		= rowIndex;
								this.CurrentCell			= currentCell;
						
								if (rowIndex >= 0 && rowIndex < this.CurrentDataView.Count)
								{
									Select(rowIndex);
								}
								// The grid scrolls only when the row lies outside the visible
								// window.
								if (rowIndex < this.VertScrollBar.Value || rowIndex > this.VertScrollBar.Value + this.VisibleRowCount)
								{
									ScrollToRow(rowIndex);
								}
								//
								// post data to data context
								//
								this.currentDataRow			= this.CurrentDataView[rowIndex].Row;
								this.CurrentDataRow			= this.CurrentDataView[rowIndex].Row;
							}
						}
						catch(System.Exception)
						{
						}
					}
					else
					{
						// An index past the end clamps to the last row. An empty view gives -1,
						// which is then ignored.
						this.SetCurrentRow(this.CurrentDataView.Count - 1);
					}
				}
			}

			this.SetCurrentIDs();

			this.EnableMenuItems();
		}
		
		/// <summary>
		/// Sets the current row.
		/// </summary>
		/// <param name="findText">The find text.</param>
		public void SetCurrentRow(string findText)
		{
			setCurrentSelectedRows();
			unselectAllRows();
			System.Data.DataRow			dataRow					= null;
			try
			{
				if (this.datagridController != null)
				{
					dataRow					= this.datagridController.FindDataRow(findText);
				}
			}
			catch (System.Exception excep)
			{
				string				MsgText;
				string				caption;

				MsgText					= "This is not a valid value for Find.";
				caption					= "Find";

				MsgBox(MsgText, caption, MessageBoxButtons.OK);					

				this.errorLogger.LogError(MODULENAME, "SetCurrentRow(string findText)", excep.Message, excep.StackTrace, excep);
			}

			if (dataRow != null)
			{
				int				n		= getRowIndex(dataRow);
				
				SetCurrentRow(n);
				SetCurrentIDs();
			}
			else
			{
				if (CurrentSelectedRowIndexes != null)
				{
					for (int i = 0; i < CurrentSelectedRowIndexes.Length; i++)
					{
						Select(this.CurrentSelectedRowIndexes[i]);
					}
				}
			}
			this.EnableMenuItems();
		}

		// -------------------------------------------------------------



		/// <summary>
		/// Sets the current IDs from the current row.
		/// </summary>
		public void SetCurrentIDs()
		{
			if (CurrentDataRow != null)
			{
				if (CurrentDataRow.RowState != DataRowState.Detached)
				{
					if (CurrentIDFieldName != null)
					{
						if (CurrentIDFieldName != "")
						{
							if (CurrentDataRow.Table.Columns.Contains(CurrentIDFieldName))
							{
								if (CurrentDataRow[CurrentIDFieldName].ToString() != "")
								{
									currentID					= Convert.ToInt32(CurrentDataRow[CurrentIDFieldName].ToString());
								}
							}
						}
					}

					if (CurrentParentIDFieldName != null)
					{
						if (CurrentParentIDFieldName != "")
						{
							if (CurrentDataRow.Table.Columns.Contains(CurrentParentIDFieldName))
							{
								currentParentID				= Convert.ToInt32(CurrentDataRow[CurrentParentIDFieldName].ToString());
							}
						}
					}

					if (CurrentGrandparentIDFieldName != null)
					{
						if (CurrentGrandparentIDFieldName != "")
						{
							if (CurrentDataRow.Table.Columns.Contains(CurrentGrandparentIDFieldName))
							{
								currentGrandparentID		= Convert.ToInt32(CurrentDataRow[CurrentGrandparentIDFieldName].ToString());
							}
						}
					}
				}
				this.datagridController.SetStatusBar();
			}
		}

		/// <summary>
		/// Sets the current column.
		/// </summary>
		/// <param name="columnIndex">Index of the column.</param>
		public void SetCurrentColumn(int columnIndex)
		{
			DataGridCell	currentCell;
			if (columnIndex != -1)
			{
				if (this.CurrentDataView != null)
				{
					if (columnIndex < this.CurrentDataView.Table.Columns.Count)
					{
						try
						{
							currentCell					= this.CurrentCell;
							currentCell.ColumnNumber	= columnIndex;
							this.CurrentCell			= currentCell;
						}
						catch(System.Exception)
						{
						}
					}
				}
			}
		}

		// -------------------------------------------------------------

		public int getRowIndex()
		{
			return CurrentRowIndex;
		}

		/// <summary>
		/// Gets the row index.
		/// </summary>
		/// <param name="dataRow">The data row.</param>
		/// <returns></returns>
		public int getRowIndex(System.Data.DataRow dataRow)
		{
			int				n					= 0;

			if (dataRow != null)
			{
				if (dataRow.RowState != DataRowState.Deleted)
				{
					string				data	= "";

					if (this.datagridController != null)
					{
						data				= this.datagridController.getDataFromRow(dataRow);
					}

					if (currentDataView != null)
					{
						for (int i = 0; i < currentDataView.Count; i++)
						{
							System.Data.DataRow				viewRow			= currentDataView[i].Row;
							string							data2			= "";
							if (this.datagridController != null)
							{
								data2						= this.datagridController.getDataFromRow(viewRow);
							}

							if (data == data2)
							{
								n							= i;
								break;
							}
						}
					}
				}
			}

			return n;
		}

		/// <summary>
		/// Gets the row index.
		/// </summary>
		/// <param name="dataRow">The data row.</param>
		/// <returns></returns>
		public int getRowIndex(System.Data.DataRowView dataRow)
		{
			int					n				= 0;
			string				data			= "";
			
			if (this.datagridController != null)
			{
				data						= this.datagridController.getDataFromRowWithoutRowIndex(dataRow);
			}
			
			if	(CurrentDataView != null)
			{
				for(int i=0; i < CurrentDataView.Count; i++)
				{
					System.Data.DataRowView		viewRow		= CurrentDataView[i];
					string						data2		= "";

					if (this.datagridController != null)
					{
						data2							= this.datagridController.getDataFromRowWithoutRowIndex(viewRow);
					}

					if (data == data2)
					{
						n							= i;
						break;
					}
				}
			}
			   		
			return n;
		}

		/// <summary>
		/// Gets the number of selected rows.
		/// </summary>
		/// <returns></returns>
		public int getNumberOfSelectedRows()
		{
			int		count			= 0;
			
			if (currentDataView != null)
			{
				for(int i=0; i < currentDataView.Count; i++)
				{
					// A row counts as selected when its ID-column fore color is ControlText.
					// getForeColor returns that color only for selected rows and for the current
					// row.
					System.Drawing.Color		color	= getForeColor(COLUMNNAME_ID, i);
					if (color == System.Drawing.SystemColors.ControlText)
					{
						count			+= 1;
					}
				}
			}
			return count;
		}
		#endregion

		#region ROW HANDLING
		/// <summary>
		/// Moves the row.
		/// </summary>
		/// <param name="rowIndexFrom">The row index from.</param>
		/// <param name="rowIndexTo">The row index to.</param>
		public void MoveRow(int rowIndexFrom, int rowIndexTo)
		{
			CommonConvertFunctions				commonConvertFunctions		= new CommonConvertFunctions();
			if ((rowIndexFrom != -1) && (rowIndexTo != -1))
			{
				if (rowIndexFrom != rowIndexTo)
				{
					SetCurrentRow(rowIndexFrom);
				
					string			undoData				= getUndoDataForSelectedRows();
					string			internalRowNumbersIndex	= "";
					if (this.datagridController != null)
					{
						internalRowNumbersIndex				= this.datagridController.SetInternalRowNumbers();
					}
					// Row order is kept in one of two columns, "INTERNAL" + ROWNUMBER + "1" or +
					// "2". SetInternalRowNumbers returns "0" when numbering failed, and then no
					// re-sort is applied.
					string			rowNumberColumnName		= "INTERNAL" + COLUMNNAME_ROWNUMBER + internalRowNumbersIndex;
					int				rowNewValue				= 1;
					if (this.CurrentDataView != null)
					{
						for (int i = 0; i < this.CurrentDataView.Count; i++)
						{
							System.Data.DataRow		dataRow	= CurrentDataView[i].Row;
							if (dataRow.RowState != DataRowState.Deleted)
							{
								if (dataRow.Table.Columns.Contains(rowNumberColumnName))
								{
									if (System.DBNull.Value.Equals(dataRow[rowNumberColumnName]))
									{
										dataRow[rowNumberColumnName]		= "0";
									}
									// When a row moves up, the row already at the target position
									// and every row after it take a number one higher. The moved
									// row takes rowIndexTo + 1. Row numbers are 1-based and the
									// view indexes are 0-based.
									if (Convert.ToInt32(dataRow[rowNumberColumnName].ToString()) == rowIndexTo + 1)
									{
										if (rowIndexTo < rowIndexFrom)								// moving up
										{
											rowNewValue						+= 1;
										}
									}
									if (Convert.ToInt32(dataRow[rowNumberColumnName].ToString()) == rowIndexFrom + 1)
									{
										if (rowIndexTo < rowIndexFrom)								// moving up
										{
											dataRow[rowNumberColumnName]	= rowIndexTo + 1;
										}
										else														// moving down
										{
											dataRow[rowNumberColumnName]	= rowIndexTo + 1;
										}
									}
									else
									{
										dataRow[rowNumberColumnName]		= rowNewValue;
									}
									rowNewValue								+= 1;
								}
							}
						}
					}

					this.IsDirty			= true;
					this.EnableMenuItems();

					undoData							= this.getUndoMetaData() + undoData;
					undoData							= undoData + rowIndexFrom + this.delimiter + rowIndexTo;
					string				redoData		= undoData;
					this.AddToUndoRedoList(undoRedo_ActionIndex_MoveRow, undoData, redoData);

					// Sorting the view by the internal row-number column and rebinding it is what
					// makes the new order visible in the grid.
					if (internalRowNumbersIndex != "0")
					{
						if (this.CurrentDataView != null)
						{
							if (this.CurrentDataView.Table.Columns.Contains("INTERNAL" + COLUMNNAME_ROWNUMBER + internalRowNumbersIndex))
							{
								this.CurrentDataView.Sort			= "INTERNAL" + COLUMNNAME_ROWNUMBER + internalRowNumbersIndex + " ASC";
								this.DataSource						= this.CurrentDataView;
							}
						}
					}

					// When moving down, the target index is reduced by 1, because taking the row
					// out of its old place shifts the later rows up by one.
					int 			rowIndexMoveTo		= rowIndexTo;
					if	(rowIndexTo < rowIndexFrom)
					{
						rowIndexMoveTo					= rowIndexTo;		// moving row up
					}
					else
					{
						rowIndexMoveTo					= rowIndexTo - 1;	// moving row down
					}

					// The current cell is cleared to (-1,-1) before the row is reselected. The
					// exception that can follow is logged under the SetInternalRowNumbers name.
					DataGridCell	currentCell				= this.CurrentCell;
					currentCell.ColumnNumber				= -1;
					currentCell.RowNumber					= -1;
					try
					{
						CurrentCell							= currentCell;
					}
					catch	(System.Exception excep)
					{
						this.errorLogger.LogError(MODULENAME, "SetInternalRowNumbers()", excep.Message, excep.StackTrace, excep);
					}
					currentMouseButton						= MouseButtons.Left;
					this.dataGrid_Click(new Object(), new EventArgs());
					this.unselectAllRows();
					this.SetCurrentRow(rowIndexMoveTo);

					this.Refresh();
				}
			}
			commonConvertFunctions				= null;
		}

		/// <summary>
		/// Redraws the row.
		/// </summary>
		/// <param name="rowIndex">Index of the row.</param>
		public void RedrawRow(int rowIndex)
		{
			DataGridCell			currentCell			= this.CurrentCell;
			int						rowX				= currentCell.RowNumber;
			int						colX				= currentCell.ColumnNumber;

			currentCell.RowNumber							= rowIndex;
			currentCell.ColumnNumber						= 0;
			try
			{
				this.CurrentCell							= currentCell;
				currentCell.RowNumber						= rowX;
				currentCell.ColumnNumber					= colX;
				this.CurrentCell							= currentCell;
			}
			catch	{}
		}

		/// <summary>
		/// Adds the row to chart.
		/// </summary>
		/// <summary>
		/// Adds an empty row at the end of the chart's table, in the form the chart's own AddRow
		/// takes (a rating or keyword of the module, an item of the category shown, a
		/// manufacturer), and makes it the current row, for its cells to be typed in.
		/// </summary>
		public virtual void AddRowToChart()
		{
			int moduleID = (this.currentModule != null) ? this.currentModule.currentModuleID : 0;

			switch (this.CurrentChartTypeID)
			{
				case (int)ChartTypes.Ratings:
					this.AddRow(-1, moduleID, "", "", "", "");
					break;
				case (int)ChartTypes.Keywords:
					this.AddRow(-1, moduleID, "");
					break;
				case (int)ChartTypes.CategoryItems:
					this.AddRow(-1, this.CurrentParentID, "", "", 0, "", "");
					break;
				case (int)ChartTypes.Manufacturers:
					// The maker's name is asked first: the maker's folder is made with it.
					using (ManufacturerAddEditItemView addEditItem = new ManufacturerAddEditItemView(null, "Add", this.mdiParent, this.currentModule))
					{
						if (addEditItem.ShowDialog(this) != DialogResult.OK)
						{
							return;
						}
						this.AddRow(-1, addEditItem.textBoxName.Text, addEditItem.textBoxUrl.Text, addEditItem.textBoxDescription.Text);
					}
					break;
				default:
					return;
			}

			if ((this.CurrentDataView != null) && (this.CurrentDataView.Count > 0))
			{
				// The new row is the table's last; the view shows it where its sort puts it.
				int addedRowIndex = this.getRowIndex(this.CurrentDataView.Table.Rows[this.CurrentDataView.Table.Rows.Count - 1]);
				this.SetCurrentRow(addedRowIndex);

				// The new row's name (the column after the id) is open for typing.
				if ((this.TableStyles.Count > 0) && (this.TableStyles[0].GridColumnStyles.Count > 1))
				{
					this.Focus();
					this.CurrentCell = new DataGridCell(addedRowIndex, 1);
					this.BeginEdit(this.TableStyles[0].GridColumnStyles[1], addedRowIndex);
				}
			}
			this.IsDirty = true;
		}

		/// <summary>
		/// Sets the row ID's.
		/// </summary>
		public virtual void SetRowIDs()
		{
			if (this.dataTable != null)
			{
				this.dataTable.Columns[this.COLUMNNAME_ROWID].ReadOnly = false;
				for (int i = 0; i < this.dataTable.Rows.Count; i++)
				{
					System.Data.DataRow		dataRow				= this.dataTable.Rows[i];
					dataRow[this.COLUMNNAME_ROWID]				= i + 1;
				}
				this.dataTable.Columns[this.COLUMNNAME_ROWID].ReadOnly = true;
			}
		}

		/// <summary>
		/// Sets the internal row numbers.
		/// </summary>
		public virtual string SetInternalRowNumbers()
		{
			string			internalRowNumbersIndex		= "1";
			if (shouldSetInternalRowNumbers)
			{
				if (this.CurrentDataView != null)
				{
					// The method switches between the two row-number columns. If the view is
					// already sorted by column 1, it writes to column 2, so the active sort key is
					// never the column being rewritten.
					if (this.CurrentDataView.Sort == "INTERNAL" + this.COLUMNNAME_ROWNUMBER + internalRowNumbersIndex + " ASC")
					{
						internalRowNumbersIndex					= "2";
					}
					int				number						= 1;
					if (this.CurrentDataView.Table.Columns.Contains(("INTERNAL" + this.COLUMNNAME_ROWNUMBER + internalRowNumbersIndex)))
					{
						for (int i = 0; i < this.CurrentDataView.Count; i++)
						{
							System.Data.DataRow			dataRow		= this.CurrentDataView[i].Row;
							try
							{
								if (dataRow.RowState != DataRowState.Deleted)
								{
									this.CurrentDataView[i]["INTERNAL" + this.COLUMNNAME_ROWNUMBER + internalRowNumbersIndex]	= number;
									number++;
								}
							}
							catch (System.Exception excep)
							{
								this.errorLogger.LogError(MODULENAME, "SetInternalRowNumbers()", excep.Message, excep.StackTrace, excep);
								// After one failure this instance never renumbers again, and from
								// then on it returns "0".
								this.shouldSetInternalRowNumbers		= false;
								internalRowNumbersIndex					= "0";
								break;
							}
						}
					}															
				}
			}
			return internalRowNumbersIndex;
		}

		/// <summary>
		/// Resets the row ID's.
		/// </summary>
		public virtual void ResetRowIDs()
		{
			if (this.CurrentDataView != null)
			{
				this.CurrentDataView.Table.Columns[this.COLUMNNAME_ROWNUMBER].ReadOnly = false;
				int				rowNumber				= 1;
				for (int i = 0; i < this.CurrentDataView.Count; i++)
				{
					System.Data.DataRow			dataRow	= this.CurrentDataView[i].Row;
					if (dataRow.RowState != DataRowState.Deleted)
					{
						if (System.DBNull.Value.Equals(dataRow[this.COLUMNNAME_ROWNUMBER]))
						{
							dataRow[this.COLUMNNAME_ROWNUMBER]		= rowNumber;
						}
						else if (System.Convert.ToInt32(dataRow[this.COLUMNNAME_ROWNUMBER]) != rowNumber)
						{
							dataRow[this.COLUMNNAME_ROWNUMBER]		= rowNumber;
						}
						rowNumber++;
					}
				}
				this.CurrentDataView.Table.Columns[this.COLUMNNAME_ROWNUMBER].ReadOnly = true;
			}
		}

		#endregion

		#region MATCH METHODS

		/// <summary>
		/// Adds the match.
		/// </summary>
		/// <param name="matchthreadid">The matchthreadid.</param>
		public virtual void AddMatch(int matchthreadid)
		{

		}

		/// <summary>
		/// Adds the match.
		/// </summary>
		/// <param name="rowIndex">Index of the row.</param>
		/// <param name="matchthreadid">The matchthreadid.</param>
		public virtual void AddMatch(int rowIndex, int matchthreadid)
		{

		}
		/// <summary>
		/// Adds the match.
		/// </summary>
		/// <param name="rowIndex">Index of the row.</param>
		/// <param name="matchthreadid">The matchthreadid.</param>
		/// <param name="matchbrandid">The matchbrandid.</param>
		public virtual void AddMatch(int rowIndex, int matchthreadid, int matchbrandid)
		{

		}

		/// <summary>
		/// Removes the match.
		/// </summary>
		public virtual void RemoveMatch()
		{

		}

		/// <summary>
		/// Removes the match.
		/// </summary>
		/// <param name="rowIndex">Index of the row.</param>
		public virtual void RemoveMatch(int rowIndex)
		{

		}

		/// <summary>
		/// Sets the match.
		/// </summary>
		/// <param name="rowIndex">Index of the row.</param>
		/// <param name="threadid">The threadid.</param>
		public virtual void SetMatch(int rowIndex, int threadid)
		{

		}

		/// <summary>
		/// Sets the match.
		/// </summary>
		/// <param name="rowIndex">Index of the row.</param>
		/// <param name="threadid">The threadid.</param>
		/// <param name="brandid">The brandid.</param>
		public virtual void SetMatch(int rowIndex, int threadid, int brandid)
		{

		}
		#endregion

		// ADD TABLE STYLE

		public void AddTableStyle()
		{
			if (this.TableStyles != null)
			{
				if (this.dgTableStyle != null)
				{
					this.TableStyles.Add(this.dgTableStyle);
				}
			}
		}
		#region SET STYLE

		#endregion

		#region SIZE TO CONTENT
		/// <summary>
		/// Sizes the columns to content.
		/// </summary>
		// SIZE TO CONTENT
		public void SizeColumnsToContent()
		{
			//	Create graphics object for measuring text
			System.Drawing.Graphics		gfx					= this.CreateGraphics();

			if (currentDataView != null)
			{
				System.Data.DataView		view				= currentDataView;
				System.Data.DataTable		table				= view.Table;

				//	Iterate throw every column
				for (int c = 0; c < table.Columns.Count; c++)
				{
					if (dgTableStyle != null)
					{
						if (dgTableStyle.GridColumnStyles != null)
						{
							if	(c < dgTableStyle.GridColumnStyles.Count)
							{
								System.Windows.Forms.DataGridColumnStyle	columnStyle		= dgTableStyle.GridColumnStyles[c];
								string				columnName		= columnStyle.MappingName;
								int					width			= (int) gfx.MeasureString(columnStyle.HeaderText, this.Font).Width;

								//	Iterate through every row in a current column
								for (int r = 0; r < table.Rows.Count; r++)
								{
									System.Data.DataRow			row				= table.Rows[r];
									if (row.RowState != DataRowState.Deleted)
									{
										if (row[c].ToString() != null)
										{
											if (columnName != "")
											{
												int					w				= (int) gfx.MeasureString(row[c].ToString(), this.Font).Width;
												width						= Math.Max(width, w);
											}
										}
									}
								}

								//	Update the column width
								width								= Math.Max(width, columnStyle.Width);
								// The width is the largest measured header or cell text, never
								// smaller than the current width, plus a padding of 7. For
								// example, a text 80 wide in a column of 60 becomes 87.
								columnStyle.Width					= width + 7;
							}
						}
					}
				}
				
				//	Resize the grid to accommodate contents
				//
				this.resizeGrid();
				gfx.Dispose();
			}
		}
		#endregion
		#region SET READONLY

		#endregion

		#region DATABINDING EVENT HANDLERS
		/// <summary>
		/// Handles the dataTable_RowChanged event.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="T:System.Data.DataRowChangeEventArgs"></see> instance containing the event data.</param>
		public void dataTable_RowChanged(object sender, System.Data.DataRowChangeEventArgs e)
		{
		}

		/// <summary>
		/// Handles the dataTable_ColumnChanged event.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="T:System.Data.DataColumnChangeEventArgs"></see> instance containing the event data.</param>
		public void dataTable_ColumnChanged(object sender, System.Data.DataColumnChangeEventArgs e)
		{
			if	(e.Column.ColumnName != COLUMNNAME_NAME &&
				 e.Column.ColumnName != COLUMNNAME_DISPLAYNAME)
			{
				SetStatusBar();
			}
		}
		/// <summary>
		/// Handles the dataGrid_CurrentCellChanged event.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="T:System.EventArgs"></see> instance containing the event data.</param>
		public void dataGrid_CurrentCellChanged(object sender, EventArgs e)
		{
			SetStatusBar();
			if (mdiParent != null)
			{
				if (mdiParent.ActiveMdiChild != null)
				{
					if (this.currentModule != null)
					{
						this.currentModule.Form_MdiChildActivate(new Object(), new EventArgs());
					}
				}
			}
		}
		#endregion
		#region SCROLL FUNCTIONS
		// SCROLL TO ROW
		/// <summary>
		/// Scrolls to row.
		/// </summary>
		/// <param name="theRow">The row.</param>
		public void ScrollToRow(int theRow)
		{
			try
			{
				if (DataSource != null)
				{
					if (CurrentDataView != null)
					{
						if (CurrentDataView.Table != null)
						{
							if (this.DataBindings != null)
							{
								GridVScrolled(this, new System.Windows.Forms.ScrollEventArgs(System.Windows.Forms.ScrollEventType.LargeIncrement, theRow));
							}
						}
					}
				}
			}
			catch(System.Exception excep)
			{
				string			exception		= excep.Message;
				string			stackTrace		= excep.StackTrace;
			}	
		}

		#endregion
		#region SELECTION

		// UNSELECT ALL ROWS
		/// <summary>
		/// Unselects all rows.
		/// </summary>
		public void unselectAllRows()
		{
			this.ResetSelection();
		}

		/// <summary>
		/// Unselects all rows except the given one.
		/// </summary>
		/// <param name="rowIndex">Index of the row.</param>
		public void unselectAllRows(int rowIndex)
		{
			if (CurrentDataView != null)
			{
				if(rowIndex >= CurrentDataView.Count)
				{
					rowIndex			= CurrentDataView.Count - 1;
				}

				for (int i = 0; i < CurrentDataView.Count; i++)
				{
					if (i != rowIndex)
					{
						UnSelect(i);
					}
				}
			}
		}


		// SELECT ALL ROWS
		/// <summary>
		/// Selects every row of the current view.
		/// </summary>
		public void SelectAllRows()
		{
			if (CurrentDataView != null)
			{
				for (int i = 0; i < CurrentDataView.Count; i++)
				{
					Select(i);
				}
			}
		}

		#endregion

		#region CLEAR ROWS
		/// <summary>
		/// Empties the grid: every row is removed, and the removal is recorded for undo.
		/// </summary>
		public virtual void ClearRows()
		{
			this.SelectAllRows();
			string			undoData				= this.getUndoMetaData() + this.getUndoDataForSelectedRows();
			string			redoData				= undoData;
			this.AddToUndoRedoList(this.undoRedo_ActionIndex_ClearRows, undoData, redoData);
			this.IsDirty				= true;
			this.EnableMenuItems();

			if (this.dataTable != null)
			{
				this.dataTable.Clear();
			}
		}

		/// <summary>
		/// Position of the named column in a row copied with GetDataFromRow once its first field
		/// (the row's own id) is dropped, as the Edit menu keeps copied rows; -1 for a column the
		/// grid does not have.
		/// </summary>
		public int getColumnIndexByName(string columnName)
		{
			int				columnIndex			= -1;

			if (this.dataTable != null)
			{
				int			tableIndex			= this.dataTable.Columns.IndexOf(columnName);
				if (tableIndex > 0)
				{
					columnIndex					= tableIndex - 1;
				}
			}
			return columnIndex;
		}

		#endregion

		#region COLOR
		/// <summary>
		/// Gets the fore color.
		/// </summary>
		/// <param name="mappingName">Name of the mapping.</param>
		/// <param name="rowNum">The row num.</param>
		/// <returns></returns>
		public System.Drawing.Color getForeColor(string mappingName, int rowNum)
		{
			System.Drawing.Color	foreColor;
			int				columnNum		= 0;
			bool			isSelectedValue;
			
			if (this.datagridController  != null)
			{
				columnNum					= datagridController.GetColumnNumberAtRow(mappingName);
			}
			isSelectedValue					= isSelected(rowNum, columnNum);
			if ((isSelectedValue == false)
				&& (CurrentCell.RowNumber == rowNum))
			{
				isSelectedValue = true;
			}

			int				columnIndex		= this.GetCurrentColumnIndex();
			bool			columnIsReadOnly	= false;
			if (this.datagridController  != null)
			{
				columnIsReadOnly		= datagridController.IsColumnReadOnly(columnIndex);
			}
			if (columnIndex < 0)
			{
				columnIsReadOnly		= true;
			}

			if (!isSelectedValue)
			{
				bool			foreColorIsReadOnly			= false;
				if (this.datagridController != null)
				{
					foreColorIsReadOnly					= datagridController.IsColumnReadOnly(columnNum);
				}
				if (foreColorIsReadOnly)
				{
					foreColor							= System.Drawing.Color.Black;
					if (this.datagridController != null)
					{
						foreColor						= this.datagridController.GetUneditableFontColor();
					}
				}
				else
				{
					foreColor							= System.Drawing.Color.Black;
					if (this.datagridController != null)
					{
						foreColor						= this.datagridController.GetEditableFontColor();
					}
				}
			}
			else
			{
				foreColor								= System.Drawing.SystemColors.ControlText;
			}
			return foreColor;
		}
		
		/// <summary>
		/// Gets the fore brush.
		/// </summary>
		/// <param name="mappingName">Name of the mapping.</param>
		/// <param name="rowNum">The row num.</param>
		/// <returns></returns>
		public System.Drawing.Brush getForeBrush(string mappingName, int rowNum)
		{
			System.Drawing.Brush	foreBrush		= new System.Drawing.SolidBrush
														(System.Drawing.SystemColors.HighlightText);
			bool			isSelectedValue;
			int				columnNum				= 0;
			
			if (this.datagridController != null)
			{
				columnNum							= datagridController.GetColumnNumberAtRow(mappingName);
			}
			isSelectedValue							= isSelected(rowNum, columnNum);
			if ((isSelectedValue == false)
				&& (CurrentCell.RowNumber == rowNum))
			{
				isSelectedValue						= true;
			}
			if (!isSelectedValue)
			{
				bool			foreBrushIsReadOnly		= false;
				if (this.datagridController != null)
				{
					foreBrushIsReadOnly				= datagridController.IsColumnReadOnly(mappingName);
				}
				if (foreBrushIsReadOnly)
				{
					foreBrush							= new System.Drawing.SolidBrush
															(System.Drawing.Color.Black);
					if(this.datagridController != null)
					{
						foreBrush						= new System.Drawing.SolidBrush
															(datagridController.GetUneditableFontColor());
					}
				}
				else
				{
					foreBrush							= new System.Drawing.SolidBrush
															(System.Drawing.Color.Black);
					if (this.datagridController != null)
					{
						foreBrush						= new System.Drawing.SolidBrush
															(datagridController.GetEditableFontColor());
					}
				}
			}
			return foreBrush;
		}
		
		/// <summary>
		/// Gets the back brush.
		/// </summary>
		/// <param name="mappingName">Name of the mapping.</param>
		/// <param name="rowNum">The row num.</param>
		/// <returns></returns>
		public System.Drawing.Brush getBackBrush(string mappingName, int rowNum)
		{
			int				columnNum		= 0;
			if (this.datagridController != null)
			{
				columnNum					= datagridController.GetColumnNumberAtRow(mappingName);
			}
			return getBackBrush(columnNum, rowNum);
		}
		
		/// <summary>
		/// Gets the back brush.
		/// </summary>
		/// <param name="columnNum">The column num.</param>
		/// <param name="rowNum">The row num.</param>
		/// <returns></returns>
		public System.Drawing.Brush getBackBrush(int columnNum, int rowNum)
		{
			System.Drawing.Brush	backBrush		= new System.Drawing.SolidBrush
														(System.Drawing.SystemColors.Highlight);
			bool			isSelectedValue			= isSelected(rowNum, columnNum);
			if ((isSelectedValue == false)
				&& (CurrentCell.RowNumber == rowNum))
			{
				isSelectedValue					= true;
			}
			if (!isSelectedValue)
			{
				backBrush						= new System.Drawing.SolidBrush
													(System.Drawing.Color.White);
			}
			return backBrush;
		}
		
		/// <summary>
		/// Determines whether the specified row num is selected.
		/// </summary>
		/// <param name="rowNum">The row num.</param>
		/// <param name="columnNum">The column num.</param>
		/// <returns>
		/// <c>true</c> if the specified row num is selected; otherwise, <c>false</c>.
		/// </returns>
		protected  bool isSelected(int rowNum, int columnNum)
		{
			bool			isSelectedValue				= false;
			string			exceptionMessage;
			string			stackTrace;

			if (currentDataView != null)
			{
				if (rowNum < currentDataView.Count)
				{
					try
					{
						if (IsSelected(rowNum))
						{
							isSelectedValue				= true;
						}
					}
					catch (System.Exception excep)
					{
						exceptionMessage				= excep.Message;
						stackTrace						= excep.StackTrace;
						isSelectedValue					= false;
					}
				}
			}

			return isSelectedValue;
		}
		#endregion
		#region MSG BOX

		/// <summary>
		/// Simulates the MsgBox function using standard .NET MsgBox
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="caption">The caption.</param>
		/// <param name="buttons">The buttons.</param>
		public void MsgBox(string message, string caption, System.Windows.Forms.MessageBoxButtons buttons)
		{
			CommonFormFunctions				commonFormFunctions	= new CommonFormFunctions();

			commonFormFunctions.MsgBox(this.mdiParent, message, caption, buttons);

			commonFormFunctions				= null;
		}
		#endregion
		#region STATUS BAR
		/// <summary>
		/// Sets the status bar.
		/// </summary>
		public virtual void SetStatusBar()
		{
			if (this.datagridController != null)
			{
				this.datagridController.SetStatusBar();
			}
		}

		/// <summary>
		/// Sets the status bar.
		/// </summary>
		/// <param name="description">The description.</param>
		public virtual void SetStatusBar(string description)
		{
			if (this.datagridController != null)
			{
				this.datagridController.SetStatusBar(description);
			}
		}
		#endregion

		#region FILTER
		/// <summary>
		/// Applies the filter.
		/// </summary>
		/// <param name="id">The id.</param>
		public virtual void ApplyFilter(int id)
		{
			this.ApplyFilter(id, this.shouldShowDeleted);
		}
		
		/// <summary>
		/// Applies the filter.
		/// </summary>
		/// <param name="id">The id.</param>
		/// <param name="showDeleted">if set to <c>true</c> [show deleted].</param>
		public virtual void ApplyFilter(int id, bool showDeleted)
		{
			// The rows of the parent with this id; the rows flagged deleted only when asked for.
			this.CurrentParentID					= id;
			this.shouldShowDeleted					= showDeleted;
			this.rowFilter							= "";
			if (this.dataTable != null)
			{
				if (this.dataTable.Columns.Contains(this.COLUMNNAME_PARENTID) == true)
				{
					this.rowFilter					= "Convert(" + this.COLUMNNAME_PARENTID + ", 'System.Int32') = " + id;
				}
				if (!showDeleted && this.dataTable.Columns.Contains(this.COLUMNNAME_ISDELETED) == true)
				{
					if (this.rowFilter != "")
					{
						this.rowFilter				+= " and ";
					}
					this.rowFilter					+= "Convert(" + this.COLUMNNAME_ISDELETED + ", 'System.Boolean') = false";
				}
			}
			if (this.CurrentDataView != null)
			{
				this.CurrentDataView.RowFilter		= this.rowFilter;
				// Bound again, as UndoRedoHandler.apply does: under Mono a grid bound to a view that
				// went empty lays out none of the rows that come back, and a click on them throws.
				this.SetDataBinding(null, "");
				this.SetDataBinding(this.CurrentDataView, "");
			}
			if (this.datagridController != null)
			{
				this.datagridController.CurrentParentID	= id;
				this.datagridController.CurrentShowDeleted	= showDeleted;
			}

			try
			{
				if (this.CurrentDataView != null)
				{
					if (this.CurrentDataView.Count > 0)
					{
						this.SetCurrentRow(0);
						this.ScrollToRow(0);
						this.SetStatusBar();
						this.setRowsToMinimumHeight();
					}
				}
			}
			catch (System.Exception excep)
			{
				this.errorLogger.LogError(MODULENAME, "ApplyFilter()", excep.Message, excep.StackTrace, excep);
			}
		}

		/// <summary>
		/// Applies the filter.
		/// </summary>
		/// <param name="showDeleted">if set to <c>true</c> [show deleted].</param>
		public virtual void ApplyFilter(bool showDeleted)
		{
			if (this.datagridController != null)
			{
				this.datagridController.ApplyFilter(showDeleted);
				this.dataTable						= this.datagridController.dataTable;
				this.CurrentDataView				= this.datagridController.CurrentDataView;
				this.SetDataBinding(this.CurrentDataView, "");
			}

			try
			{
				if (this.CurrentDataView != null)
				{
					if (this.CurrentDataView.Count > 0)
					{
						this.SetCurrentRow(0);
						this.ScrollToRow(0);
						this.SetStatusBar();
						this.setRowsToMinimumHeight();
					}
				}
			}
			catch (System.Exception excep)
			{
				this.errorLogger.LogError(MODULENAME, "ApplyFilter()", excep.Message, excep.StackTrace, excep);
			}
		}

		#endregion
		#region MENU

		/// <summary>
		/// Enables the menu items.
		/// </summary>
		public virtual void EnableMenuItems()
		{
			this.EnableMenuItems_File(this.IsDirty);
			this.EnableMenuItems_Edit();
			this.EnableMenuItems_Tools();
		}

		/// <summary>
		/// Enables the menu items.
		/// </summary>
		/// <param name="isDirty">if set to <c>true</c> [is dirty].</param>
		public virtual void EnableMenuItems(bool isDirty)
		{
			this.EnableMenuItems_File(this.IsDirty);
			this.EnableMenuItems_Edit();
			this.EnableMenuItems_Tools();
		}

		/// <summary>
		/// Enables the menu items_ file.
		/// </summary>
		/// <param name="isDirty">if set to <c>true</c> [is dirty].</param>
		public virtual void EnableMenuItems_File(bool isDirty)
		{
			if (this.datagridController != null)
			{
				this.datagridController.EnableMenuItems_File(isDirty);
			}
		}

		/// <summary>
		/// Enables the menu items_ edit.
		/// </summary>
		public virtual void EnableMenuItems_Edit()
		{
			if (this.datagridController != null)
			{
				this.datagridController.EnableMenuItems_Edit(this.CurrentDataView);
			}
		}

		/// <summary>
		/// Enables the menu items_ tools.
		/// </summary>
		public virtual void EnableMenuItems_Tools()
		{
			if (this.datagridController != null)
			{
				this.datagridController.EnableMenuItems_Tools();
			}
		}

		/// <summary>
		/// Enables the menu items_ tools_ system tables.
		/// </summary>
		public virtual void EnableMenuItems_Tools_SystemTables()
		{
			if (this.datagridController != null)
			{
				this.datagridController.EnableMenuItems_Tools_SystemTables();
			}
		}
		#endregion
		#region PRINT

		/// <summary>
		/// Prints the specified sender.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="T:System.Drawing.Printing.PrintPageEventArgs"></see> instance containing the event data.</param>
		/// <param name="pageSetupDialog">The page setup dialog.</param>
		/// <param name="printPreviewDialog">The print preview dialog.</param>
		/// <param name="printDialog">The print dialog.</param>
		/// <param name="printerSettings">The printer settings.</param>
		/// <param name="printSourceMatchHeading">if set to <c>true</c> [print source match heading].</param>
		/// <param name="pageheaderrows">The pageheaderrows.</param>
		public void Print(object sender, System.Drawing.Printing.PrintPageEventArgs e, System.Windows.Forms.PageSetupDialog pageSetupDialog, 
			System.Windows.Forms.PrintPreviewDialog printPreviewDialog, System.Windows.Forms.PrintDialog printDialog, System.Drawing.Printing.PrinterSettings printerSettings,
			bool printSourceMatchHeading, string[,] pageheaderrows)
		{
			this.printSourceMatchHeading		= printSourceMatchHeading;
			this.pageHeaderRows					= pageheaderrows;
			if (this.dataGridPrint == null)	
			{
				this.dataGridPrint					= new DatagridViewPrintView(this, pageSetupDialog, printPreviewDialog, printDialog, printerSettings, this.pageHeaderRows, this.currentModule);
			}
			this.dataGridPrint.Print(sender, e, printSourceMatchHeading);
			// The print helper is kept across pages and is released only after the last page, so
			// that it keeps its page position.
			if (!e.HasMorePages)
			{
				this.dataGridPrint					= null;
			}
		}

		/// <summary>
		/// Sets the header info.
		/// </summary>
		public virtual void setHeaderInfo()
		{
			if (this.datagridController != null)
			{
				this.datagridController.SetHeaderInfo();
				this.pageHeaderRows				= this.datagridController.pageHeaderRows;
			}
		}
		#endregion

		#region ROW LIMIT
		public bool AddRowPermitted(int rowLimit)
		{
			// DisplayRowLimitExceededMessage always returns true, so the add still goes ahead
			// after the message is shown.
			bool				isAddRowPermitted	= IsAddRowPermitted(rowLimit);
			if (!isAddRowPermitted)
			{
				isAddRowPermitted					= DisplayRowLimitExceededMessage();
			}
			return isAddRowPermitted;
		}

		public bool IsAddRowPermitted(int rowLimit)
		{
			bool				isAddRowPermitted	= true;

			if (rowLimit != 0)
			{
				if (this.currentModule != null)
				{
					if (this.currentModule.currentMode == easyModule.Mode.Trial)
					{
						if ((this.currentChartType == IDatagridView.ChartTypes.CategoryItems) ||
							(this.currentChartType == IDatagridView.ChartTypes.SewingPatterns))
						{
							// The check uses "greater than", so a trial Category Items or Sewing Patterns
							// grid accepts adds until it already holds more than rowLimit rows. A
							// rowLimit of 0 means unlimited.
							if (this.dataTable.Rows.Count	> rowLimit)
							{
								isAddRowPermitted			= false;
							}
						}
					}
				}
			}

			return isAddRowPermitted;
		}

		public bool DisplayRowLimitExceededMessage()
		{
			string				message						= "";
			System.Windows.Forms.DialogResult result;
			string				caption;
			CommonFormFunctions		commonFormFunctions			= new CommonFormFunctions();

			if (this.currentModule != null)
			{
				if	(this.currentModule.moduleConfig_Module != null)
				{
					message						= this.currentModule.moduleConfig_Module.RowLimit_Message;
				}
			}
			
			caption								= "Row Limit Exceeded";
			result								= commonFormFunctions.MsgBox(this, message, caption, MessageBoxButtons.OK);
			commonFormFunctions					= null;
			return true;
		}

		#endregion
		#region MESSAGE
		public System.Windows.Forms.DialogResult DisplayMessage(string message, string caption)
		{
			CommonFormFunctions		commonFormFunctions			= new CommonFormFunctions();
			System.Windows.Forms.DialogResult							result						= commonFormFunctions.MsgBox(this, message, caption, MessageBoxButtons.OK);

			commonFormFunctions					= null;
			return result;
		}
		#endregion

		#region SAVE
		/// <summary>
		/// Saves this instance.
		/// </summary>
		/// <returns></returns>
		public virtual bool Save()
		{
			bool				isSaved					= false;

			// A cell still being typed in and the row's edit are ended first, as DeleteRow ends them:
			// the typed text stays in the grid's text box until then, and the row went without it.
			// A grid laying out no rows (Mono's, for rows a filter brought into a view that showed none) has no
			// cell to end, and its EndEdit throws.
			if (this.DataSource != null && this.VisibleRowCount > 0)
			{
				this.EndEdit(this.dgTableStyle.GridColumnStyles[this.CurrentCell.ColumnNumber], this.CurrentRowIndex, false);
				this.ListManager.EndCurrentEdit();
			}
			if (this.datagridController != null)
			{
				this.datagridController.currentFilePath		= this.currentFilePath;
				isSaved										= this.datagridController.Save();
			}
			return isSaved;
		}

		/// <summary>
		/// Gets the delete message.
		/// </summary>
		/// <returns></returns>
		public virtual string GetDeleteMessage()
		{
			string				message					= "";
			setCurrentSelectedRows();

			if	(datagridController	!= null)
			{
				message										= datagridController.GetDeleteMessage();
			}

			return message;
		}
		#endregion
		#region SUMMARY

		/// <summary>
		/// Gets the deleted row count.
		/// </summary>
		/// <returns></returns>
		public int GetDeletedRowCount()
		{
			int					deletedRowCount			= 0;
			CommonConvertFunctions		convertFunctions		= new CommonConvertFunctions();

			if (this.CurrentDataView != null)
			{
				for (int i = 0; i < this.CurrentDataView.Count; i++)
				{
					System.Data.DataRow		row			= this.CurrentDataView[i].Row;
					if (row.RowState == System.Data.DataRowState.Deleted)
					{
						deletedRowCount = deletedRowCount + 1;
					}
					else if (row.RowState == System.Data.DataRowState.Modified)
					{
						if (convertFunctions.ConvertStringToBoolean(row[this.COLUMNNAME_ISDELETED].ToString()))
						{
							deletedRowCount = deletedRowCount + 1;
						}
					}
				}
			}

			convertFunctions					= null;
			return deletedRowCount;
		}
		#endregion
		#region COLOR

		#endregion

		#region PROGRAM DIRECTORY
		public void SetProgramDirectory()
		{
			if (this.datagridController !=	null)
			{
				this.datagridController.SetProgramDirectory();
				this.programDirectory	= this.datagridController.programDirectory;
			}
		}
		#endregion

		#region EDITION TYPE

		public void SetCurrentEditionType()
		{
			this.CurrentEditionType			= (IDatagridView.EditionType) System.Enum.Parse(typeof(IDatagridView.EditionType), this.CurrentEditionTypeName);
		}
		#endregion

		#region ENUMS

		public enum ChartTypes
		{
			SewingPattern						= 44,
			SewingPatterns						= 45,
			CategoryItems						= 9,
			Columns								= 10,
			AvailableSewingPatterns				= 46,
			Ratings								= 17,
			Keywords							= 18,
			CategoryItemSewingPatternsChart		= 47,
			KeywordSewingPatternsChart			= 48,
			Manufacturers						= 3,
			MyInventorySewingPattern			= 49,
			MyWishListSewingPattern				= 50
		}

		public enum EditionType
		{
			Trial				= 0,
			Standard			= 1,
			Pro					= 2
		}

		#endregion

		#region VARIABLES
		// initialize variables
		
		// FIELD NAMES
		public string				COLUMNNAME_ROWID						= "ROWID";
		public string				COLUMNNAME_ROWNUMBER					= "ROWNUMBER";

		// Generic names each chart's view sets to its own table's columns in InitializeVariables.
		public string				COLUMNNAME_ID							= "SEWINGPATTERNID";
		public string				COLUMNNAME_NAME							= "SEWINGPATTERNNAME";
		public string				COLUMNNAME_DISPLAYNAME					= "SEWINGPATTERNDISPLAYNAME";
		public string				COLUMNNAME_DESCRIPTION					= "SEWINGPATTERNDESCRIPTION";
		public string				COLUMNNAME_VALUE						= "RATINGVALUE";
		public string				COLUMNNAME_WEBSITEURL					= "MANUFACTURERWEBSITEURL";
		public string				COLUMNNAME_ISDELETED					= "SEWINGPATTERNISDELETED";
		public string				COLUMNNAME_PARENTID						= "CATEGORYITEMPARENTID";
		public string				COLUMNNAME_IMAGEFILENAME				= "MODULEITEMIMAGEIMAGEFILENAME";
		public string				COLUMNNAME_EMBEDDEDIMAGE				= "MODULEITEMIMAGEEMBEDDEDIMAGE";
		public string				COLUMNNAME_LASTUPDATED					= "SEWINGPATTERNLASTUPDATED";
		public string				COLUMNNAME_MAPPINGNAME					= "COLUMNMAPPINGNAME";
		public string				COLUMNNAME_WIDTH						= "COLUMNWIDTH";
		public string				COLUMNNAME_ALIGNMENT					= "COLUMNALIGNMENT";

		// Sewing patterns
		public string				COLUMNNAME_MANUFACTURERID				= "SEWINGPATTERNMANUFACTURERID";
		public string				COLUMNNAME_SEWINGPATTERNNUMBER			= "SEWINGPATTERNNUMBER";
		public string				COLUMNNAME_SEWINGPATTERNRATINGID		= "SEWINGPATTERNRATINGID";
		public string				COLUMNNAME_RATINGID						= "SEWINGPATTERNRATINGID";
		public string				COLUMNNAME_RATINGNAME					= "RATINGNAME";

		// Category items
		public string				COLUMNNAME_CATEGORYITEMCATEGORYID		= "CATEGORYITEMCATEGORYID";
		public string				COLUMNNAME_CATEGORYITEMNAME				= "CATEGORYITEMNAME";
		public string				COLUMNNAME_CATEGORYITEMDESCRIPTION		= "CATEGORYITEMDESCRIPTION";
		public string				COLUMNNAME_CATEGORYITEMPARENTID			= "CATEGORYITEMPARENTID";
		public string				COLUMNNAME_CATEGORYITEMIMAGEFILENAME	= "CATEGORYITEMIMAGEFILENAME";
		public string				COLUMNNAME_CATEGORYITEMEMBEDDEDIMAGE	= "CATEGORYITEMEMBEDDEDIMAGE";

		#endregion
	}
}
