/*
 * Holds the shared state and helper logic for a tree of quilt patterns grouped under category
 * items, where each TreeNode's Tag carries the DataRow it shows. Constructors record the table
 * names, set the chart type and resolve its ID from the chart-types table, then fill an ImageList
 * from the program directory found in the current module's system config. Lookup helpers load
 * their DAO tables on first use into public DataTable fields and reuse them on later calls, so
 * those fields act as caches shared between methods. The Find methods walk node hierarchies
 * depth-first, matching either by the table name and ID columns of the tagged row or by node text
 * and keyword links. FindNextTreeNode and its helpers keep search progress across calls in
 * foundTreeNodeNames, currentFindText and searchLoopCount, while virtual members such as Save,
 * InitializeImageList, SetStatusBar and GetDeleteMessage let derived controllers replace
 * behaviour.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.ConfigDAO;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Views.ThreadedProgressView;
using QuanoLix.easySuite.Views.StatusBarView;
using System.Diagnostics;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.Controllers.TreeViewController
{
    /// <summary>
    /// A concrete class that can be instantiated directly; derived controllers override its virtual
    /// members and also read and write its many public fields directly, so renaming a field affects
    /// code outside this class.
    /// </summary>
    public class ITreeViewController
    {

        #region Constants

        /// <summary>
        /// Passed as the source name to errorLogger.LogError when FindDataRow's Select call fails.
        /// </summary>
        const string MODULENAME = "ITreeViewController.cs";

        const int WM_KEYDOWN = 0x100;

        #endregion

        #region Enum

        public enum TreeNodeTypes
        {
            Category,
            QuiltPattern
        }

        /// <summary>
        /// The numeric values run 0 to 2; the defaults below (currentEditionTypeNumber 0,
        /// currentEditionTypeName "Trial", currentEditionType Trial) agree with each other, and
        /// mode_Pro holds 2, the same number as Pro.
        /// </summary>
        public enum EditionType
        {
            Trial = 0,
            Standard = 1,
            Pro = 2
        }

        /// <summary>
        /// The explicit numbers are not contiguous; SetChartTypeID looks the type up by the
        /// member's name through ToString, not by these numbers, so renaming a member changes the
        /// key searched in the chart-types table, while changing a number does not affect that
        /// lookup.
        /// </summary>
        public enum ChartTypes
        {
            QuiltPattern = 30,
            QuiltPatterns = 31,
            CategoryItems = 9,
            Columns = 10,
            AvailableQuiltPatterns = 32,
            Ratings = 17,
            Keywords = 18,
            CategoryItemQuiltPatternsChart = 33,
            KeywordQuiltPatternsChart = 34,
            Manufacturers = 3,
            MyInventoryQuiltPattern = 35,
            MyWishListQuiltPattern  = 36
        }

        /// <summary>
        /// GetImageSizeType maps the module preference string onto these members, and GetImageSize
        /// turns each one into the square pixel size given in the summaries.
        /// </summary>
        public enum ImageSizeType
        {
            /// <summary>
            /// None
            /// </summary>
            None = 0,
            /// <summary>
            /// 16 x 16
            /// </summary>
            XSmall = 1,
            /// <summary>
            /// 32 x 32
            /// </summary>
            Small = 2,
            /// <summary>
            /// 48 x 48
            /// </summary>
            Medium = 3,
            /// <summary>
            /// 64 x 64
            /// </summary>
            Large = 4,
            /// <summary>
            /// 128 x 128
            /// </summary>
            XLarge = 5
        }

        #endregion

        #region Variables

        //application variables
        public string COLUMNNAME_ROWID = "ROWID";
        public string COLUMNNAME_ROWNUMBER = "ROWNUMBER";
        public string COLUMNNAME_QUILTPATTERNID = "QUILTPATTERNID";
        public string COLUMNNAME_QUILTPATTERNNAME = "QUILTPATTERNNAME";
        public string COLUMNNAME_QUILTPATTERNURL = "QUILTPATTERNURL";
        public string COLUMNNAME_QUILTPATTERNDESCRIPTION = "QUILTPATTERNDESCRIPTION";
        public string COLUMNNAME_QUILTPATTERNIMAGEFILENAME = "QUILTPATTERNIMAGEFILENAME";
        public string COLUMNNAME_QUILTPATTERNEMBEDDEDIMAGE = "QUILTPATTERNEMBEDDEDIMAGE";
        public string COLUMNNAME_QUILTPATTERNLASTUPDATED = "QUILTPATTERNLASTUPDATED";
        public string COLUMNNAME_QUILTPATTERNISDELETED = "QUILTPATTERNTYPEISDELETED";
        public string COLUMNNAME_QUILTPATTERNCATEGORYITEMID = "CATEGORYITEMID";
        public string COLUMNNAME_QUILTPATTERNRATINGID = "QUILTPATTERNRATINGID";
        public string COLUMNNAME_QUILTPATTERNCATEGORYITEMNAME = "QUILTPATTERNCATEGORYITEMNAME";
        public string COLUMNNAME_QUILTPATTERNRATINGEMBEDDEDIMAGE = "QUILTPATTERNRATINGEMBEDDEDIMAGE";

        /// <summary>
        /// Role-named aliases over the same physical columns; several roles resolve to one column,
        /// for example COLUMNNAME_ID and COLUMNNAME_QUILTPATTERNID are both QUILTPATTERNID, and
        /// COLUMNNAME_PARENTID and COLUMNNAME_TYPEID are both CATEGORYITEMID.
        /// </summary>
        public string COLUMNNAME_ID = "QUILTPATTERNID";
        public string COLUMNNAME_NAME = "QUILTPATTERNNAME";
        public string COLUMNNAME_DISPLAYNAME = "QUILTPATTERNNAME";
        public string COLUMNNAME_FILENAME = "CATEGORYFILENAME";

        public string COLUMNNAME_DESCRIPTION = "QUILTPATTERNDESCRIPTION";
        public string COLUMNNAME_URL = "QUILTPATTERNURL";
        public string COLUMNNAME_ISDELETED = "QUILTPATTERNISDELETED";
        public string COLUMNNAME_PARENTID = "CATEGORYITEMID";
        public string COLUMNNAME_TYPEID = "CATEGORYITEMID";
        public string COLUMNNAME_IMAGEFILENAME = "QUILTPATTERNIMAGEFILENAME";
        public string COLUMNNAME_EMBEDDEDIMAGE = "QUILTPATTERNEMBEDDEDIMAGE";
        public string COLUMNNAME_LASTUPDATED = "QUILTPATTERNLASTUPDATED";

        /// <summary>
        /// Column names describing a grid column's mapping name, width and alignment.
        /// </summary>
        public string COLUMNNAME_MAPPINGNAME = "COLUMNMAPPINGNAME";
        public string COLUMNNAME_WIDTH = "COLUMNWIDTH";
        public string COLUMNNAME_ALIGNMENT = "COLUMNALIGNMENT";

        public string COLUMNNAME_CATEGORYITEMID = "CATEGORYITEMID";
        public string COLUMNNAME_CATEGORYITEMNAME = "CATEGORYITEMNAME";

        public string COLUMNNAME_RATINGID = "RATINGID";
        public string COLUMNNAME_RATINGNAME = "RATINGNAME";
        public string COLUMNNAME_RATINGEMBEDDEDIMAGE = "RATINGEMBEDDEDIMAGE";

        /// <summary>
        /// FindDataRow logs Select failures through this logger and then carries on with no rows,
        /// rather than letting the exception escape.
        /// </summary>
        public ErrorLogger errorLogger = new ErrorLogger();
        public ThreadedProgressViewForm threadedProgressView = new ThreadedProgressViewForm();
        public bool isCancellingProgress = false;
        public int previouslySelectedRowIndex = 0;
        public bool isLoading = false;
        public int nodeIndexUnderMouseToDrag;
        public int nodeIndexUnderMouseToDrop;
        public Rectangle dragBoxFromMouseDown;
        public Cursor myNoDropCursor;
        public Cursor myNormalCursor;
        public int currentDragID = 0;
        public int currentParentDragID = 0;

        /// <summary>
        /// Backing fields for the Current... properties below; those properties read and write them
        /// with no extra logic.
        /// </summary>
        private int currentID = 0;
        private int currentParentID = 0;
        private int currentGrandparentID = 0;
        private string currentParentDisplayName;
        private bool currentShowDeleted = false;

        public int spacerLeft = 0;

        public QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions
            commonFormatFunctions = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions();
        public Columns columns;
        public DataTable columnsDataTable;
        public Categories categories;
        public DataTable categoriesDataTable;
        public DataTable categoryItemsDataTable;
        public DataTable quiltPatternsDataTable;
        public DataTable moduleItemCategoryItemDataTable;
        public DataTable chartTypesDataTable;
        /// <summary>
        /// Public fields that are also exposed through the RowFilter and Sort properties, so
        /// writing through either route changes the same value.
        /// </summary>
        public string rowFilter = "";
        public string sort = "";
        public bool preProcessMessage = false;
        public int mode_Pro = 2;

        /// <summary>
        /// setCursors joins programDirectory, this folder and a file name by plain string
        /// concatenation with no separator added, so programDirectory must end with a path
        /// separator for the cursor paths to form; InitializeImageList instead prefixes its paths
        /// with "/images/".
        /// </summary>
        private string imagesDirectory = @"images/";
        private string noDropCursorFileName = @"NODROP01.CUR";
        private string normalCursorFileName = @"DRAGMOVE.CUR";

        /// <summary>
        /// Action type codes handed as actionTypeNumber to AddToUndoRedoList; each kind of edit has
        /// its own number from 0 to 9, and the receiver in currentModule decides what they mean.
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
        

        public bool doResizeHeadingColumn = false;
        /// <summary>
        /// Default limit for trial-mode row additions; IsAddRowPermitted treats a limit of 0 as no
        /// limit.
        /// </summary>
        public int rowLimit = 10;

        public bool IsAllExpanded = false;
        public bool IsAllCollapsed = false;
        public string currentFindText = "";

        public DataTable moduleItemKeywordsDataTable = null;
        public DataTable keywordsDataTable = null;

        /// <summary>
        /// Separator appended after each value by getDataFromRow and wrapped around each name
        /// stored in foundTreeNodeNames; undoRedoDelimiter is a separate separator, ";".
        /// </summary>
        public string delimiter = ",";
        public string undoRedoDelimiter = ";";

        public TreeNode[] currentSelectedTreeNodes;

        /// <summary>
        /// Names already returned by the next-match search, each wrapped in the delimiter, for
        /// example ",lone star,,log cabin,"; a membership test looks for ",name," so that a name
        /// which is only part of a stored name does not count as found.
        /// </summary>
        public string foundTreeNodeNames = "";
        /// <summary>
        /// FindNextTreeNode restarts from the first node only while searchLoopCount is below
        /// maxSearchLoopCount and increments it on each restart; the methods here never set it back
        /// to zero, so the caller has to reset it before a fresh search or no wrap-around happens.
        /// </summary>
        public int searchLoopCount = 0;
        public int maxSearchLoopCount = 1;

        /// <summary>
        /// The constructors set currentChartType to AvailableQuiltPatterns; currentChartTypeID 0
        /// means not yet resolved, and SetChartTypeID only does its lookup while it is still 0.
        /// </summary>
        private ChartTypes currentChartType;
        private int currentChartTypeID = 0;
        private string tableName;
        private string parentTableName;
        private int currentChartIndex = 0;
        private string currentChildIDFieldName;
        private string currentIDFieldName;
        private string currentParentIDFieldName;
        private string currentGrandparentIDFieldName;

        private bool isDirty = false;

        private int currentEditionTypeNumber = 0;
        private string currentEditionTypeName = "Trial";
        private EditionType currentEditionType = EditionType.Trial;

        /// <summary>
        /// GetDataFromRow, FindDataRow and the AllowNew property all work through this view; while
        /// it is null they return null, null and false, and AllowNew ignores writes.
        /// </summary>
        private DataView currentDataView;
        private string gridCaptionText;
        private bool allowAlternativeAdd = false;
        private DataViewRowState rowState;

        #endregion

        #region Properties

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
        /// Forwards to the current DataView; with no view assigned, reads return false and writes
        /// are silently dropped, so AllowNew has to be set after CurrentDataView, not before.
        /// </summary>
        public bool AllowNew
        {
            get
            {
                bool isTrue = false;
                if (currentDataView != null)
                {
                    isTrue = currentDataView.AllowNew;
                }
                return isTrue;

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
            get
            {
                return allowAlternativeAdd;
            }
            set
            {
                allowAlternativeAdd = value;
            }
        }

        public string ParentTableName
        {
            get
            {
                return parentTableName;
            }
            set
            {
                parentTableName = value;
            }
        }

        public string TableName
        {
            get
            {
                return tableName;
            }
            set
            {
                tableName = value;
            }
        }

        public string RowFilter
        {
            get
            {
                return rowFilter;
            }
            set
            {
                rowFilter = value;
            }
        }

        public string Sort
        {
            get
            {
                return sort;
            }
            set
            {
                sort = value;
            }
        }

        public DataViewRowState RowState
        {
            get
            {
                return rowState;
            }
            set
            {
                rowState = value;
            }
        }

        protected string Delimiter
        {
            get
            {
                return delimiter;
            }
            set
            {
                delimiter = value;
            }
        }

        /// <summary>
        /// Protected wrapper over the public currentSelectedTreeNodes field, so derived classes and
        /// outside code see the same array.
        /// </summary>
        protected TreeNode[] CurrentSelectedTreeNodes
        {
            get
            {
                return currentSelectedTreeNodes;
            }
            set
            {
                currentSelectedTreeNodes = value;
            }
        }

        /// <summary>
        /// Setting the type does not update CurrentChartTypeID, and SetChartTypeID does nothing
        /// once the ID is non-zero, so after changing the type CurrentChartTypeID must be reset to
        /// 0 before SetChartTypeID will resolve the new one.
        /// </summary>
        public ChartTypes CurrentChartType
        {
            get
            {
                return currentChartType;
            }
            set
            {
                currentChartType = value;
            }
        }

        public int CurrentChartTypeID
        {
            get
            {
                return currentChartTypeID;
            }
            set
            {
                currentChartTypeID = value;
            }
        }

        public int CurrentChartIndex
        {
            get
            {
                return currentChartIndex;
            }
            set
            {
                currentChartIndex = value;
            }
        }

        /// <summary>
        /// Backed by the public spacerSwatchColumnIndex field declared at the end of the class.
        /// </summary>
        public int SpacerSwatchColumnIndex
        {
            get { return spacerSwatchColumnIndex; }
            set { spacerSwatchColumnIndex = value; }
        }

        public bool IsDirty
        {
            get
            {
                return isDirty;
            }
            set
            {
                isDirty = value;
            }
        }

        public int CurrentEditionTypeNumber
        {
            get
            {
                return currentEditionTypeNumber;
            }
            set
            {
                currentEditionTypeNumber = value;
            }
        }

        public string CurrentEditionTypeName
        {
            get
            {
                return currentEditionTypeName;
            }
            set
            {
                currentEditionTypeName = value;
            }
        }

        public EditionType CurrentEditionType
        {
            get
            {
                return currentEditionType;
            }
            set
            {
                currentEditionType = value;
            }
        }

        /// <summary>
        /// Backed by the private currentNodeIndex field at the end of the class; getNodeIndex()
        /// returns this stored value rather than working it out from a node.
        /// </summary>
        public int CurrentNodeIndex
        {
            get
            {
                return currentNodeIndex;
            }
            set
            {
                currentNodeIndex = value;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Leaves currentModule null, so SetProgramDirectory finds no directory and the ImageList
        /// stays empty; table names stay unset and CurrentChartTypeID stays 0 until the caller sets
        /// them.
        /// </summary>
        public ITreeViewController()
        {
            InitializeImageList();
        }

        /// <summary>
        /// Order matters: currentModule is assigned before InitializeImageList because the program
        /// directory is read from it, and CurrentChartType is set before SetChartTypeID because the
        /// lookup uses the type's name.
        /// </summary>
        public ITreeViewController(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule)
        {
            TableName = tableName;
            ParentTableName = tableName;
            suiteStatusBar = suitestatusbar;
            currentModule = currentmodule;
            CurrentChartType = ChartTypes.AvailableQuiltPatterns;
            SetChartTypeID();
            InitializeImageList();
        }

        /// <summary>
        /// Same sequence as the three-argument constructor, and also stores mdiParent, which MsgBox
        /// uses as the dialog owner and setCursor changes the cursor on.
        /// </summary>
        public ITreeViewController(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule, Form mdiParent)
        {
            TableName = tableName;
            ParentTableName = tableName;
            suiteStatusBar = suitestatusbar;
            currentModule = currentmodule;
            this.mdiParent = mdiParent;
            CurrentChartType = ChartTypes.AvailableQuiltPatterns;
            SetChartTypeID();
            InitializeImageList();
        }
        #endregion

        #region Initialzation

        /// <summary>
        /// Each call replaces currentImageList with a new list; the images are added in a fixed
        /// order, so ImageIndex 0 is the clear pixel, 1 the closed folder, 2 the open folder, and 3
        /// and 4 both the ie.ico image. Image.FromFile throws if a file is missing, and when no
        /// program directory is known the list stays empty.
        /// </summary>
        public virtual void InitializeImageList()
        {
            currentImageList = new ImageList();

            SetProgramDirectory();

            if (!string.IsNullOrEmpty(programDirectory))
            {
                System.Drawing.Image theImage;

                //clearpixel
                theImage = System.Drawing.Image.FromFile(programDirectory + @"/images/clearpixel.gif");
                currentImageList.Images.Add(theImage);

                theImage = System.Drawing.Image.FromFile(programDirectory + @"/images/CLSDFOLD.ICO");
                currentImageList.Images.Add(theImage);

                theImage = System.Drawing.Image.FromFile(programDirectory + @"/images/OPENFOLD.ICO");
                currentImageList.Images.Add(theImage);

                theImage = System.Drawing.Image.FromFile(programDirectory + @"/images/ie.ico");
                currentImageList.Images.Add(theImage);

                theImage = System.Drawing.Image.FromFile(programDirectory + @"/images/ie.ico");
                currentImageList.Images.Add(theImage);
                
            }

        }

        /// <summary>
        /// Leaves programDirectory unchanged when there is no module or no system config, so a
        /// value set earlier survives; GetProgramDirectory does the same lookup but returns the
        /// result instead of storing it.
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
        /// Loads the categories table only while categories is null; later calls do nothing.
        /// getCategoryID also fills categoriesDataTable on first use, so whichever of the two runs
        /// first provides the cached table.
        /// </summary>
        public virtual void InitializeCategoryInfo()
        {
            if (categories == null)
            {
                categories = new Categories();
                categoriesDataTable = categories.Load();
            }
        }

        /// <summary>
        /// Creates an empty table only when none exists, so a table that is already assigned is
        /// kept.
        /// </summary>
        public void InitializeDataTable()
        {
            if (dataTable == null)
            {
                dataTable = new DataTable();
            }
        }

        /// <summary>
        /// DataSet.Tables.Add rejects a null table and a table that already belongs to another
        /// DataSet, so dataTable has to exist, for example through InitializeDataTable, and be free
        /// before this runs.
        /// </summary>
        private void InitializeDataSet()
        {
            dataSet = new DataSet();
            dataSet.Tables.Add(dataTable);

        }
        
        #endregion

        /// <summary>
        /// Empty hook for derived controllers to resize their view.
        /// </summary>
        public virtual void resizeTreeViewView()
        {

        }

        #region Methods

        /// <summary>
        /// Looks up a member named get_TreeViewViewRows, the getter of a TreeViewViewRows property,
        /// case-insensitively on the runtime type, so a derived class can supply it. The result is
        /// cast to Array, and only elements whose ToString ends with "TreeViewViewRelationshipRow"
        /// are kept; for objects that do not override ToString this is their type name. The method
        /// returns an empty list when there is no such member or the getter returns null.
        /// </summary>
        public ArrayList getTreeViewViewRowsArray()
        {
            ArrayList dataRows = new ArrayList();
            System.Reflection.MethodInfo theMethodInfo = this.GetType().GetMethod("get_TreeViewViewRows",
                System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static |
                System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.FlattenHierarchy);
            System.Array dataRowsArray;
            if (theMethodInfo != null)
            {
                dataRowsArray = (System.Array)theMethodInfo.Invoke(this, null);
                if (dataRowsArray != null)
                {
                    foreach (object datarow in dataRowsArray)
                    {
                        if (datarow.ToString().EndsWith("TreeViewViewRelationshipRow"))
                            dataRows.Add(datarow);
                    }
                }
            }

            return dataRows;
        }

        /// <summary>
        /// Forwards to the module's undo/redo list; with no current module the entry is dropped
        /// without notice.
        /// </summary>
        public void AddToUndoRedoList(int actionTypeNumber, string undoData, string redoData)
        {
            if (currentModule != null)
            {
                currentModule.AddToUndoRedoList(actionTypeNumber, undoData, redoData);
            }
        }

        /// <summary>
        /// rowIndex counts positions in the view, after its filter and sort, not in the underlying
        /// table; an index outside the view makes the DataView indexer throw.
        /// </summary>
        public DataRow GetDataFromRow(int rowIndex)
        {
            DataRow dataRow = null;
            if (CurrentDataView != null)
                dataRow = CurrentDataView[rowIndex].Row;
            return dataRow;
        }

        /// <summary>
        /// Joins the row's values, each followed by the delimiter, so values 5 and "Star" give
        /// "5,Star,". The column count comes from the controller's dataTable and is capped by the
        /// row's own ItemArray length. Null and deleted rows return an empty string, and the
        /// Deleted check comes first because reading values from a deleted row throws.
        /// </summary>
        public string getDataFromRow(DataRow dataRow)
        {
            int i = 0;
            string finalString = "";

            if (dataRow != null)
            {
                if (dataRow.RowState != DataRowState.Deleted)
                {
                    if (dataTable != null)
                    {
                        for (i = 0; i < dataTable.Columns.Count; i++)
                        {
                            if (dataRow.ItemArray.Length > i)
                            {
                                finalString += dataRow[i].ToString() + this.delimiter;
                            }
                        }
                    }
                }
            }
            return finalString;
        }

        /// <summary>
        /// Unwraps the view's row and gives the same string as the DataRow overload, or an empty
        /// string for null.
        /// </summary>
        public string getDataFromRow(DataRowView dataRowView)
        {
            string finalString = "";

            if (dataRowView != null)
                finalString = getDataFromRow(dataRowView.Row);

            return finalString;
        }

        /// <summary>
        /// Delegates to getDataFromRow and returns its string without further change.
        /// </summary>
        public string getDataFromRowWithoutRowIndex(DataRow dataRow)
        {
            string finalString = this.getDataFromRow(dataRow);
            return finalString;
        }

        public string getDataFromRowWithoutRowIndex(DataRowView dataRowView)
        {
            string finalString = this.getDataFromRow(dataRowView);

            return finalString;
        }

        /// <summary>
        /// The node's Tag must be a DataRow or null; any other Tag type makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public string getDataFromTreeNode(TreeNode treeNode)
        {
            string finalString = "";
            if (treeNode != null)
            {
                DataRow dataRow = (DataRow)treeNode.Tag;
                finalString = this.getDataFromRow(dataRow);
            }

            return finalString;
        }

        /// <summary>
        /// Finds the quilt-pattern row that best matches findText within the current view's table,
        /// in the view's sort order. It returns null when there is no view, nothing matches or
        /// Select fails.
        /// </summary>
        public DataRow FindDataRow(string findText)
        {
            DataRow foundDataRow = null;

            QuiltPatterns quiltPatterns = new QuiltPatterns();

            string findString = findText;

            // Turns user wildcards into filter-expression ones ("?" to "_", "*" to "%") and
            // removes single quotes so the text cannot end the quoted literal early; for example
            // "Log*Cab" becomes "Log%Cab".
            findString = findString.Replace("?", "_");
            findString = findString.Replace("*", "%");
            findString = findString.Replace("'", "");

            // Adds a trailing % unless one is already there, so the filter works as a prefix
            // match; "Log%Cab" becomes "Log%Cab%", while "Star%" is left as it is.
            if (findString.Length > 0)
            {
                if(findString.Substring(findString.Length - 1, 1) != "%")
                    findString = findString + "%";
            }

            // The filter also leaves out rows whose deleted flag converts to true, so deleted
            // patterns are never returned.
            string theSelectQuery = quiltPatterns.FIELD_QUILTPATTERNNAME + " LIKE '" + findString + "' AND Convert(" + quiltPatterns.FIELD_QUILTPATTERNISDELETED + ", 'System.Boolean') = false";

            //sorted to find closest to text
            string theSortQuery = "";
            DataRow[] foundRows = null;
            if (CurrentDataView != null)
            {
                // Using the view's own sort means "first found" is the row the user sees first in
                // the grid.
                theSortQuery = CurrentDataView.Sort;
                try
                {
                    foundRows = CurrentDataView.Table.Select(theSelectQuery, theSortQuery);
                }
                catch (Exception theException)
                {
                    errorLogger.LogError(MODULENAME, "FindDataRow(string findText)", theException.Message, theException.StackTrace, theException);
                }
            }

            if (foundRows != null)
            {    
                // Rows are scanned in sort order and the first one whose name equals findText
                // ignoring case, starts with it ignoring case, or contains it (case-sensitive
                // IndexOf) is taken at once; findText here is the raw input, so "*" or "?" in it
                // are compared literally.
                foreach (DataRow foundRow in foundRows)
                {
                    if (foundRow[quiltPatterns.FIELD_QUILTPATTERNNAME].ToString().ToLower() == findText.ToLower())
                    {
                        foundDataRow = foundRow;
                        break;
                    }

                    if (foundRow[quiltPatterns.FIELD_QUILTPATTERNNAME].ToString().Length >= findText.Length)
                    {
                        if (foundRow[quiltPatterns.FIELD_QUILTPATTERNNAME].ToString().Substring(0, findText.Length).ToLower() == findText.ToLower())
                        {
                            foundDataRow = foundRow;
                            break;
                        }

                        if (foundRow[quiltPatterns.FIELD_QUILTPATTERNNAME].ToString().IndexOf(findText) != -1)
                        {
                            foundDataRow = foundRow;
                            break;
                        }
                    }

                    if (foundRow[quiltPatterns.FIELD_QUILTPATTERNNAME].ToString().Length >= findText.Length)
                    {
                        string foundRowItem = foundRow[quiltPatterns.FIELD_QUILTPATTERNNAME].ToString().Substring(0, findText.Length).ToLower();
                        if (foundRow[quiltPatterns.FIELD_QUILTPATTERNNAME].ToString().Substring(0, findText.Length).ToLower() == findText.ToLower())
                        {
                            foundDataRow = foundRow;
                            break;
                        }
                        if (foundRow[quiltPatterns.FIELD_QUILTPATTERNNAME].ToString().IndexOf(findText) != -1)
                        {
                            foundDataRow = foundRow;
                            break;
                        }
                    }
                }
                // When no row passes those checks but the filter returned some rows, the first row
                // in sort order is used.
                if (foundDataRow == null)
                {
                    if (foundRows.Length > 0)
                    {
                        foundDataRow = foundRows[0];
                    }
                }
            }

            quiltPatterns = null;

            return foundDataRow;
        }

        public int getNodeIndex()
        {
            return CurrentNodeIndex;
        }

        /// <summary>
        /// Returns the node's position among its siblings; a null node also gives 0, the same as a
        /// first child.
        /// </summary>
        public int getNodeIndex(TreeNode treeNode)
        {
            int columnIndex = 0;
            if (treeNode != null)
            {
                columnIndex = treeNode.Index;
            }
            return columnIndex;
        }

        #endregion

        #region GridVisualAttributes...

        public void ScrollToRow(int theRow)
        {
        }

        /// <summary>
        /// mappingName and rowNum do not affect the result: every cell gets the editable font
        /// colour from preferences, or an empty Color when there is no module or preference object.
        /// </summary>
        public System.Drawing.Color getForeColor(string mappingName, int rowNum)
        {
            System.Drawing.Color Color = SystemColors.ControlText;

            Color = GetEditableFontColor();

            return Color;
        }

        /// <summary>
        /// A new SolidBrush is created on every call and handed to the caller, who owns it and has
        /// to dispose it.
        /// </summary>
        public System.Drawing.Brush getForeBrush(string mappingName, int rowNum)
        {
            System.Drawing.Brush theBrush = new SolidBrush(SystemColors.HighlightText);

            theBrush = new SolidBrush(GetEditableFontColor());

            return theBrush;
        }

        #endregion

        #region Utility Methods
        
        /// <summary>
        /// Shows the message with mdiParent as the owner, which may be null when the short
        /// constructors were used.
        /// </summary>
        public void MsgBox(string message, string caption, MessageBoxButtons buttons)
        {
            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
            commonFormFunctions.MsgBox(mdiParent, message, caption, buttons);
            commonFormFunctions = null;
        }

        /// <summary>
        /// Returns null when there is no module, no preferences or a font size of 0 or less, so
        /// callers must check for null before using the font; the decimal size is converted to
        /// float for the Font constructor.
        /// </summary>
        public Font GetEditableFont()
        {
            Font theFont = null;
            if (currentModule != null)
            {
                if (currentModule.systemPreference != null)
                {
                    if (currentModule.systemPreference.EditableFontSize > 0)
                    {
                        theFont = new Font(currentModule.systemPreference.EditableFontName, (float)Convert.ToDecimal(currentModule.systemPreference.EditableFontSize), commonFormatFunctions.CFontStyle(currentModule.systemPreference.EditableFontStyle));
                    }
                }
            }
            return theFont;
        }

        /// <summary>
        /// Same rules as GetEditableFont, but read from the uneditable font preferences.
        /// </summary>
        public Font GetUneditableFont()
        {
            Font theFont = null;
            if (currentModule != null)
            {
                if (currentModule.systemPreference != null)
                {
                    if (currentModule.systemPreference.UneditableFontSize > 0)
                    {
                        theFont = new Font(currentModule.systemPreference.UneditableFontName, (float)Convert.ToDecimal(currentModule.systemPreference.UneditableFontSize), commonFormatFunctions.CFontStyle(currentModule.systemPreference.UneditableFontStyle));
                    }
                }
            }
            return theFont;
        }

        /// <summary>
        /// An empty Color is returned when there is no module or preference object, so callers can
        /// test IsEmpty to tell that no preference was set.
        /// </summary>
        public Color GetEditableFontColor()
        {
            Color theColor = new Color();
            if (currentModule != null)
            {
                if (currentModule.systemPreference != null)
                {
                    theColor = commonFormatFunctions.CFontColor(currentModule.systemPreference.EditableFontColor);
                }
            }
            return theColor;
        }

        public Color GetUneditableFontColor()
        {
            Color theColor = new Color();
            if (currentModule != null)
            {
                if (currentModule.systemPreference != null)
                {
                    theColor = commonFormatFunctions.CFontColor(currentModule.systemPreference.UneditableFontColor);
                }
            }
            return theColor;
        }

        /// <summary>
        /// Matches the preference case-insensitively through ToUpper, so "large" gives Large;
        /// empty, unknown values such as "huge", and missing module or preferences all give Medium.
        /// </summary>
        public ImageSizeType GetImageSizeType()
        {
            ImageSizeType theSizeType = ImageSizeType.Medium;
            if (currentModule != null)
            {
                if (currentModule.modulePreference != null)
                {
                    string theImageSize = currentModule.modulePreference.TreeImageSizeType;
                    if (!string.IsNullOrEmpty(theImageSize))
                    {
                        switch (theImageSize.ToUpper())
                        {
                            case "XSMALL":
                                theSizeType = ImageSizeType.XSmall;
                                break;
                            case "SMALL":
                                theSizeType = ImageSizeType.Small;
                                break;
                            case "MEDIUM":
                                theSizeType = ImageSizeType.Medium;
                                break;
                            case "LARGE":
                                theSizeType = ImageSizeType.Large;
                                break;
                            case "XLARGE":
                                theSizeType = ImageSizeType.XLarge;
                                break;
                            default: theSizeType = ImageSizeType.Medium; break;
                        }
                    }
                }
            }
            return theSizeType;
        }

        /// <summary>
        /// Converts the size type into square pixels, for example Large gives 64 x 64; None and any
        /// other value fall back to 48 x 48, the Medium size.
        /// </summary>
        public Size GetImageSize()
        {
            Size theSize = new Size(0, 0);
            switch (GetImageSizeType())
            {
                case ImageSizeType.XSmall:
                    theSize = new Size(16, 16);
                    break;
                case ImageSizeType.Small:
                    theSize = new Size(32, 32);
                    break;
                case ImageSizeType.Medium:
                    theSize = new Size(48, 48);
                    break;
                case ImageSizeType.Large:
                    theSize = new Size(64, 64);
                    break;
                case ImageSizeType.XLarge:
                    theSize = new Size(128, 128);
                    break;
                default: theSize = new Size(48, 48); break;
            }
            return theSize;
        }

        /// <summary>
        /// Returns 0 for id 0 or when no row is found. quiltPatternsDataTable is the same cache
        /// GetQuiltPatternName fills from QuiltPatterns, while this method fills it from
        /// MyInventoryQuiltPatterns, so whichever method runs first decides which loader provides
        /// the table.
        /// </summary>
        public int GetCategoryItemID(int myQuiltPatternid)
        {
            int categoryItemID = 0;

            if (myQuiltPatternid != 0)
            {
                MyInventoryQuiltPatterns myQuiltPatterns = new MyInventoryQuiltPatterns();

                if (quiltPatternsDataTable == null)
                {
                    quiltPatternsDataTable = myQuiltPatterns.Load();
                }

                DataRow categoryItemRow = myQuiltPatterns.Find(quiltPatternsDataTable, myQuiltPatternid);
                if (categoryItemRow != null)
                {
                    categoryItemID = Convert.ToInt32(categoryItemRow[myQuiltPatterns.FIELD_MYINVENTORYQUILTPATTERNCATEGORYITEMID].ToString());
                }
                myQuiltPatterns = null;
                categoryItemRow = null;
            }

            return categoryItemID;
        }

        /// <summary>
        /// Returns an empty string for ID 0 or when the item is not found; the item table comes
        /// from GetCategoryItemsDataTable, which loads the items of the "QuiltPatterns" category.
        /// </summary>
        public string GetCategoryItemDisplayName(int categoryItemID)
        {
            string displayName = "";
            if (categoryItemID != 0)
            {
                QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO.CategoryItems
                    categoryItems = new QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO.CategoryItems();

                if (categoryItemsDataTable == null)
                {
                    categoryItemsDataTable = GetCategoryItemsDataTable();
                }


                DataRow categoryItemRow = categoryItems.Find(categoryItemsDataTable, categoryItemID);
                if (categoryItemRow != null)
                {
                    displayName = categoryItemRow[categoryItems.FIELD_CATEGORYITEMNAME].ToString();
                }
                else
                {
                    //didn't find it probably new
                    //reload data table and try again
                    categoryItemsDataTable = GetCategoryItemsDataTable();

                    categoryItemRow = categoryItems.Find(categoryItemsDataTable, categoryItemID);
                    if (categoryItemRow != null)
                    {
                        displayName = categoryItemRow[categoryItems.FIELD_CATEGORYITEMNAME].ToString();
                    }
                }
                categoryItems = null;
                categoryItemRow = null;
            }
            return displayName;
        }

        /// <summary>
        /// Returns an empty string for ID 0 or when no row is found; the cached
        /// quiltPatternsDataTable is loaded from QuiltPatterns only if nothing has filled it yet.
        /// </summary>
        public string GetQuiltPatternName(int quiltPatternID)
        {
            string displayName = "";
            if (quiltPatternID != 0)
            {
                QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO.QuiltPatterns
                    quiltPatterns = new QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO.QuiltPatterns();

                if (quiltPatternsDataTable == null)
                {
                    quiltPatternsDataTable = quiltPatterns.Load();
                }

                DataRow quiltPatternRow = quiltPatterns.Find(quiltPatternsDataTable, quiltPatternID);
                if (quiltPatternRow != null)
                {
                    displayName = quiltPatternRow[quiltPatterns.FIELD_QUILTPATTERNNAME].ToString();
                }
                quiltPatterns = null;
                quiltPatternRow = null;
            }
            return displayName;
        }

        /// <summary>
        /// The column scan makes sure the ID column exists before reading it, so a row from a table
        /// without that column, such as a category-item row, returns 0 instead of throwing;
        /// hasKeyword depends on this for category nodes.
        /// </summary>
        public int GetQuiltPatternID(System.Data.DataRow dataRow)
        {
            int result = 0;

            QuiltPatterns quiltPatterns = new QuiltPatterns();
            DataColumn column;

            if (dataRow != null)
            {
                foreach (object cloumn in dataRow.Table.Columns)
                {
                    column = (DataColumn)cloumn;
                    if (column.ColumnName == quiltPatterns.FIELD_QUILTPATTERNID)
                    {
                        result = System.Convert.ToInt32(dataRow[quiltPatterns.FIELD_QUILTPATTERNID].ToString());
                        break;
                    }
                }
            }
            quiltPatterns = null;
            return result;
        }

        /// <summary>
        /// Same guard as GetQuiltPatternID, applied to the inventory DAO's category-item column; a
        /// null row or a missing column gives 0.
        /// </summary>
        public int GetQuiltPatternCategoryItemID(System.Data.DataRow dataRow)
        {
            int result = 0;

            MyInventoryQuiltPatterns myQuiltPatterns = new MyInventoryQuiltPatterns ();
            DataColumn column;

            if (dataRow != null)
            {
                foreach (object cloumn in dataRow.Table.Columns)
                {
                    column = (DataColumn)cloumn;
                    if (column.ColumnName == myQuiltPatterns.FIELD_MYINVENTORYQUILTPATTERNCATEGORYITEMID)
                    {
                        result = System.Convert.ToInt32(dataRow[myQuiltPatterns.FIELD_MYINVENTORYQUILTPATTERNCATEGORYITEMID].ToString());
                        break;
                    }
                }
            }
            myQuiltPatterns = null;
            return result;
        }
        
        #endregion
          
        /// <summary>
        /// Empty hook for derived controllers to update the status bar.
        /// </summary>
        public virtual void SetStatusBar()
        {
        }

        //sets the chart type id
        public void SetChartTypeID()
        {
            if (currentChartTypeID == 0)
            {
                QuanoLix.easySuite.easyModules.easyQuiltPatterns.ConfigDAO.ChartTypes
                    chartTypes = new QuanoLix.easySuite.easyModules.easyQuiltPatterns.ConfigDAO.ChartTypes();

                if (chartTypesDataTable == null)
                {
                    chartTypesDataTable = chartTypes.Load();
                }

                DataRow dr = chartTypes.Find(chartTypesDataTable, currentChartType.ToString());
                if (dr != null)
                {
                    currentChartTypeID = Convert.ToInt32(dr[chartTypes.FIELD_CHARTTYPEID].ToString());
                }
                dr = null;
                chartTypes = null;
            }
        }

        /// <summary>
        /// Shows the limit message when IsAddRowPermitted refuses. DisplayRowLimitExceededMessage
        /// returns true, so this method returns true in both cases, and only IsAddRowPermitted
        /// itself reports the refusal.
        /// </summary>
        public bool AddRowPermitted(int rowLimit)
        {
            bool permitted = IsAddRowPermitted(rowLimit);
            if (!permitted)
            {
                //show row limit exceeded message
                permitted = DisplayRowLimitExceededMessage();
            }
            return permitted;
        }

        /// <summary>
        /// Refuses only when rowLimit is non-zero, the module is in Trial mode, the chart type is
        /// QuiltPattern and dataTable already holds more rows than the limit; with limit 10, 11
        /// rows are refused and 10 are still permitted. A null module or table always permits.
        /// </summary>
        public bool IsAddRowPermitted(int rowLimit)
        {
            bool permitted = true;
            if (rowLimit != 0)
            {
                if (currentModule != null)
                {
                    if (currentModule.currentMode == easyModule.Mode.Trial)
                    {
                        if (currentChartType == ChartTypes.QuiltPattern)
                        {
                            if (dataTable != null)
                            {
                                if (dataTable.Rows.Count > rowLimit)
                                {
                                    permitted = false;
                                }
                            }
                        }
                    }
                }
            }
            return permitted;
        }

        /// <summary>
        /// The message text comes from the module config and is empty when none is available; the
        /// dialog has no owner window. The method returns true whether or not a message text was
        /// found.
        /// </summary>
        public bool DisplayRowLimitExceededMessage()
        {
            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();

            string rowLimitExceededMessage = "";

            if (currentModule != null)
            {
                if (currentModule.moduleConfig_Module != null)
                {
                    rowLimitExceededMessage = currentModule.moduleConfig_Module.RowLimit_Message;
                }
            }

            string caption = "Row Limit Exceeded";
            commonFormFunctions.MsgBox(null, rowLimitExceededMessage, caption, MessageBoxButtons.OK);

            commonFormFunctions = null;

            return true;
        }

        /// <summary>
        /// Shows an OK-only dialog with no owner window and passes back its DialogResult.
        /// </summary>
        public DialogResult DisplayMessage(string message, string caption)
        {
            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();

            DialogResult result = commonFormFunctions.MsgBox(null, message, caption, MessageBoxButtons.OK);

            commonFormFunctions = null;

            return result;
        }

        /// <summary>
        /// Looks the chart type up by name through the DAO's own Find instead of the cached
        /// chartTypesDataTable; returns 0 when no row matches.
        /// </summary>
        private int GetChartTypeID(string chartName)
        {
            int chartTypeID = 0;
            QuanoLix.easySuite.easyModules.easyQuiltPatterns.ConfigDAO.ChartTypes
                chartTypes = new QuanoLix.easySuite.easyModules.easyQuiltPatterns.ConfigDAO.ChartTypes();

            DataRow dr = chartTypes.Find(chartName);
            if (dr != null)
            {
                chartTypeID = Convert.ToInt32(dr[chartTypes.FIELD_CHARTTYPEID].ToString());
            }
            chartTypes = null;
            dr = null;

            return chartTypeID;
        }

        /// <summary>
        /// Returns true without saving anything; derived controllers override it to save the given
        /// table.
        /// </summary>
        public virtual bool Save(DataTable datatable)
        {
            //override in derived class

            return true;
        }

        /// <summary>
        /// True when Convert.ToInt32 succeeds: "12" is true, while "1.5", "abc" and "3000000000"
        /// (beyond the Int32 range) are false. Convert.ToInt32 turns a null string into 0, so null
        /// counts as a number.
        /// </summary>
        public bool isNumber(string numberText)
        {
            try
            {
                int number = Convert.ToInt32(numberText);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Accepts "true" and "1" as true, ignoring case; "false", "0" and any other text such as
        /// "yes" give false. A null argument throws when ToLower is called.
        /// </summary>
        public bool ConvertStringToBoolean(string booleanString)
        {
            bool boolean = false;
            if (booleanString.ToLower() == "true")
            {
                boolean = true;
            }
            else if (booleanString.ToLower() == "false")
            {
                boolean = false;
            }
            else if (booleanString.ToLower() == "1")
            {
                boolean = true;
            }
            else if (booleanString.ToLower() == "0")
            {
                boolean = false;
            }

            return boolean;
        }

        /// <summary>
        /// Produces lowercase "true" or "false", unlike bool.ToString, which gives "True" and
        /// "False".
        /// </summary>
        public string ConvertBooleanToString(bool boolean)
        {
            string booleanString = "false";
            if (boolean == true)
            {
                booleanString = "true";
            }
            else if (boolean == false)
            {
                booleanString = "false";
            }

            return booleanString;
        }

        /// <summary>
        /// Base version has no confirmation text; derived controllers override it to supply one.
        /// </summary>
        public virtual string GetDeleteMessage()
        {
            string message = "";
            return message;
        }

        #region CategoryItem

        /// <summary>
        /// Doubles single quotes so the name fits the DataTable.Select literal, for example "Men's"
        /// becomes 'Men''s', and treats a null name as empty. It returns the first matching row's
        /// ID, or 0 when nothing matches. categoriesDataTable is shared with InitializeCategoryInfo
        /// and loaded only when null.
        /// </summary>
        public int getCategoryID(string categoryName)
        {
            int categoryID = 0;

            Categories categories = new Categories();
            if (categoriesDataTable == null)
            {
                categoriesDataTable = categories.Load();
            }

            if (categoriesDataTable.Rows.Count > 0)
            {
                DataRow[] foundRows;
                foundRows = categoriesDataTable.Select(categories.FIELD_CATEGORYNAME + " = '" + (categoryName ?? "").Replace("'", "''") + "'");
            
                if ((foundRows != null))
                {
                    if (foundRows.Length > 0)
                    {
                        categoryID = Convert.ToInt32(foundRows[0][categories.FIELD_CATEGORYID]);
                    }
                }

            }
            categories = null;
            return categoryID;
        }

        /// <summary>
        /// Loads the items of the "QuiltPatterns" category once and returns the cached table after
        /// that. If that category is not found, getCategoryID gives 0 and LoadByCategory is called
        /// with 0.
        /// </summary>
        public DataTable GetCategoryItemsDataTable()
        {
            if (categoryItemsDataTable == null)
            {
                int categoryID = getCategoryID("QuiltPatterns");
                
                CategoryItems categoryItems = new CategoryItems();
                categoryItemsDataTable = categoryItems.LoadByCategory(categoryID);

                categoryItems = null;
            }
            return categoryItemsDataTable;
        }

        #endregion

        #region Image Functions

        /// <summary>
        /// Does nothing without a program directory; the Cursor constructor throws when a cursor
        /// file cannot be found at the joined path.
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

        /// <summary>
        /// Changes the cursor on the MDI parent only; without a parent the call has no effect.
        /// </summary>
        public void setCursor(Cursor cursor)
        {
            if (mdiParent != null)
            {
                mdiParent.Cursor = cursor;
            }
        }

        /// <summary>
        /// Also writes currentProcessText to the status bar's current-process panel when a status
        /// bar was supplied.
        /// </summary>
        public void setCursor(Cursor cursor, string currentProcessText)
        {
            if (mdiParent != null)
            {
                mdiParent.Cursor = cursor;
            }
            if (suiteStatusBar != null)
            {
                suiteStatusBar.UpdateCurrentProcessPanel(currentProcessText);
            }
        }

        #endregion

        #region FindTreeNode Methods

        //return first instance of TreeNode with quiltpatternid
        public TreeNode FindTreeNode(TreeNodeCollection nodes, int parentid)
        {
            TreeNode currentTreeNode = null;

            QuiltPatterns quiltPatterns = new QuiltPatterns();
            CategoryItems categoryItems = new CategoryItems();

            if (nodes != null)
            {
                foreach (TreeNode treeNode in nodes)
                {
                    currentTreeNode = findTreeNode(treeNode, parentid);
                    if (currentTreeNode != null)
                    {
                        break;
                    }
                }
            }
            quiltPatterns = null;
            categoryItems = null;
            return currentTreeNode;
        }

        /// <summary>
        /// Gathers every match under each top-level node through findTreeNodes and then compacts
        /// the array with CleanTreeNode, so the result holds no null slots and is null, not empty,
        /// when nothing is found or the collection is empty.
        /// </summary>
        public TreeNode[] FindTreeNodes(TreeNodeCollection nodes, int quiltPatternID)
        {
            TreeNode[] treeNodes = null;
            if (nodes != null)
            {
                if (nodes.Count > 0)
                {
                    int count = getTreeNodeCount(nodes);
                    treeNodes = new TreeNode[count];

                    int index = 0;
                    if (nodes != null)
                    {
                        foreach (TreeNode treeNode in nodes)
                        {
                            TreeNode[] foundTreeNodes = findTreeNodes(treeNode, quiltPatternID);
                            if ((foundTreeNodes != null) && (foundTreeNodes.Length > 0))
                            {
                                foreach (TreeNode foundTreeNode in foundTreeNodes)
                                {
                                    treeNodes[index] = foundTreeNode;
                                    index++;
                                }
                            }
                        }
                    }
                }
            }
            treeNodes = CleanTreeNode(treeNodes);

            return treeNodes;
        }

        /// <summary>
        /// tableName chooses which ID column is compared. Each top-level node is tried through
        /// findTreeNode, which itself goes deeper; if that finds nothing, each direct child is
        /// tried in turn, and the search stops at the first hit.
        /// </summary>
        public TreeNode FindTreeNode(TreeNodeCollection nodes, string tableName, int parentid)
        {
            TreeNode currentTreeNode = null;

            QuiltPatterns quiltPatterns = new QuiltPatterns();
            CategoryItems categoryItems = new CategoryItems();

            if (nodes != null)
            {
                foreach (TreeNode treeNode in nodes)
                {
                    if (currentTreeNode == null)
                    {
                        currentTreeNode = findTreeNode(treeNode, tableName, parentid);
                        if (currentTreeNode == null)
                        {
                            foreach (TreeNode childNode in treeNode.Nodes)
                            {
                                currentTreeNode = findTreeNode(childNode, tableName, parentid);
                                if (currentTreeNode != null)
                                {
                                    break;
                                }
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }
            quiltPatterns = null;
            categoryItems = null;
            return currentTreeNode;
        }

        /// <summary>
        /// For QUILTPATTERN a node matches only when its quilt pattern ID equals id and its
        /// module-item category item ID equals parentid, meaning that pattern placed under that
        /// category; CATEGORYITEM compares only parentid. Non-matching nodes, and nodes from other
        /// tables, search their children through the three-argument overload, which compares
        /// parentid alone. Untagged nodes are skipped without going deeper.
        /// </summary>
        public TreeNode FindTreeNode(TreeNodeCollection nodes, string tableName, int id, int parentid)
        {
            TreeNode currentTreeNode = null;

            QuiltPatterns quiltPatterns = new QuiltPatterns();
            CategoryItems categoryItems = new CategoryItems();
            ModuleItemCategoryItems moduleItemCategoryItems = new ModuleItemCategoryItems();

            if (nodes != null)
            {
                foreach (TreeNode objnode in nodes)
                {
                    TreeNode treeNode = (TreeNode)objnode;

                    DataRow dataRow = (DataRow)treeNode.Tag;
                    if (dataRow != null)
                    {
                        if (dataRow.Table.TableName == tableName)
                        {
                            switch (tableName)
                            {
                                case "QUILTPATTERN":
                                        if (dataRow.Table.Columns.Contains(quiltPatterns.FIELD_QUILTPATTERNID))
                                        {
                                            if ((Convert.ToInt32(dataRow[quiltPatterns.FIELD_QUILTPATTERNID].ToString()) == id)
                                                && (Convert.ToInt32(dataRow[moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID].ToString()) == parentid))
                                            {
                                                currentTreeNode = treeNode;
                                            }
                                            else
                                            {
                                                currentTreeNode = FindTreeNode(treeNode.Nodes, tableName, parentid);
                                            }
                                        }
                                    break;
                                case "CATEGORYITEM":
                                        if (dataRow.Table.Columns.Contains(categoryItems.FIELD_CATEGORYITEMID))
                                        {
                                            if (Convert.ToInt32(dataRow[categoryItems.FIELD_CATEGORYITEMID].ToString()) == parentid)
                                            {
                                                currentTreeNode = treeNode;
                                            }
                                            else
                                            {
                                                currentTreeNode = FindTreeNode(treeNode.Nodes, tableName, parentid);
                                            }
                                        }
                                    break;
                            }
                        }
                        else
                        {
                            currentTreeNode = FindTreeNode(treeNode.Nodes, tableName, parentid);
                        }
                        if (currentTreeNode != null)
                        {
                            break;
                        }
                    }
                }
            }
            quiltPatterns = null;
            categoryItems = null;
            moduleItemCategoryItems = null;

            return currentTreeNode;
        }

        /// <summary>
        /// Matches the exact, case-sensitive node text at this level, skipping null array entries,
        /// and goes deeper through the TreeNodeCollection overload, which also accepts keyword
        /// matches.
        /// </summary>
        public TreeNode FindTreeNode(TreeNode[] nodes, string parentName)
        {

            TreeNode currentTreeNode = null;
            if (nodes != null)
            {
                foreach (TreeNode treeNode in nodes)
                {
                    if(treeNode != null)
                    {
                        if(treeNode.Text == parentName)
                        {
                            currentTreeNode = treeNode;
                        }
                        else
                        {
                            currentTreeNode = FindTreeNode(treeNode.Nodes, parentName);
                        }

                        if (currentTreeNode != null)
                        {
                            break;
                        }
                    }
                }
            }
            
            return currentTreeNode;
        }

        /// <summary>
        /// A node matches when its text equals parentName exactly or hasKeyword links its quilt
        /// pattern to a keyword like parentName; otherwise its children are searched, and the first
        /// hit in depth-first order is returned.
        /// </summary>
        public TreeNode FindTreeNode(TreeNodeCollection nodes, string parentName)
        {
            TreeNode currentTreeNode = null;

            if (nodes != null)
            {
                foreach (TreeNode treeNode in nodes)
                {
                    if (treeNode.Text == parentName)
                    {
                        currentTreeNode = treeNode;
                    }
                    else
                    {
                        bool hasKeyword;
                        hasKeyword = this.hasKeyword(treeNode, parentName);
                        if (hasKeyword)
                        {
                            currentTreeNode = treeNode;
                        }
                        else
                        {
                            currentTreeNode = FindTreeNode(treeNode.Nodes, parentName);
                        }
                    }
                    if (currentTreeNode != null)
                    {
                        break;
                    }
                }
            }
            return currentTreeNode;
        }

        /// <summary>
        /// Searches only the descendants of treeNode, not the node itself. A child matches on a
        /// case-insensitive substring, so "star" finds "Lone Star", or on a keyword link, before
        /// its own children are searched.
        /// </summary>
        public TreeNode FindTreeNode(TreeNode treeNode, string parentName)
        {
            TreeNode currentTreeNode = null;

            if (treeNode != null)
            {
                foreach (TreeNode childNode in treeNode.Nodes)
                {
                    if (childNode.Text.ToLower().IndexOf(parentName.ToLower())!=-1)
                    {
                        currentTreeNode = childNode;
                        break;
                    }
                    else
                    {
                        bool hasKeyword;
                        hasKeyword = this.hasKeyword(childNode, parentName);
                        if (hasKeyword)
                        {
                            currentTreeNode = childNode;
                            break;
                        }
                        else
                        {
                            currentTreeNode = FindTreeNode(childNode, parentName);
                            if (currentTreeNode != null)
                            {
                                break;
                            }
                        }
                    }
                }
            }

            return currentTreeNode;
        }

        /// <summary>
        /// Finds the next match below treeNode other than currentTreeNode. Text matches are skipped
        /// when their name is already in foundTreeNodeNames; keyword matches among
        /// currentTreeNode's siblings count only if they come after it. Found names are recorded in
        /// lowercase, and currentTreeNode must not be null once the keyword branch is reached,
        /// because its Parent is read there.
        /// </summary>
        public TreeNode FindTreeNode(TreeNode currentTreeNode, TreeNode treeNode, string parentName)
        {
            TreeNode currentFoundTreeNode = null;

            if (currentFindText != parentName)
            {
                currentFindText = parentName;
            }

            if (treeNode != null)
            {
                foreach (TreeNode childNode in treeNode.Nodes)
                {
                    if (childNode.Text.ToLower().IndexOf(parentName.ToLower()) != -1)
                    {
                        if (childNode != currentTreeNode)
                        {
                            if (foundTreeNodeNames != null)
                            {
                                if (foundTreeNodeNames.IndexOf(delimiter + childNode.Text + delimiter) == -1)
                                {
                                    currentFoundTreeNode = childNode;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        bool hasKeyword;
                        hasKeyword = this.hasKeyword(childNode, parentName);
                        if (hasKeyword)
                        {
                            if (childNode.Parent == currentTreeNode.Parent)
                            {
                                if (childNode.Index > currentTreeNode.Index)
                                {
                                    currentFoundTreeNode = childNode;
                                }
                            }
                            else
                            {
                                currentFoundTreeNode = childNode;
                            }
                        }
                        else
                        {
                            currentFoundTreeNode = FindTreeNode(currentTreeNode, childNode, currentFindText);
                        }
                        if (currentFoundTreeNode != null)
                        {
                            if (foundTreeNodeNames.IndexOf(delimiter + currentFoundTreeNode.Text.ToLower() + delimiter) == -1)
                            {
                                foundTreeNodeNames = foundTreeNodeNames + delimiter + currentFoundTreeNode.Text.ToLower() + delimiter;
                            }
                            break;
                        }
                    }
                }
            }

            return currentFoundTreeNode;
        }

        /// <summary>
        /// Continues a search from currentTreeNode, or from the first node when it is null, and
        /// returns the next node whose text contains nextNodeName ignoring case or that is linked
        /// by keyword. When nothing is left, foundTreeNodeNames is cleared and the search wraps
        /// around to the first node, as long as searchLoopCount allows it.
        /// </summary>
        public TreeNode FindNextTreeNode(TreeNodeCollection nodes, TreeNode currentTreeNode, string nextNodeName)
        {
            TreeNode nextTreeNode = null;
            bool found = false;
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
                    TreeNode treeNode = nodes[i];
                    // The current node itself is examined too; a match on it is rejected only if
                    // its name is already in foundTreeNodeNames.
                    if(!found && treeNode == currentTreeNode)
                    {
                        found = true;
                    }
                    if (found)
                    {
                        if (treeNode.Text.ToLower().IndexOf(nextNodeName.ToLower()) != -1)
                        {
                            if (foundTreeNodeNames.IndexOf(delimiter + treeNode.Text + delimiter) == -1)
                            {
                                foundTreeNodeNames = foundTreeNodeNames + delimiter + treeNode.Text + delimiter;
                                nextTreeNode = treeNode;
                                break;
                            }
                        }
                        else
                        {
                            bool hasKeyword;
                            hasKeyword = this.hasKeyword(treeNode, nextNodeName);
                            if (hasKeyword)
                            {
                                nextTreeNode = treeNode;
                            }
                            else
                            {
                                nextTreeNode = FindTreeNode(currentTreeNode, treeNode, nextNodeName);
                            }
                            if (nextTreeNode != null)
                            {
                                foundTreeNodeNames = foundTreeNodeNames + delimiter + nextTreeNode.Text + delimiter;
                                break;
                            }
                        }
                    }
                    else
                    {
                        if (treeNode == currentTreeNode)
                        {
                            i--;
                            found = true;
                        }
                        else
                        {
                            // When currentTreeNode is a direct child of this top-level node, i--
                            // together with the loop's increment makes the next pass revisit the
                            // same node in found mode; for example, with the current node under
                            // nodes[2], i goes 2, then 1, then back to 2, so nodes[2]'s subtree is
                            // searched.
                            foreach (TreeNode childNode in treeNode.Nodes)
                            {
                                if (childNode == currentTreeNode)
                                {
                                    i--;
                                    found = true;
                                    break;
                                }
                            }
                        }

                    }
                }
            }
            // With maxSearchLoopCount 1 this gives a single wrap-around to the start; the
            // recursive call passes null so that the search begins at nodes[0].
            if (nextTreeNode == null)
            {
                if (searchLoopCount < maxSearchLoopCount)
                {
                    foundTreeNodeNames = "";
                    searchLoopCount = searchLoopCount + 1;
                    nextTreeNode = FindNextTreeNode(nodes, null, nextNodeName);
                }
            }
            return nextTreeNode;
        }

        #endregion

        #region Private Methods and Functions
        /// <summary>
        /// The row's own table name decides which ID column is compared. Untagged nodes and rows
        /// from other tables return null without their children being searched; non-matching nodes
        /// of the two known tables search their children through FindTreeNode.
        /// </summary>
        private TreeNode findTreeNode(TreeNode node, int parentid)
        {

            TreeNode currentTreeNode = null;
            if (node != null)
            {
                DataRow dataRow = (DataRow)node.Tag;

                if (dataRow != null)
                {
                    string nodeTableName = dataRow.Table.TableName;
                    switch (nodeTableName)
                    {
                        case "QUILTPATTERN":
                            {
                                QuiltPatterns quiltPatterns = new QuiltPatterns();
                                if (dataRow.Table.Columns.Contains(quiltPatterns.FIELD_QUILTPATTERNID))
                                {
                                    if (Convert.ToInt32(dataRow[quiltPatterns.FIELD_QUILTPATTERNID].ToString()) == parentid)
                                    {
                                        currentTreeNode = node;
                                    }
                                    else
                                    {
                                        currentTreeNode = FindTreeNode(node.Nodes, parentid);
                                    }
                                }
                                quiltPatterns = null;
                                break;
                            }
                        case "CATEGORYITEM":
                            {
                                CategoryItems categoryItems = new CategoryItems();
                                if (dataRow.Table.Columns.Contains(categoryItems.FIELD_CATEGORYITEMID))
                                {
                                    if (Convert.ToInt32(dataRow[categoryItems.FIELD_CATEGORYITEMID].ToString()) == parentid)
                                    {
                                        currentTreeNode = node;
                                    }
                                    else
                                    {
                                        currentTreeNode = FindTreeNode(node.Nodes, parentid);
                                    }
                                }
                                categoryItems = null;
                                break;
                            }
                    }
                }
            }
            return currentTreeNode;
        }
        
        /// <summary>
        /// The table is chosen by the argument, not by the row's own table; the helpers then check
        /// that the column exists, so a row from another table simply returns null and its children
        /// are not searched.
        /// </summary>
        private TreeNode findTreeNode(TreeNode node, string tableName, int parentid)
        {
            TreeNode currentTreeNode = null;

            if (node != null)
            {
                DataRow dataRow = (DataRow)node.Tag;
                if (dataRow != null)
                {
                    switch (tableName)
                    {
                        case "QUILTPATTERN":
                            currentTreeNode = findTreeNode_QuiltPattern(node, tableName, parentid,  dataRow);                           
                            break;
                        case "CATEGORYITEM":
                            currentTreeNode = findTreeNode_CategoryItem(node, tableName, parentid,  dataRow);
                            break;
                    }
                }
            }
            return currentTreeNode;
        }

        /// <summary>
        /// The isNumber check keeps a blank or non-numeric ID, such as the empty string that
        /// DBNull.ToString gives, from throwing in Convert.ToInt32, and the search still goes on
        /// into the node's children.
        /// </summary>
        private TreeNode findTreeNode_QuiltPattern(TreeNode node, string tableName, int parentid, System.Data.DataRow dataRow)
        {
            TreeNode currentTreeNode = null;
            QuiltPatterns quiltPatterns = new QuiltPatterns();
            if (dataRow.Table.Columns.Contains(quiltPatterns.FIELD_QUILTPATTERNID))
            {
                if (isNumber(dataRow[quiltPatterns.FIELD_QUILTPATTERNID].ToString()))
                {
                    if (Convert.ToInt32(dataRow[quiltPatterns.FIELD_QUILTPATTERNID].ToString()) == parentid)
                    {
                        currentTreeNode = node;
                    }
                    else
                    {
                        currentTreeNode = FindTreeNode(node.Nodes, tableName, parentid);
                    }
                }
                else
                {
                    currentTreeNode = FindTreeNode(node.Nodes, tableName, parentid);
                }
            }
            quiltPatterns = null;
            return currentTreeNode;
        }

        /// <summary>
        /// Same flow as findTreeNode_QuiltPattern, using the category item ID column.
        /// </summary>
        private TreeNode findTreeNode_CategoryItem(TreeNode node, string tableName, int parentid, System.Data.DataRow dataRow)
        {
            TreeNode currentTreeNode = null;
            CategoryItems categoryItems = new CategoryItems();
            if (dataRow.Table.Columns.Contains(categoryItems.FIELD_CATEGORYITEMID))
            {
                if (isNumber(dataRow[categoryItems.FIELD_CATEGORYITEMID].ToString()))
                {
                    if (Convert.ToInt32(dataRow[categoryItems.FIELD_CATEGORYITEMID].ToString()) == parentid)
                    {
                        currentTreeNode = node;
                    }
                    else
                    {
                        currentTreeNode = FindTreeNode(node.Nodes, tableName, parentid);
                    }
                }
                else
                {
                    currentTreeNode = FindTreeNode(node.Nodes, tableName, parentid);
                }
            }
            categoryItems = null;
            return currentTreeNode;
        }

        /// <summary>
        /// The buffer holds at least 100 slots. A node that matches is returned on its own;
        /// otherwise the result of searching its children replaces the buffer. The result is then
        /// compacted by CleanTreeNode, which gives null when nothing was found.
        /// </summary>
        private TreeNode[] findTreeNodes(TreeNode node, int parentid)
        {
            int count = 0;
            if (node != null)
            {
                count = getTreeNodeCount(node.Nodes);
                if (count < 100)
                {
                    //treeNode count may need to be higher
                    count = 100;
                }
            }
            TreeNode[] currentTreeNode = new TreeNode[count];
            int index = 0;
            if (node != null)
            {
                DataRow dataRow = (DataRow)node.Tag;
                if (dataRow != null)
                {
                    string nodeTableName = dataRow.Table.TableName;
                    switch (nodeTableName)
                    {
                        case "QUILTPATTERN":
                            {
                                QuiltPatterns quiltPatterns = new QuiltPatterns();
                                if (dataRow.Table.Columns.Contains(quiltPatterns.FIELD_QUILTPATTERNID))
                                {
                                    if (Convert.ToInt32(dataRow[quiltPatterns.FIELD_QUILTPATTERNID].ToString()) == parentid)
                                    {
                                        currentTreeNode[index] = node;
                                        index++;
                                    }
                                    else
                                    {
                                        currentTreeNode = FindTreeNodes(node.Nodes, parentid);
                                    }
                                }
                                quiltPatterns = null;
                                break;
                            }
                        case "CATEGORYITEM":
                            {
                                CategoryItems categoryItems = new CategoryItems();
                                if (dataRow.Table.Columns.Contains(categoryItems.FIELD_CATEGORYITEMID))
                                {
                                    if (Convert.ToInt32(dataRow[categoryItems.FIELD_CATEGORYITEMID].ToString()) == parentid)
                                    {
                                        currentTreeNode[index] = node;
                                        index++;
                                    }
                                    else
                                    {
                                        currentTreeNode = FindTreeNodes(node.Nodes, parentid);
                                    }
                                }
                                categoryItems = null;
                                break;
                            }
                    }
                }
            }
            currentTreeNode = CleanTreeNode(currentTreeNode);
            return currentTreeNode;
        }

        /// <summary>
        /// Copies the non-null entries in their original order, so [a, null, b] becomes [a, b]; an
        /// array with no non-null entries, or a null array, gives null rather than an empty array.
        /// </summary>
        public TreeNode[] CleanTreeNode(TreeNode[] treeNodes)
        {
            TreeNode[] foundTreeNodes = null;

            int count = getTreeNodeCount(treeNodes);

            if (count > 0)
            {
                foundTreeNodes = new TreeNode[count];

                int index = 0;

                foreach (TreeNode treeNode in treeNodes)
                {
                    if (treeNode != null)
                    {
                        foundTreeNodes[index] = treeNode;
                        index++;
                    }
                }
            }

            return foundTreeNodes; 
        }

        /// <summary>
        /// Counts only the non-null entries; a null or empty array gives 0.
        /// </summary>
        private int getTreeNodeCount(TreeNode[] treeNodes)
        {
            int count = 0;
            if ((treeNodes != null) && (treeNodes.Length > 0))
            {
                foreach (TreeNode treeNode in treeNodes)
                {
                    if (treeNode != null)
                    {
                        count++;
                    }
                }
            }
            return count;
        }

        private int getTreeNodeCount(TreeNodeCollection treeNodes)
        {
            int count = 0;
            
            foreach (TreeNode node in treeNodes)
            {
                if (node != null)
                {
                    count++;
                    foreach (TreeNode childNode in node.Nodes)
                    {
                        count += getTreeNodeCount(childNode.Nodes);
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// True when the node's quilt pattern is linked to any keyword whose text is like
        /// parentName. The module's item-keyword links and keywords are loaded once into cached
        /// tables, and category nodes give quilt pattern ID 0. A null node or empty name returns
        /// false; currentModule must be set, because its module ID is read on every lookup.
        /// </summary>
        public bool hasKeyword(TreeNode treeNode, string parentName)
        {
            bool hasKeyword = false;

            if((treeNode != null)&&(!string.IsNullOrEmpty(parentName)))
            { 
                ModuleItemKeywords moduleItemkeywords = new ModuleItemKeywords ();

                if(moduleItemKeywordsDataTable == null)
                {
                    moduleItemKeywordsDataTable = moduleItemkeywords.LoadByModule(currentModule.currentModuleID);
                }

                int id;
                id = GetQuiltPatternID((DataRow)treeNode.Tag);

                int[] keywordIDs;
                keywordIDs = GetKeywordIDs(parentName);
                if (keywordIDs.Length > 0)
                {
                    foreach (int keywordID in keywordIDs)
                    {
                        DataRow[] modelItemKeywordRows;
                        modelItemKeywordRows = moduleItemkeywords.Find(moduleItemKeywordsDataTable, currentModule.currentModuleID, id, keywordID);
                        if ((modelItemKeywordRows != null) && (modelItemKeywordRows.Length > 0))
                        {
                            hasKeyword = true;
                            break;
                        }
                    }
                }
                moduleItemkeywords = null;
            }

            return hasKeyword;
        }


        /// <summary>
        /// Compares by reference and searches the whole subtree depth-first, so a node at any depth
        /// under nodes counts as a child, not just direct children.
        /// </summary>
        public bool IsChildTreeNode(TreeNodeCollection nodes, TreeNode currentTreeNode)
        {
            bool isChild = false;

            if (nodes != null)
            {
                foreach (TreeNode treeNode in nodes)
                {
                    if (treeNode == currentTreeNode)
                    {
                        isChild = true;
                        break;
                    }
                    isChild = IsChildTreeNode(treeNode.Nodes, currentTreeNode);
                    if (isChild)
                    {
                        break;
                    }
                }
            }

            return isChild;
        }

        /// <summary>
        /// Always returns an array, never null, with length 0 for an empty keyword or no matches.
        /// The module's keywords are loaded once into keywordsDataTable, and FindLike returns the
        /// rows whose text matches the keyword.
        /// </summary>
        public int[] GetKeywordIDs(string keyword)
        {
            int[] keywordIDs = new int[0];

            if (!string.IsNullOrEmpty(keyword))
            {
                Keywords keywords = new Keywords();

                if (keywordsDataTable == null)
                {
                    keywordsDataTable = keywords.LoadByModule(currentModule.currentModuleID);
                }

                DataRow[] keywordRows;
                keywordRows = keywords.FindLike(keywordsDataTable, currentModule.currentModuleID, keyword);

                if (keywordRows != null)
                {
                    if (keywordRows.Length > 0)
                    {
                        keywordIDs = new int[keywordRows.Length];

                        for (int i = 0; i < keywordRows.Length; i++)
                        {
                            keywordIDs[i] = System.Convert.ToInt32(keywordRows[i][keywords.FIELD_KEYWORDID].ToString());
                        }
                    }
                }
                keywords = null;
            }

            return keywordIDs;
        }

        /// <summary>
        /// Performs the same lookup as SetProgramDirectory but leaves programDirectory unchanged
        /// and returns "" when there is no module or system config.
        /// </summary>
        public string GetProgramDirectory()
        {
            string directory = "";
            if (currentModule != null)
            {
                if (currentModule.systemConfig_System != null)
                {
                    directory = currentModule.systemConfig_System.Directory_Program;
                }
            }
            return directory;
        }

        #endregion

        #region Variables

        public MouseButtons currentMouseButton;
        public PropertyDescriptorCollection pcol;

        /// <summary>
        /// dataTable is the table whose column count getDataFromRow uses and whose row count
        /// IsAddRowPermitted checks; InitializeDataSet puts it into a new dataSet.
        /// </summary>
        public DataSet dataSet;
        public DataTable dataTable;
        public DataTable parentDataTable;
        public DataGridTableStyle dgTableStyle;
        public DataGrid dataGrid;

        public SuiteStatusBar suiteStatusBar;
        /// <summary>
        /// Used as the owner by MsgBox and as the target of setCursor; it is null unless the
        /// four-argument constructor or a caller sets it.
        /// </summary>
        public Form mdiParent;
        /// <summary>
        /// Supplies the preferences, configs, trial mode, module ID and undo list; most helpers
        /// fall back to defaults when it is null, but hasKeyword and GetKeywordIDs read its module
        /// ID directly.
        /// </summary>
        public easyModule currentModule;
        public string currentEmbeddedImage;
        public string currentFilePath;
        /// <summary>
        /// Filled by SetProgramDirectory; while it is null or empty, InitializeImageList leaves the
        /// list empty and setCursors creates no cursors.
        /// </summary>
        public string programDirectory;
        /// <summary>
        /// Replaced by a new list on every InitializeImageList call, so references to an earlier
        /// list are not updated.
        /// </summary>
        public ImageList currentImageList;
        public int spacerSwatchColumnIndex;

        private int currentNodeIndex = 0;
        #endregion
    }
}
