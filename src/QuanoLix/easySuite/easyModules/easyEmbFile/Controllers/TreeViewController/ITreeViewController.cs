/*
 * Provides the shared state and helpers for a WinForms tree of category items and embroidery
 * designs, where each TreeNode's Tag holds the DataRow the node shows. The constructors record the
 * table and module, resolve the current chart type's numeric id, and build the node image list, in
 * that order because the id lookup and the image paths read fields assigned just before them.
 * Other helpers read the module's preferences and system configuration for fonts, colors, image
 * sizes, file extensions and the program directory, and look up names and ids through data-access
 * classes, caching several lookup tables in fields. The tree searches walk TreeNodeCollections
 * depth-first and match by row id, node text or keyword links; the find-next search keeps its
 * progress between calls in foundTreeNodeNames and searchLoopCount. Members declared virtual with
 * empty or fixed bodies, such as Save, SetStatusBar and GetDeleteMessage, can be overridden by
 * derived controllers.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.Views.ThreadedProgressView;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.IOFunctions;

using QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyEmbFile.ConfigDAO;

using QuanoLix.easySuite.Controllers;

using QuanoLix.easySuite.Views.StatusBarView;

using System.Runtime.InteropServices;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.TreeViewController
{
	/// <summary>
	/// Nearly all state is public or exposed through plain get/set properties, so callers and
	/// derived controllers read and write it directly; no member here locks or synchronizes access.
	/// </summary>
	public class ITreeViewController
	{
		/// <summary>
		/// Passed as the source name to errorLogger.LogError, as FindDataRow does when a row filter
		/// fails.
		/// </summary>
		private const string MODULENAME = "ITreeViewController.cs";
		/// <summary>
		/// The Windows WM_KEYDOWN message number, 0x0100.
		/// </summary>
		private const int WM_KEYDOWN = 256;

		/// <summary>
		/// Column names are public instance fields rather than constants, so each controller
		/// instance can repoint them.
		/// </summary>
		public string COLUMNNAME_ROWID = "ROWID";
		public string COLUMNNAME_ROWNUMBER = "ROWNUMBER";

		public string COLUMNNAME_DESIGNID = "DESIGNID";
		public string COLUMNNAME_DESIGNNAME = "DESIGNNAME";
		public string COLUMNNAME_DESIGNFILELOCATION = "DESIGNFILELOCATION";
		public string COLUMNNAME_DESIGNDESCRIPTION = "DESIGNDESCRIPTION";
		public string COLUMNNAME_DESIGNEMBEDDEDIMAGE = "DESIGNEMBEDDEDIMAGE";
		public string COLUMNNAME_DESIGNLASTUPDATED = "DESIGNLASTUPDATED";
		/// <summary>
		/// Holds "DESIGNTYPEISDELETED", a different string from COLUMNNAME_ISDELETED further down,
		/// so the two cannot be swapped as column keys.
		/// </summary>
		public string COLUMNNAME_DESIGNISDELETED = "DESIGNTYPEISDELETED";
		public string COLUMNNAME_DESIGNCATEGORYITEMID = "CATEGORYITEMID";
		public string COLUMNNAME_DESIGNRATINGID = "DESIGNRATINGID";

		public string COLUMNNAME_DESIGNCATEGORYITEMNAME = "DESIGNCATEGORYITEMNAME";
		public string COLUMNNAME_DESIGNRATINGEMBEDDEDIMAGE = "DESIGNRATINGEMBEDDEDIMAGE";

		/// <summary>
		/// Generic names mapped onto the design columns; several repeat strings already used above,
		/// e.g. COLUMNNAME_ID and COLUMNNAME_DESIGNID are both "DESIGNID", and COLUMNNAME_PARENTID
		/// and COLUMNNAME_TYPEID both resolve to "CATEGORYITEMID".
		/// </summary>
		public string COLUMNNAME_ID = "DESIGNID";
		public string COLUMNNAME_NAME = "DESIGNNAME";
		public string COLUMNNAME_DISPLAYNAME = "DESIGNNAME";
		public string COLUMNNAME_FILENAME = "CATEGORYFILENAME";
		public string COLUMNNAME_DESCRIPTION = "DESIGNDESCRIPTION";
		public string COLUMNNAME_URL = "DESIGNURL";
		public string COLUMNNAME_ISDELETED = "DESIGNISDELETED";

		public string COLUMNNAME_PARENTID = "CATEGORYITEMID";
		public string COLUMNNAME_TYPEID = "CATEGORYITEMID";
		public string COLUMNNAME_EMBEDDEDIMAGE = "DESIGNEMBEDDEDIMAGE";
		public string COLUMNNAME_LASTUPDATED = "DESIGNLASTUPDATED";

		public string COLUMNNAME_MAPPINGNAME = "COLUMNMAPPINGNAME";
		public string COLUMNNAME_WIDTH = "COLUMNWIDTH";
		public string COLUMNNAME_ALIGNMENT = "COLUMNALIGNMENT";

		public string COLUMNNAME_CATEGORYITEMID = "CATEGORYITEMID";
		public string COLUMNNAME_CATEGORYITEMNAME = "CATEGORYITEMNAME";

		public string COLUMNNAME_RATINGID = "RATINGID";
		public string COLUMNNAME_RATINGNAME = "RATINGNAME";
		public string COLUMNNAME_RATINGEMBEDDEDIMAGE = "RATINGEMBEDDEDIMAGE";

		public ErrorLogger errorLogger = new ErrorLogger();
		public ThreadedProgressViewForm threadedProgressView = new ThreadedProgressViewForm();
		public bool isCancellingProgress = false;

		public int previouslySelectedRowIndex = 0;

		public bool isLoading = false;

		public int spacerLeft = 0;

		public string rowFilter = "";
		public string sort = "";

		public bool preProcessMessage = false;

		public CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

		/// <summary>
		/// Members carry explicit values, but SetChartTypeID looks a chart type up by the member's
		/// name (e.g. "AvailableDesigns"), not by these numbers.
		/// </summary>
		public enum ChartTypes
		{
			CategoryItems = 9,
			Columns = 10,
			EmbroideryDesignChart = 14,
			DesignsChart = 15,
			AvailableDesigns= 16,
			Ratings = 17,
			Keywords = 18,
			CategoryItemDesignsChart = 19
		}

		/// <summary>
		/// Holds the same number as EditionType.Pro.
		/// </summary>
		public int mode_Pro = 2;
		
		public enum TreeNodeTypes
		{
			Category,
			EmbroideryDesign
		}

		public bool doResizeHeadingColumn = false;

		public SystemUserDAO.Columns columns;
		public DataTable columnsDataTable;

		public SystemUserDAO.Categories categories;
		public DataTable categoriesDataTable;

		public DataTable categoryItemsDataTable;
		public DataTable designsDataTable;

		public DataTable chartTypesDataTable;

		public MouseButtons currentMouseButton;

		public PropertyDescriptorCollection pcol;
		/// <summary>
		/// Created only by InitializeDataSet, which wraps dataTable in a new DataSet.
		/// </summary>
		public DataSet dataSet;
		/// <summary>
		/// IsAddRowPermitted counts this table's rows; InitializeDataTable creates it only when it
		/// is still null, so an existing table is never replaced there.
		/// </summary>
		public DataTable dataTable;

		/// <summary>
		///  This is used from Grid Constrain_Tables search functionality only 
		/// </summary>
		public DataTable parentDataTable;

		public DataGridTableStyle dgTableStyle;
		public DataGrid dataGrid;

		public easyModule currentModule;

		public SuiteStatusBar suiteStatusBar;
		public Form mdiParent;

		public string currentEmbeddedImage;
		public string currentFilePath;
		
		/// <summary>
		/// Filled by SetProgramDirectory; it stays null when there is no module or system
		/// configuration, and then InitializeImageList and setCursors load nothing.
		/// </summary>
		public string programDirectory;

		/// <summary>
		/// Joined directly after programDirectory by setCursors with no separator added, e.g. a
		/// program directory of "app/" gives "app/images/DRAGMOVE.CUR", so programDirectory must
		/// end with a separator.
		/// </summary>
		private string imagesDirectory = "images/";
		private string noDropCursorFileName = "NODROP01.CUR";
		private string normalCursorFileName = "DRAGMOVE.CUR";

		/// <summary>
		/// Filled by InitializeImageList; its image order fixes the index each image gets.
		/// </summary>
		public ImageList currentImageList;

		public int nodeIndexUnderMouseToDrag;
		public int nodeIndexUnderMouseToDrop;
		public Rectangle dragBoxFromMouseDown;
		public Cursor myNoDropCursor;
		public Cursor myNormalCursor;

		public int currentDragID;
		public int currentParentDragID;

		/// <summary>
		/// Ten distinct action numbers from 0 through 9; a new action needs a number not already
		/// used here.
		/// </summary>
		public int undoRedo_ActionIndex_Text = 0;
		public int undoRedo_ActionIndex_AddRow = 1;
		public int undoRedo_ActionIndex_AddMatch = 2;
		public int undoRedo_ActionIndex_DeleteRow = 3;
		public int undoRedo_ActionIndex_RemoveMatch = 4;
		public int undoRedo_ActionIndex_RemoveMatches = 5;
		public int undoRedo_ActionIndex_ClearRows = 6;
		public int undoRedo_ActionIndex_Convert = 7;
		public int undoRedo_ActionIndex_Accept = 8;
		public int undoRedo_ActionIndex_MoveRow = 9;

		public bool IsAllExpanded = false;
		public bool IsAllCollapsed = false;

		public string currentFindText = "";

		/// <summary>
		/// Cache filled by the first hasKeyword call for the module's id and reused by later calls;
		/// set it to null to force a reload.
		/// </summary>
		public DataTable moduleItemKeywordsDataTable = null;

		/// <summary>
		/// Cache filled by the first GetKeywordIDs call and reused afterwards; set it to null to
		/// force a reload.
		/// </summary>
		public DataTable keywordsDataTable = null;

		/// <summary>
		/// Separator written after each value by getDataFromRow and around each entry in
		/// foundTreeNodeNames.
		/// </summary>
		public string delimiter = ",";
		public string undoRedoDelimiter = ";";

		/// <summary>
		/// Names already returned by the find-next search, each wrapped in the delimiter, e.g.
		/// ",rose,,tulip,"; a match whose wrapped name appears here is skipped.
		/// </summary>
		public string foundTreeNodeNames = "";
		/// <summary>
		/// Counts how many times FindNextTreeNode has restarted from the first node; only
		/// FindNextTreeNode increases it, and no member here sets it back.
		/// </summary>
		public int searchLoopCount = 0;
		/// <summary>
		/// FindNextTreeNode restarts only while searchLoopCount is below this value, so with 2 at
		/// most two restarts happen until searchLoopCount is lowered again.
		/// </summary>
		public int maxSearchLoopCount = 2;

		/// <summary>
		/// This is the number of rows the customer is allowed to add to the list. After they added these
		/// many rows, they can't add any more without buying a full version.
		/// </summary>
		public int rowLimit = 10;

		#region Properties

		private string tableName;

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

        public string GridCaptionText
        {
            get { return gridCaptionText; }
            set { gridCaptionText = value; }
        }

        /// <summary>
        /// Delegates to the current DataView; with no view the getter reports false and the setter
        /// drops the value.
        /// </summary>
        public bool AllowNew
        {
            get
            {
                bool allowNew = false;
                if (currentDataView != null)
                {
                    allowNew = currentDataView.AllowNew;
                }
                return allowNew;
            }

            set
            {
                if (currentDataView != null)
                {
                    currentDataView.AllowNew = value;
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

        /// <summary>
        /// Wraps the public rowFilter field, so the property and the field always show the same
        /// value.
        /// </summary>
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

        /// <summary>
        /// Wraps the public delimiter field, so changing it also changes the separator that
        /// getDataFromRow and the find-next searches use.
        /// </summary>
        protected string Delimiter
        {
            get { return delimiter; }
            set { delimiter = value; }
        }

        protected TreeNode[] CurrentSelectedTreeNodes
        {
            get { return currentSelectedTreeNodes; }
            set { currentSelectedTreeNodes = value; }
        }

        private int currentID;
        private int currentParentID;
        private int currentGrandparentID;
        private string currentChildIDFieldName;
        private string currentIDFieldName;
        private string currentParentIDFieldName;
        private string currentGrandparentIDFieldName;
        private string currentParentDisplayName;
        private bool currentShowDeleted;
        private string gridCaptionText;

        private bool allowAlternativeAdd;

        private string parentTableName;

        private DataViewRowState rowState;

        private DataView currentDataView;
        
        /// <summary>
        /// Public field behind the protected CurrentSelectedTreeNodes property, so outside code can
        /// reach it only through the field.
        /// </summary>
        public TreeNode[] currentSelectedTreeNodes;

        private ChartTypes currentChartType;

        /// <summary>
        /// Zero means not yet resolved; SetChartTypeID does a lookup only while it is zero.
        /// </summary>
        private int currentChartTypeID = 0;

        public ChartTypes CurrentChartType
        {
            get { return currentChartType; }
            set { currentChartType = value; }
        }

        public int CurrentChartTypeID
        {
            get { return currentChartTypeID; }
            set { currentChartTypeID = value; }
        }

        private int currentChartIndex = 0;

        public int CurrentChartIndex
        {
            get { return currentChartIndex; }
            set { currentChartIndex = value; }
        }

        
        /// <summary>
        /// Public field behind the SpacerSwatchColumnIndex property; both name the same value.
        /// </summary>
        public int spacerSwatchColumnIndex;

        public int SpacerSwatchColumnIndex
        {
            get { return spacerSwatchColumnIndex; }
            set { spacerSwatchColumnIndex = value; }
        }

        private bool isDirty = false;

        public bool IsDirty
        {
            get { return isDirty; }
            set { isDirty = value; }
        }

        /// <summary>
        /// Defaults pair with currentEditionType below: number 0, name "Trial" and
        /// EditionType.Trial all start out together, but each setter changes only its own value.
        /// </summary>
        private int currentEditionTypeNumber = 0;

        public int CurrentEditionTypeNumber
        {
            get { return currentEditionTypeNumber; }
            set { currentEditionTypeNumber = value; }
        }

        private string currentEditionTypeName = "Trial";

        public string CurrentEditionTypeName
        {
            get { return currentEditionTypeName; }
            set { currentEditionTypeName = value; }
        }

        public enum EditionType
        {
            Trial = 0,
            Standard = 1,
            Pro = 2
        }

        private EditionType currentEditionType = EditionType.Trial;

        public EditionType CurrentEditionType
        {
            get { return currentEditionType; }
            set { currentEditionType = value; }
        }

        /// <summary>
        /// This variable is used to keep track of the current node index in the FindDialog.
        /// </summary>
        private int currentNodeIndex;

        /// <summary>
        /// Rather than try to determine the node index for the current node, this property
        /// will keep track of it.
        /// </summary>
        public int CurrentNodeIndex
        {
            get { return currentNodeIndex; }
            set { currentNodeIndex = value; }
        }
		

		#endregion

		#region Constructors

		/// <summary>
		/// With no module set, SetProgramDirectory finds nothing, so this constructor leaves the
		/// image list empty.
		/// </summary>
		public ITreeViewController()
		{
			InitializeImageList();
		}

		public enum ImageSizeType
		{
			None,
			XSmall,
			Small,
			Medium,
			Large,
			XLarge
		}

		/// <summary>
		/// TableName and ParentTableName start equal; currentModule is assigned before
		/// InitializeImageList because SetProgramDirectory reads the program directory from it.
		/// </summary>
		public ITreeViewController(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule)
		{
			TableName = tableName;
			ParentTableName = tableName;
			suiteStatusBar = suitestatusbar;
			currentModule = currentmodule;
			CurrentChartType = ChartTypes.AvailableDesigns;
			SetChartTypeID();

			InitializeImageList();
		}

		/// <summary>
		/// chartTypesDataTable is assigned before SetChartTypeID, so the supplied table is searched
		/// and no load is done; passing null makes SetChartTypeID load it instead.
		/// </summary>
		public ITreeViewController(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule, Form mdiParent, DataTable categoriesdatatable, DataTable charttypesdatatable)
		{
			TableName = tableName;
			ParentTableName = tableName;
			suiteStatusBar = suitestatusbar;
			currentModule = currentmodule;
			this.mdiParent = mdiParent;
			categoriesDataTable = categoriesdatatable;
			chartTypesDataTable = charttypesdatatable;
			CurrentChartType = ChartTypes.AvailableDesigns;
			SetChartTypeID();

			InitializeImageList();
		}

		#endregion

		#region Events

		#endregion

		#region Utility

		/// <summary>
		/// Always replaces currentImageList with a new list, then fills it only when a program
		/// directory is known.
		/// </summary>
		public virtual void InitializeImageList()
		{
			currentImageList = new ImageList();
			SetProgramDirectory();

			if (!string.IsNullOrEmpty(programDirectory))
			{
				// Each Add takes the next index: clearpixel 0, closed folder 1, open folder 2, and
				// ie.ico at both 3 and 4; reordering these calls changes the image a given index
				// shows. Image.FromFile throws if a file is missing.
				System.Drawing.Image i = System.Drawing.Image.FromFile(programDirectory + "/images/clearpixel.gif");
				currentImageList.Images.Add(i);
				i = System.Drawing.Image.FromFile(programDirectory + "/images/CLSDFOLD.ICO");
				currentImageList.Images.Add(i);
				i = System.Drawing.Image.FromFile(programDirectory + "/images/OPENFOLD.ICO");
				currentImageList.Images.Add(i);
				i = System.Drawing.Image.FromFile(programDirectory + "/images/ie.ico");
				currentImageList.Images.Add(i);
				i = System.Drawing.Image.FromFile(programDirectory + "/images/ie.ico");
				currentImageList.Images.Add(i);
			}
		}

		/// <summary>
		/// Leaves programDirectory unchanged when the module or its system configuration is null;
		/// GetProgramDirectory reads the same setting but returns "" in that case and stores
		/// nothing.
		/// </summary>
		public void SetProgramDirectory()
		{
			if (currentModule != null)
			{
				if (currentModule.systemConfig_System != null)
				{
					programDirectory = currentModule.systemConfig_System.Directory_Program;
				}
			}
		}

		/// <summary>
		/// Loads categories only when both the table and the data-access object are null, so a
		/// table supplied through the constructor is kept.
		/// </summary>
		public virtual void InitializeCategoryInfo()
		{
			if (categoriesDataTable == null)
			{
				if (categories == null)
				{
					categories = new SystemUserDAO.Categories();
					categoriesDataTable = categories.Load();
				}
			}

			// Set unconditionally, whether or not anything was loaded above.
			CurrentParentID = 8;
		}

		public void InitializeDataTable()
		{
			if (dataTable == null)
			{
				dataTable = new DataTable();
			}
		}

		/// <summary>
		/// dataTable must be non-null and not already belong to another DataSet, or Tables.Add
		/// throws.
		/// </summary>
		private void InitializeDataSet()
		{
			dataSet = new DataSet();
			dataSet.Tables.Add(dataTable);
		}

		public virtual void resizeTreeViewView()
		{
		}

		/// <summary>
		/// Finds a getter named get_TreeViewViewRows by reflection, ignoring case and visibility,
		/// and calls it with no arguments; its result must be an Array. Only elements whose
		/// ToString ends in "TreeViewViewRelationshipRow" are kept. Without such a getter the list
		/// comes back empty.
		/// </summary>
		public ArrayList getTreeViewViewRowsArray()
		{
			ArrayList list = new ArrayList();

			System.Reflection.MethodInfo method = this.GetType().GetMethod("get_TreeViewViewRows", System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.FlattenHierarchy);
			if (method != null)
			{
				Array objects = (Array)method.Invoke(this, null);
				if (objects != null)
				foreach (Object obj in objects)
				{
					if (obj.ToString().EndsWith("TreeViewViewRelationshipRow"))
						list.Add(obj);
				}
			}
			return list;
		} 

		/// <summary>
		/// Does nothing without a module; otherwise the three values go to the module unchanged.
		/// </summary>
		public void AddToUndoRedoList(int actionTypeNumber, string undoData, string redoData)
		{
			if (currentModule != null)
			{
				currentModule.AddToUndoRedoList(actionTypeNumber, undoData, redoData);
			}
		}

		/// <summary>
		/// rowIndex counts rows of the view after its filter and sort, not rows of the underlying
		/// table; an index outside the view throws. Returns null when no view is set.
		/// </summary>
		public DataRow GetDataFromRow(int rowIndex)
		{
			DataRow dr = null;

			if (CurrentDataView != null)
			{
				dr = CurrentDataView[rowIndex].Row;
			}

			return dr;
		}

		/// <summary>
		/// Writes every column value followed by the delimiter, e.g. a row (5, "Rose") gives
		/// "5,Rose,"; null or deleted rows give "". Deleted rows are skipped because reading their
		/// current values throws.
		/// </summary>
		public string getDataFromRow(DataRow dataRow)
		{
			int i;
			string returnData = "";

			if (dataRow != null)
			{
				if (dataRow.RowState != DataRowState.Deleted)
				{
					// The tree's rows come from the category and design tables, not from the
					// controller's own (empty) table: the row's own columns are written.
					if (dataRow.Table != null)
					{
						for (i = 0; i < dataRow.Table.Columns.Count; i++)
						{
							if (dataRow.ItemArray.Length > i)
							{
								returnData = returnData + dataRow[i].ToString() + delimiter;
							}
						}
					}
				}
			}

			return returnData;
		}

		public string getDataFromRow(DataRowView dataRowView)
		{
			string returnData = "";

			if (dataRowView != null)
			{
				returnData = getDataFromRow(dataRowView.Row);
			}

			return returnData;
		}

		/// <summary>
		/// Returns exactly what getDataFromRow returns; neither overload leaves out any column.
		/// </summary>
		public string getDataFromRowWithoutRowIndex(DataRow dataRow)
		{
			string returnData = getDataFromRow(dataRow);
			return returnData;
		}

		public string getDataFromRowWithoutRowIndex(DataRowView dataRowView)
		{
			string returnData = getDataFromRow(dataRowView);
			return returnData;
		}

		public string getDataFromTreeNode(TreeNode treeNode)
		{
			string returnData = "";
			
			if (treeNode != null)
			{
				// The Tag must be a DataRow or null; any other object makes this cast throw.
				DataRow dataRow = (DataRow)treeNode.Tag;
				returnData = getDataFromRow(dataRow);
			}

			return returnData;
		}

		/// <summary>
		/// Turns findText into a LIKE pattern, selects undeleted matching design rows in the view's
		/// sort order, then prefers a row by exact name, then by name prefix, then by substring.
		/// findText must not be null.
		/// </summary>
		public DataRow FindDataRow(string findText)
		{
			DataRow dataRow = null;

			Designs designs = new Designs();

			string sFilter;
			string newFindText = findText;
			// Maps "?" to "_" and "*" to "%", and drops single quotes so the text cannot close the
			// quoted literal in the filter.
			newFindText = newFindText.Replace("?","_");
			newFindText = newFindText.Replace("*","%");
			newFindText = newFindText.Replace("'","");

			// Appends a trailing "%" unless one is there, e.g. "ro*se" becomes "ro%se%"; an empty
			// findText stays empty and gets no "%".
			if (newFindText.Length > 0)
			{
				if (newFindText.Substring(newFindText.Length - 1,1) != "%")
				{
					newFindText = newFindText + "%";
				}
			}

			sFilter = designs.FIELD_DESIGNNAME + " LIKE '" + newFindText + "' AND Convert(" + designs.FIELD_DESIGNISDELETED + ", 'System.Boolean') = false";
			string sortMask = "";
			DataRow[] rowArray = null;
			if (CurrentDataView != null)
			{
				sortMask = CurrentDataView.Sort;
				try
				{
					// A filter Select can throw on a malformed pattern; the error is logged and
					// rowArray stays null, so the method returns null.
					rowArray = CurrentDataView.Table.Select(sFilter, sortMask);
				}
				catch (Exception e)
				{
					errorLogger.LogError(MODULENAME, "FindDataRow(string findText)", e.Message, e.StackTrace, e);
				}
			}

			if (rowArray != null)
			{
				// Each row is tested by exact name (ignoring case), then name prefix (ignoring
				// case), then substring (case-sensitive), and the first row passing any test is
				// taken; rows are visited in the view's sort order.
				foreach (DataRow tempDataRow in rowArray)
				{
					if (tempDataRow[designs.FIELD_DESIGNNAME].ToString().ToLower() == findText.ToLower())
					{
						dataRow = tempDataRow;
						break;
					}
					else
					{
						if (tempDataRow[designs.FIELD_DESIGNNAME].ToString().Length >= findText.Length)
						{
							if (tempDataRow[designs.FIELD_DESIGNNAME].ToString().Substring(0, findText.Length).ToLower() == findText.ToLower())
							{
								dataRow = tempDataRow;
								break;
							}
							else
							{
								if (tempDataRow[designs.FIELD_DESIGNNAME].ToString().IndexOf(findText) != -1)
								{
									dataRow = tempDataRow;
									break;
								}
							}
						}
						
						if (tempDataRow[designs.FIELD_DESIGNNAME].ToString().Length >= findText.Length)
						{
							string designName = tempDataRow[designs.FIELD_DESIGNNAME].ToString().Substring(0,findText.Length).ToLower();

							if (tempDataRow[designs.FIELD_DESIGNNAME].ToString().Substring(0, findText.Length).ToLower() == findText.ToLower())
							{
								dataRow = tempDataRow;
								break;
							}
							else
							{
								if (tempDataRow[designs.FIELD_DESIGNNAME].ToString().IndexOf(findText) != -1)
								{
									dataRow = tempDataRow;
									break;
								}
							}
						}
					}
				}

				// When no row passes the tests, the first selected row is returned; an empty
				// selection gives null.
				if (dataRow == null)
				{
					if (rowArray.Length > 0)
					{
						dataRow = rowArray[0];
					}
				}
			}
			designs = null;

			return dataRow;
		}

		/// <summary>
		/// Returns the CurrentNodeIndex property from this iteration of the controller.
		/// </summary>
		public int getNodeIndex()
		{
			return CurrentNodeIndex;
		}

		/// <summary>
		/// Returns the index of the tree node within the collection of its parent.
		/// </summary>
		/// <param name="treeNode">This is the treeNode from which to take the index position.</param>
		public int getNodeIndex(TreeNode treeNode)
		{
			int i = 0;

			if (treeNode != null)
			{
				// Index is the position among siblings only, so nodes at different depths can
				// share it; a null node also gives 0.
				i = treeNode.Index;
			}

			return i;			
		}

		public void ScrollToRow(int theRow)
		{

		}
    	
		/// <summary>
		/// Both arguments are ignored; the result is always the editable font color.
		/// </summary>
		public Color getForeColor(string mappingName, int rowNum)
		{
			Color foreColor = SystemColors.ControlText;
			foreColor = GetEditableFontColor();
			return foreColor;
		}
		
		/// <summary>
		/// The first brush is disposed at once and replaced; the caller owns the returned brush and
		/// must dispose it.
		/// </summary>
		public Brush getForeBrush(string mappingName, int rowNum)
		{
			Brush brush = new SolidBrush(SystemColors.HighlightText); 
			brush.Dispose();
			brush = new SolidBrush(GetEditableFontColor());
			return brush;
		}

		/// <summary>
		/// Uses mdiParent as the owner window, unlike DisplayMessage and
		/// DisplayRowLimitExceededMessage, which pass null.
		/// </summary>
		public void MsgBox(string message, string caption, MessageBoxButtons buttons)
		{
			CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
			commonFormFunctions.MsgBox(mdiParent, message, caption, buttons);
			commonFormFunctions = null;
		}

		/// <summary>
		/// Returns null with no module, no preferences, or a font size of zero or less, so callers
		/// must handle null. The size goes through decimal into float.
		/// </summary>
		public Font GetEditableFont()
		{
			Font newFont = null;

			if (currentModule != null)
			{
				if (currentModule.systemPreference != null)
				{
					if (currentModule.systemPreference.EditableFontSize > 0)
					{
						newFont = new Font(currentModule.systemPreference.EditableFontName, (float)Convert.ToDecimal(currentModule.systemPreference.EditableFontSize), commonFormatFunctions.CFontStyle(currentModule.systemPreference.EditableFontStyle));
					}
				}
			}

			return newFont;
		}

		public Font GetUneditableFont()
		{
			Font newFont = null;

			if (currentModule != null)
			{
				if (currentModule.systemPreference != null)
				{
					if (currentModule.systemPreference.UneditableFontSize > 0)
					{
						newFont = new Font(currentModule.systemPreference.UneditableFontName, (float)Convert.ToDecimal(currentModule.systemPreference.UneditableFontSize), commonFormatFunctions.CFontStyle(currentModule.systemPreference.UneditableFontStyle));
					}
				}
			}

			return newFont;
		}

		/// <summary>
		/// Starts from an empty Color, which is returned when no module or preferences are
		/// available.
		/// </summary>
		public Color GetEditableFontColor()
		{
			Color newColor;
			newColor = new Color();

			if (currentModule != null)
			{
				if (currentModule.systemPreference != null)
				{
					newColor = commonFormatFunctions.CFontColor(currentModule.systemPreference.EditableFontColor);
				}
			}

			return newColor;
		}

		public Color GetUneditableFontColor()
		{
			Color newColor;
			newColor = new Color();

			if (currentModule != null)
			{
				if (currentModule.systemPreference != null)
				{
					newColor = commonFormatFunctions.CFontColor(currentModule.systemPreference.UneditableFontColor);
				}
			}

			return newColor;
		}

		/// <summary>
		/// Compares the preference ignoring case, e.g. "large" gives Large; an empty, missing or
		/// unknown value gives Medium.
		/// </summary>
		public ImageSizeType GetImageSizeType()
		{
			ImageSizeType imageSizeType = ImageSizeType.Medium;

			if (currentModule != null)
			{
				if (currentModule.modulePreference != null)
				{
					string ist = currentModule.modulePreference.TreeImageSizeType;				

					if (!string.IsNullOrEmpty(ist))
					{
						switch (ist.ToUpper())
						{
							case "XSMALL":
								imageSizeType = ImageSizeType.XSmall;
								break;
							case "SMALL":
								imageSizeType = ImageSizeType.Small;
								break;
							case "MEDIUM":
								imageSizeType = ImageSizeType.Medium;
								break;
							case "LARGE":
								imageSizeType = ImageSizeType.Large;
								break;
							case "XLARGE":
								imageSizeType = ImageSizeType.XLarge;
								break;
							default:
								imageSizeType = ImageSizeType.Medium;
								break;
						}
					}
				}
			}

			return imageSizeType;
		}

		/// <summary>
		/// Maps sizes to square pixels: 16, 32, 48, 64 and 128; None and any other value fall to
		/// 48x48.
		/// </summary>
		public Size GetImageSize()
		{
			Size imageSize = new Size(0, 0);

			switch (GetImageSizeType())
			{
				case ImageSizeType.XSmall:
					imageSize = new Size(16, 16);
					break;
				case ImageSizeType.Small:
					imageSize = new Size(32, 32);
					break;
				case ImageSizeType.Medium:
					imageSize = new Size(48, 48);
					break;
				case ImageSizeType.Large:
					imageSize = new Size(64, 64);
					break;
				case ImageSizeType.XLarge:
					imageSize = new Size(128, 128);
					break;
				default:
					imageSize = new Size(48, 48);
					break;
			}

			return imageSize;
		}

		/// <summary>
		/// Returns 0 for id 0 or a design not found; a null category item value converts to "" and
		/// makes Convert.ToInt32 throw.
		/// </summary>
		public int GetCategoryItemID(int embroideryDesignid)
		{
			int categoryid=0;

			if (embroideryDesignid!=0)
			{
				Designs embroideryDesigns = new Designs();
				DataRow dr = embroideryDesigns.Find(embroideryDesignid);
				if (dr!=null)
				{
					categoryid=Convert.ToInt32(dr[embroideryDesigns.FIELD_DESIGNCATEGORYITEMID].ToString());
				}
				embroideryDesigns = null;
				dr = null;
			}
			return categoryid;
		}


		// This method pad either use the find method in the dataaccess layer
		// or the categories datatable as it was loaded in the application.
		public string GetCategoryItemDisplayName(int categoryItemID)
		{
			string itemdisplayname="";

			if (categoryItemID!=0)
			{
				CategoryItems categoryitem = new CategoryItems();

				if (categoryItemsDataTable == null)
				{
					categoryItemsDataTable = categoryitem.Load();
				}

				// Searches the cached table first; a miss reloads the cache and tries once more,
				// so an item absent from an older copy can still be found. The reloaded table
				// replaces the cache.
				DataRow dr = categoryitem.Find(categoryItemsDataTable, categoryItemID);

				if (dr!=null)
				{
					itemdisplayname=dr[categoryitem.FIELD_CATEGORYITEMNAME].ToString();
				}
				else
				{
					categoryItemsDataTable = categoryitem.Load();
					dr = categoryitem.Find(categoryItemsDataTable, categoryItemID);
					if (dr!=null)
					{
						itemdisplayname=dr[categoryitem.FIELD_CATEGORYITEMNAME].ToString();
					}
				}
				categoryitem = null;
				dr=null;
			}

			return itemdisplayname;
		}

		/// <summary>
		/// Returns "" for id 0 or a design that is not found.
		/// </summary>
		public string GetEmbroideryDesignName(int embroideryDesignID)
		{
			string embroideryDesignName="";

			if (embroideryDesignID!=0)
			{
				Designs embroideryDesigns = new Designs();
				DataRow dr = embroideryDesigns.Find(embroideryDesignID);
				if (dr!=null)
				{
					embroideryDesignName=dr[embroideryDesigns.FIELD_DESIGNNAME].ToString();
				}
				embroideryDesigns = null;
				dr = null;
			}
			return embroideryDesignName;
		}

		/// <summary>
		/// Checks the row's columns first, so a row without a design id column, such as a category
		/// item row, gives 0 instead of an indexer exception; a null row also gives 0.
		/// </summary>
		public int GetEmbroideryDesignID(DataRow dataRow)
		{
			int embroideryDesignID = 0;

			Designs embroideryDesigns = new Designs();

			if (dataRow != null)
			{
				foreach (DataColumn dataColumn in dataRow.Table.Columns)
				{
					if (dataColumn.ColumnName == embroideryDesigns.FIELD_DESIGNID)
					{
						embroideryDesignID = Convert.ToInt32(dataRow[embroideryDesigns.FIELD_DESIGNID].ToString());
						break;
					}
				}
			}
			embroideryDesigns = null;

			return embroideryDesignID;
		}

		/// <summary>
		/// Same column check as GetEmbroideryDesignID, returning 0 when the row lacks the category
		/// item column.
		/// </summary>
		public int GetEmbroideryDesignCategoryItemID(DataRow dataRow)
		{
			int categoryitemid = 0;

			Designs embroideryDesigns = new Designs();

			if (dataRow != null)
			{
				foreach (DataColumn dataColumn in dataRow.Table.Columns)
				{
					if (dataColumn.ColumnName == embroideryDesigns.FIELD_DESIGNCATEGORYITEMID)
					{
						categoryitemid = Convert.ToInt32(dataRow[embroideryDesigns.FIELD_DESIGNCATEGORYITEMID].ToString());
						break;
					}
				}
			}
			embroideryDesigns = null;

			return categoryitemid;
		}

		public virtual void SetStatusBar()
		{
		}

		/// <summary>
		/// Resolves only while the id is still 0, so changing CurrentChartType afterwards leaves
		/// the old id until CurrentChartTypeID is set back to 0. A type that is not found leaves
		/// the id at 0.
		/// </summary>
		public void SetChartTypeID()
		{
			if (currentChartTypeID == 0)
			{
				ConfigDAO.ChartTypes charttypes = new ConfigDAO.ChartTypes();
				if (chartTypesDataTable == null)
				{
					chartTypesDataTable = charttypes.Load();
				}

				// The enum member's name is the lookup key, e.g. ChartTypes.AvailableDesigns
				// searches for "AvailableDesigns".
				DataRow dr = charttypes.Find(chartTypesDataTable, currentChartType.ToString());

				if (dr != null)
				{
					currentChartTypeID = Convert.ToInt32(dr[charttypes.FIELD_CHARTTYPEID].ToString());
				}

				dr = null;
				charttypes = null;
			}
		}

		/// <summary>
		/// Determines whether row creation is permitted using the indicated RowLimit. This method depends upon another
		/// method which uses an additional object, datatable, and integer value indicating the rowlimit.
		/// </summary>
		/// <param name="rowLimit">A value representing the maximum allowed rows according to the settings imposed by the program license.</param>
		/// <remarks>The value is a hard value since the license may only be one choice while the row limit is a second choice.</remarks>
		public bool AddRowPermitted(int rowLimit)
		{
			// When the check refuses, the limit message is shown and its return value becomes this
			// method's result.
			bool allowAdd = IsAddRowPermitted(rowLimit);

			if (!allowAdd)
			{
				allowAdd = DisplayRowLimitExceededMessage();
			}
			return allowAdd;
		}


		/// <summary>
		/// Determines whether a new row is permitted in the current application mode.
		/// </summary>
		/// <param name="rowLimit">This is an integer representation of the row limitation. This is not a hard number since the row limit is a hope that the client may want to exceed. This integer is suggested by the code.</param>
		public bool IsAddRowPermitted(int rowLimit)
		{
			// A rowLimit of 0 turns the check off; the limit applies only in trial mode and only
			// for EmbroideryDesignChart.
			bool allowAdd = true;

			if (rowLimit != 0)
			{
				if (currentModule != null)
				{
					if (currentModule.currentMode == easyModule.Mode.Trial)
					{
						if (currentChartType == ChartTypes.EmbroideryDesignChart)
						{
							if (dataTable != null)
							{
								// Compares with ">", so with a limit of 10 a table of 10 rows
								// still allows an add and 11 rows refuse it.
								if (dataTable.Rows.Count > rowLimit)
								{
									allowAdd = false;
								}
							}
						}
					}
				}
			}

			return allowAdd;
		}

		/// <summary>
		/// Displays a simple message specifying that the number of rows has exceeded the limitation imposed.
		/// </summary>
		/// <remarks>A row limit is imposed in the evaluation mode.</remarks>
		public bool DisplayRowLimitExceededMessage()
		{
			CommonFormFunctions commonFormFunctions = new CommonFormFunctions();

			string message = "";

			if (currentModule != null)
			{
				if (currentModule.moduleConfig_Module != null)
				{
					message = currentModule.moduleConfig_Module.RowLimit_Message;
				}
			}

			string caption = "Row Limit Exceeded";
			commonFormFunctions.MsgBox(null, message, caption, MessageBoxButtons.OK);

			commonFormFunctions = null;

			return true;
		}

		/// <summary>
		/// Displays a message.
		/// </summary>
		/// <param name="message">Text to display</param>
		/// <param name="caption">Caption to display</param>
		public DialogResult DisplayMessage(string message, string caption)
		{
			CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
			DialogResult dialogResult = commonFormFunctions.MsgBox(null, message, caption, MessageBoxButtons.OK);
			commonFormFunctions = null;

			return dialogResult;
		}

		/// <summary>
		/// Unlike SetChartTypeID this looks up by name without a cached table and stores nothing.
		/// </summary>
		private int GetChartTypeID(string chartName)
		{

			int charttypeid = 0;

			ConfigDAO.ChartTypes charttypes = new ConfigDAO.ChartTypes();					
			DataRow dr = charttypes.Find(chartName);

			if (dr != null)
			{
				charttypeid = Convert.ToInt32(dr[charttypes.FIELD_CHARTTYPEID].ToString());
			}

			charttypes = null;
			dr = null;

			return charttypeid;
		}

		/// <summary>
		/// Base version saves nothing and reports success.
		/// </summary>
		public virtual bool Save(DataTable datatable)
		{
			return true;
		}

		/// <summary>
		/// Any string Convert.ToInt32 accepts counts, including surrounding spaces (" 12 " is
		/// true); "1.5" or a value past the Int32 range is false, and a null string converts to 0,
		/// so it counts as a number.
		/// </summary>
		public bool isNumber(string numberText)
		{
			try
			{
				int i = Convert.ToInt32(numberText);
				return true;
			}
			catch 
			{
                return false;
			}
		}
		
		/// <summary>
		/// Matches ignoring case: "true" or "1" give true, anything else, e.g. "Yes", gives false;
		/// a null string throws.
		/// </summary>
		public bool ConvertStringToBoolean(string booleanString)
		{
			bool booleanvalue = false;

			if (booleanString.ToLower() == "true")
			{
				booleanvalue = true;
			}
			else if (booleanString.ToLower() == "false")
			{
				booleanvalue = false;
			}
			else if (booleanString.ToLower() == "1")
			{
				booleanvalue = true;
			}
			else if (booleanString.ToLower() == "0")
			{
				booleanvalue = false;
			}

			return booleanvalue;
		}

		/// <summary>
		/// Produces lowercase "true" or "false", unlike bool.ToString, which capitalizes.
		/// </summary>
		public string ConvertBooleanToString(bool boolean)
		{
			string booleanvalue = "false";

			if (boolean == true)
			{
				booleanvalue = "true";
			}
			else if (boolean == false)
			{
				booleanvalue = "false";
			}

			return booleanvalue;
		}

		public virtual string GetDeleteMessage()
		{
			string deleteMessage = "";

			return deleteMessage;
		}

		public int getCategoryID(string categoryName)
		{
			int categoryid = 0;

			// This local hides the categories field, so the field is not set here.
			Categories categories = new Categories();

			// Reloads when the cached table is missing or has no columns, then searches it by
			// category name; a name that is not found gives 0.
			if (categoriesDataTable == null || categoriesDataTable.Columns.Count == 0)
			{
				categoriesDataTable = categories.Load();
			}
			DataRow dr = categories.Find(categoriesDataTable, categoryName);

			if (dr != null)
			{
				categoryid = Convert.ToInt32(dr[categories.FIELD_CATEGORYID].ToString());
			}
			categories = null;

			return categoryid;
		}

		/// <summary>
		/// Needs programDirectory set first, as InitializeImageList does through
		/// SetProgramDirectory; new Cursor throws if a cursor file is missing.
		/// </summary>
		public void setCursors()
		{
			if (!string.IsNullOrEmpty(programDirectory))
			{
				if (!string.IsNullOrEmpty(imagesDirectory))
				{
					myNormalCursor = new Cursor(programDirectory + imagesDirectory + normalCursorFileName);
					myNoDropCursor = new Cursor(programDirectory + imagesDirectory + noDropCursorFileName);
				}
			}
		}

		public void setCursor(Cursor cursor)
		{
			if (mdiParent != null)
			{
				mdiParent.Cursor = cursor;
			}
		}

		/// <summary>
		/// The cursor and the status text are updated independently, each only when its target
		/// exists.
		/// </summary>
		public void setCursor(Cursor cursor, string currentProcessText)
		{
			if(mdiParent != null)
			{
	      		mdiParent.Cursor = cursor;
			}

			if (suiteStatusBar != null)
			{
    			suiteStatusBar.UpdateCurrentProcessPanel(currentProcessText);
			}
		}

		/// <summary>
		/// Depth-first search for a node whose row id equals parentid, comparing design ids for
		/// DESIGN rows and category item ids for CATEGORYITEM rows, so a design and a category item
		/// with the same id both match and the first one reached wins. Nodes with a null Tag, or
		/// rows from other tables or without the id column, are skipped along with their children.
		/// </summary>
		public TreeNode FindTreeNode(TreeNodeCollection nodes, int parentid)
		{
			TreeNode resultTreeNode = null;

            Designs designs = new Designs();
            CategoryItems categoryItems = new CategoryItems();

			if (nodes != null)
			{
				foreach (TreeNode treeNode in nodes)
				{
					DataRow dataRow = (DataRow)treeNode.Tag;
					if (dataRow != null)
					{
						string tableName = dataRow.Table.TableName;
						switch (tableName)
						{
							case "DESIGN":
								if (dataRow.Table.Columns.Contains(designs.FIELD_DESIGNID))
								{
                                    if (Convert.ToInt32(dataRow[designs.FIELD_DESIGNID].ToString()) == parentid)
                                    {
                                        resultTreeNode = treeNode;
                                        // This break only leaves the switch; the result check
                                        // after the switch stops the loop.
                                        break;
                                    }
                                    else
                                    {
                                        resultTreeNode = FindTreeNode(treeNode.Nodes, parentid);
                                    }
                                }
								break;
                            case "CATEGORYITEM":
                                if (dataRow.Table.Columns.Contains(categoryItems.FIELD_CATEGORYITEMID))
                                {
                                    if (Convert.ToInt32(dataRow[categoryItems.FIELD_CATEGORYITEMID].ToString()) == parentid)
                                    {
                                        resultTreeNode = treeNode;
                                        break;
                                    }
                                    else
                                    {
                                        resultTreeNode = FindTreeNode(treeNode.Nodes, parentid);
                                    }
                                }
								break;
						}

						if (resultTreeNode != null)
						{
							break;
						}
					}
				}
			}

			designs = null;
			categoryItems = null;

			return resultTreeNode;

		}

		/// <summary>
		/// Only rows from tableName are compared; nodes from other tables are not tested
		/// themselves, but their children are searched. Nodes with a null Tag are skipped with
		/// their subtrees.
		/// </summary>
		public TreeNode FindTreeNode(TreeNodeCollection nodes, string tableName, int parentid)
		{
			TreeNode resultTreeNode = null;

            Designs designs = new Designs();
            CategoryItems categoryItems = new CategoryItems();

			if (nodes != null)
			{
				foreach (TreeNode treeNode in nodes)
				{
					DataRow dataRow = (DataRow)treeNode.Tag;
					if (dataRow != null)
					{
						if (dataRow.Table.TableName == tableName)
						{
							switch (tableName)
							{
								case "DESIGN":
									if (dataRow.Table.Columns.Contains(designs.FIELD_DESIGNID))
									{
                                        if (Convert.ToInt32(dataRow[designs.FIELD_DESIGNID].ToString()) == parentid)
                                        {
                                            resultTreeNode = treeNode;
                                            break;
                                        }
                                        else
                                        {
                                            resultTreeNode = FindTreeNode(treeNode.Nodes, tableName, parentid);
                                        }
                                    }
									break;
                                case "CATEGORYITEM":
									if (dataRow.Table.Columns.Contains(categoryItems.FIELD_CATEGORYITEMID))
									{
                                        if (Convert.ToInt32(dataRow[categoryItems.FIELD_CATEGORYITEMID].ToString()) == parentid)
                                        {
                                            resultTreeNode = treeNode;
                                            break;
                                        }
                                        else
                                        {
                                            resultTreeNode = FindTreeNode(treeNode.Nodes, tableName, parentid);
                                        }
                                    }
									break;
							}

							if (resultTreeNode != null)
							{
								break;
							}
						}
						else
						{
							resultTreeNode = FindTreeNode(treeNode.Nodes, tableName, parentid);
							if (resultTreeNode != null)
							{
								break;
							}
						}
					}
				}
			}

			designs = null;
			categoryItems = null;

			return resultTreeNode;
		}

		/// <summary>
		/// For DESIGN rows both the design id and the category item of the category node it sits
		/// under must match. The same design can sit under several categories.
		/// </summary>
		public TreeNode FindTreeNode(TreeNodeCollection nodes, string tableName, int id, int parentid)
		{
			TreeNode resultTreeNode = null;

            Designs designs = new Designs();
            CategoryItems categoryItems = new CategoryItems();
			ModuleItemCategoryItems moduleItemCategoryItems = new ModuleItemCategoryItems();

			if (nodes != null)
			{
				foreach (TreeNode treeNode in nodes)
				{
					DataRow dataRow = (DataRow)treeNode.Tag;
					if (dataRow != null)
					{
						if (dataRow.Table.TableName == tableName)
						{
							switch (tableName)
							{
								case "DESIGN":
									if (dataRow.Table.Columns.Contains(designs.FIELD_DESIGNID))
									{
										// A DESIGN node matches only when its id equals id and its
										// parent node's row has category item parentid; top-level
										// design nodes never match. The parent's Tag must be a
										// DataRow with a CATEGORYITEMID column or this test
										// throws. For CATEGORYITEM rows parentid is not used.
										if (Convert.ToInt32(dataRow[designs.FIELD_DESIGNID].ToString()) == id && treeNode.Parent != null &&
                                            Convert.ToInt32(((DataRow)treeNode.Parent.Tag)[categoryItems.FIELD_CATEGORYITEMID].ToString()) == parentid)
										{
											resultTreeNode = treeNode;
											break;
										}
										else
										{
											resultTreeNode = FindTreeNode(treeNode.Nodes, tableName, id, parentid);
										}
									}
									break;
                                case "CATEGORYITEM":
									if (dataRow.Table.Columns.Contains(categoryItems.FIELD_CATEGORYITEMID))
									{
										if (Convert.ToInt32(dataRow[categoryItems.FIELD_CATEGORYITEMID].ToString()) == id)
										{
											resultTreeNode = treeNode;
											break;
										}
										else
										{
											resultTreeNode = FindTreeNode(treeNode.Nodes, tableName, id, parentid);
										}
									}
									break;
							}

							if (resultTreeNode != null)
							{
								break;
							}
						}
						else
						{
							resultTreeNode = FindTreeNode(treeNode.Nodes, tableName, id, parentid);
							if (resultTreeNode != null)
							{
								break;
							}
						}
					}
				}
			}

			designs = null;
			categoryItems = null;
			moduleItemCategoryItems = null;

			return resultTreeNode;
		}

		/// <summary>
		/// Pre-order depth-first search: a node matches on exact, case-sensitive text or a keyword
		/// link, and the first match is returned.
		/// </summary>
		public TreeNode FindTreeNode(TreeNodeCollection nodes, string parentName)
		{
			TreeNode resultTreeNode = null;

			if (nodes != null)
			{
				foreach (TreeNode treeNode in nodes)
				{
					if (treeNode.Text == parentName)
					{
						resultTreeNode = treeNode;
					}
					else
					{
						bool hasKeyword =  this.hasKeyword(treeNode, parentName);
						if (hasKeyword)
						{
							resultTreeNode = treeNode;
						}
						else
						{
							resultTreeNode = FindTreeNode(treeNode.Nodes, parentName);
						}

					}
					if (resultTreeNode != null)
					{
						break;
					}
				}
			}

			return resultTreeNode;
		}

		/// <summary>
		/// Searches only the descendants of treeNode, not the node itself, by case-insensitive
		/// substring of the node text; an empty parentName matches the first child because
		/// IndexOf("") is 0.
		/// </summary>
		public TreeNode FindTreeNode(TreeNode treeNode, string parentName)
		{
			TreeNode resultTreeNode = null;

			if (treeNode != null)
			{
				foreach (TreeNode tempTreeNode in treeNode.Nodes)
				{
					if (tempTreeNode.Text.ToLower().IndexOf(parentName.ToLower()) != -1)
					{
						resultTreeNode = tempTreeNode;
						break;
					}
					else
					{
						bool hasKeyword = this.hasKeyword(tempTreeNode, parentName);
						if (hasKeyword)
						{
							resultTreeNode = tempTreeNode;
							break;
						}
						else
						{
							resultTreeNode = FindTreeNode(tempTreeNode, parentName);
						}
					}
					
					if 	(resultTreeNode != null)
					{
						break;
					}
				}
			}

			return resultTreeNode;
		}

		/// <summary>
		/// Find-next step below treeNode: skips currentTreeNode and names already in
		/// foundTreeNodeNames. A text match is returned without being recorded here; keyword and
		/// deeper results are recorded before return.
		/// </summary>
		public TreeNode FindTreeNode(TreeNode currentTreeNode, TreeNode treeNode, string parentName)
		{
			TreeNode resultTreeNode = null;

			if (currentFindText != parentName)
			{
				currentFindText = parentName;
			}

			if (treeNode != null)
			{
				foreach (TreeNode tempTreeNode in treeNode.Nodes)
				{
					if (tempTreeNode.Text.ToLower().IndexOf(parentName.ToLower()) != -1)
					{
						// A text-matching node that is current or already found is passed over and
						// its children are not searched, since the recursive call is only in the
						// non-matching branch.
						if (tempTreeNode != currentTreeNode)
						{
							if (foundTreeNodeNames != null)
							{
								// Compares case-sensitively against the list, while
								// FindNextTreeNode adds and compares lowercase names.
								if (foundTreeNodeNames.IndexOf(delimiter + tempTreeNode.Text + delimiter) == -1)
								{
									resultTreeNode = tempTreeNode;
									break;
								}
							}
						}
					}
					else
					{
						bool hasKeyword = this.hasKeyword(tempTreeNode, parentName);

						if (hasKeyword)
						{
							// currentTreeNode must not be null here. A keyword hit among the
							// current node's siblings counts only when it comes after the current
							// node.
							if (tempTreeNode.Parent == currentTreeNode.Parent)
							{
								if (tempTreeNode.Index > currentTreeNode.Index)
								{
									resultTreeNode = tempTreeNode;
								}
							}
							else
							{
								resultTreeNode = tempTreeNode;
							}
						}
						else
						{
							resultTreeNode = FindTreeNode(currentTreeNode, tempTreeNode, currentFindText);
						}

						if (resultTreeNode != null)
						{
							if (foundTreeNodeNames.IndexOf(delimiter + resultTreeNode.Text + delimiter) == -1)
							{
								foundTreeNodeNames = foundTreeNodeNames + delimiter + resultTreeNode.Text + delimiter;
							}
							break;
						}
					}
				}
			}

			return resultTreeNode;
		}

		/// <summary>
		/// Scans this level until reaching currentTreeNode, or a node whose subtree holds it, then
		/// searches forward from there by text or keyword. Matches are recorded in
		/// foundTreeNodeNames so repeated calls return new nodes. A null currentTreeNode starts
		/// from the first node.
		/// </summary>
		public TreeNode FindNextTreeNode(TreeNodeCollection nodes, TreeNode currentTreeNode, string nextNodeName)
		{
			TreeNode resultTreeNode = null;
			bool foundCurrentNode = false;

			if (nodes != null)
			{
				if (currentTreeNode == null)
				{
					if (nodes.Count > 0)
					{
						currentTreeNode = nodes[0];
					}
				}

				for (int i = 0; i < nodes.Count; i++)
				{
					TreeNode node = nodes[i];

					if (!foundCurrentNode && node == currentTreeNode)
					{
						foundCurrentNode = true;
					}

					if (foundCurrentNode)
					{
						if (node != null)
						{
							// The current node itself is never returned; for it only its subtree
							// is searched.
							if (node.Text.ToLower().IndexOf(nextNodeName.ToLower()) != -1)
							{
								if (node == currentTreeNode)
								{
									resultTreeNode = FindTreeNode(currentTreeNode, node, nextNodeName);
									if (resultTreeNode != null)
									{
										break;
									}
								}
								else
								{
									if (foundTreeNodeNames != null)
									{
										if (foundTreeNodeNames.ToLower().IndexOf(delimiter + node.Text.ToLower() + delimiter) == -1)
										{
											foundTreeNodeNames = foundTreeNodeNames + delimiter + node.Text.ToLower() + delimiter;
											resultTreeNode = node;
											break;
										}
									}
								}
							}
							else
							{
								bool hasKeyword =  this.hasKeyword(node, nextNodeName);
								if (hasKeyword)
								{
									resultTreeNode = node;
								}
								else
								{
									resultTreeNode = FindTreeNode(currentTreeNode, node, nextNodeName);
								}

								if (resultTreeNode != null)
								{
									foundTreeNodeNames = foundTreeNodeNames + delimiter + resultTreeNode.Text.ToLower() + delimiter;
									break;
								}
							}
						}
					}
					else
					{
						if (node == currentTreeNode)
						{
							i--;
							foundCurrentNode = true;
						}
						else
						{
							if (node != null)
							{
								// A node whose subtree holds currentTreeNode is revisited with the
								// forward scan enabled, e.g. when the current design sits under
								// the second category, that category is scanned again, including
								// its children.
								foreach (TreeNode tempTreeNode in node.Nodes)
								{
									if (tempTreeNode == currentTreeNode || IsChildTreeNode(tempTreeNode.Nodes, currentTreeNode))
									{
										// The current node is somewhere below this node.
										// Revisiting the parent starts the forward scan there so
										// its subtree is searched.
										i--;
										foundCurrentNode = true;
										break;
									}
								}
							}
						}
					}
				}
			}

			if (resultTreeNode == null)
			{
				// Nothing found ahead: the found list is cleared and the scan restarts from the
				// first node, as long as searchLoopCount is below maxSearchLoopCount.
				if (searchLoopCount < maxSearchLoopCount)
				{
					foundTreeNodeNames = "";
					searchLoopCount++;
					resultTreeNode = FindNextTreeNode(nodes, null, nextNodeName);
				}
			}


			return resultTreeNode;
		}

		/// <summary>
		/// True when the design id on the node's row is linked to any keyword whose text is like
		/// parentName; category rows give design id 0. currentModule must not be null, since its
		/// module id is read here.
		/// </summary>
		public bool hasKeyword(TreeNode treeNode, string parentName)
		{
			bool hasKeyword=false;

			if (treeNode != null && !string.IsNullOrEmpty(parentName))
			{
				ModuleItemKeywords moduleItemKeywords = new ModuleItemKeywords();
				if (moduleItemKeywordsDataTable == null)
				{
					moduleItemKeywordsDataTable = moduleItemKeywords.LoadByModule(currentModule.currentModuleID);
				}

				// The Tag must be a DataRow or null, or this cast throws.
				int titleid = GetEmbroideryDesignID((DataRow)treeNode.Tag);
				int[] keywordids = GetKeywordIDs(parentName);
				
				if (keywordids.Length>0)
				{
					foreach (int keywordid in keywordids)
					{
						DataRow[] dataRowArray = moduleItemKeywords.Find(moduleItemKeywordsDataTable, currentModule.currentModuleID, titleid, keywordid);
						if (dataRowArray != null && dataRowArray.Length > 0)
						{
							hasKeyword=true;
							break;
						}
					}
				}
				
				moduleItemKeywords = null;
			}

			return hasKeyword;
		}

		/// <summary>
		/// Depth-first search of every descendant, at any depth; a null collection, or a null
		/// currentTreeNode, gives false.
		/// </summary>
		public bool IsChildTreeNode(TreeNodeCollection nodes, TreeNode currentTreeNode)
		{
			bool isChildTreeNode = false;

			if (nodes != null)
			{
				foreach (TreeNode node in nodes)
				{
					if (node == currentTreeNode)
					{
						isChildTreeNode = true;
						break;
					}
					else
					{
						isChildTreeNode = IsChildTreeNode(node.Nodes, currentTreeNode);
						if (isChildTreeNode)
						{
							break;
						}
					}
				}

			}

			return isChildTreeNode;
		}

		/// <summary>
		/// Returns an empty array, never null, for an empty keyword or no matches, so callers can
		/// test Length. currentModule must be set.
		/// </summary>
		public int[] GetKeywordIDs(string keyword)
		{
			int[] keywordids = new int[0];

			if (!string.IsNullOrEmpty(keyword))
			{
				Keywords keywords = new Keywords();
				if (keywordsDataTable == null)
				{
					keywordsDataTable = keywords.LoadByModule(currentModule.currentModuleID);
				}

				DataRow[] dataRowArray = keywords.FindLike(keywordsDataTable, currentModule.currentModuleID, keyword);
				if (dataRowArray != null && dataRowArray.Length > 0)
				{
					keywordids = new int[dataRowArray.Length];

					for (int i = 0; i < dataRowArray.Length; i++)
					{
						keywordids[i] = Convert.ToInt32(dataRowArray[i][keywords.FIELD_KEYWORDID].ToString());
					}
				}

				keywords = null;
			}

			return keywordids;
		}

		/// <summary>
		/// Reads the same setting as SetProgramDirectory but returns "" when it is missing and does
		/// not store it.
		/// </summary>
		public string GetProgramDirectory()
		{
			string programdirectory = "";

			if (currentModule != null)
			{
				if (currentModule.systemConfig_System != null)
				{
					programdirectory = currentModule.systemConfig_System.Directory_Program;
				}
			}

			return programdirectory;
		}

		public bool IsExistingFile(string filePath)
		{
			bool fileExists = false;
			QuanoLix.easySuite.Controllers.IOFunctions.FileFunctions fileFunctions = new FileFunctions();

			fileExists = fileFunctions.IsExistingFile(filePath);
			fileFunctions = null;

			return fileExists;
		}

		/// <summary>
		/// Takes the text after the last dot in lowercase, e.g. "Rose.PES" gives "pes"; no dot or
		/// an empty path gives "". A dot in a folder name counts, e.g. "dir.v2/file" gives
		/// "v2/file". A null path throws.
		/// </summary>
		public string GetExtension(string filePath)
		{
			string extension = "";
			int lastDotPosition;

			if (filePath != "")
			{
				lastDotPosition = filePath.LastIndexOf (".");
				if (lastDotPosition >= 0)
				{
					extension = filePath.Substring(lastDotPosition+1).ToLower();
				}
			}

			return extension;
		}

		/// <summary>
		/// Example: configured "pes,dst" builds "*.pes;*.dst;*.hus;*.vip;*.art", so extension "PES"
		/// becomes "*.pes" and is found. extension must not be null.
		/// </summary>
		public bool IsEmbroideryDesign(string extension)
		{
			bool isEmbroideryDesign = false;
			string extensionList = GetEmbroideryExtensionList();
			//	hus, vip, art are not a part of the embroidery extension list supported
			extensionList = extensionList + ";*.hus;*.vip;*.art";

			// Each pattern in the joined list is compared whole, so "pe" does not match "*.pes".
			// An empty extension matches only a bare "*." entry.
			if (Array.IndexOf(extensionList.Split(';'), "*." + extension.ToLower()) >= 0)
			{
				isEmbroideryDesign = true;
			}

			return isEmbroideryDesign;
		}

		public string GetEmbroideryExtensionList()
		{
			string patterns = "";
			string extensionList = "";
			if (this.currentModule != null)
			{
				if (this.currentModule.systemConfig_System != null)
				{
					extensionList = this.currentModule.systemConfig_System.Extension_EmbroideryFiles;
				}
			}

			// Values are split on commas without trimming, so "pes, dst" produces "*. dst"; an
			// empty setting produces the single entry "*.".
			string mask = ",";
			char[] separators = mask.ToCharArray();
			string[] words = extensionList.Split(separators);
			foreach (string word in words)
			{
				patterns = patterns + "*." + word + ";";
			}

			// Drops the final ";" added after the last word, e.g. "*.pes;*.dst;" becomes
			// "*.pes;*.dst"; Split always returns at least one word, so the string is never empty
			// here.
			patterns = patterns.Substring(0, patterns.Length - 1);
			return patterns;
		}

		#endregion

	}
}
