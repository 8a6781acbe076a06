#region DESCRIPTION 
// PURPOSE:
// This is the UpdateDAO class to provide standardization between the System and User data;
// It also provides methods for accessing and manipulating data with other classes
#endregion

#region USING STATEMENTS
using System;
using System.Data;
using System.Data.SqlClient;


using System.Windows.Forms;


using QuanoLix.easySuite.DALController;
using QuanoLix.easySuite.UpdateDAO;
#endregion

namespace QuanoLix.easySuite.UpdateDAO
{
    /// <summary>
    /// Keeps the application's preference settings as rows of a key/value table and exposes each
    /// setting as a typed property. Load or LoadByModule fetch the rows into currentDataTable
    /// through Preferences, and setFields converts each row's KEYVALUE into the private field whose
    /// key constant equals its KEYNAME. Each property setter updates its field and then, through
    /// setDataRow and Find(string), the matching row, which marks that row for saving. Save walks
    /// the rows and, by each row's RowState, runs a create, update or delete script on the user
    /// connection. Text is encoded with FormatStringForSave when written and decoded with
    /// FormatStringForDisplay when read.
    /// </summary>
    public class Preference
    {
        #region DATABASE INFO
        /// <summary>
        /// Name given to the table in Load and LoadByModule, and the table named in the select,
        /// create, update and delete scripts built below.
        /// </summary>
        public readonly string TABLE_NAME = "PREFERENCE";
        public readonly string PLURAL_TABLE_NAME = "PREFERENCES";

        /// <summary>
        /// Column names of the preference table, which holds one row per setting: KEYNAME holds the
        /// setting's key and KEYVALUE its value as text. KEYISDELETED is not read from storage;
        /// getMainSelectScript produces it as a constant column.
        /// </summary>
        public readonly string FIELD_KEYID = "KEYID";
        public readonly string FIELD_MODULEID = "MODULEID";
        public readonly string FIELD_KEYNAME = "KEYNAME";
        public readonly string FIELD_KEYVALUE = "KEYVALUE";
        public readonly string FIELD_KEYISDELETED = "KEYISDELETED";

        /// <summary>
        /// From here on the constants are key names, not columns. setFields compares each one
        /// against a row's KEYNAME, and setDataRow finds the row to write through them. The
        /// trailing comment gives the type the text is converted to. Changing one of these strings
        /// stops existing rows from matching, so the field keeps its old value and the setter finds
        /// no row to write.
        /// </summary>
        public readonly string FIELD_REMEMBERMAINWINDOWSIZEANDPOSITION = "REMEMBERMAINWINDOWSIZEANDPOSITION"; // bool
        public readonly string FIELD_MAINWINDOW_SIZE = "MAINWINDOW_SIZE";                                     // string
        public readonly string FIELD_MAINWINDOW_LOCATION = "MAINWINDOW_LOCATION";                             // string
        public readonly string FIELD_MAINWINDOW_WINDOWSTATE = "MAINWINDOW_WINDOWSTATE";                       // string
        public readonly string FIELD_MAINWINDOW_PANELSIZE = "MAINWINDOW_PANELSIZE";

        public readonly string FIELD_REMEMBEROPENEDCHARTSANDWINDOWPLACEMENT = "REMEMBEROPENEDCHARTSANDWINDOWPLACEMENT";  // bool
        public readonly string FIELD_NEWCHART_WINDOW_SIZE = "NEWCHART_WINDOW_SIZE";                                       // string
        public readonly string FIELD_NEWCHART_WINDOW_LOCATION = "NEWCHART_WINDOW_LOCATION";                               // string
        /// <summary>
        /// The constant's name and its text differ; rows are matched by the text,
        /// NEWCHART_WINDOW_WINDOWSTATE.
        /// </summary>
        public readonly string FIELD_NEWCHART_WINDOW_STATE = "NEWCHART_WINDOW_WINDOWSTATE";

        public readonly string FIELD_NEWCHARTONSTARTUP = "NEWCHARTONSTARTUP"; // Bool

        public readonly string FIELD_DEFAULTFONTNAME = "DEFAULTFONTNAME";      // string
        /// <summary>
        /// Size keys are decimals. setFields parses them with Convert.ToDecimal and setDataRow
        /// writes them with decimal.ToString, and both use the current culture's number format.
        /// </summary>
        public readonly string FIELD_DEFAULTFONTSIZE = "DEFAULTFONTSIZE";      // decimal
        public readonly string FIELD_DEFAULTFONTSTYLE = "DEFAULTFONTSTYLE";    // string
        public readonly string FIELD_DEFAULTFONTSTRIKEOUT = "DEFAULTFONTSTRIKEOUT";  // Bool
        public readonly string FIELD_DEFAULTFONTUNDERLINE = "DEFAULTFONTUNDERLINE";  // Bool
        public readonly string FIELD_DEFAULTFONTCOLOR = "DEFAULTFONTCOLOR";    // string

        public readonly string FIELD_EDITABLEFONTNAME = "EDITABLEFONTNAME";     // string
        public readonly string FIELD_EDITABLEFONTSIZE = "EDITABLEFONTSIZE";      // decimal
        public readonly string FIELD_EDITABLEFONTSTYLE = "EDITABLEFONTSTYLE";   // string
        public readonly string FIELD_EDITABLEFONTSTRIKEOUT = "EDITABLEFONTSTRIKEOUT";  // Bool
        public readonly string FIELD_EDITABLEFONTUNDERLINE = "EDITABLEFONTUNDERLINE";  // Bool
        public readonly string FIELD_EDITABLEFONTCOLOR = "EDITABLEFONTCOLOR";   // string

        public readonly string FIELD_UNEDITABLEFONTNAME = "UNEDITABLEFONTNAME";     // string
        public readonly string FIELD_UNEDITABLEFONTSIZE = "UNEDITABLEFONTSIZE";      // decimal
        public readonly string FIELD_UNEDITABLEFONTSTYLE = "UNEDITABLEFONTSTYLE";   // string
        public readonly string FIELD_UNEDITABLEFONTSTRIKEOUT = "UNEDITABLEFONTSTRIKEOUT";  // Bool
        public readonly string FIELD_UNEDITABLEFONTUNDERLINE = "UNEDITABLEFONTUNDERLINE";  // Bool
        public readonly string FIELD_UNEDITABLEFONTCOLOR = "UNEDITABLEFONTCOLOR";   // string  

        public readonly string FIELD_MARGINS = "MARGINS"; // string
        public readonly string FIELD_LANDSCAPE = "LANDSCAPE"; // Bool
        /// <summary>
        /// Integer keys. setFields reads them with Convert.ToInt32, which throws FormatException
        /// when the stored text is empty or is not a whole number.
        /// </summary>
        public readonly string FIELD_AUTOSAVEMINUTES = "AUTOSAVEMINUTES"; // int

        public readonly string FIELD_AUTOBACKUPDAYS = "AUTOBACKUPDAYS"; // int
        public readonly string FIELD_AUTOBACKUP_DIRECTORY = "AUTOBACKUP_DIRECTORY"; // string
        /// <summary>
        /// Kept as text throughout this class; nothing here parses it as a date.
        /// </summary>
        public readonly string FIELD_AUTOBACKUPLASTCHECKED = "AUTOBACKUPLASTCHECKED"; // string
        public readonly string FIELD_AUTOIMPORT_DIRECTORY = "AUTOIMPORT_DIRECTORY"; // string
        /// <summary>
        /// These three flags carry no type comment. setFields reads them as bool with plain
        /// Convert.ToBoolean, so their stored text must be True or False in any letter case, or
        /// loading throws FormatException.
        /// </summary>
        public readonly string FIELD_AUTOIMPORT_DISPLAYDURINGIMPORT = "AUTOIMPORT_DISPLAYDURINGIMPORT";
        public readonly string FIELD_AUTOIMPORT_MODULE1ON = "AUTOIMPORT_MODULE1ON";
        public readonly string FIELD_AUTOIMPORT_MODULE2ON = "AUTOIMPORT_MODULE2ON";

        public readonly string FIELD_AUTOUPDATEDAYS = "AUTOUPDATEDAYS"; // int
        public readonly string FIELD_AUTOUPDATELASTCHECKED = "AUTOUPDATELASTCHECKED"; // string

        public readonly string FIELD_DISPLAYERRORS = "DISPLAYERRORS"; // Bool

        public readonly string FIELD_TITLE_DEFAULTTHREADCHART = "TITLE_DEFAULTTHREADCHART"; // string
        public readonly string FIELD_TITLE_DEFAULTINVENTORYCHART = "TITLE_DEFAULTINVENTORYCHART"; // string

        public readonly string FIELD_DEFAULTDIRECTORY = "DEFAULTDIRECTORY"; // string
        /// <summary>
        /// The constant's name and its text differ; rows are matched by
        /// DIRECTORY_DEFAULTTHREADCHARTS.
        /// </summary>
        public readonly string FIELD_DEFAULTTHREADCHARTSDIRECTORY = "DIRECTORY_DEFAULTTHREADCHARTS"; // string
        public readonly string FIELD_DEFAULTMODULEID = "DEFAULTMODULEID"; // int
        public readonly string FIELD_DEFAULTBRANDID = "DEFAULTBRANDID"; // int

        public readonly string FIELD_SEARCHTEXT = "SEARCHTEXT"; // string
        public readonly string FIELD_REPLACETEXT = "REPLACETEXT"; // string
        public readonly string FIELD_FINDTHREADSENABLED = "FINDTHREADSENABLED"; // Bool

        public readonly string FIELD_ALTERIMAGECOLORS = "ALTERIMAGECOLORS"; // Bool

        public readonly string FIELD_SOURCECOLUMNHEADINGTEXT = "SOURCECOLUMNHEADINGTEXT"; // string
        public readonly string FIELD_MATCHCOLUMNHEADINGTEXT = "MATCHCOLUMNHEADINGTEXT"; // string

        public readonly string FIELD_LASTDIRECTORY_THREADCHARTS = "LASTDIRECTORY_THREADCHARTS"; // string
        public readonly string FIELD_LASTDIRECTORY_PICTURES = "LASTDIRECTORY_PICTURES"; // string
        public readonly string FIELD_LASTDIRECTORY_IMPORTEXPORT = "LASTDIRECTORY_IMPORTEXPORT"; // string

        /// <summary>
        /// Three sort levels, each a column name paired with a direction text. All six are decoded
        /// by FormatStringForDisplay on load and stored by their setters as given.
        /// </summary>
        public readonly string FIELD_LASTSORTORDERCOLUMNNAME_1 = "LASTSORTORDERCOLUMNNAME_1"; // string
        public readonly string FIELD_LASTSORTORDERCOLUMNNAME_2 = "LASTSORTORDERCOLUMNNAME_2"; // string
        public readonly string FIELD_LASTSORTORDERCOLUMNNAME_3 = "LASTSORTORDERCOLUMNNAME_3"; // string
        public readonly string FIELD_LASTSORTORDERDIRECTION_1 = "LASTSORTORDERDIRECTION_1"; // string
        public readonly string FIELD_LASTSORTORDERDIRECTION_2 = "LASTSORTORDERDIRECTION_2"; // string
        public readonly string FIELD_LASTSORTORDERDIRECTION_3 = "LASTSORTORDERDIRECTION_3"; // string

        public readonly string FIELD_ASKSAEXPIRED = "ASKSAEXPIRED"; // bool
        /// <summary>
        /// The constant's name and its text differ; rows are matched by VIEWEDWELCOME, and the
        /// property that exposes it is ViewedWelcome.
        /// </summary>
        public readonly string FIELD_VIEWED_WELCOME = "VIEWEDWELCOME"; // bool
        #endregion

        #region DECLARATIONS
        private const string MODULENAME = "Preference.cs";

        /// <summary>
        /// Shared state of the class: the preference rows loaded by Load or LoadByModule. Setters
        /// edit these rows in place, Find searches them and Save walks them. The field is public,
        /// so rows edited or replaced from outside are also what Save sends. It is null until the
        /// first load, and Save, setFields, Find and Exists load it on demand when they find it
        /// null.
        /// </summary>
        public DataTable currentDataTable;

        // These fields are specific to the table structure of this table - set from source
        private bool rememberMainWindowSizeAndPosition;
        private string mainWindow_Size;
        private string mainWindow_Location;
        private string mainWindow_WindowState;
        private string mainWindow_PanelSize;

        private bool rememberOpenedChartsAndWindowPlacement;
        private string newChart_Window_Size;
        private string newChart_Window_Location;
        private string newChart_Window_WindowState;

        private bool newChartOnStartup;

        /// <summary>
        /// Three font sets share one layout: a name, a decimal size, style text, strikeout and
        /// underline flags, and color text, each loaded from its own key.
        /// </summary>
        private string defaultFontName;
        private decimal defaultFontSize;
        private string defaultFontStyle;
        private bool defaultFontStrikeout;
        private bool defaultFontUnderline;
        private string defaultFontColor;

        private string editableFontName;
        private decimal editableFontSize;
        private string editableFontStyle;
        private bool editableFontStrikeout;
        private bool editableFontUnderline;
        private string editableFontColor;

        private string uneditableFontName;
        private decimal uneditableFontSize;
        private string uneditableFontStyle;
        private bool uneditableFontStrikeout;
        private bool uneditableFontUnderline;
        private string uneditableFontColor;

        private string margins;
        private bool landscape;
        private int autoSaveMinutes;

        private int autoUpdateDays;
        private string autoUpdateLastChecked;

        private string autoImport_Directory;
        private bool autoImport_DisplayDuringImport;
        private bool autoImport_Module1On;
        private bool autoImport_Module2On;

        private bool displayErrors;
        
        private string defaultDirectory;
        private string defaultThreadChartsDirectory;
        private int defaultModuleID;
        private int defaultBrandID;

        private int autoBackupDays;
        private string autoBackup_Directory;
        private string autoBackupLastChecked;

        private string title_DefaultThreadChart;
        private string title_DefaultInventoryChart;

        private string searchText;
        private string replaceText;
        private bool findThreadsEnabled;

        private bool alterImageColors;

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
        #endregion

        #region PROPERTIES
        /// <summary>
        /// Bool properties write through the bool setDataRow overload, which stores the handler's
        /// ConvertBooleanToString text. setFields reads that text back with ConvertStringToBoolean,
        /// so the two conversions must stay paired.
        /// </summary>
        public bool RememberMainWindowSizeAndPosition
        {
            get
            {
                return rememberMainWindowSizeAndPosition;
            }
            set
            {
                // The field is assigned before the row, so the getter returns the new value even
                // when no row with this key exists. In that case setDataRow writes nothing, and
                // Save has nothing to send for this setting.
                rememberMainWindowSizeAndPosition = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_REMEMBERMAINWINDOWSIZEANDPOSITION, rememberMainWindowSizeAndPosition);
            }
        }

        /// <summary>
        /// String properties store the text as given. Encoding for the database happens only when
        /// Create or Update builds a script, through FormatStringForSave.
        /// </summary>
        public string MainWindow_Size
        {
            get
            {
                return mainWindow_Size;
            }
            set
            {
                mainWindow_Size = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_MAINWINDOW_SIZE, mainWindow_Size);
            }
        }

        public string MainWindow_Location
        {
            get
            {
                return mainWindow_Location;
            }
            set
            {
                mainWindow_Location = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_MAINWINDOW_LOCATION, mainWindow_Location);
            }
        }

        /// <summary>
        /// Window state is kept as free text, and this class does not check it against any list of
        /// states.
        /// </summary>
        public string MainWindow_WindowState
        {
            get
            {
                return mainWindow_WindowState;
            }
            set
            {
                mainWindow_WindowState = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_MAINWINDOW_WINDOWSTATE, mainWindow_WindowState);
            }
        }

        public string MainWindow_PanelSize
        {
            get
            {
                return mainWindow_PanelSize;
            }
            set
            {
                mainWindow_PanelSize = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_MAINWINDOW_PANELSIZE, mainWindow_PanelSize);
            }
        }

        public bool RememberOpenedChartsAndWindowPlacement
        {
            get
            {
                return rememberOpenedChartsAndWindowPlacement;
            }
            set
            {
                rememberOpenedChartsAndWindowPlacement = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_REMEMBEROPENEDCHARTSANDWINDOWPLACEMENT, rememberOpenedChartsAndWindowPlacement);
            }
        }

        public string NewChart_Window_Size
        {
            get
            {
                return newChart_Window_Size;
            }
            set
            {
                newChart_Window_Size = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_NEWCHART_WINDOW_SIZE, newChart_Window_Size);
            }
        }

        public string NewChart_Window_Location
        {
            get
            {
                return newChart_Window_Location;
            }
            set
            {
                newChart_Window_Location = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_NEWCHART_WINDOW_LOCATION, newChart_Window_Location);
            }
        }

        public string NewChart_Window_WindowState
        {
            get
            {
                return newChart_Window_WindowState;
            }
            set
            {
                newChart_Window_WindowState = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_NEWCHART_WINDOW_STATE, newChart_Window_WindowState);
            }
        }

        public bool NewChartOnStartup
        {
            get
            {
                return newChartOnStartup;
            }
            set
            {
                newChartOnStartup = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_NEWCHARTONSTARTUP, newChartOnStartup);
            }
        }

        /// <summary>
        /// Font names, styles and colors are copied raw by setFields, without
        /// FormatStringForDisplay, and the setter writes them back through the string setDataRow as
        /// given.
        /// </summary>
        public string DefaultFontName
        {
            get
            {
                return defaultFontName;
            }
            set
            {
                defaultFontName = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_DEFAULTFONTNAME, defaultFontName);
            }
        }

        /// <summary>
        /// The decimal setDataRow overload writes keyValue.ToString() under the current culture,
        /// and setFields parses the text with Convert.ToDecimal under the same culture settings.
        /// </summary>
        public decimal DefaultFontSize
        {
            get
            {
                return defaultFontSize;
            }
            set
            {
                defaultFontSize = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_DEFAULTFONTSIZE, defaultFontSize);
            }
        }

        public string DefaultFontStyle
        {
            get
            {
                return defaultFontStyle;
            }
            set
            {
                defaultFontStyle = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_DEFAULTFONTSTYLE, defaultFontStyle);
            }
        }

        public bool DefaultFontStrikeout
        {
            get
            {
                return defaultFontStrikeout;
            }
            set
            {
                defaultFontStrikeout = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_DEFAULTFONTSTRIKEOUT, defaultFontStrikeout);
            }
        }

        public bool DefaultFontUnderline
        {
            get
            {
                return defaultFontUnderline;
            }
            set
            {
                defaultFontUnderline = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_DEFAULTFONTUNDERLINE, defaultFontUnderline);
            }
        }

        public string DefaultFontColor
        {
            get
            {
                return defaultFontColor;
            }
            set
            {
                defaultFontColor = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_DEFAULTFONTCOLOR, defaultFontColor);
            }
        }

        public string EditableFontName
        {
            get
            {
                return editableFontName;
            }
            set
            {
                editableFontName = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_EDITABLEFONTNAME, editableFontName);
            }
        }

        public decimal EditableFontSize
        {
            get
            {
                return editableFontSize;
            }
            set
            {
                editableFontSize = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_EDITABLEFONTSIZE, editableFontSize);
            }
        }

        public string EditableFontStyle
        {
            get
            {
                return editableFontStyle;
            }
            set
            {
                editableFontStyle = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_EDITABLEFONTSTYLE, editableFontStyle);
            }
        }

        public bool EditableFontStrikeout
        {
            get
            {
                return editableFontStrikeout;
            }
            set
            {
                editableFontStrikeout = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_EDITABLEFONTSTRIKEOUT, editableFontStrikeout);
            }
        }

        public bool EditableFontUnderline
        {
            get
            {
                return editableFontUnderline;
            }
            set
            {
                editableFontUnderline = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_EDITABLEFONTUNDERLINE, editableFontUnderline);
            }
        }

        public string EditableFontColor
        {
            get
            {
                return editableFontColor;
            }
            set
            {
                editableFontColor = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_EDITABLEFONTCOLOR, editableFontColor);
            }
        }

        public string UneditableFontName
        {
            get
            {
                return uneditableFontName;
            }
            set
            {
                uneditableFontName = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_UNEDITABLEFONTNAME, uneditableFontName);
            }
        }

        public decimal UneditableFontSize
        {
            get
            {
                return uneditableFontSize;
            }
            set
            {
                uneditableFontSize = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_UNEDITABLEFONTSIZE, uneditableFontSize);
            }
        }

        public string UneditableFontStyle
        {
            get
            {
                return uneditableFontStyle;
            }
            set
            {
                uneditableFontStyle = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_UNEDITABLEFONTSTYLE, uneditableFontStyle);
            }
        }

        public bool UneditableFontStrikeout
        {
            get
            {
                return uneditableFontStrikeout;
            }
            set
            {
                uneditableFontStrikeout = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_UNEDITABLEFONTSTRIKEOUT, uneditableFontStrikeout);
            }
        }

        public bool UneditableFontUnderline
        {
            get
            {
                return uneditableFontUnderline;
            }
            set
            {
                uneditableFontUnderline = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_UNEDITABLEFONTUNDERLINE, uneditableFontUnderline);
            }
        }

        public string UneditableFontColor
        {
            get
            {
                return uneditableFontColor;
            }
            set
            {
                uneditableFontColor = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_UNEDITABLEFONTCOLOR, uneditableFontColor);
            }
        }

        /// <summary>
        /// Margins is a single text value. setFields copies it raw, and this class does not split
        /// it into separate sides.
        /// </summary>
        public string Margins
        {
            get
            {
                return margins;
            }
            set
            {
                margins = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_MARGINS, margins);
            }
        }

        public bool Landscape
        {
            get
            {
                return landscape;
            }
            set
            {
                landscape = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_LANDSCAPE, landscape);
            }
        }

        /// <summary>
        /// The int setDataRow overload writes keyValue.ToString(), so 15 is stored as "15". Any int
        /// is accepted, including zero and negative values.
        /// </summary>
        public int AutoSaveMinutes
        {
            get
            {
                return autoSaveMinutes;
            }
            set
            {
                autoSaveMinutes = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_AUTOSAVEMINUTES, autoSaveMinutes);
            }
        }

        /// <summary>
        /// The day count is stored as given, with no range check in this class.
        /// </summary>
        public int AutoUpdateDays
        {
            get
            {
                return autoUpdateDays;
            }
            set
            {
                autoUpdateDays = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_AUTOUPDATEDAYS, autoUpdateDays);
            }
        }

        /// <summary>
        /// setFields reads this key through FormatStringForDisplay, but the setter writes the value
        /// as given. Encoding happens only when a script is built.
        /// </summary>
        public string AutoUpdateLastChecked
        {
            get
            {
                return autoUpdateLastChecked;
            }
            set
            {
                autoUpdateLastChecked = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_AUTOUPDATELASTCHECKED, autoUpdateLastChecked);
            }
        }

        public string AutoImport_Directory
        {
            get
            {
                return autoImport_Directory;
            }
            set
            {
                autoImport_Directory = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_AUTOIMPORT_DIRECTORY, autoImport_Directory);
            }
        }

        /// <summary>
        /// This flag is written with the handler's boolean text but read by setFields with plain
        /// Convert.ToBoolean. The handler's text must therefore be one that Convert.ToBoolean
        /// accepts, or the next load throws.
        /// </summary>
        public bool AutoImport_DisplayDuringImport
        {
            get
            {
                return autoImport_DisplayDuringImport;
            }
            set
            {
                // The setDataRow call below reads the property rather than the field. The getter
                // returns this field, so the value just assigned is what gets stored.
                autoImport_DisplayDuringImport = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_AUTOIMPORT_DISPLAYDURINGIMPORT, AutoImport_DisplayDuringImport);
            }
        }

        public bool AutoImport_Module1On
        {
            get
            {
                return autoImport_Module1On;
            }
            set
            {
                autoImport_Module1On = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_AUTOIMPORT_MODULE1ON, autoImport_Module1On);
            }
        }

        public bool AutoImport_Module2On
        {
            get
            {
                return autoImport_Module2On;
            }
            set
            {
                autoImport_Module2On = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_AUTOIMPORT_MODULE2ON, autoImport_Module2On);
            }
        }

        public bool DisplayErrors
        {
            get
            {
                return displayErrors;
            }
            set
            {
                displayErrors = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_DISPLAYERRORS, displayErrors);
            }
        }

        public string DefaultDirectory
        {
            get
            {
                // Values stored with this forward-slash prefix are turned into a real path when
                // they are read.
                string myDocumentsOldText = "/My Documents";

                // StartsWith on a null field throws NullReferenceException, so either the
                // DEFAULTDIRECTORY row must have been loaded by setFields or the property must
                // have been set first.
                if (defaultDirectory.StartsWith(myDocumentsOldText))
                {
                    // Replace swaps every occurrence of the prefix text, not only the leading one,
                    // and then a backslash is appended. With the Personal folder path P, "/My
                    // Documents/Charts" becomes P + "/Charts\". The field is overwritten, so later
                    // reads skip this branch and the backslash is added once. The row keeps the
                    // old text, because this getter makes no setDataRow call.
                    defaultDirectory = defaultDirectory.Replace(myDocumentsOldText, Environment.GetFolderPath(Environment.SpecialFolder.Personal)) + "\\";
                }
                return defaultDirectory;
            }
            set
            {
                // A value that starts with "/My Documents" is stored as given and is resolved
                // again on the next read.
                defaultDirectory = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_DEFAULTDIRECTORY, defaultDirectory);
            }
        }

        public string DefaultThreadChartsDirectory
        {
            get
            {
                // This getter tests for a backslash prefix, while DefaultDirectory tests for a
                // forward slash.
                string myDocumentsOldText = "\\My Documents";

                // StartsWith on a null field throws NullReferenceException, so the
                // DIRECTORY_DEFAULTTHREADCHARTS row must have been loaded, or the property set,
                // before the first read.
                if (defaultThreadChartsDirectory.StartsWith(myDocumentsOldText))
                {
                    // With the Personal folder path P, "\My Documents/Thread Charts" becomes P +
                    // "/Thread Charts" here, and P + "\Thread Charts" after the slash pass below.
                    defaultThreadChartsDirectory = defaultThreadChartsDirectory.Replace(myDocumentsOldText, Environment.GetFolderPath(Environment.SpecialFolder.Personal));
                    defaultThreadChartsDirectory = defaultThreadChartsDirectory.Replace("/","\\");
                    // Writing the resolved path back marks the row Modified. The next Save then
                    // stores the resolved path, so the prefix is not seen again on a later load.
                    setDataRow(FIELD_DEFAULTTHREADCHARTSDIRECTORY, defaultThreadChartsDirectory);
                }
                return defaultThreadChartsDirectory;
            }
            set
            {
                defaultThreadChartsDirectory = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_DEFAULTTHREADCHARTSDIRECTORY, defaultThreadChartsDirectory);
            }
        }

        public int DefaultModuleID
        {
            get
            {
                return defaultModuleID;
            }
            set
            {
                defaultModuleID = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_DEFAULTMODULEID, defaultModuleID);
            }
        }

        public int DefaultBrandID
        {
            get
            {
                return defaultBrandID;
            }
            set
            {
                defaultBrandID = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_DEFAULTBRANDID, defaultBrandID);
            }
        }

        public int AutoBackupDays
        {
            get
            {
                return autoBackupDays;
            }
            set
            {
                autoBackupDays = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_AUTOBACKUPDAYS, autoBackupDays);
            }
        }

        public string AutoBackup_Directory
        {
            get
            {
                // Only these two exact strings are rewritten. Any other value, including one that
                // merely starts with "/My Documents", is returned unchanged. The rewritten path is
                // built on every read and is stored neither in the field nor in the row.
                if (autoBackup_Directory == "/My Documents/My Easy Organizer Suite Backups" || autoBackup_Directory == "/My Documents/My EasyOrganizerSuite Backups")
                {
                    // This local shadows the defaultDirectory field; the DefaultDirectory setting
                    // is neither read nor changed here.
                    string defaultDirectory = "My Easy Organizer Suite Backups";
                    // The folder name is joined with a forward slash, so the result is the
                    // Personal folder path followed by "/" and the fixed folder name.
                    return Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "/" + defaultDirectory;
                }
                else
                {
                    // When no AUTOBACKUP_DIRECTORY row was loaded, null comes back here; the
                    // comparisons above do not throw on null.
                    return autoBackup_Directory;
                }
            }
            set
            {
                autoBackup_Directory = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_AUTOBACKUP_DIRECTORY, autoBackup_Directory);
            }
        }

        public string AutoBackupLastChecked
        {
            get
            {
                return autoBackupLastChecked;
            }
            set
            {
                autoBackupLastChecked = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_AUTOBACKUPLASTCHECKED, autoBackupLastChecked);
            }
        }

        public string Title_DefaultThreadChart
        {
            get
            {
                return title_DefaultThreadChart;
            }
            set
            {
                title_DefaultThreadChart = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_TITLE_DEFAULTTHREADCHART, title_DefaultThreadChart);
            }
        }

        public string Title_DefaultInventoryChart
        {
            get
            {
                return title_DefaultInventoryChart;
            }
            set
            {
                title_DefaultInventoryChart = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_TITLE_DEFAULTINVENTORYCHART, title_DefaultInventoryChart);
            }
        }

        /// <summary>
        /// Search and replace text pass through FormatStringForDisplay on load, so line breaks,
        /// quotes and ampersands come back as they were typed.
        /// </summary>
        public string SearchText
        {
            get
            {
                return searchText;
            }
            set
            {
                searchText = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_SEARCHTEXT, searchText);
            }
        }

        public string ReplaceText
        {
            get
            {
                return replaceText;
            }
            set
            {
                replaceText = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_REPLACETEXT, replaceText);
            }
        }

        public bool FindThreadsEnabled
        {
            get
            {
                return findThreadsEnabled;
            }
            set
            {
                findThreadsEnabled = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_FINDTHREADSENABLED, findThreadsEnabled);
            }
        }

        public bool AlterImageColors
        {
            get
            {
                return alterImageColors;
            }
            set
            {
                alterImageColors = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_ALTERIMAGECOLORS, alterImageColors);
            }
        }

        public string SourceColumnHeadingText
        {
            get
            {
                return sourceColumnHeadingText;
            }
            set
            {
                sourceColumnHeadingText = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_SOURCECOLUMNHEADINGTEXT, sourceColumnHeadingText);
            }
        }

        public string MatchColumnHeadingText
        {
            get
            {
                return matchColumnHeadingText;
            }
            set
            {
                matchColumnHeadingText = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_MATCHCOLUMNHEADINGTEXT, matchColumnHeadingText);
            }
        }

        public string LastDirectory_ThreadCharts
        {
            get
            {
                // A null or empty value falls back to DefaultThreadChartsDirectory. That getter
                // may itself write its resolved path back to its own row.
                if (lastDirectory_ThreadCharts == "" || lastDirectory_ThreadCharts == null)
                {
                    // The fallback is cached in the field only; the LASTDIRECTORY_THREADCHARTS row
                    // stays unchanged until the setter runs.
                    lastDirectory_ThreadCharts = DefaultThreadChartsDirectory;
                }
                return lastDirectory_ThreadCharts;
            }
            set
            {
                lastDirectory_ThreadCharts = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_LASTDIRECTORY_THREADCHARTS, lastDirectory_ThreadCharts);
            }
        }

        public string LastDirectory_Pictures
        {
            get
            {
                // A null or empty value falls back to the user's My Pictures folder. The fallback
                // is cached in the field but not written to the row.
                if (lastDirectory_Pictures == "" || lastDirectory_Pictures == null)
                {
                    lastDirectory_Pictures = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
                }
                return lastDirectory_Pictures;
            }
            set
            {
                lastDirectory_Pictures = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_LASTDIRECTORY_PICTURES, lastDirectory_Pictures);
            }
        }

        public string LastDirectory_ImportExport
        {
            get
            {
                // A null or empty value falls back to the user's Personal folder, cached in the
                // field only, as in the two getters above.
                if (lastDirectory_ImportExport == "" || lastDirectory_ImportExport == null)
                {
                    lastDirectory_ImportExport = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                }
                return lastDirectory_ImportExport;
            }
            set
            {
                lastDirectory_ImportExport = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_LASTDIRECTORY_IMPORTEXPORT, lastDirectory_ImportExport);
            }
        }

        public string LastSortOrderColumnName_1
        {
            get
            {
                return lastSortOrderColumnName_1;
            }
            set
            {
                lastSortOrderColumnName_1 = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_LASTSORTORDERCOLUMNNAME_1, lastSortOrderColumnName_1);
            }
        }

        public string LastSortOrderColumnName_2
        {
            get
            {
                return lastSortOrderColumnName_2;
            }
            set
            {
                lastSortOrderColumnName_2 = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_LASTSORTORDERCOLUMNNAME_2, lastSortOrderColumnName_2);
            }
        }

        public string LastSortOrderColumnName_3
        {
            get
            {
                return lastSortOrderColumnName_3;
            }
            set
            {
                lastSortOrderColumnName_3 = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_LASTSORTORDERCOLUMNNAME_3, lastSortOrderColumnName_3);
            }
        }

        public string LastSortOrderDirection_1
        {
            get
            {
                return lastSortOrderDirection_1;
            }
            set
            {
                lastSortOrderDirection_1 = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_LASTSORTORDERDIRECTION_1, lastSortOrderDirection_1);
            }
        }

        public string LastSortOrderDirection_2
        {
            get
            {
                return lastSortOrderDirection_2;
            }
            set
            {
                lastSortOrderDirection_2 = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_LASTSORTORDERDIRECTION_2, lastSortOrderDirection_2);
            }
        }

        public string LastSortOrderDirection_3
        {
            get
            {
                return lastSortOrderDirection_3;
            }
            set
            {
                lastSortOrderDirection_3 = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_LASTSORTORDERDIRECTION_3, lastSortOrderDirection_3);
            }
        }

        public bool AskSAExpired
        {
            get
            {
                // setFields reads this flag with plain Convert.ToBoolean, so the stored text must
                // be True or False in any letter case, or loading throws FormatException.
                return askSAExpired;
            }
            set
            {
                askSAExpired = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_ASKSAEXPIRED, askSAExpired);
            }
        }

        public bool ViewedWelcome
        {
            get
            {
                return viewed_Welcome;
            }
            set
            {
                viewed_Welcome = value;
                // now set the dataRow value - for save
                setDataRow(FIELD_VIEWED_WELCOME, viewed_Welcome);
            }
        }
#endregion

        #region METHODS & FUNCTIONS

#region Load
        /// <summary>
        /// Loads all rows and fills the fields, the same as Load(true).
        /// </summary>
        public bool Load()
        {
            bool retVal = Load(true);
            return true;
        }

        /// <summary>
        /// Fetches all preference rows through Preferences.Load, names the table PREFERENCE and
        /// makes it currentDataTable. This replaces the rows held before, together with any unsaved
        /// edits in them. With doSetFields false only the table is replaced and the private fields
        /// keep what they held; setFields, Save and Find(string) rely on that to load rows without
        /// overwriting fields.
        /// </summary>
        public bool Load(bool doSetFields)
        {
            bool retVal = false;
            Preferences preferences = new Preferences();
            DataTable tempDataTable = preferences.Load();
            tempDataTable.TableName = TABLE_NAME;
            currentDataTable = tempDataTable;
            if (doSetFields)
            {
                retVal = setFields();
            }
            // Clearing these locals does not release the table, because currentDataTable still
            // refers to it.
            preferences = null;
            tempDataTable = null;
            return true;
        }

        /// <summary>
        /// Loads one module's rows and fills the fields, the same as LoadByModule(moduleID, true).
        /// </summary>
        public bool LoadByModule(int moduleID)
        {
            bool retVal = LoadByModule(moduleID, true);
            return true;
        }

        /// <summary>
        /// Works like Load(bool), but the rows come from Preferences.LoadByModule(moduleID).
        /// currentDataTable then holds only what that call returns, and Save later walks only those
        /// rows. setFields assigns only the fields whose keys appear among them; the other fields
        /// keep their earlier values.
        /// </summary>
        public bool LoadByModule(int moduleID, bool doSetFields)
        {
            bool retVal = false;
            Preferences preferences = new Preferences();
            DataTable tempDataTable = preferences.LoadByModule(moduleID);
            tempDataTable.TableName = TABLE_NAME;
            currentDataTable = tempDataTable;
            if (doSetFields)
            {
                retVal = setFields();
            }
            preferences = null;
            tempDataTable = null;
            return true;
        }

        /// <summary>
        /// Copies each row's KEYVALUE into the field whose key constant equals the row's KEYNAME,
        /// converting by type. Most bools go through the handler's ConvertStringToBoolean and then
        /// Convert.ToBoolean, decimals and ints go through Convert, and most strings after the font
        /// keys go through FormatStringForDisplay. Rows with unknown names are skipped, a key that
        /// appears twice ends with the later row's value, and a key with no row leaves its field
        /// untouched. A value that fails to convert throws and ends the loop, with the earlier
        /// fields already set.
        /// </summary>
        private bool setFields()
        {
            bool retVal = false;
            // Load(false) fills the table without calling back into this method, so the on-demand
            // load does not recurse.
            if (currentDataTable == null)
            {
                retVal = Load(false);
            }
            // One handler instance serves every boolean conversion in the loop.
            easySuiteUpdateDAO_Handler commonDALObject = new easySuiteUpdateDAO_Handler();
            foreach (DataRow dataRow in currentDataTable.Rows)
            {
                // Matching uses string ==, which is case-sensitive, so a row stored as "Margins"
                // matches no constant and is ignored. The key constants are all distinct, so at
                // most one test below matches a given row.
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_REMEMBERMAINWINDOWSIZEANDPOSITION)
                {
                    rememberMainWindowSizeAndPosition = Convert.ToBoolean(commonDALObject.ConvertStringToBoolean(dataRow[FIELD_KEYVALUE].ToString()));
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_MAINWINDOW_SIZE)
                {
                    // Window size, location and state are copied raw. A DBNull value arrives as an
                    // empty string, because DBNull.ToString returns "".
                    mainWindow_Size = dataRow[FIELD_KEYVALUE].ToString();
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_MAINWINDOW_LOCATION)
                {
                    mainWindow_Location = dataRow[FIELD_KEYVALUE].ToString();
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_MAINWINDOW_WINDOWSTATE)
                {
                    mainWindow_WindowState = dataRow[FIELD_KEYVALUE].ToString();
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_MAINWINDOW_PANELSIZE)
                {
                    mainWindow_PanelSize = dataRow[FIELD_KEYVALUE].ToString();
                }

                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_REMEMBEROPENEDCHARTSANDWINDOWPLACEMENT)
                {
                    rememberOpenedChartsAndWindowPlacement = Convert.ToBoolean(commonDALObject.ConvertStringToBoolean(dataRow[FIELD_KEYVALUE].ToString()));
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_NEWCHART_WINDOW_SIZE)
                {
                    newChart_Window_Size = dataRow[FIELD_KEYVALUE].ToString();
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_NEWCHART_WINDOW_LOCATION)
                {
                    newChart_Window_Location = dataRow[FIELD_KEYVALUE].ToString();
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_NEWCHART_WINDOW_STATE)
                {
                    newChart_Window_WindowState = dataRow[FIELD_KEYVALUE].ToString();
                }

                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_NEWCHARTONSTARTUP)
                {
                    newChartOnStartup = Convert.ToBoolean(commonDALObject.ConvertStringToBoolean(dataRow[FIELD_KEYVALUE].ToString()));
                }

                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_DEFAULTFONTNAME)
                {
                    defaultFontName = dataRow[FIELD_KEYVALUE].ToString();
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_DEFAULTFONTSIZE)
                {
                    // Convert.ToDecimal throws FormatException for empty or non-numeric text, so a
                    // font-size row with a DBNull or blank value stops setFields here.
                    defaultFontSize = Convert.ToDecimal(dataRow[FIELD_KEYVALUE].ToString());
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_DEFAULTFONTSTYLE)
                {
                    defaultFontStyle = dataRow[FIELD_KEYVALUE].ToString();
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_DEFAULTFONTSTRIKEOUT)
                {
                    defaultFontStrikeout = Convert.ToBoolean(commonDALObject.ConvertStringToBoolean(dataRow[FIELD_KEYVALUE].ToString()));
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_DEFAULTFONTUNDERLINE)
                {
                    defaultFontUnderline = Convert.ToBoolean(commonDALObject.ConvertStringToBoolean(dataRow[FIELD_KEYVALUE].ToString()));
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_DEFAULTFONTCOLOR)
                {
                    defaultFontColor = dataRow[FIELD_KEYVALUE].ToString();
                }

                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_EDITABLEFONTNAME)
                {
                    editableFontName = dataRow[FIELD_KEYVALUE].ToString();
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_EDITABLEFONTSIZE)
                {
                    editableFontSize = Convert.ToDecimal(dataRow[FIELD_KEYVALUE].ToString());
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_EDITABLEFONTSTYLE)
                {
                    editableFontStyle = dataRow[FIELD_KEYVALUE].ToString();
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_EDITABLEFONTSTRIKEOUT)
                {
                    editableFontStrikeout = Convert.ToBoolean(commonDALObject.ConvertStringToBoolean(dataRow[FIELD_KEYVALUE].ToString()));
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_EDITABLEFONTUNDERLINE)
                {
                    editableFontUnderline = Convert.ToBoolean(commonDALObject.ConvertStringToBoolean(dataRow[FIELD_KEYVALUE].ToString()));
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_EDITABLEFONTCOLOR)
                {
                    editableFontColor = dataRow[FIELD_KEYVALUE].ToString();
                }

                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_UNEDITABLEFONTNAME)
                {
                    uneditableFontName = dataRow[FIELD_KEYVALUE].ToString();
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_UNEDITABLEFONTSIZE)
                {
                    uneditableFontSize = Convert.ToDecimal(dataRow[FIELD_KEYVALUE].ToString());
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_UNEDITABLEFONTSTYLE)
                {
                    uneditableFontStyle = dataRow[FIELD_KEYVALUE].ToString();
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_UNEDITABLEFONTSTRIKEOUT)
                {
                    uneditableFontStrikeout = Convert.ToBoolean(commonDALObject.ConvertStringToBoolean(dataRow[FIELD_KEYVALUE].ToString()));
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_UNEDITABLEFONTUNDERLINE)
                {
                    uneditableFontUnderline = Convert.ToBoolean(commonDALObject.ConvertStringToBoolean(dataRow[FIELD_KEYVALUE].ToString()));
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_UNEDITABLEFONTCOLOR)
                {
                    uneditableFontColor = dataRow[FIELD_KEYVALUE].ToString();
                }

                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_MARGINS)
                {
                    margins = dataRow[FIELD_KEYVALUE].ToString();
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_LANDSCAPE)
                {
                    landscape = Convert.ToBoolean(commonDALObject.ConvertStringToBoolean(dataRow[FIELD_KEYVALUE].ToString()));
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_AUTOSAVEMINUTES)
                {
                    // The int keys throw the same way for blank text. They also throw for a
                    // decimal form such as "3.0", while "3" reads as 3.
                    autoSaveMinutes = Convert.ToInt32(dataRow[FIELD_KEYVALUE].ToString());
                }

                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_AUTOUPDATEDAYS)
                {
                    autoUpdateDays = Convert.ToInt32(dataRow[FIELD_KEYVALUE].ToString());
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_AUTOUPDATELASTCHECKED)
                {
                    // From this key on, most string keys pass through FormatStringForDisplay,
                    // which turns the stored encodings back into line breaks, quotes and
                    // ampersands.
                    autoUpdateLastChecked = FormatStringForDisplay(dataRow[FIELD_KEYVALUE].ToString());
                }

                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_AUTOIMPORT_DIRECTORY)
                {
                    autoImport_Directory = FormatStringForDisplay(dataRow[FIELD_KEYVALUE].ToString());
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_AUTOIMPORT_DISPLAYDURINGIMPORT)
                {
                    // Boolean.Parse rules apply: "True" or "false" with any letter case and
                    // surrounding blanks is accepted, and any other text throws FormatException.
                    autoImport_DisplayDuringImport = Convert.ToBoolean(dataRow[FIELD_KEYVALUE].ToString());
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_AUTOIMPORT_MODULE1ON)
                {
                    autoImport_Module1On = Convert.ToBoolean(dataRow[FIELD_KEYVALUE].ToString());
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_AUTOIMPORT_MODULE2ON)
                {
                    autoImport_Module2On = Convert.ToBoolean(dataRow[FIELD_KEYVALUE].ToString());
                }

                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_DISPLAYERRORS)
                {
                    displayErrors = Convert.ToBoolean(commonDALObject.ConvertStringToBoolean(dataRow[FIELD_KEYVALUE].ToString()));
                }

                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_DEFAULTDIRECTORY)
                {
                    // The directory text is only decoded here; the "/My Documents" prefix is
                    // resolved later, by the DefaultDirectory getter.
                    defaultDirectory = FormatStringForDisplay(dataRow[FIELD_KEYVALUE].ToString());
                }

                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_DEFAULTTHREADCHARTSDIRECTORY)
                {
                    // The "\My Documents" prefix on this value is resolved later, by the
                    // DefaultThreadChartsDirectory getter, which also writes the resolved path
                    // back to this row.
                    defaultThreadChartsDirectory = FormatStringForDisplay(dataRow[FIELD_KEYVALUE].ToString());
                }

                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_DEFAULTMODULEID)
                {
                    // A DBNull or blank id stops the load with FormatException, like the other int
                    // keys.
                    defaultModuleID = Convert.ToInt32(dataRow[FIELD_KEYVALUE].ToString());
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_DEFAULTBRANDID)
                {
                    defaultBrandID = Convert.ToInt32(dataRow[FIELD_KEYVALUE].ToString());
                }

                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_AUTOBACKUPDAYS)
                {
                    autoBackupDays = Convert.ToInt32(dataRow[FIELD_KEYVALUE].ToString());
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_AUTOBACKUP_DIRECTORY)
                {
                    autoBackup_Directory = FormatStringForDisplay(dataRow[FIELD_KEYVALUE].ToString());
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_AUTOBACKUPLASTCHECKED)
                {
                    autoBackupLastChecked = FormatStringForDisplay(dataRow[FIELD_KEYVALUE].ToString());
                }

                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_TITLE_DEFAULTTHREADCHART)
                {
                    title_DefaultThreadChart = FormatStringForDisplay(dataRow[FIELD_KEYVALUE].ToString());
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_TITLE_DEFAULTINVENTORYCHART)
                {
                    title_DefaultInventoryChart = FormatStringForDisplay(dataRow[FIELD_KEYVALUE].ToString());
                }

                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_SEARCHTEXT)
                {
                    searchText = FormatStringForDisplay(dataRow[FIELD_KEYVALUE].ToString());
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_REPLACETEXT)
                {
                    replaceText = FormatStringForDisplay(dataRow[FIELD_KEYVALUE].ToString());
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_FINDTHREADSENABLED)
                {
                    findThreadsEnabled = Convert.ToBoolean(commonDALObject.ConvertStringToBoolean(dataRow[FIELD_KEYVALUE].ToString()));
                }

                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_ALTERIMAGECOLORS)
                {
                    alterImageColors = Convert.ToBoolean(commonDALObject.ConvertStringToBoolean(dataRow[FIELD_KEYVALUE].ToString()));
                }

                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_SOURCECOLUMNHEADINGTEXT)
                {
                    sourceColumnHeadingText = FormatStringForDisplay(dataRow[FIELD_KEYVALUE].ToString());
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_MATCHCOLUMNHEADINGTEXT)
                {
                    matchColumnHeadingText = FormatStringForDisplay(dataRow[FIELD_KEYVALUE].ToString());
                }

                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_LASTDIRECTORY_THREADCHARTS)
                {
                    lastDirectory_ThreadCharts = FormatStringForDisplay(dataRow[FIELD_KEYVALUE].ToString());
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_LASTDIRECTORY_PICTURES)
                {
                    lastDirectory_Pictures = FormatStringForDisplay(dataRow[FIELD_KEYVALUE].ToString());
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_LASTDIRECTORY_IMPORTEXPORT)
                {
                    lastDirectory_ImportExport = FormatStringForDisplay(dataRow[FIELD_KEYVALUE].ToString());
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_LASTSORTORDERCOLUMNNAME_1)
                {
                    lastSortOrderColumnName_1 = FormatStringForDisplay(dataRow[FIELD_KEYVALUE].ToString());
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_LASTSORTORDERCOLUMNNAME_2)
                {
                    lastSortOrderColumnName_2 = FormatStringForDisplay(dataRow[FIELD_KEYVALUE].ToString());
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_LASTSORTORDERCOLUMNNAME_3)
                {
                    lastSortOrderColumnName_3 = FormatStringForDisplay(dataRow[FIELD_KEYVALUE].ToString());
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_LASTSORTORDERDIRECTION_1)
                {
                    lastSortOrderDirection_1 = FormatStringForDisplay(dataRow[FIELD_KEYVALUE].ToString());
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_LASTSORTORDERDIRECTION_2)
                {
                    lastSortOrderDirection_2 = FormatStringForDisplay(dataRow[FIELD_KEYVALUE].ToString());
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_LASTSORTORDERDIRECTION_3)
                {
                    lastSortOrderDirection_3 = FormatStringForDisplay(dataRow[FIELD_KEYVALUE].ToString());
                }

                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_ASKSAEXPIRED)
                {
                    askSAExpired = Convert.ToBoolean(dataRow[FIELD_KEYVALUE].ToString());
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_VIEWED_WELCOME)
                {
                    viewed_Welcome = Convert.ToBoolean(dataRow[FIELD_KEYVALUE].ToString());
                }

            }
            commonDALObject = null;
            return true;
        }
#endregion

#region GetMainSelectScript
        /// <summary>
        /// Builds the select used against the user database. It lists the four stored columns plus
        /// the literal false aliased as KEYISDELETED, reads from the PREFERENCE table, and joins
        /// everything with the handler's keyword and delimiter fragments. The script ends with a
        /// space, so a WHERE clause can be appended directly, as Save(DataTable, string) does.
        /// </summary>
        private string getMainSelectScript()
        {
            easySuiteUpdateDAO_Handler commonDALObject = new easySuiteUpdateDAO_Handler();

            string retVal = commonDALObject.SQLSCRIPT_SELECT
                                + FIELD_KEYID + commonDALObject.SQLSCRIPT_FIELDDELIMITER
                                + FIELD_MODULEID + commonDALObject.SQLSCRIPT_FIELDDELIMITER
                                + FIELD_KEYNAME + commonDALObject.SQLSCRIPT_FIELDDELIMITER
                                + FIELD_KEYVALUE + commonDALObject.SQLSCRIPT_FIELDDELIMITER
                                + "false" + commonDALObject.SQLSCRIPT_AS + FIELD_KEYISDELETED
                                + " "
                                + commonDALObject.SQLSCRIPT_FROM + TABLE_NAME
                                + " ";
            commonDALObject = null;
            return retVal;
        }
#endregion

#region Save Methods
        /// <summary>
        /// Sends every pending change in currentDataTable to the user database. Each row goes to
        /// SaveData, which picks create, update or delete by its RowState; Unchanged and Detached
        /// rows produce no script. AcceptChanges then marks the remaining rows Unchanged and
        /// removes the Deleted ones, so a second Save sends nothing until a setter edits a row
        /// again.
        /// </summary>
        public bool Save()
        {
            if (currentDataTable == null)
            {
                // Load(false) fills the table without overwriting any field values that were
                // already set.
                bool retVal = Load(false);
            }
            foreach (DataRow dataRow in currentDataTable.Rows)
            {
                // SaveData hands back the table it was given, so the collection being enumerated
                // is not replaced during the loop.
                currentDataTable = SaveData(currentDataTable, dataRow);
            }
            // Without this step the rows would keep their Added, Modified or Deleted state and be
            // sent again on the next Save.
            currentDataTable.AcceptChanges();
            return true;
        }

        /// <summary>
        /// Applies the row states of systemDataTable to the user database. The user's PREFERENCE
        /// rows are first fetched with getMainSelectScript, then each system row goes through
        /// SaveData. The scripts run directly on the user connection and do not change
        /// userDataTable. AcceptChanges is called on userDataTable, not on systemDataTable, so the
        /// system rows keep their states. A null systemDataTable throws NullReferenceException at
        /// the loop.
        /// </summary>
        public bool Save(DataTable systemDataTable)
        {
            easySuiteUpdateDAO_Handler commonDALObject = new easySuiteUpdateDAO_Handler();

            string sqlScript = getMainSelectScript();
            DataTable userDataTable = commonDALObject.GetUserDataTable(sqlScript, TABLE_NAME);

            foreach (DataRow dataRow in systemDataTable.Rows)
            {
                userDataTable = SaveData(userDataTable, dataRow);
            }
            userDataTable.AcceptChanges();
            commonDALObject = null;
            userDataTable = null;
            return true;
        }

        /// <summary>
        /// Applies a single setting. The user rows are fetched filtered to KEYNAME = name, and the
        /// first system row with that key name, if any, goes through SaveData. Nothing is sent when
        /// systemDataTable is null, when it has no KEYNAME column, or when no row matches. The
        /// system table is returned as it was passed in, with no AcceptChanges call, so its row
        /// states are kept.
        /// </summary>
        public DataTable Save(DataTable systemDataTable, string name)
        {
            easySuiteUpdateDAO_Handler commonDALObject = new easySuiteUpdateDAO_Handler();

            string sqlScript = getMainSelectScript();
            // EscapeQuotes doubles single quotes, so a name such as it's sits in the literal as
            // 'it''s'.
            sqlScript += commonDALObject.SQLSCRIPT_WHERE + FIELD_KEYNAME + " = '" + EscapeQuotes(name) + "'";

            DataTable userDataTable = commonDALObject.GetUserDataTable(sqlScript, TABLE_NAME);
            if (systemDataTable != null)
            {
                if (systemDataTable.Columns.Contains(FIELD_KEYNAME))
                {
                    // DataTable.Select filter expressions use the same doubled-quote rule, so the
                    // same escaped name works here.
                    DataRow[] systemDataRows = systemDataTable.Select(FIELD_KEYNAME + " = '" + EscapeQuotes(name) + "'");
                    if (systemDataRows != null)
                    {
                        if (systemDataRows.Length > 0)
                        {
                            // Only the first match is applied; any later rows with the same key
                            // name in systemDataTable are ignored.
                            userDataTable = SaveData(userDataTable, systemDataRows[0]);
                        }
                    }
                }
            }
            commonDALObject = null;
            userDataTable = null;
            return systemDataTable;
        }

        /// <summary>
        /// Dispatches one row by its RowState: Added goes to Create, Modified to Update and Deleted
        /// to Delete. Unchanged and Detached rows fall through the switch and run no script. Every
        /// branch hands back the table it was given.
        /// </summary>
        private DataTable SaveData(DataTable userDataTable, DataRow systemDataRow)
        {
            easySuiteUpdateDAO_Handler commonDALObject = new easySuiteUpdateDAO_Handler();

            switch (systemDataRow.RowState)
            {
                case DataRowState.Added:
                    userDataTable = Create(userDataTable, systemDataRow);
                    break;
                case DataRowState.Modified:
                    userDataTable = Update(userDataTable, systemDataRow);
                    break;
                case DataRowState.Deleted:
                    userDataTable = Delete(userDataTable, systemDataRow);
                    break;
            }
            commonDALObject = null;
            return userDataTable;
        }

        /// <summary>
        /// Sets KEYVALUE on the given row only when the row's KEYNAME equals fieldName and the text
        /// differs. A different key name, or an equal value, leaves the row untouched. It returns
        /// true whether or not the row matched.
        /// </summary>
        private bool setData(DataRow dataRow, string fieldName, string newValue)
        {
            bool retVal = false;

            if (dataRow[FIELD_KEYNAME].ToString() == fieldName)
            {
                if (dataRow[FIELD_KEYVALUE].ToString() != newValue)
                {
                    dataRow[FIELD_KEYVALUE] = newValue;
                }
            }
            retVal = true;
            return retVal;
        }
#endregion

#region Create, Update and Delete Methods
        /// <summary>
        /// Gets the ADD change code's name through Enum.GetName, upper-cases it, and forwards to
        /// the three-argument Create.
        /// </summary>
        private DataTable Create(DataTable userDataTable, DataRow systemDataRow)
        {
            string ADD = System.Enum.GetName(typeof(easySuiteUpdateDAO_Handler.ChangeCode), easySuiteUpdateDAO_Handler.ChangeCode.ADD).ToString().ToUpper();
            userDataTable = Create(userDataTable, systemDataRow, ADD);
            return userDataTable;
        }

        /// <summary>
        /// Builds a create script that writes KEYID, KEYNAME and KEYVALUE from the system row, and
        /// runs it on the user connection. KEYID goes in unquoted, KEYNAME is quote-escaped, and
        /// KEYVALUE is encoded by FormatStringForSave, which leaves no single quotes, so each value
        /// fits inside its literal. The table passed in is returned unchanged.
        /// </summary>
        private DataTable Create(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            // Convert.ToInt32 throws FormatException when KEYID is not a whole number, before any
            // script is built.
            int currentId = Convert.ToInt32(systemDataRow[FIELD_KEYID].ToString());
            easySuiteUpdateDAO_Handler commonDALObject = new easySuiteUpdateDAO_Handler();

            // For KEYID 7, KEYNAME MARGINS and the value it's, the values part carries 7,
            // 'MARGINS' and 'itapos;s', joined by the handler's field delimiter and followed by
            // its end fragment.
            string sqlScript = commonDALObject.SQLSCRIPT_CREATE + TABLE_NAME + " ("
                                                            + FIELD_KEYID + commonDALObject.SQLSCRIPT_FIELDDELIMITER
                                                            + FIELD_KEYNAME + commonDALObject.SQLSCRIPT_FIELDDELIMITER
                                                            + FIELD_KEYVALUE
                                                          + ") " + commonDALObject.SQLSCRIPT_VALUES + "(" 
                                                            + systemDataRow[FIELD_KEYID].ToString() + commonDALObject.SQLSCRIPT_FIELDDELIMITER
                                                            + "'" + EscapeQuotes(systemDataRow[FIELD_KEYNAME].ToString()) + "'" + commonDALObject.SQLSCRIPT_FIELDDELIMITER
                                                           + " '" + FormatStringForSave(systemDataRow[FIELD_KEYVALUE].ToString()) + "') " + commonDALObject.SQLSCRIPT_END;
            bool retVal = commonDALObject.ExecuteScript(sqlScript, commonDALObject.UserConnectionString);
            commonDALObject = null;
            return userDataTable;
        }

        /// <summary>
        /// Gets the CHANGE code's name, upper-cased, and forwards to the three-argument Update.
        /// </summary>
        private DataTable Update(DataTable userDataTable, DataRow systemDataRow)
        {
            string CHANGE = System.Enum.GetName(typeof(easySuiteUpdateDAO_Handler.ChangeCode), easySuiteUpdateDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();
            userDataTable = Update(userDataTable, systemDataRow, CHANGE);
            return userDataTable;
        }

        /// <summary>
        /// Updates the stored row with the system row's KEYID, or creates that row when Exists
        /// finds no such id. Exists searches currentDataTable, not the userDataTable passed in. If
        /// currentDataTable is null, Exists loads it with Load(), which also runs setFields and
        /// resets the fields. The update script sets KEYID, KEYNAME and KEYVALUE, encoded as in
        /// Create, where KEYID equals the id.
        /// </summary>
        private DataTable Update(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            int currentId = Convert.ToInt32(systemDataRow[FIELD_KEYID].ToString());

            easySuiteUpdateDAO_Handler commonDALObject = new easySuiteUpdateDAO_Handler();

            // A row that is missing from currentDataTable is sent as a create, even though its own
            // state was Modified.
            bool exists = Exists(currentId);
            if (exists == false)
            {
                userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                string sqlScript = commonDALObject.SQLSCRIPT_UPDATE + TABLE_NAME + " " + commonDALObject.SQLSCRIPT_SET
                                                                         + FIELD_KEYID + " = " + systemDataRow[FIELD_KEYID].ToString() + commonDALObject.SQLSCRIPT_FIELDDELIMITER
                                                                     + " " + FIELD_KEYNAME + " = '" + EscapeQuotes(systemDataRow[FIELD_KEYNAME].ToString()) + "' " + commonDALObject.SQLSCRIPT_FIELDDELIMITER
                                                                           + FIELD_KEYVALUE + " = '" + FormatStringForSave(systemDataRow[FIELD_KEYVALUE].ToString()) + "' "
                                                                   + commonDALObject.SQLSCRIPT_WHERE + FIELD_KEYID + " = " + currentId + commonDALObject.SQLSCRIPT_END;
                // An exception from ExecuteScript is caught and kept only in the locals below, so
                // the caller goes on to the next row.
                try
                {
                    bool retVal = commonDALObject.ExecuteScript(sqlScript, commonDALObject.UserConnectionString);
                }
                catch (Exception objEx)
                {
                    string message = objEx.Message;
                    string stackTrace = objEx.StackTrace;
                }
            }
            commonDALObject = null;
            return userDataTable;
        }

        /// <summary>
        /// Runs a delete script on the user connection for the system row's KEYID, matching on
        /// KEYID alone. The table passed in is returned unchanged.
        /// </summary>
        private DataTable Delete(DataTable userDataTable, DataRow systemDataRow)
        {
            string DELETE = System.Enum.GetName(typeof(easySuiteUpdateDAO_Handler.ChangeCode), easySuiteUpdateDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();
            // The id is read from the Original version because reading a Deleted row's current
            // values throws DeletedRowInaccessibleException.
            int currentId = Convert.ToInt32(systemDataRow[FIELD_KEYID, DataRowVersion.Original].ToString());
            easySuiteUpdateDAO_Handler commonDALObject = new easySuiteUpdateDAO_Handler();
            string sqlScript = commonDALObject.SQLSCRIPT_DELETE + TABLE_NAME + " "
                                                                  + commonDALObject.SQLSCRIPT_WHERE + FIELD_KEYID + " = " + currentId
                                                                  + commonDALObject.SQLSCRIPT_END;
            bool retVal = commonDALObject.ExecuteScript(sqlScript, commonDALObject.UserConnectionString);
            return userDataTable;
        }
#endregion

#region Find and Exists
        /// <summary>
        /// Returns the first row of currentDataTable whose KEYID equals id, or null when there is
        /// none or the KEYID column is missing. A null table is first loaded with Load(), which
        /// also runs setFields and resets every loaded field to its stored value.
        /// </summary>
        public DataRow Find(int id)
        {
            DataRow retVal = null;
            if (currentDataTable == null)
            {
                bool retValue = Load();
            }
            if (currentDataTable != null)
            {
                if (currentDataTable.Columns.Contains(FIELD_KEYID))
                {
                    // The id is an int, so the filter is a plain numeric comparison, such as KEYID
                    // = 12, with no quoting.
                    DataRow[] dataRows = currentDataTable.Select(FIELD_KEYID + " = " + id);
                    if (dataRows != null)
                    {
                        if (dataRows.Length > 0)
                        {
                            retVal = dataRows[0];
                        }
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Looks up a row by KEYNAME through the handler's Find. The table is loaded, without
        /// setting fields, if it is null.
        /// </summary>
        public DataRow Find(string name)
        {
            DataRow retVal = null;
            if (currentDataTable == null)
            {
                // Loading without setting fields matters here. Setters reach this method through
                // setDataRow after assigning their field, and a full Load would run setFields and
                // replace the just-assigned value with the stored one.
                bool retValue = Load(false);
            }

            easySuiteUpdateDAO_Handler commonDALObject = new easySuiteUpdateDAO_Handler();
            retVal = commonDALObject.Find(currentDataTable, name, FIELD_KEYNAME);
            commonDALObject = null;
            return retVal;
        }

        /// <summary>
        /// Returns true when Find(int) returns a row, and shares Find's load-on-null behaviour.
        /// </summary>
        public bool Exists(int id)
        {
            bool retVal = false;
            DataRow dataRow = Find(id);
            if (dataRow != null)
            {
                retVal = true;
            }
            return retVal;
        }
#endregion

#region setDataRow
        /// <summary>
        /// Writes the text to the row whose KEYNAME is keyName. When no such row exists, nothing is
        /// written and Save sends nothing for that key. Assigning a column on an Unchanged row
        /// makes the row Modified, which Save later turns into an update.
        /// </summary>
        private void setDataRow(string keyName, string keyValue)
        {
            DataRow dataRow = Find(keyName);
            if (dataRow != null)
            {
                dataRow[FIELD_KEYVALUE] = keyValue;
            }
        }

        /// <summary>
        /// Stores the handler's text form of the bool, the form that setFields reads back with
        /// ConvertStringToBoolean.
        /// </summary>
        private void setDataRow(string keyName, bool keyValue)
        {
            easySuiteUpdateDAO_Handler commonDALObject = new easySuiteUpdateDAO_Handler();

            DataRow dataRow = Find(keyName);
            if (dataRow != null)
            {
                dataRow[FIELD_KEYVALUE] = commonDALObject.ConvertBooleanToString(keyValue);
            }
            commonDALObject = null;
        }

        /// <summary>
        /// Stored with decimal.ToString() under the current culture, so 10.5 is written with the
        /// culture's decimal separator, for example "10.5" or "10,5".
        /// </summary>
        private void setDataRow(string keyName, decimal keyValue)
        {
            DataRow dataRow = Find(keyName);
            if (dataRow != null)
            {
                dataRow[FIELD_KEYVALUE] = keyValue.ToString();
            }
        }

        /// <summary>
        /// Stored with int.ToString(), so 15 becomes "15", which Convert.ToInt32 in setFields reads
        /// back as 15.
        /// </summary>
        private void setDataRow(string keyName, int keyValue)
        {
            DataRow dataRow = Find(keyName);
            if (dataRow != null)
            {
                dataRow[FIELD_KEYVALUE] = keyValue.ToString();
            }
        }
#endregion

#region FormatStringFor Functions
        /// <summary>
        /// Reverses the stored encoding for display: encoded line breaks become CRLF, apos; becomes
        /// a quote, amp; an ampersand, and (R), (C) and (TM) become the matching symbols. A null
        /// input is returned as null. The order of the replacements decides what each encoded
        /// fragment turns into.
        /// </summary>
        private string FormatStringForDisplay(string strText)
        {
            string Text = strText;
            if (Text != null)
            {
                // The longer form must come before the #10; and amp; steps. FormatStringForSave
                // turns CRLF into &#10; and then the & into amp;, so a line break is stored as
                // amp;#10;. The text a CRLF b, stored as aamp;#10;b, comes back here as a CRLF b.
                // Replacing amp; first would leave a stray ampersand before the line break.
                Text = Text.Replace("amp;#10;", "\r\n");
                Text = Text.Replace("#10;", "\r\n");
                // Quotes round-trip: it's is saved as itapos;s and comes back here as it's.
                Text = Text.Replace("apos;", "'");
                // Ampersands round-trip: A & B is saved as A amp; B and comes back as A & B. A
                // literal amp; typed into the text also turns into & here.
                Text = Text.Replace("amp;", "&");
                // Literal (R), (C) or (TM) typed into the text is also shown as the symbol,
                // because saving maps the symbols to the same text.
                Text = Text.Replace("(R)", "®");
                Text = Text.Replace("(C)", "©");
                Text = Text.Replace("(TM)", "™");
                Text = Text.Replace("amp;trade;", "™");
                Text = Text.Replace("amp;amp;trade;", "™");
                Text = Text.Replace("EasyThreads", "easythreads");
            }
            return Text;
        }

        /// <summary>
        /// Encodes text for storage inside a single-quoted SQL literal. CRLF becomes &amp;#10; and
        /// then amp;#10;, every &amp; becomes amp;, every quote becomes apos;, and ®, © and ™
        /// become (R), (C) and (TM). A null input is returned as null. FormatStringForDisplay
        /// reverses these steps on load.
        /// </summary>
        private string FormatStringForSave(string strText)
        {
            string Text = strText;
            if (Text != null)
            {
                // CRLF is handled first so that its & is caught by the next line; a CRLF b ends up
                // stored as aamp;#10;b. A lone LF or CR is left as it is.
                Text = Text.Replace("\r\n", "&#10;");
                // Each & is replaced by amp; with the & itself dropped, so A & B becomes A amp; B.
                Text = Text.Replace("&", "amp;");
                // This removes every single quote, so the value needs no doubling in the Create
                // and Update scripts; it's becomes itapos;s.
                Text = Text.Replace("'", "apos;");
                Text = Text.Replace("®", "(R)");
                Text = Text.Replace("©", "(C)");
                Text = Text.Replace("™", "(TM)");
                // Adjacent tags get a line break between them, so <a><b> becomes <a>, a newline,
                // then <b>. This runs after the CRLF step, so the inserted newline stays a real
                // line break in the stored text, and FormatStringForDisplay leaves it as it is.
                Text = Text.Replace("><", ">" + Environment.NewLine + "<");
                Text = Text.Replace("&amp;amp;", "amp;");
                Text = Text.Replace("&amp;amp;amp;", "amp;");
                Text = Text.Replace("&amp;amp;amp;amp;", "amp;");
                Text = Text.Replace("&amp;amp;amp;amp;amp;", "amp;");
            }
            return Text;
        }

        /// <summary>
        /// Doubles each single quote, so it's becomes it''s, the form that both SQL string literals
        /// and DataTable.Select filters read as one quote. A null input is returned as null.
        /// </summary>
        private string EscapeQuotes(string strText)
        {
            string Text = strText;
            if (Text != null)
            {
                Text = Text.Replace("'", "''");
            }
            return Text;
        }

        #endregion
        #endregion
    }
}
