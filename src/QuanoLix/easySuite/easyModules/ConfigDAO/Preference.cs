/*
 * Keeps user preferences as key/value rows in an in-memory DataTable and mirrors each known key
 * into a typed field. Load fetches every row through the Preferences class and names the table,
 * and setFields copies matching KEYVALUE strings into the fields, filtering some keys by module
 * id. Each property setter updates its field and then writes the value back as a string into the
 * matching row through a setDataRow overload, which finds that row with a Find overload. Nothing
 * reaches the database until a Save overload walks the rows and, by RowState, runs the insert,
 * update or delete stored procedure through easyModulesConfigDAO_Handler. Find and setFields load
 * the table on demand, so a caller may set properties before calling Load.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;

namespace QuanoLix.easySuite.easyModules.ConfigDAO
{
    /// <summary>
    /// One instance reads and writes the preference rows for one module id, held in
    /// currentModuleID. Only some keys are scoped by that id; the rest match a row by key name
    /// alone. The shared state is currentDataTable: setters change its rows, and Save() sends the
    /// changed rows to the user database.
    /// </summary>
    public class Preference
    {
        #region Declarations

        /// <summary>
        /// Chooses which MODULEID rows the module-scoped properties read in setFields and write
        /// through setDataRow(int, ...). The constructors set it, and it may be changed later, but
        /// fields already loaded are not read again.
        /// </summary>
        public int currentModuleID = 1; //this is for easyModules
        private const string MODULENAME = "Preference.cs";
        private const int MODULEID_easyModules = 1; //this is for easyModules

        //table
        public readonly string TABLE_NAME = "PREFERENCE";
        public readonly string PLURAL_TABLE_NAME = "PREFERENCES";

        //fields
        public readonly string FIELD_KEYID = "KEYID";
        /// <summary>
        /// Column names of the preference table. Each row is one setting: KEYNAME holds one of the
        /// FIELD_ key names below, and KEYVALUE holds its value as text.
        /// </summary>
        public readonly string FIELD_MODULEID = "MODULEID";
        public readonly string FIELD_KEYNAME = "KEYNAME";
        public readonly string FIELD_KEYVALUE = "KEYVALUE";
        public readonly string FIELD_KEYISDELETED = "KEYISDELETED";

        /// <summary>
        /// These are KEYNAME values, not column names. setFields compares KEYNAME against them, and
        /// the setters pass them to Find to locate the row to change.
        /// </summary>
        public readonly string FIELD_REMEMBEROPENEDCHARTSANDWINDOWPLACEMENT = "REMEMBEROPENEDCHARTSANDWINDOWPLACEMENT";
        public readonly string FIELD_NEWCHART_WINDOW_SIZE = "NEWCHART_WINDOW_SIZE";
        public readonly string FIELD_NEWCHART_WINDOW_LOCATION = "NEWCHART_WINDOW_LOCATION";
        public readonly string FIELD_NEWCHART_WINDOW_STATE = "NEWCHART_WINDOW_WINDOWSTATE";
        public readonly string FIELD_NEWCHARTONSTARTUP = "NEWCHARTONSTARTUP";
        public readonly string FIELD_DEFAULTTHREADCHARTSDIRECTORY = "DIRECTORY_DEFAULTTHREADCHARTS";
        public readonly string FIELD_DEFAULTBRANDID = "DEFAULTBRANDID";
        public readonly string FIELD_TITLE_DEFAULTCHART = "TITLE_DEFAULTCHART";
        public readonly string FIELD_TITLE_DEFAULTTHREADCHART = "TITLE_DEFAULTTHREADCHART";
        public readonly string FIELD_TITLE_DEFAULTINVENTORYCHART = "TITLE_DEFAULTINVENTORYCHART";
        public readonly string FIELD_SEARCHTEXT = "SEARCHTEXT";
        public readonly string FIELD_REPLACETEXT = "REPLACETEXT";
        public readonly string FIELD_FINDTHREADSENABLED = "FINDTHREADSENABLED";
        public readonly string FIELD_SOURCECOLUMNHEADINGTEXT = "SOURCECOLUMNHEADINGTEXT";
        public readonly string FIELD_MATCHCOLUMNHEADINGTEXT = "MATCHCOLUMNHEADINGTEXT";
        public readonly string FIELD_LASTDIRECTORY_THREADCHARTS = "LASTDIRECTORY_THREADCHARTS";
        public readonly string FIELD_LASTDIRECTORY_PICTURES = "LASTDIRECTORY_PICTURES";
        public readonly string FIELD_LASTDIRECTORY_IMPORTEXPORT = "LASTDIRECTORY_IMPORTEXPORT";
        public readonly string FIELD_LASTSORTORDERCOLUMNNAME_1 = "LASTSORTORDERCOLUMNNAME_1";
        public readonly string FIELD_LASTSORTORDERCOLUMNNAME_2 = "LASTSORTORDERCOLUMNNAME_2";
        public readonly string FIELD_LASTSORTORDERCOLUMNNAME_3 = "LASTSORTORDERCOLUMNNAME_3";
        public readonly string FIELD_LASTSORTORDERDIRECTION_1 = "LASTSORTORDERDIRECTION_1";
        public readonly string FIELD_LASTSORTORDERDIRECTION_2 = "LASTSORTORDERDIRECTION_2";
        public readonly string FIELD_LASTSORTORDERDIRECTION_3 = "LASTSORTORDERDIRECTION_3";
        public readonly string FIELD_ASKSAEXPIRED = "ASKSAEXPIRED";
        public readonly string FIELD_VIEWED_WELCOME = "VIEWED_WELCOME";
        public readonly string FIELD_MEASUREMENT = "MEASUREMENT";
        public readonly string FIELD_ALTERIMAGECOLORS = "ALTERIMAGECOLORS";
        public readonly string FIELD_TREEIMAGESIZETYPE = "TREEIMAGESIZETYPE";
        public readonly string FIELD_LINKPANELIMAGESIZETYPE = "LINKPANELIMAGESIZETYPE";

        //procedures
        public readonly string SP_SELECT = "PREFERENCE_SELECT";
        /// <summary>
        /// Stored procedure names. SP_SELECT_ALL and SP_SELECT_BYNAME fetch user rows in the Save
        /// overloads, and SP_INSERT, SP_UPDATE and SP_DELETE are run by Create, Update and Delete.
        /// </summary>
        public readonly string SP_SELECT_ALL = "PREFERENCE_SELECT_ALL";
        public readonly string SP_SELECT_BYNAME = "PREFERENCE_SELECT_BYNAME";
        public readonly string SP_SELECT_BYMODULE = "PREFERENCE_SELECT_BYMODULE";
        public readonly string SP_SELECT_MAXID = "PREFERENCE_SELECT_MAXID";

        public readonly string SP_INSERT = "PREFERENCE_INSERT";
        public readonly string SP_UPDATE = "PREFERENCE_UPDATE";
        public readonly string SP_DELETE = "PREFERENCE_DELETE";

        //array index
        public readonly int KEYID_INDEX = 0;
        /// <summary>
        /// Column positions in a preference row, in the order KEYID, MODULEID, KEYNAME, KEYVALUE,
        /// KEYISDELETED.
        /// </summary>
        public readonly int MODULEID_INDEX = 1;
        public readonly int KEYNAME_INDEX = 2;
        public readonly int KEYVALUE_INDEX = 3;
        public readonly int KEYISDELETED_INDEX = 4;

        //table parameter
        public readonly string KEYID_PARAMETERNAME = "@KeyID"; //this is the NAME of the Key field(for the TABLE) for the store procedure
        /// <summary>
        /// Names given to the OleDbParameter objects built in Save, Create, Update and Delete.
        /// </summary>
        public readonly string MODULEID_PARAMETERNAME = "@ModuleId"; //this is the NAME Name field(for the TABLE) for the store procedure
        public readonly string KEYNAME_PARAMETERNAME = "@KeyName"; //this is the NAME Name field(for the TABLE) for the store procedure
        public readonly string KEYVALUE_PARAMETERNAME = "@KeyValue"; //this is the NAME Name field(for the TABLE) for the store procedure
        public readonly string KEYISDELETED_PARAMETERNAME = "@KeyIsDeleted"; //this is the NAME Name field(for the TABLE) for the store procedure

        //properties

        //table
        public DataTable currentDataTable;

        //fields
        private bool rememberOpenedChartsAndWindowPlacement;
        /// <summary>
        /// Typed copies of the stored values. setFields fills them from the table, and each setter
        /// writes one back into its row. When no row exists for a key, the field still changes but
        /// the table does not, so the value is lost on reload.
        /// </summary>
        private string newChart_Window_Size;
        private string newChart_Window_Location;
        private string newChart_Window_WindowState;
        private bool newChartOnStartup;
        private string defaultThreadChartsDirectory;
        private int defaultBrandID;
        private string title_DefaultChart;
        private string title_DefaultThreadChart;
        private string title_DefaultInventoryChart;
        private string searchText;
        private string replaceText;
        private bool findThreadsEnabled;
        private string sourceColumnHeadingText;
        private string matchColumnHeadingText;
        private string lastDirectory_ThreadCharts;
        private string lastDirectory_Pictures;
        private string lastDirectory_ImportExport;
        private string lastSortOrderColumnName_1;
        private string lastSortOrderColumnName_2;
        private string lastSortOrderColumnName_3;
        private string lastSortOrderDirection_1;
        private string lastSortOrderDirection_2;
        private string lastSortOrderDirection_3;
        private bool askSAExpired;
        private bool viewed_Welcome;
        /// <summary>
        /// Stored as the enum member name, because setDataRow writes keyValue.ToString() and
        /// setFields reads it back with Enum.Parse.
        /// </summary>
        private easyModulesConfigDAO_Handler.MeasurementType measurement;
        private string editorName;
        private string editorFileLocation;
        private bool alterImageColors;
        private string treeImageSizeType;
        private string linkPanelImageSizeType;
        #endregion

        #region Properties
        /// <summary>
        /// Module-scoped: the setter uses setDataRow(currentModuleID, ...), so only the row whose
        /// MODULEID and KEYNAME both match is changed. The bool is stored as text through the
        /// handler's ConvertBooleanToString.
        /// </summary>
        public virtual bool RememberOpenedChartsAndWindowPlacement
        {
            get { return rememberOpenedChartsAndWindowPlacement; }
            set
            {
                rememberOpenedChartsAndWindowPlacement = value;
                setDataRow(currentModuleID, FIELD_REMEMBEROPENEDCHARTSANDWINDOWPLACEMENT, rememberOpenedChartsAndWindowPlacement);
            }
        }
        public virtual string NewChart_Window_Size
        {
            get { return newChart_Window_Size; }
            set
            {
                newChart_Window_Size = value;
                setDataRow(currentModuleID, FIELD_NEWCHART_WINDOW_SIZE, newChart_Window_Size);
            }
        }
        public virtual string NewChart_Window_Location
        {
            get { return newChart_Window_Location; }
            set
            {
                newChart_Window_Location = value;
                setDataRow(currentModuleID, FIELD_NEWCHART_WINDOW_LOCATION, newChart_Window_Location);
            }
        }
        public virtual string NewChart_Window_WindowState
        {
            get { return newChart_Window_WindowState; }
            set
            {
                newChart_Window_WindowState = value;
                setDataRow(currentModuleID, FIELD_NEWCHART_WINDOW_STATE, newChart_Window_WindowState);
            }
        }
        public virtual bool NewChartOnStartup
        {
            get { return newChartOnStartup; }
            set
            {
                newChartOnStartup = value;
                setDataRow(currentModuleID, FIELD_NEWCHARTONSTARTUP, newChartOnStartup);
            }
        }
        /// <summary>
        /// Not module-scoped. The setter and the getter's rewrite both use setDataRow(keyName,
        /// value), which changes the first row whose KEYNAME matches, whatever its module.
        /// </summary>
        public virtual string DefaultThreadChartsDirectory
       {
           get
           {
               string oldText;
                oldText = @"\My Documents";
                // Rewrites a stored path that begins with the literal "\My Documents" into a real
                // path. For example, "\My Documents\Charts" becomes the Personal folder path
                // followed by "\Charts". Paths that do not start with that text are returned as
                // stored.
                if (defaultThreadChartsDirectory != null && defaultThreadChartsDirectory.StartsWith(oldText))
                {
                    // Replace swaps every occurrence of the text, not only the leading one.
                    defaultThreadChartsDirectory = defaultThreadChartsDirectory.Replace(oldText, Environment.GetFolderPath(Environment.SpecialFolder.Personal));
                    // Forward slashes become backslashes across the whole path, so a mixed value
                    // such as "\My Documents/Charts/Old" ends up with backslashes throughout.
                    defaultThreadChartsDirectory = defaultThreadChartsDirectory.Replace(@"/", @"\");
                    // The rewritten path is also written into its row, so reading this property
                    // can leave the table with a changed row that the next Save() sends to the
                    // database.
                    setDataRow(FIELD_DEFAULTTHREADCHARTSDIRECTORY, defaultThreadChartsDirectory);
                }
                return defaultThreadChartsDirectory;
            }
            set
            {
                defaultThreadChartsDirectory = value;
                setDataRow(FIELD_DEFAULTTHREADCHARTSDIRECTORY, defaultThreadChartsDirectory);
            }
        }
        /// <summary>
        /// Stored with the int overload of setDataRow as keyValue.ToString(). setFields reads it
        /// back with Convert.ToInt32, which throws FormatException on an empty or non-numeric
        /// value.
        /// </summary>
        public virtual int DefaultBrandID
        {
            get { return defaultBrandID; }
            set
            {
                defaultBrandID = value;
                setDataRow(FIELD_DEFAULTBRANDID, defaultBrandID);
            }
        }
        /// <summary>
        /// Text settings such as this one are stored as the raw value but read back through
        /// FormatStringForDisplay in setFields. Tokens such as "apos;" or "(TM)" that appear in
        /// stored text are therefore turned into characters when loaded.
        /// </summary>
        public virtual string Title_DefaultChart
        {
            get { return title_DefaultChart; }
            set
            {
                title_DefaultChart = value;
                setDataRow(FIELD_TITLE_DEFAULTCHART, title_DefaultChart);
            }
        }
        public virtual string Title_DefaultThreadChart
        {
            get { return title_DefaultThreadChart; }
            set
            {
                title_DefaultThreadChart = value;
                setDataRow(FIELD_TITLE_DEFAULTTHREADCHART, title_DefaultThreadChart);
            }
        }

        public virtual string Title_DefaultInventoryChart
        {
            get { return title_DefaultInventoryChart; }
            set
            {
                title_DefaultInventoryChart = value;
                setDataRow(FIELD_TITLE_DEFAULTINVENTORYCHART, title_DefaultInventoryChart);
            }
        }
        public virtual string SearchText
        {
            get { return searchText; }
            set
            {
                searchText = value;
                setDataRow(FIELD_SEARCHTEXT, searchText);
            }
        }
        public virtual string ReplaceText
        {
            get { return replaceText; }
            set
            {
                replaceText = value;
                setDataRow(FIELD_REPLACETEXT, replaceText);
            }
        }
        public virtual bool FindThreadsEnabled
        {
            get { return findThreadsEnabled; }
            set
            {
                findThreadsEnabled = value;
                setDataRow(FIELD_FINDTHREADSENABLED, findThreadsEnabled);
            }
        }
        public virtual string SourceColumnHeadingText
        {
            get { return sourceColumnHeadingText; }
            set
            {
                sourceColumnHeadingText = value;
                setDataRow(FIELD_SOURCECOLUMNHEADINGTEXT, sourceColumnHeadingText);
            }
        }
        public virtual string MatchColumnHeadingText
        {
            get { return matchColumnHeadingText; }
            set
            {
                matchColumnHeadingText = value;
                setDataRow(FIELD_MATCHCOLUMNHEADINGTEXT, matchColumnHeadingText);
            }
        }
        /// <summary>
        /// The getter falls back to DefaultThreadChartsDirectory when the value is empty or null.
        /// That call may itself apply the "\My Documents" rewrite and change its own row.
        /// </summary>
        public virtual string LastDirectory_ThreadCharts
        {
            get
            {
                if (lastDirectory_ThreadCharts == "" || lastDirectory_ThreadCharts == null)
                {
                    // The fallback is kept in the field only and is never written into this key's
                    // row, so the stored value stays empty until the setter is used.
                    lastDirectory_ThreadCharts = this.DefaultThreadChartsDirectory;
                }
                return lastDirectory_ThreadCharts;
            }
            set
            {
                lastDirectory_ThreadCharts = value;
                setDataRow(FIELD_LASTDIRECTORY_THREADCHARTS, lastDirectory_ThreadCharts);
            }
        }
        /// <summary>
        /// Falls back to the user's My Pictures folder when the value is empty or null. As with the
        /// other directory getters, the fallback is cached in the field but not stored in the
        /// table.
        /// </summary>
        public virtual string LastDirectory_Pictures
        {
            get
            {
                if (lastDirectory_Pictures == "" || lastDirectory_Pictures == null)
                {
                    lastDirectory_Pictures = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
                }
                return lastDirectory_Pictures;
            }
            set
            {
                lastDirectory_Pictures = value;
                setDataRow(FIELD_LASTDIRECTORY_PICTURES, lastDirectory_Pictures);
            }
        }
        /// <summary>
        /// Falls back to the Personal folder when the value is empty or null, without writing that
        /// path into the table.
        /// </summary>
        public virtual string LastDirectory_ImportExport
        {
            get
            {
                if (lastDirectory_ImportExport == "" || lastDirectory_ImportExport == null)
                {
                    lastDirectory_ImportExport = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                }
                return lastDirectory_ImportExport;
            }
            set
            {
                lastDirectory_ImportExport = value;
                setDataRow(FIELD_LASTDIRECTORY_IMPORTEXPORT, lastDirectory_ImportExport);
            }
        }
        /// <summary>
        /// The three sort columns and three directions are stored as six separate, unscoped keys,
        /// each written through setDataRow(keyName, string).
        /// </summary>
        public virtual string LastSortOrderColumnName_1
        {
            get { return lastSortOrderColumnName_1; }
            set
            {
                lastSortOrderColumnName_1 = value;
                setDataRow(FIELD_LASTSORTORDERCOLUMNNAME_1, lastSortOrderColumnName_1);
            }
        }
        public virtual string LastSortOrderColumnName_2
        {
            get { return lastSortOrderColumnName_2; }
            set
            {
                lastSortOrderColumnName_2 = value;
                setDataRow(FIELD_LASTSORTORDERCOLUMNNAME_2, lastSortOrderColumnName_2);
            }
        }
        public virtual string LastSortOrderColumnName_3
        {
            get { return lastSortOrderColumnName_3; }
            set
            {
                lastSortOrderColumnName_3 = value;
                setDataRow(FIELD_LASTSORTORDERCOLUMNNAME_3, lastSortOrderColumnName_3);
            }
        }
        public virtual string LastSortOrderDirection_1
        {
            get { return lastSortOrderDirection_1; }
            set
            {
                lastSortOrderDirection_1 = value;
                setDataRow(FIELD_LASTSORTORDERDIRECTION_1, lastSortOrderDirection_1);
            }
        }
        public virtual string LastSortOrderDirection_2
        {
            get { return lastSortOrderDirection_2; }
            set
            {
                lastSortOrderDirection_2 = value;
                setDataRow(FIELD_LASTSORTORDERDIRECTION_2, lastSortOrderDirection_2);
            }
        }
        public virtual string LastSortOrderDirection_3
        {
            get { return lastSortOrderDirection_3; }
            set
            {
                lastSortOrderDirection_3 = value;
                setDataRow(FIELD_LASTSORTORDERDIRECTION_3, lastSortOrderDirection_3);
            }
        }
        /// <summary>
        /// Unscoped bool, but setFields reads it with Convert.ToBoolean on the raw string rather
        /// than through ConvertStringToBoolean. The stored text must therefore parse as "True" or
        /// "False", ignoring case, or loading throws FormatException.
        /// </summary>
        public virtual bool AskSAExpired
        {
            get { return askSAExpired; }
            set
            {
                askSAExpired = value;
                setDataRow(FIELD_ASKSAEXPIRED, askSAExpired);
            }
        }
        /// <summary>
        /// Module-scoped when written and when read. Like AskSAExpired, it is loaded with
        /// Convert.ToBoolean on the raw text.
        /// </summary>
        public virtual bool ViewedWelcome
        {
            get { return viewed_Welcome; }
            set
            {
                viewed_Welcome = value;
                setDataRow(FIELD_VIEWED_WELCOME, viewed_Welcome);
            }
        }
        /// <summary>
        /// Module-scoped string. It is stored and loaded as given, with no FormatStringForDisplay
        /// step.
        /// </summary>
        public virtual string TreeImageSizeType
        {
            get { return treeImageSizeType; }
            set
            {
                treeImageSizeType = value;
                setDataRow(currentModuleID, FIELD_TREEIMAGESIZETYPE, treeImageSizeType);
            }
        }
        public virtual string LinkPanelImageSizeType
        {
            get { return linkPanelImageSizeType; }
            set
            {
                linkPanelImageSizeType = value;
                setDataRow(currentModuleID, FIELD_LINKPANELIMAGESIZETYPE, linkPanelImageSizeType);
            }
        }
        /// <summary>
        /// Uses the enum overload of setDataRow. For example, a member named Metric would be stored
        /// as "Metric", and setFields turns that text back into the enum with Enum.Parse.
        /// </summary>
        public virtual easyModulesConfigDAO_Handler.MeasurementType Measurement
        {
            get { return measurement; }
            set
            {
                measurement = value;
                setDataRow(currentModuleID, FIELD_MEASUREMENT, measurement);
            }
        }
        /// <summary>
        /// Writes its value into the row for FIELD_MEASUREMENT in the current module. setFields has
        /// no branch that fills editorName, so after a load this field keeps its default.
        /// </summary>
        public virtual string EditorName
        {
            get { return editorName; }
            set
            {
                editorName = value;
                setDataRow(currentModuleID, FIELD_MEASUREMENT, editorName);
            }
        }
        /// <summary>
        /// Also writes into the FIELD_MEASUREMENT row of the current module. Like editorName, this
        /// field is never filled by setFields.
        /// </summary>
        public virtual string EditorFileLocation
        {
            get { return editorFileLocation; }
            set
            {
                editorFileLocation = value;
                setDataRow(currentModuleID, FIELD_MEASUREMENT, editorFileLocation);
            }
        }
        /// <summary>
        /// The setter finds its row by key name alone, but setFields reads it only from a row whose
        /// MODULEID equals currentModuleID.
        /// </summary>
        public virtual bool AlterImageColors
        {
            get { return alterImageColors; }
            set
            {
                alterImageColors = value;
                setDataRow(FIELD_ALTERIMAGECOLORS, alterImageColors);
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// With no module id given, the module-scoped keys use MODULEID_easyModules.
        /// </summary>
        public Preference()
        {
            //default ModuleID is for easyModules
            currentModuleID = MODULEID_easyModules;
        }
        /// <summary>
        /// Any int is accepted. An id with no rows leaves the module-scoped fields at their
        /// defaults, and their setters find no row to change.
        /// </summary>
        public Preference(int moduleID)
        {
            //moduleID passed in is for specific module (easyVehicle, easyThread, etc...)
            currentModuleID = moduleID;
        }
        #endregion
        
        #region CRUD Functions
        /// <summary>
        /// Loads and fills the fields. It returns true whatever Load(true) reports.
        /// </summary>
        public virtual bool Load()
        {
            bool result = this.Load(true);
            return true;
        }
        /// <summary>
        /// Fetches every preference row through Preferences.Load. Pass false to load the table
        /// without filling the fields, as setFields does when it needs a table. It returns true
        /// even when no table comes back.
        /// </summary>
        public virtual bool Load(bool doSetFields)
        {
            bool result = false;

            // execute stored procedure
            Preferences dac = new Preferences();
            // This local has the same name as the field. Until it is copied into
            // this.currentDataTable below, the field keeps its old table.
            DataTable currentDataTable = dac.Load();

            // map data to fields
            if (currentDataTable != null)
            {
                // A non-empty TableName, together with a non-null table, is what the
                // load-on-demand checks in Find, Save and setFields take as already loaded.
                currentDataTable.TableName = this.TABLE_NAME;
                this.currentDataTable = currentDataTable;
                // setFields is reached only with a table already stored. Its own load check
                // therefore passes, so Load(true) and setFields do not call each other again.
                if (doSetFields)
                {
                    result = this.setFields();
                }
            }

            // cleanup
            dac = null;
            // Clears only the local. The field set above keeps the table.
            currentDataTable = null;
            return true;
        }
        public virtual bool LoadByModule()
        {
            bool result = this.LoadByModule(true);
            return true;
        }
        /// <summary>
        /// Returns false without loading anything, whatever doSetFields is.
        /// </summary>
        public virtual bool LoadByModule(bool doSetFields)
        {
            bool result = false;


            return result;
        }
        
        #endregion

        #region Add to CRUD Functions
               

        /// <summary>
        /// Copies KEYVALUE from every row into the matching typed field. Each key is tested against
        /// every row, and later matches overwrite earlier ones. For unscoped keys, such as
        /// DEFAULTBRANDID, the last matching row in table order wins across all modules.
        /// Module-scoped keys take only rows whose MODULEID equals currentModuleID.
        /// </summary>
        private bool setFields()
        {
            bool result = false;
            easyModulesConfigDAO_Handler easyModulesConfigDAOHandler;
            DataRow currentRow;
            String measurementString;
            easyModulesConfigDAO_Handler.MeasurementType typedEnumValue;

            //check to see if data is loaded, if not...LOAD it now
            if (currentDataTable == null || (currentDataTable.TableName == "" && currentDataTable.Rows.Count == 0))
            {
                // Loads without setting fields, so that Load(true) is not called again from here.
                // The loop below assumes a table is present afterwards.
                result = this.Load(false);
            }

            // The handler converts stored bool text through ConvertStringToBoolean for some keys.
            easyModulesConfigDAOHandler = new easyModulesConfigDAO_Handler();
            foreach (DataRow tempLoopVar_CurrentRow in currentDataTable.Rows)
            {
                currentRow = tempLoopVar_CurrentRow;
                // The same pattern follows for each key: match KEYNAME, optionally check the
                // module, then convert KEYVALUE. Convert.ToInt32 on MODULEID throws
                // FormatException if that column's text is not numeric.
                if (currentRow[FIELD_KEYNAME].ToString() == FIELD_REMEMBEROPENEDCHARTSANDWINDOWPLACEMENT)
                {
                    if (System.Convert.ToInt32(currentRow[FIELD_MODULEID].ToString()) == currentModuleID)
                    {
                        this.rememberOpenedChartsAndWindowPlacement = System.Convert.ToBoolean(easyModulesConfigDAOHandler.ConvertStringToBoolean(currentRow[FIELD_KEYVALUE].ToString()));
                    }
                }
                if (currentRow[FIELD_KEYNAME].ToString() == FIELD_NEWCHART_WINDOW_SIZE)
                {
                    if (System.Convert.ToInt32(currentRow[FIELD_MODULEID].ToString()) == currentModuleID)
                    {
                        this.newChart_Window_Size = currentRow[FIELD_KEYVALUE].ToString();
                    }
                }
                if (currentRow[FIELD_KEYNAME].ToString() == FIELD_NEWCHART_WINDOW_LOCATION)
                {
                    if (System.Convert.ToInt32(currentRow[FIELD_MODULEID].ToString()) == currentModuleID)
                    {
                        this.newChart_Window_Location = currentRow[FIELD_KEYVALUE].ToString();
                    }
                }
                if (currentRow[FIELD_KEYNAME].ToString() == FIELD_NEWCHART_WINDOW_STATE)
                {
                    if (System.Convert.ToInt32(currentRow[FIELD_MODULEID].ToString()) == currentModuleID)
                    {
                        this.newChart_Window_WindowState = currentRow[FIELD_KEYVALUE].ToString();
                    }
                }
                if (currentRow[FIELD_KEYNAME].ToString() == FIELD_NEWCHARTONSTARTUP)
                {
                    if (System.Convert.ToInt32(currentRow[FIELD_MODULEID].ToString()) == currentModuleID)
                    {
                        this.newChartOnStartup = System.Convert.ToBoolean(easyModulesConfigDAOHandler.ConvertStringToBoolean(currentRow[FIELD_KEYVALUE].ToString()));
                    }
                }
                // Unscoped key: any module's row with this name sets the field.
                if (currentRow[FIELD_KEYNAME].ToString() == FIELD_DEFAULTTHREADCHARTSDIRECTORY)
                {
                    // FormatStringForDisplay turns stored tokens back into characters. For
                    // example, "Bob apos;s charts" becomes "Bob's charts".
                    this.defaultThreadChartsDirectory = this.FormatStringForDisplay(currentRow[FIELD_KEYVALUE].ToString());
                }
                if (currentRow[FIELD_KEYNAME].ToString() == FIELD_DEFAULTBRANDID)
                {
                    // Throws FormatException if the stored text is empty or not an integer.
                    this.defaultBrandID = System.Convert.ToInt32(currentRow[FIELD_KEYVALUE].ToString());
                }
                if (currentRow[FIELD_KEYNAME].ToString() == FIELD_TITLE_DEFAULTCHART)
                {
                    if (System.Convert.ToInt32(currentRow[FIELD_MODULEID].ToString()) == currentModuleID)
                    {
                        this.title_DefaultChart = this.FormatStringForDisplay(currentRow[FIELD_KEYVALUE].ToString());
                    }
                }
                if (currentRow[FIELD_KEYNAME].ToString() == FIELD_TITLE_DEFAULTTHREADCHART)
                {
                    if (System.Convert.ToInt32(currentRow[FIELD_MODULEID].ToString()) == currentModuleID)
                    {
                        this.title_DefaultThreadChart = this.FormatStringForDisplay(currentRow[FIELD_KEYVALUE].ToString());
                    }
                }
                // Unlike the other two chart titles, this title is not filtered by module.
                if (currentRow[FIELD_KEYNAME].ToString() == FIELD_TITLE_DEFAULTINVENTORYCHART)
                {
                    this.title_DefaultInventoryChart = this.FormatStringForDisplay(currentRow[FIELD_KEYVALUE].ToString());
                }
                if (currentRow[FIELD_KEYNAME].ToString() == FIELD_SEARCHTEXT)
                {
                    this.searchText = this.FormatStringForDisplay(currentRow[FIELD_KEYVALUE].ToString());
                }
                if (currentRow[FIELD_KEYNAME].ToString() == FIELD_REPLACETEXT)
                {
                    this.replaceText = this.FormatStringForDisplay(currentRow[FIELD_KEYVALUE].ToString());
                }
                if (currentRow[FIELD_KEYNAME].ToString() == FIELD_FINDTHREADSENABLED)
                {
                    this.findThreadsEnabled = System.Convert.ToBoolean(easyModulesConfigDAOHandler.ConvertStringToBoolean(currentRow[FIELD_KEYVALUE].ToString()));
                }
                if (currentRow[FIELD_KEYNAME].ToString() == FIELD_SOURCECOLUMNHEADINGTEXT)
                {
                    this.sourceColumnHeadingText = this.FormatStringForDisplay(currentRow[FIELD_KEYVALUE].ToString());
                }
                if (currentRow[FIELD_KEYNAME].ToString() == FIELD_MATCHCOLUMNHEADINGTEXT)
                {
                    this.matchColumnHeadingText = this.FormatStringForDisplay(currentRow[FIELD_KEYVALUE].ToString());
                }
                if (currentRow[FIELD_KEYNAME].ToString() == FIELD_LASTDIRECTORY_THREADCHARTS)
                {
                    this.lastDirectory_ThreadCharts = this.FormatStringForDisplay(currentRow[FIELD_KEYVALUE].ToString());
                }
                if (currentRow[FIELD_KEYNAME].ToString() == FIELD_LASTDIRECTORY_PICTURES)
                {
                    this.lastDirectory_Pictures = this.FormatStringForDisplay(currentRow[FIELD_KEYVALUE].ToString());
                }
                if (currentRow[FIELD_KEYNAME].ToString() == FIELD_LASTDIRECTORY_IMPORTEXPORT)
                {
                    this.lastDirectory_ImportExport = this.FormatStringForDisplay(currentRow[FIELD_KEYVALUE].ToString());
                }
                if (currentRow[FIELD_KEYNAME].ToString() == FIELD_LASTSORTORDERCOLUMNNAME_1)
                {
                    this.lastSortOrderColumnName_1 = this.FormatStringForDisplay(currentRow[FIELD_KEYVALUE].ToString());
                }
                if (currentRow[FIELD_KEYNAME].ToString() == FIELD_LASTSORTORDERCOLUMNNAME_2)
                {
                    this.lastSortOrderColumnName_2 = this.FormatStringForDisplay(currentRow[FIELD_KEYVALUE].ToString());
                }
                if (currentRow[FIELD_KEYNAME].ToString() == FIELD_LASTSORTORDERCOLUMNNAME_3)
                {
                    this.lastSortOrderColumnName_3 = this.FormatStringForDisplay(currentRow[FIELD_KEYVALUE].ToString());
                }
                if (currentRow[FIELD_KEYNAME].ToString() == FIELD_LASTSORTORDERDIRECTION_1)
                {
                    this.lastSortOrderDirection_1 = this.FormatStringForDisplay(currentRow[FIELD_KEYVALUE].ToString());
                }
                if (currentRow[FIELD_KEYNAME].ToString() == FIELD_LASTSORTORDERDIRECTION_2)
                {
                    this.lastSortOrderDirection_2 = this.FormatStringForDisplay(currentRow[FIELD_KEYVALUE].ToString());
                }
                if (currentRow[FIELD_KEYNAME].ToString() == FIELD_LASTSORTORDERDIRECTION_3)
                {
                    this.lastSortOrderDirection_3 = this.FormatStringForDisplay(currentRow[FIELD_KEYVALUE].ToString());
                }
                if (currentRow[FIELD_KEYNAME].ToString() == FIELD_ASKSAEXPIRED)
                {
                    // Uses Convert.ToBoolean directly. Text such as "1" or "Yes" throws
                    // FormatException here, unlike the keys read through ConvertStringToBoolean.
                    this.askSAExpired = System.Convert.ToBoolean(currentRow[FIELD_KEYVALUE].ToString());
                }
                if (currentRow[FIELD_KEYNAME].ToString() == FIELD_VIEWED_WELCOME)
                {
                    if (System.Convert.ToInt32(currentRow[FIELD_MODULEID].ToString()) == currentModuleID)
                    {
                        this.viewed_Welcome = System.Convert.ToBoolean(currentRow[FIELD_KEYVALUE].ToString());
                    }
                }
                if (currentRow[FIELD_KEYNAME].ToString() == FIELD_MEASUREMENT)
                {
                    if (System.Convert.ToInt32(currentRow[FIELD_MODULEID].ToString()) == currentModuleID)
                    {
                        measurementString = currentRow[FIELD_KEYVALUE].ToString();
                        // Enum.Parse takes a member name or a numeric string, and throws
                        // ArgumentException for text that names no member, which stops the whole
                        // loop.
                        typedEnumValue = (easyModulesConfigDAO_Handler.MeasurementType)Enum.Parse(typeof(easyModulesConfigDAO_Handler.MeasurementType), measurementString.ToString());
                        measurement = typedEnumValue;
                    }
                }
                if (currentRow[FIELD_KEYNAME].ToString() == FIELD_ALTERIMAGECOLORS)
                {
                    if (System.Convert.ToInt32(currentRow[FIELD_MODULEID].ToString()) == currentModuleID)
                    {
                        this.alterImageColors = System.Convert.ToBoolean(currentRow[FIELD_KEYVALUE].ToString());
                    }
                }
                if (currentRow[FIELD_KEYNAME].ToString() == FIELD_TREEIMAGESIZETYPE)
                {
                    if (System.Convert.ToInt32(currentRow[FIELD_MODULEID].ToString()) == currentModuleID)
                    {
                        this.treeImageSizeType = currentRow[FIELD_KEYVALUE].ToString();
                    }
                }
                if (currentRow[FIELD_KEYNAME].ToString() == FIELD_LINKPANELIMAGESIZETYPE)
                {
                    if (System.Convert.ToInt32(currentRow[FIELD_MODULEID].ToString()) == currentModuleID)
                    {
                        this.linkPanelImageSizeType = currentRow[FIELD_KEYVALUE].ToString();
                    }
                }
            }
            easyModulesConfigDAOHandler = null;
            // Returns true whether or not any key matched.
            return true;

        }
            
        /// <summary>
        /// Sends changes from this object's table to the user database, row by row, using each
        /// row's RowState.
        /// </summary>
        public virtual bool Save()
        {
            //*****************************************
            //IMPORTANT:
            //*****************************************
            //Since this class' properties automatically
            //"saves" itself back to its own datatable
            //ONLY (which is in memory) if the property
            //has changed, this Save is used to 
            //"Save" the Preference datatable INTO
            //the USER DATABASE.
            bool result;
            DataRow currentRow;
            //check to see if data is loaded, if not...LOAD it now
            if (currentDataTable == null || (currentDataTable.TableName == "" && currentDataTable.Rows.Count == 0))
            {
                // Loads without setting fields. Nothing has been changed in that case, so the loop
                // finds only unchanged rows and sends nothing.
                result = this.Load(false);
            }
            
            foreach (DataRow tempLoopVar_CurrentRow in currentDataTable.Rows)
            {
                currentRow = tempLoopVar_CurrentRow;
                // SaveData takes no action for Unchanged rows, so only rows changed by setters, or
                // added or deleted on the table, reach a stored procedure.
                currentDataTable = SaveData(currentDataTable, currentRow);
            }
            // Marks every row Unchanged and removes Deleted rows. A second Save() with no new
            // edits then sends nothing. It also runs when a stored procedure call reported
            // failure, since ExecuteSproc results are not checked.
            currentDataTable.AcceptChanges();
            return true;
        }
        /// <summary>
        /// Saves rows from a caller-supplied table rather than from this object's table. The user
        /// rows are fetched first, and each system row is dispatched by its own RowState.
        /// </summary>
        public virtual bool Save(DataTable systemDataTable)
        {
            easyModulesConfigDAO_Handler easyModulesConfigDAOHandler = new easyModulesConfigDAO_Handler();
            DataTable userDataTable;
            DataRow currentRow;

            // Fetches every user preference row under TABLE_NAME. Create, Update and Delete return
            // this table unchanged, so it is passed through rather than used for matching.
            userDataTable = easyModulesConfigDAOHandler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            //loop thru systemDataTable and compare the systemDataRow's
            //state to the respective userDataRow's and determine if a
            //Insert or Update sproc will be called and update SqlServer
            if (systemDataTable != null)
            {
                // A null systemDataTable skips all work, and the method still returns true.
                foreach (DataRow tempLoopVar_CurrentRow in systemDataTable.Rows)
                {
                    currentRow = tempLoopVar_CurrentRow;
                    userDataTable = this.SaveData(userDataTable, currentRow);
                }
                // This accepts changes on the fetched user table only. The caller's
                // systemDataTable keeps its row states, so saving it again sends the same changes
                // again.
                userDataTable.AcceptChanges();
            }
            //cleanup
            easyModulesConfigDAOHandler = null;
            userDataTable = null;
            return true;
        }
        /// <summary>
        /// Saves the single row of systemDataTable whose KEYNAME equals name, and returns that same
        /// table.
        /// </summary>
        public virtual DataTable Save(DataTable systemDataTable, string name)
        {
            easyModulesConfigDAO_Handler easyModulesConfigDAOHandler = new easyModulesConfigDAO_Handler();
            // The name is sent to the select-by-name procedure as given, without the quote
            // doubling used for the filter below.
            OleDbParameter[] parameters = { new OleDbParameter(KEYNAME_PARAMETERNAME, name) };
            DataTable userDataTable;
            userDataTable = easyModulesConfigDAOHandler.GetUserDataTable(SP_SELECT_BYNAME, parameters, TABLE_NAME);

            if (systemDataTable.Columns.Contains(FIELD_KEYNAME))
            {
                // DataTable.Select string literals are written in single quotes, with an embedded
                // quote doubled. For example, "it's" becomes "it''s". A null name stays null and
                // concatenates as empty, so the filter becomes KEYNAME = ''.
                string filterName = name == null ? name : name.Replace("'", "''");
                // A table without a KEYNAME column skips this block, and the method returns the
                // table with nothing saved.
                DataRow[] systemDataRows = systemDataTable.Select(FIELD_KEYNAME + " = '" + filterName + "'");
                if (systemDataRows != null)
                {
                    if (systemDataRows.Length > 0)
                    {
                        // Only the first matching row is saved, even if several modules share the
                        // key name.
                        userDataTable = SaveData(userDataTable, systemDataRows[0]);
                    }
                }
            }

            //cleanup
            easyModulesConfigDAOHandler = null;
            userDataTable = null;
            // systemDataTable is returned without AcceptChanges, so its row states still show the
            // change.
            return systemDataTable;
        }

        /// <summary>
        /// Chooses the stored procedure from the row's RowState: Added inserts, Modified updates,
        /// or inserts if the id is not found, and Deleted deletes. A null row, or a row in the
        /// Unchanged or Detached state, does nothing.
        /// </summary>
        private DataTable SaveData(DataTable userDataTable, DataRow systemDataRow)
        {
            easyModulesConfigDAO_Handler easyModulesConfigDAOHandler = new easyModulesConfigDAO_Handler();

            if (systemDataRow != null)
            {
                switch (systemDataRow.RowState)
                {
                    case DataRowState.Added:
                        userDataTable = this.Create(userDataTable, systemDataRow);
                        break;
                    case DataRowState.Modified:
                        userDataTable = this.Update(userDataTable, systemDataRow);
                        break;
                    // Deleted rows are still in Rows until AcceptChanges, which is why the Save
                    // loops reach them.
                    case DataRowState.Deleted:
                        userDataTable = this.Delete(userDataTable, systemDataRow);
                        break;
                    default:
                        break;
                }
            }
            //cleanup
            easyModulesConfigDAOHandler = null;

            return userDataTable;
        }

        /// <summary>
        /// Writes newValue only when the row's KEYNAME equals fieldName and its KEYVALUE text
        /// differs. The result is true for any non-null row, even when the key did not match.
        /// </summary>
        private bool setData(DataRow dataRow, string fieldName, string newValue)
        {
            bool result = false;
            if (dataRow != null)
            {
                if (dataRow[FIELD_KEYNAME].ToString() == fieldName)
                {
                    if (dataRow[FIELD_KEYVALUE].ToString() != newValue)
                    {
                        dataRow[FIELD_KEYVALUE] = newValue;
                    }
                }
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Gets the ADD change code name in upper case and passes it on. The three-argument Create
        /// does not read it.
        /// </summary>
        private DataTable Create(DataTable userDataTable, DataRow systemDataRow)
        {
            string currentChangeCodeText;
            currentChangeCodeText = Enum.GetName(typeof(easyModulesConfigDAO_Handler.ChangeCode), easyModulesConfigDAO_Handler.ChangeCode.ADD).ToString().ToUpper();

            userDataTable = this.Create(userDataTable, systemDataRow, currentChangeCodeText);
            return userDataTable;
        }
        private DataTable Create(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            easyModulesConfigDAO_Handler easyModulesConfigDAOHandler = new easyModulesConfigDAO_Handler();
            bool result;
            // The parameters go in the order key id, module, name and value. The key id keeps the
            // row's own object value, while the other three are sent as strings.
            OleDbParameter[] parameters = { new OleDbParameter(KEYID_PARAMETERNAME, systemDataRow[FIELD_KEYID]),
                new OleDbParameter(MODULEID_PARAMETERNAME,systemDataRow[FIELD_MODULEID].ToString()),
                new OleDbParameter(KEYNAME_PARAMETERNAME,systemDataRow[FIELD_KEYNAME].ToString()),
                new OleDbParameter(KEYVALUE_PARAMETERNAME, systemDataRow[FIELD_KEYVALUE].ToString())
            };

            // Inserts into the user database over the handler's UserConnectionString. The result
            // is not checked, and userDataTable is returned as passed in.
            result = easyModulesConfigDAOHandler.ExecuteSproc(SP_INSERT, parameters, easyModulesConfigDAOHandler.UserConnectionString);//UserConnectionString is provided by the easyModulesConfigDAO_Handler class;
            return userDataTable;
        }
        private DataTable Update(DataTable userDataTable, DataRow systemDataRow)
        {
            string currentChangeCodeText;
            currentChangeCodeText = Enum.GetName(typeof(easyModulesConfigDAO_Handler.ChangeCode), easyModulesConfigDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();

            userDataTable = this.Update(userDataTable, systemDataRow, currentChangeCodeText);
            return userDataTable;
        }
        /// <summary>
        /// Updates the row's key in the user database, or inserts it when no row with that id is in
        /// this object's table.
        /// </summary>
        private DataTable Update(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            // Convert.ToInt32 throws if KEYID is empty or not numeric, before any database call.
            int currentID = Convert.ToInt32(systemDataRow[FIELD_KEYID].ToString());
            easyModulesConfigDAO_Handler easyModulesConfigDAOHandler = new easyModulesConfigDAO_Handler();
            bool result;
            // Exists checks this object's currentDataTable through Find(int), loading it first if
            // needed, not userDataTable or the database. When Save() runs, the row being checked
            // is in that table, so Exists is true.
            if (!this.Exists(currentID))
            {
                userDataTable = this.Create(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                // PREFERENCE_UPDATE takes the key id last, as the suite's ConfigDAO.Preference passes it.
                OleDbParameter[] parameters = { new OleDbParameter(MODULEID_PARAMETERNAME,systemDataRow[FIELD_MODULEID].ToString()),
                    new OleDbParameter(KEYNAME_PARAMETERNAME,systemDataRow[FIELD_KEYNAME].ToString()),
                    new OleDbParameter(KEYVALUE_PARAMETERNAME, systemDataRow[FIELD_KEYVALUE].ToString()),
                    new OleDbParameter(KEYID_PARAMETERNAME, systemDataRow[FIELD_KEYID])
                };

                result = easyModulesConfigDAOHandler.ExecuteSproc(SP_UPDATE, parameters, easyModulesConfigDAOHandler.UserConnectionString);//UserConnectionString is provided by the easyModulesConfigDAO_Handler class;
            }
                 
            //cleanup
            easyModulesConfigDAOHandler = null;

            return userDataTable;
        }

        private DataTable Delete(DataTable userDataTable, DataRow systemDataRow)
        {
            string currentChangeCodeText;
            currentChangeCodeText = Enum.GetName(typeof(easyModulesConfigDAO_Handler.ChangeCode), easyModulesConfigDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();
            // A Deleted row has no Current version, so reading KEYID without
            // DataRowVersion.Original would throw DeletedRowInaccessibleException. The id is read
            // from the Original version for that reason.
            int currentID = Convert.ToInt32(systemDataRow[FIELD_KEYID, DataRowVersion.Original].ToString());

            easyModulesConfigDAO_Handler easyModulesConfigDAOHandler = new easyModulesConfigDAO_Handler();
            bool result;
            // The delete procedure receives only the key id, so module and name play no part.
            OleDbParameter[] parameters = { new OleDbParameter(KEYID_PARAMETERNAME, systemDataRow[FIELD_KEYID, DataRowVersion.Original]) };

            result = easyModulesConfigDAOHandler.ExecuteSproc(SP_DELETE, parameters, easyModulesConfigDAOHandler.UserConnectionString);//UserConnectionString is provided by the easyModulesConfigDAO_Handler class;

            //cleanup
            easyModulesConfigDAOHandler = null;
            return userDataTable;
        }

        /// <summary>
        /// Returns the first row whose KEYID equals id, or null. The filter is a plain number, such
        /// as KEYID = 7.
        /// </summary>
        public virtual DataRow Find(int id)
        {
            DataRow result = null;
            bool rslt;
            //Assume currentDataTable is already loaded.  If not...load it now
            if (currentDataTable == null || (currentDataTable.TableName == "" && currentDataTable.Rows.Count == 0))
            {
                // Unlike the other Find overloads, this one loads through Load(), which also fills
                // the typed fields with setFields.
                rslt = this.Load();
            }

            DataRow[] foundDataRows;
            // If the loaded table has no KEYID column, the method returns null without filtering.
            if (currentDataTable.Columns.Contains(FIELD_KEYID))
            {
                foundDataRows = currentDataTable.Select(FIELD_KEYID + " = " + id);
                if (foundDataRows != null)
                {
                    if (foundDataRows.Length > 0)
                    {
                        result = foundDataRows[0];
                    }
                }
            }

            return result;
        }
        /// <summary>
        /// Returns the first row with the given KEYNAME in any module. This is what the unscoped
        /// setters use, so with duplicate key names across modules, only the first row in table
        /// order changes.
        /// </summary>
        public virtual DataRow Find(string name)
        {
            DataRow result = null;
            bool rslt;
            //Assume currentDataTable is already loaded.  If not...load it now
            if (currentDataTable == null || (currentDataTable.TableName == "" && currentDataTable.Rows.Count == 0))
            {
                // Loads without filling fields, so this lookup, when reached from a setter, does
                // not overwrite the other typed fields.
                rslt = this.Load(false);
            }

            DataRow[] foundDataRows;
            if (currentDataTable.Columns.Contains(FIELD_KEYNAME))
            {
                string ticMark;
                ticMark = "'";
                // Throws NullReferenceException on a null name, since Contains is called on it.
                if (name.Contains(ticMark))
                {
                    name = name.Replace(ticMark, ticMark + ticMark);
                }

                // For the FIELD_ key names, which hold only letters and underscores, neither the
                // quote doubling nor FormatStringForSave changes the text. The filter is then, for
                // example, KEYNAME = 'SEARCHTEXT'.
                foundDataRows = currentDataTable.Select(FIELD_KEYNAME + " = '" + this.FormatStringForSave(name) + "'");
                if (foundDataRows != null)
                {
                    if (foundDataRows.Length > 0)
                    {
                        result = foundDataRows[0];
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Returns the first row that matches both module and key name, or null. The module-scoped
        /// setters use this.
        /// </summary>
        public virtual DataRow Find(int moduleID, string name)
        {
            DataRow result = null;
            bool rslt;
            //Assume currentDataTable is already loaded.  If not...load it now
            if (currentDataTable == null || (currentDataTable.TableName == "" && currentDataTable.Rows.Count == 0))
            {
                rslt = this.Load(false);
            }

            // Unlike Find(string), this overload checks for a null table after the load attempt
            // and returns null instead of throwing.
            if (currentDataTable != null)
            {
                if (currentDataTable.Columns.Contains(FIELD_KEYNAME))
                {
                    string ticMark;
                    ticMark = "'";
                    if (name.Contains(ticMark))
                    {
                        name = name.Replace(ticMark, ticMark + ticMark);
                    }

                    // Builds a filter such as MODULEID = 1 AND KEYNAME = 'NEWCHARTONSTARTUP'. The
                    // module id is inserted as a number.
                    DataRow[] foundDataRows = currentDataTable.Select(FIELD_MODULEID + " = " + moduleID + " AND " + FIELD_KEYNAME + " = '" + this.FormatStringForSave(name) + "'");
                    if (foundDataRows != null)
                    {
                        if (foundDataRows.Length > 0)
                        {
                            result = foundDataRows[0];
                        }
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// True when Find(int) returns a row. It may trigger a full Load() with setFields when the
        /// table is not loaded yet.
        /// </summary>
        public virtual bool Exists(int id)
        {
            bool result = false;
            DataRow drow = this.Find(id);
            if (drow != null)
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Changes KEYVALUE of the first row with this key name in any module. If none matches,
        /// nothing happens and the value is kept only in the property's field.
        /// </summary>
        private void setDataRow(string keyName, string keyValue)
        {
            DataRow foundDataRow = this.Find(keyName);
            if (foundDataRow != null)
            {
                foundDataRow[FIELD_KEYVALUE] = keyValue;
            }
        }
        /// <summary>
        /// Module-scoped string write. A missing row for this module is not created, so the change
        /// is silently not stored.
        /// </summary>
        private void setDataRow(int moduleID, string keyName, string keyValue)
        {
            DataRow foundDataRow = this.Find(moduleID, keyName);
            if (foundDataRow != null)
            {
                foundDataRow[FIELD_KEYVALUE] = keyValue;
            }
        }
        /// <summary>
        /// Bools are turned into the handler's text form before being stored, the form that
        /// ConvertStringToBoolean reads back in setFields.
        /// </summary>
        private void setDataRow(string keyName, bool keyValue)
        {
            easyModulesConfigDAO_Handler easyModulesConfigDAOHandler = new easyModulesConfigDAO_Handler();
            DataRow foundDataRow = this.Find(keyName);
            if (foundDataRow != null)
            {
                foundDataRow[FIELD_KEYVALUE] = easyModulesConfigDAOHandler.ConvertBooleanToString(keyValue);
            }
            easyModulesConfigDAOHandler = null;
        }
        private void setDataRow(int moduleID, string keyName, bool keyValue)
        {
            easyModulesConfigDAO_Handler easyModulesConfigDAOHandler = new easyModulesConfigDAO_Handler();
            DataRow foundDataRow = this.Find(moduleID, keyName);
            if (foundDataRow != null)
            {
                foundDataRow[FIELD_KEYVALUE] = easyModulesConfigDAOHandler.ConvertBooleanToString(keyValue);
            }
            easyModulesConfigDAOHandler = null;
        }
        /// <summary>
        /// decimal.ToString() uses the current culture, so the decimal separator in the stored text
        /// depends on the machine's settings.
        /// </summary>
        private void setDataRow(string keyName, decimal keyValue)
        {
            DataRow foundDataRow = this.Find(keyName);
            if (foundDataRow != null)
            {
                foundDataRow[FIELD_KEYVALUE] = keyValue.ToString();
            }
        }
        private void setDataRow(int moduleID, string keyName, decimal keyValue)
        {
            DataRow foundDataRow = this.Find(moduleID, keyName);
            if (foundDataRow != null)
            {
                foundDataRow[FIELD_KEYVALUE] = keyValue.ToString();
            }
        }
        /// <summary>
        /// int values are stored as their plain ToString() text, which setFields reads back with
        /// Convert.ToInt32.
        /// </summary>
        private void setDataRow(string keyName, int keyValue)
        {
            DataRow foundDataRow = this.Find(keyName);
            if (foundDataRow != null)
            {
                foundDataRow[FIELD_KEYVALUE] = keyValue.ToString();
            }
        }
        private void setDataRow(int moduleID, string keyName, int keyValue)
        {
            DataRow foundDataRow = this.Find(moduleID, keyName);
            if (foundDataRow != null)
            {
                foundDataRow[FIELD_KEYVALUE] = keyValue.ToString();
            }
        }
        /// <summary>
        /// The enum's ToString() gives its member name, or a number for a value that names no
        /// member. Enum.Parse in setFields accepts both forms.
        /// </summary>
        private void setDataRow(int moduleID, string keyName, easyModulesConfigDAO_Handler.MeasurementType keyValue)
        {
            DataRow foundDataRow = this.Find(moduleID, keyName);
            if (foundDataRow != null)
            {
                foundDataRow[FIELD_KEYVALUE] = keyValue.ToString();
            }
        }

        /// <summary>
        /// Turns stored tokens back into characters when values are loaded in setFields. The
        /// replacements run in order, each over the whole string. For example, "Bapos;s amp; C(TM)"
        /// becomes "B's &amp; C™". A null input returns null.
        /// </summary>
        private string FormatStringForDisplay(string strText)
        {
            string result = strText;
            if (result != null)
            {

                //find/replace of characters prohibited
                result = result.Replace("#10;", "\r\n");
                // This runs before the amp; step, so a value saved from "'" as "apos;" becomes "'"
                // again.
                result = result.Replace("apos;", "'");
                result = result.Replace("amp;", "&");
                result = result.Replace("(R)", "®");
                result = result.Replace("(C)", "©");
                result = result.Replace("(TM)", "™");
                result = result.Replace("amp;trade;", "™");
                result = result.Replace("amp;amp;trade;", "™");
                result = result.Replace("easyModules", "easyModules");


            }
            return result;

        }
        /// <summary>
        /// Encodes characters into tokens before text is used in a Find filter. For example, "A
        /// &amp; B's" first becomes "A amp; B's", then "A amp; Bapos;s". A null input returns null.
        /// </summary>
        private string FormatStringForSave(string strText)
        {
            string result = strText;
            if (result != null)
            {

                //find/replace of characters prohibited

                //Use a pound sign...comment tag
                result = result.Replace("\r\n", "&#10;");
                // This runs before the apostrophe step. Doing it later would also rewrite the "&"
                // that no step adds, so the order only matters for keeping the tokens consistent
                // with FormatStringForDisplay, which undoes apos; before amp;.
                result = result.Replace("&", "amp;");
                result = result.Replace("'", "apos;");

                //Sharepoint doesn't like these characters
                result = result.Replace("®", "(R)");
                // Together with the lines around it, this maps ®, © and ™ to (R), (C) and (TM),
                // which FormatStringForDisplay maps back.
                result = result.Replace("©", "(C)");
                //trademark had problems with some browsers
                result = result.Replace("™", "(TM)");

                //fix those tricky closing/open bracket tags...
                result = result.Replace("><", ">" + System.Environment.NewLine + "<");

                result = result.Replace("&amp;amp;", "amp;");
                result = result.Replace("&amp;amp;amp;", "amp;");
                result = result.Replace("&amp;amp;amp;amp;", "amp;");
                result = result.Replace("&amp;amp;amp;amp;amp;", "amp;");
            }
            return result;

        }

        #endregion



    }
}
