/*
 * Keeps the application's preferences both as a cache of key/value rows and as typed fields, and
 * writes changed rows back through stored procedures. Load or LoadByModule fills currentDataTable
 * from the Preferences controller, and setFields copies each row's KEYVALUE, converted to the
 * field's type, into the backing field whose key name matches the row's KEYNAME. Each property
 * setter updates its field and then writes the value's text form into the cached row with that key
 * name, found through Find, which reads the table from the database on first use. Save then walks
 * the rows of a table and, going by each row's RowState, runs the insert, update or delete
 * procedure against the user connection before accepting the changes.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

namespace QuanoLix.easySuite.ConfigDAO
{
	/// <summary>
	/// One instance holds one cached table plus one copy of every typed value; the fields only
	/// match the table after setFields has run, and setters keep the two in step from then on.
	/// </summary>
	public class Preference
	{
		/// <summary>
		/// Module label held as a constant; no shown method reads it.
		/// </summary>
		private const string MODULENAME = "Preference.cs";

		/// <summary>
		/// Given as TableName to every table that Load and LoadByModule return, and passed to
		/// GetUserDataTable when the user table is fetched for saving.
		/// </summary>
		public readonly string TABLE_NAME = "PREFERENCE";
        public readonly string PLURAL_TABLE_NAME = "PREFERENCES";

        /// <summary>
        /// Shared cache read by Find, setFields, Save and every setter. A null table, or one with
        /// no columns and no rows, counts as not loaded and makes those methods fetch it again.
        /// </summary>
        public DataTable currentDataTable = null;

        /// <summary>
        /// Column names of each preference row: a row is one setting, with its id, owning module,
        /// key name, stored text value and a deleted flag.
        /// </summary>
        public readonly string FIELD_KEYID = "KEYID";
        public readonly string FIELD_MODULEID = "MODULEID";
        public readonly string FIELD_KEYNAME = "KEYNAME";
        public readonly string FIELD_KEYVALUE = "KEYVALUE";
        public readonly string FIELD_KEYISDELETED = "KEYISDELETED";

        /// <summary>
        /// Key names looked up in the KEYNAME column. Each names exactly one backing field below,
        /// which setFields fills and whose setter writes back into the row with this name.
        /// </summary>
        public readonly string FIELD_REMEMBERMAINWINDOWSIZEANDPOSITION = "REMEMBERMAINWINDOWSIZEANDPOSITION";
        public readonly string FIELD_MAINWINDOW_SIZE = "MAINWINDOW_SIZE";
        public readonly string FIELD_MAINWINDOW_LOCATION = "MAINWINDOW_LOCATION";
        public readonly string FIELD_MAINWINDOW_WINDOWSTATE = "MAINWINDOW_WINDOWSTATE";
        public readonly string FIELD_MAINWINDOW_PANELSIZE = "MAINWINDOW_PANELSIZE";

        public readonly string FIELD_DEFAULTFONTNAME = "DEFAULTFONTNAME";
        public readonly string FIELD_DEFAULTFONTSIZE = "DEFAULTFONTSIZE";
        public readonly string FIELD_DEFAULTFONTSTYLE = "DEFAULTFONTSTYLE";
        public readonly string FIELD_DEFAULTFONTSTRIKEOUT = "DEFAULTFONTSTRIKEOUT";
        public readonly string FIELD_DEFAULTFONTUNDERLINE = "DEFAULTFONTUNDERLINE";
        public readonly string FIELD_DEFAULTFONTCOLOR = "DEFAULTFONTCOLOR";

        public readonly string FIELD_EDITABLEFONTNAME = "EDITABLEFONTNAME";
        public readonly string FIELD_EDITABLEFONTSIZE = "EDITABLEFONTSIZE";
        public readonly string FIELD_EDITABLEFONTSTYLE = "EDITABLEFONTSTYLE";
        public readonly string FIELD_EDITABLEFONTSTRIKEOUT = "EDITABLEFONTSTRIKEOUT";
        public readonly string FIELD_EDITABLEFONTUNDERLINE = "EDITABLEFONTUNDERLINE";
        public readonly string FIELD_EDITABLEFONTCOLOR = "EDITABLEFONTCOLOR";

        public readonly string FIELD_UNEDITABLEFONTNAME = "UNEDITABLEFONTNAME";
        public readonly string FIELD_UNEDITABLEFONTSIZE = "UNEDITABLEFONTSIZE";
        public readonly string FIELD_UNEDITABLEFONTSTYLE = "UNEDITABLEFONTSTYLE";
        public readonly string FIELD_UNEDITABLEFONTSTRIKEOUT = "UNEDITABLEFONTSTRIKEOUT";
        public readonly string FIELD_UNEDITABLEFONTUNDERLINE = "UNEDITABLEFONTUNDERLINE";
        public readonly string FIELD_UNEDITABLEFONTCOLOR = "UNEDITABLEFONTCOLOR";

        public readonly string FIELD_MARGINS = "MARGINS";
        public readonly string FIELD_LANDSCAPE = "LANDSCAPE";

        public readonly string FIELD_AUTOSAVEMINUTES = "AUTOSAVEMINUTES";
        public readonly string FIELD_AUTOUPDATEDAYS = "AUTOUPDATEDAYS";
        public readonly string FIELD_AUTOUPDATELASTCHECKED = "AUTOUPDATELASTCHECKED";

        public readonly string FIELD_AUTOIMPORT_DIRECTORY = "AUTOIMPORT_DIRECTORY";
        public readonly string FIELD_AUTOIMPORT_DISPLAYDURINGIMPORT = "AUTOIMPORT_DISPLAYDURINGIMPORT";
        public readonly string FIELD_AUTOIMPORT_MODULE1ON = "AUTOIMPORT_MODULE1ON";
        public readonly string FIELD_AUTOIMPORT_MODULE2ON = "AUTOIMPORT_MODULE2ON";

        public readonly string FIELD_DISPLAYERRORS = "DISPLAYERRORS";

        public readonly string FIELD_DEFAULTDIRECTORY = "DEFAULTDIRECTORY";
        public readonly string FIELD_DEFAULTMODULEID = "DEFAULTMODULEID";

        public readonly string FIELD_AUTOBACKUPDAYS = "AUTOBACKUPDAYS";
        public readonly string FIELD_AUTOBACKUP_DIRECTORY = "AUTOBACKUP_DIRECTORY";
        public readonly string FIELD_AUTOBACKUPLASTCHECKED = "AUTOBACKUPLASTCHECKED";

        /// <summary>
        /// Stored procedure names handed to easySuiteConfigDAO_Handler; the select-all,
        /// select-by-name, insert, update and delete procedures are the ones called below.
        /// </summary>
        public readonly string SP_SELECT = "PREFERENCE_SELECT";
        public readonly string SP_SELECT_ALL = "PREFERENCE_SELECT_ALL";
        public readonly string SP_SELECT_BYNAME = "PREFERENCE_SELECT_BYNAME";
        public readonly string SP_SELECT_BYMODULE = "PREFERENCE_SELECT_BYMODULE";
        public readonly string SP_SELECT_MAXID = "PREFERENCE_SELECT_MAXID";
        public readonly string SP_INSERT = "PREFERENCE_INSERT";
        public readonly string SP_UPDATE = "PREFERENCE_UPDATE";
        public readonly string SP_DELETE = "PREFERENCE_DELETE";

        /// <summary>
        /// Slot numbers used when filling OleDbParameter arrays. The OLE DB provider binds
        /// parameters by position rather than by name, so the slot a value lands in decides which
        /// procedure argument receives it.
        /// </summary>
        public readonly int KEYID_INDEX = 0;
        public readonly int MODULEID_INDEX = 1;
        public readonly int KEYNAME_INDEX = 2;
        public readonly int KEYVALUE_INDEX = 3;
        public readonly int CHANGECODE_INDEX = 4;

        /// <summary>
        /// Parameter names given to each OleDbParameter; with OLE DB they label the values, while
        /// the array slot decides their order.
        /// </summary>
        public readonly string KEYID_PARAMETERNAME = "@KeyID";
        public readonly string MODULEID_PARAMETERNAME = "@ModuleID";
        public readonly string KEYNAME_PARAMETERNAME = "@KeyName";
        public readonly string KEYVALUE_PARAMETERNAME = "@KeyValue";
        public readonly string CHANGECODE_PARAMETERNAME = "@ChangeCode";

        /// <summary>
        /// Module id held by the instance; defaults to 1 unless the one-argument constructor sets
        /// it.
        /// </summary>
        public int currentModuleID = 1;

		
		/// <summary>
		/// Leaves currentModuleID at 1; nothing is read from the database until a Load, a Find or a
		/// property setter needs the table.
		/// </summary>
		public Preference()
		{
        }// Preference()


        
        /// <summary>
        /// Records the given module id in currentModuleID and loads nothing.
        /// </summary>
        public Preference(int moduleID)
		{
            currentModuleID = moduleID;
        }// Preference()


        private bool rememberMainWindowSizeAndPosition;
        /// <summary>
        /// Setter pattern used by every property below: assign the backing field first, then push
        /// the value's text into the cached row through setDataRow. If no row carries this key
        /// name, only the field changes and Save has nothing to send for it.
        /// </summary>
        public bool RememberMainWindowSizeAndPosition
        {
            get { return rememberMainWindowSizeAndPosition; }
            set { rememberMainWindowSizeAndPosition = value;
                setDataRow(FIELD_REMEMBERMAINWINDOWSIZEANDPOSITION, rememberMainWindowSizeAndPosition);
            }
        }// RememberMainWindowSizeAndPosition


        private String mainWindow_Size;
        public String MainWindow_Size
        {
            get { return mainWindow_Size; }
            set { 
                mainWindow_Size = value;
                setDataRow(FIELD_MAINWINDOW_SIZE, mainWindow_Size);
            }
        }// MainWindow_Size


        private String mainWindow_Location;
        public String MainWindow_Location
        {
            get { return mainWindow_Location; }
            set { 
                mainWindow_Location = value;
                setDataRow(FIELD_MAINWINDOW_LOCATION, mainWindow_Location);
            }
        }// MainWindow_Location


        private string mainWindow_WindowState;
        public string MainWindow_WindowState
        {
            get { return mainWindow_WindowState; }
            set {
                mainWindow_WindowState = value;
                setDataRow(FIELD_MAINWINDOW_WINDOWSTATE, mainWindow_WindowState);
            }
        }// MainWindow_WindowState


        private string mainWindow_PanelSize;
        public string MainWindow_PanelSize
        {
            get { return mainWindow_PanelSize; }
            set
            {
                mainWindow_PanelSize = value;
                setDataRow(FIELD_MAINWINDOW_PANELSIZE, mainWindow_PanelSize);
            }
        }// MainWindow_PanelSize


        private String defaultFontName;
        public String DefaultFontName
        {
            get { return defaultFontName; }
            set { 
                defaultFontName = value;
                setDataRow(FIELD_DEFAULTFONTNAME, defaultFontName);
            }
        }// DefaultFontName


        private decimal defaultFontSize;
        /// <summary>
        /// Font sizes are decimals; setDataRow stores them with decimal.ToString and setFields
        /// reads them with Convert.ToDecimal, both using the current culture, so a value written
        /// and read under one culture comes back equal.
        /// </summary>
        public decimal DefaultFontSize
        {
            get { return defaultFontSize; }
            set { 
                defaultFontSize = value;
                setDataRow(FIELD_DEFAULTFONTSIZE, defaultFontSize);
            }
        }// DefaultFontSize


        private string defaultFontStyle;
        public string DefaultFontStyle
        {
            get { return defaultFontStyle; }
            set { 
                defaultFontStyle = value;
                setDataRow(FIELD_DEFAULTFONTSTYLE, defaultFontStyle);
            }
        }// DefaultFontStyle


        private bool defaultFontStrikeout;
        public bool DefaultFontStrikeout
        {
            get { return defaultFontStrikeout; }
            set { 
                defaultFontStrikeout = value;
                setDataRow(FIELD_DEFAULTFONTSTRIKEOUT, defaultFontStrikeout);
            }
        }// DefaultFontStrikeout


        private bool defaultFontUnderline;
        public bool DefaultFontUnderline
        {
            get { return defaultFontUnderline; }
            set { 
                defaultFontUnderline = value;
                setDataRow(FIELD_DEFAULTFONTUNDERLINE, defaultFontUnderline);
            }
        }// DefaultFontUnderline


        private String defaultFontColor;
        public String DefaultFontColor
        {
            get { return defaultFontColor; }
            set { 
                defaultFontColor = value;
                setDataRow(FIELD_DEFAULTFONTCOLOR, defaultFontColor);
            }
        }// DefaultFontColor


        private String editableFontName;
        public String EditableFontName
        {
            get { return editableFontName; }
            set { 
                editableFontName = value;
                setDataRow(FIELD_EDITABLEFONTNAME, editableFontName);
            }
        }// EditableFontName


        private decimal editableFontSize;
        public decimal EditableFontSize
        {
            get { return editableFontSize; }
            set { 
                editableFontSize = value;
                setDataRow(FIELD_EDITABLEFONTSIZE, editableFontSize);
            }
        }// EditableFontSize


        private string editableFontStyle;
        public string EditableFontStyle
        {
            get { return editableFontStyle; }
            set { 
                editableFontStyle = value;
                setDataRow(FIELD_EDITABLEFONTSTYLE, editableFontStyle);
            }
        }// EditableFontStyle


        private bool editableFontStrikeout;
        public bool EditableFontStrikeout
        {
            get { return editableFontStrikeout; }
            set { 
                editableFontStrikeout = value;
                setDataRow(FIELD_EDITABLEFONTSTRIKEOUT, editableFontStrikeout);
            }
        }// EditableFontStrikeout


        private bool editableFontUnderline;
        public bool EditableFontUnderline
        {
            get { return editableFontUnderline; }
            set { 
                editableFontUnderline = value;
                setDataRow(FIELD_EDITABLEFONTUNDERLINE, editableFontUnderline);
            }
        }// EditableFontUnderline


        private String editableFontColor;
        public String EditableFontColor
        {
            get { return editableFontColor; }
            set { 
                editableFontColor = value;
                setDataRow(FIELD_EDITABLEFONTCOLOR, editableFontColor);
            }
        }// EditableFontColor


        private String uneditableFontName;
        public String UneditableFontName
        {
            get { return uneditableFontName; }
            set { 
                uneditableFontName = value;
                setDataRow(FIELD_UNEDITABLEFONTNAME, uneditableFontName);
            }
        }// UneditableFontName


        private decimal uneditableFontSize;
        public decimal UneditableFontSize
        {
            get { return uneditableFontSize; }
            set { 
                uneditableFontSize = value;
                setDataRow(FIELD_UNEDITABLEFONTSIZE, uneditableFontSize);
            }
        }// UneditableFontSize


        private string uneditableFontStyle;
        public string UneditableFontStyle
        {
            get { return uneditableFontStyle; }
            set { 
                uneditableFontStyle = value;
                setDataRow(FIELD_UNEDITABLEFONTSTYLE, uneditableFontStyle);
            }
        }// UneditableFontStyle


        private bool uneditableFontStrikeout;
        public bool UneditableFontStrikeout
        {
            get { return uneditableFontStrikeout; }
            set { 
                uneditableFontStrikeout = value;
                setDataRow(FIELD_UNEDITABLEFONTSTRIKEOUT, uneditableFontStrikeout);
            }
        }// UneditableFontStrikeout


        private bool uneditableFontUnderline;
        public bool UneditableFontUnderline
        {
            get { return uneditableFontUnderline; }
            set { 
                uneditableFontUnderline = value;
                setDataRow(FIELD_UNEDITABLEFONTUNDERLINE, uneditableFontUnderline);
            }
        }// UneditableFontUnderline


        private String uneditableFontColor;
        public String UneditableFontColor
        {
            get { return uneditableFontColor; }
            set { 
                uneditableFontColor = value;
                setDataRow(FIELD_UNEDITABLEFONTCOLOR, uneditableFontColor);
            }
        }// UneditableFontColor


        private String margins;
        public String Margins
        {
            get { return margins; }
            set { 
                margins = value;
                setDataRow(FIELD_MARGINS, margins);
            }
        }// Margins


        private bool landscape;
        public bool Landscape
        {
            get { return landscape; }
            set { landscape = value;
                setDataRow(FIELD_LANDSCAPE, landscape);
            }
        }// Landscape


        private int autoSaveMinutes;
        /// <summary>
        /// Whole-number settings such as this are stored as their ToString text, for example 15
        /// becomes "15", and parsed back with Convert.ToInt32 in setFields.
        /// </summary>
        public int AutoSaveMinutes
        {
            get { return autoSaveMinutes; }
            set { 
                autoSaveMinutes = value;
                setDataRow(FIELD_AUTOSAVEMINUTES, autoSaveMinutes);
            }
        }// AutoSaveMinutes


        private int autoUpdateDays;
        public int AutoUpdateDays
        {
            get { return autoUpdateDays; }
            set { 
                autoUpdateDays = value;
                setDataRow(FIELD_AUTOUPDATEDAYS, autoUpdateDays);
            }
        }// AutoUpdateDays


        private string autoUpdateLastChecked;
        public string AutoUpdateLastChecked
        {
            get { return autoUpdateLastChecked; }
            set { 
                autoUpdateLastChecked = value;
                setDataRow(FIELD_AUTOUPDATELASTCHECKED, autoUpdateLastChecked);
            }
        }// AutoUpdateLastChecked


        private String autoImport_Directory;
        public String AutoImport_Directory
        {
            get { return autoImport_Directory; }
            set { 
                autoImport_Directory = value;
                setDataRow(FIELD_AUTOIMPORT_DIRECTORY, autoImport_Directory);
            }
        }// AutoImport_Directory


        private bool autoImport_DisplayDuringImport;
        public bool AutoImport_DisplayDuringImport
        {
            get { return autoImport_DisplayDuringImport; }
            set { 
                autoImport_DisplayDuringImport = value;
                setDataRow(FIELD_AUTOIMPORT_DISPLAYDURINGIMPORT, AutoImport_DisplayDuringImport);
            }
        }// AutoImport_DisplayDuringImport


        private bool autoImport_Module1On;
        public bool AutoImport_Module1On
        {
            get { return autoImport_Module1On; }
            set { 
                autoImport_Module1On = value;
                setDataRow(FIELD_AUTOIMPORT_MODULE1ON, autoImport_Module1On);
            }
        }// AutoImport_Module1On


        private bool autoImport_Module2On;
        public bool AutoImport_Module2On
        {
            get { return autoImport_Module2On; }
            set { 
                autoImport_Module2On = value;
                setDataRow(FIELD_AUTOIMPORT_MODULE2ON, autoImport_Module2On);
            }
        }// AutoImport_Module2On


        private bool displayErrors;
        public bool DisplayErrors
        {
            get { return displayErrors; }
            set { 
                displayErrors = value;
                setDataRow(FIELD_DISPLAYERRORS, displayErrors);
            }
        }// DisplayErrors


        private String defaultDirectory;
        public String DefaultDirectory
        {
            get 
            {
                string currentDocumentsReplacementText = "/My Documents";
                // A stored value starting with "/My Documents" is treated as relative to the
                // user's Personal folder. Note that reading the property throws
                // NullReferenceException while the field is still null, so setFields or the setter
                // must run first.
                if (defaultDirectory.StartsWith(currentDocumentsReplacementText))
                {
                    // Replace swaps every occurrence, not only the leading one, and a backslash is
                    // appended: "/My Documents/Files" becomes "<Personal>/Files\". The field
                    // itself is rewritten, so later reads no longer start with the prefix and
                    // return the expanded path unchanged; the cached row still holds the "/My
                    // Documents" text because the getter never calls setDataRow.
                    defaultDirectory = defaultDirectory.Replace(currentDocumentsReplacementText,
                        Environment.GetFolderPath(Environment.SpecialFolder.Personal)) + "\\";
                }

                return defaultDirectory;
            }
            set { 
                defaultDirectory = value;
                setDataRow(FIELD_DEFAULTDIRECTORY, defaultDirectory);
            }
        }// DefaultDirectory


        private int defaultModuleID;
        public int DefaultModuleID
        {
            get { return defaultModuleID; }
            set { 
                defaultModuleID = value;
                setDataRow(FIELD_DEFAULTMODULEID, defaultModuleID);
            }
        }// DefaultModuleID


        private int autoBackupDays;
        public int AutoBackupDays
        {
            get { return autoBackupDays; }
            set { 
                autoBackupDays = value;
                setDataRow(FIELD_AUTOBACKUPDAYS, autoBackupDays);
            }
        }// AutoBackupDays


        private String autoBackup_Directory;
        public String AutoBackup_Directory
        {
            get {
                // Only these two exact spellings are mapped to the Personal folder; any other
                // value, including other paths under "/My Documents", is returned as stored.
                if (autoBackup_Directory == "/My Documents/My Easy Organizer Suite Backups" ||
                    autoBackup_Directory == "/My Documents/My EasyOrganizerSuite Backups")
                {
                    string backupDirectory = "My Easy Organizer Suite Backups";
                    // Builds the path on every read without changing the field, so the stored
                    // value keeps its "/My Documents" form and Save writes nothing new for it.
                    return Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "/" + backupDirectory;
                }
                else
                {
                    return autoBackup_Directory;
                }
            }
            set { 
                autoBackup_Directory = value;
                setDataRow(FIELD_AUTOBACKUP_DIRECTORY, autoBackup_Directory);
            }
        }// AutoBackup_Directory


        private string autoBackupLastChecked;
        public string AutoBackupLastChecked
        {
            get { return autoBackupLastChecked; }
            set { 
                autoBackupLastChecked = value;
                setDataRow(FIELD_AUTOBACKUPLASTCHECKED, autoBackupLastChecked);
            }
        }// AutoBackupLastChecked


        // DATA METHODS


        public bool Load()
		{
			// Runs the full load, fetching the table and then filling every field through
			// setFields.
			bool isSuccessful = Load(true);

            // Returns true in every case; the inner call's result is not passed on.
            return true;
        }// Load()


		/// <summary>
		/// Fetches all preference rows and makes them the new currentDataTable, dropping any
		/// unsaved row changes held in the old one. With doSetFields false only the table is
		/// replaced and the typed fields keep their current values, which is what the lazy loads in
		/// Find(string) and Save rely on.
		/// </summary>
		public bool Load(bool doSetFields)
		{
			bool isSuccessful = false;

			// initialize needed local variables
			Preferences controllerObject = new Preferences();
			DataTable dataReturned = new DataTable();
			
			// try to load from database
			dataReturned = controllerObject.Load();

			// if successful, populate fields
            dataReturned.TableName = this.TABLE_NAME;

            // TableName is set to PREFERENCE before caching; Find(int, string) takes an empty
            // TableName as the sign of an unloaded table, so a table loaded here counts as loaded
            // there. The call expects a non-null table from Preferences.Load.
            this.currentDataTable = dataReturned;

			// setFields reads currentDataTable, so the table has to be assigned before this branch
			// runs.
			if (doSetFields == true)
            {
				// attribute currentDataTable contains all information needed
				isSuccessful = setFields();
            }// if doSetFields


			// dispose of local varaibles
			controllerObject = null;
			dataReturned = null;

			// Returns true whether or not setFields ran; the caller cannot tell from it whether
			// anything was read.
			return true;
		}// Load()


		/// <summary>
		/// Loads only the given module's rows and fills the fields from them; always reports true.
		/// </summary>
		public bool LoadByModule(int moduleID)
		{
			bool isSuccessful = LoadByModule(moduleID, true);

            return true;
        }// LoadByModule()


		/// <summary>
		/// Same steps as Load(bool) but the cache ends up holding only the given module's rows, so
		/// later Find, setter and Save calls see and write only those rows.
		/// </summary>
		public bool LoadByModule(int moduleID, bool doSetFields)
		{
			bool isSuccessful = false;

			// initialize needed local variables
			Preferences controllerObject = new Preferences();
			DataTable dataReturned = new DataTable();
			
			// try to load from database
			dataReturned = controllerObject.LoadByModule(moduleID);

			// if successful, populate fields
            dataReturned.TableName = this.TABLE_NAME;

            // Replaces the whole cache; rows of other modules loaded earlier are no longer
            // reachable through Find or Save.
            this.currentDataTable = dataReturned;

			if (doSetFields == true)
            {
				// attribute currentDataTable contains all information needed
				isSuccessful = setFields();
            }// if doSetFields


			// dispose of local varaibles
			controllerObject = null;
			dataReturned = null;

			return true;
		}// LoadByModule()


		/// <summary>
		/// Copies each cached row into its typed field, matching on KEYNAME. Every row is tested
		/// against every key, so when several rows share a key name, for example one per module,
		/// the row that comes last in table order sets the field. A value that fails to convert
		/// throws out of the loop and leaves the fields for later rows at their old values.
		/// </summary>
		private bool setFields()
		{
			bool isSuccessful = false;


			// The reload uses Load(false) so that the fetch does not start a second pass through
			// setFields; this method then fills the fields itself from the fresh table.
			if ((currentDataTable == null) || 
                (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                isSuccessful = Load(false);
            }// if ((currentDataTable == null) || ...


			// initialize needed local variables
			easySuiteConfigDAO_Handler handler = new easySuiteConfigDAO_Handler();


			// for each data row in the data table
			//	set fields in the code
			foreach (DataRow currentDataRow in currentDataTable.Rows)
			{
                // Boolean keys go through handler.ConvertStringToBoolean and then
                // Convert.ToBoolean, the counterpart of the ConvertBooleanToString call the
                // setters use when writing.
                if (currentDataRow[FIELD_KEYNAME].ToString() == FIELD_REMEMBERMAINWINDOWSIZEANDPOSITION)
				{
                    rememberMainWindowSizeAndPosition = 
                        Convert.ToBoolean(handler.ConvertStringToBoolean(currentDataRow[FIELD_KEYVALUE].ToString()));
				}// if database column == field

                if (currentDataRow[FIELD_KEYNAME].ToString() == FIELD_MAINWINDOW_SIZE)
				{
                    mainWindow_Size = currentDataRow[FIELD_KEYVALUE].ToString();
				}// if database column == field

                if (currentDataRow[FIELD_KEYNAME].ToString() == FIELD_MAINWINDOW_LOCATION)
				{
                    mainWindow_Location = currentDataRow[FIELD_KEYVALUE].ToString();
				}// if database column == field

                if (currentDataRow[FIELD_KEYNAME].ToString() == FIELD_MAINWINDOW_WINDOWSTATE)
				{
                    mainWindow_WindowState = currentDataRow[FIELD_KEYVALUE].ToString();
				}// if database column == field

                if (currentDataRow[FIELD_KEYNAME].ToString() == FIELD_MAINWINDOW_PANELSIZE)
                {
                    mainWindow_PanelSize = currentDataRow[FIELD_KEYVALUE].ToString();
                }// if database column == field

                if (currentDataRow[FIELD_KEYNAME].ToString() == FIELD_DEFAULTFONTNAME)
                {
                    defaultFontName = currentDataRow[FIELD_KEYVALUE].ToString();
                }// if database column == field

                if (currentDataRow[FIELD_KEYNAME].ToString() == FIELD_DEFAULTFONTSIZE)
                {
                    // Parsed with the current culture, matching the decimal.ToString used by the
                    // setter.
                    defaultFontSize = Convert.ToDecimal(currentDataRow[FIELD_KEYVALUE].ToString());
                }// if database column == field

                if (currentDataRow[FIELD_KEYNAME].ToString() == FIELD_DEFAULTFONTSTYLE)
                {
                    defaultFontStyle = currentDataRow[FIELD_KEYVALUE].ToString();
                }// if database column == field

                if (currentDataRow[FIELD_KEYNAME].ToString() == FIELD_DEFAULTFONTSTRIKEOUT)
                {
                    defaultFontStrikeout = 
                        Convert.ToBoolean(handler.ConvertStringToBoolean(currentDataRow[FIELD_KEYVALUE].ToString()));
                }// if database column == field

                if (currentDataRow[FIELD_KEYNAME].ToString() == FIELD_DEFAULTFONTUNDERLINE)
                {
                    defaultFontUnderline =
                        Convert.ToBoolean(handler.ConvertStringToBoolean(currentDataRow[FIELD_KEYVALUE].ToString()));
                }// if database column == field

                if (currentDataRow[FIELD_KEYNAME].ToString() == FIELD_DEFAULTFONTCOLOR)
                {
                    defaultFontColor = currentDataRow[FIELD_KEYVALUE].ToString();
                }// if database column == field

                if (currentDataRow[FIELD_KEYNAME].ToString() == FIELD_EDITABLEFONTNAME)
                {
                    editableFontName = currentDataRow[FIELD_KEYVALUE].ToString();
                }// if database column == field

                if (currentDataRow[FIELD_KEYNAME].ToString() == FIELD_EDITABLEFONTSIZE)
                {
                    editableFontSize = Convert.ToDecimal(currentDataRow[FIELD_KEYVALUE].ToString());
                }// if database column == field

                if (currentDataRow[FIELD_KEYNAME].ToString() == FIELD_EDITABLEFONTSTYLE)
                {
                    editableFontStyle = currentDataRow[FIELD_KEYVALUE].ToString();
                }// if database column == field

                if (currentDataRow[FIELD_KEYNAME].ToString() == FIELD_EDITABLEFONTSTRIKEOUT)
                {
                    editableFontStrikeout = 
                        Convert.ToBoolean(handler.ConvertStringToBoolean(currentDataRow[FIELD_KEYVALUE].ToString()));
                }// if database column == field

                if (currentDataRow[FIELD_KEYNAME].ToString() == FIELD_EDITABLEFONTUNDERLINE)
                {
                    editableFontUnderline =
                        Convert.ToBoolean(handler.ConvertStringToBoolean(currentDataRow[FIELD_KEYVALUE].ToString()));
                }// if database column == field

                if (currentDataRow[FIELD_KEYNAME].ToString() == FIELD_EDITABLEFONTCOLOR)
                {
                    editableFontColor = currentDataRow[FIELD_KEYVALUE].ToString();
                }// if database column == field

                if (currentDataRow[FIELD_KEYNAME].ToString() == FIELD_UNEDITABLEFONTNAME)
                {
                    uneditableFontName = currentDataRow[FIELD_KEYVALUE].ToString();
                }// if database column == field

                if (currentDataRow[FIELD_KEYNAME].ToString() == FIELD_UNEDITABLEFONTSIZE)
                {
                    uneditableFontSize = Convert.ToDecimal(currentDataRow[FIELD_KEYVALUE].ToString());
                }// if database column == field

                if (currentDataRow[FIELD_KEYNAME].ToString() == FIELD_UNEDITABLEFONTSTYLE)
                {
                    uneditableFontStyle = currentDataRow[FIELD_KEYVALUE].ToString();
                }// if database column == field

                if (currentDataRow[FIELD_KEYNAME].ToString() == FIELD_UNEDITABLEFONTSTRIKEOUT)
                {
                    uneditableFontStrikeout = 
                        Convert.ToBoolean(handler.ConvertStringToBoolean(currentDataRow[FIELD_KEYVALUE].ToString()));
                }// if database column == field

                if (currentDataRow[FIELD_KEYNAME].ToString() == FIELD_UNEDITABLEFONTUNDERLINE)
                {
                    uneditableFontUnderline =
                        Convert.ToBoolean(handler.ConvertStringToBoolean(currentDataRow[FIELD_KEYVALUE].ToString()));
                }// if database column == field

                if (currentDataRow[FIELD_KEYNAME].ToString() == FIELD_UNEDITABLEFONTCOLOR)
                {
                    uneditableFontColor = currentDataRow[FIELD_KEYVALUE].ToString();
                }// if database column == field

                if (currentDataRow[FIELD_KEYNAME].ToString() == FIELD_MARGINS)
                {
                    margins = currentDataRow[FIELD_KEYVALUE].ToString();
                }// if database column == field

                if (currentDataRow[FIELD_KEYNAME].ToString() == FIELD_LANDSCAPE)
				{
                    landscape = Convert.ToBoolean(handler.ConvertStringToBoolean(currentDataRow[FIELD_KEYVALUE].ToString()));
				}// if database column == field

                if (currentDataRow[FIELD_KEYNAME].ToString() == FIELD_AUTOSAVEMINUTES)
				{
                    // Convert.ToInt32 throws FormatException on an empty or non-numeric value,
                    // which ends the whole pass.
                    autoSaveMinutes = Convert.ToInt32(currentDataRow[FIELD_KEYVALUE].ToString());
				}// if database column == field

                if (currentDataRow[FIELD_KEYNAME].ToString() == FIELD_AUTOUPDATEDAYS)
				{
                    autoUpdateDays = Convert.ToInt32(currentDataRow[FIELD_KEYVALUE].ToString());
				}// if database column == field

                if (currentDataRow[FIELD_KEYNAME].ToString() == FIELD_AUTOUPDATELASTCHECKED)
                {
                    // Text values that can carry encoded characters are passed through
                    // FormatStringForDisplay, for example "amp;" in a stored directory path turns
                    // back into "&".
                    autoUpdateLastChecked = FormatStringForDisplay(currentDataRow[FIELD_KEYVALUE].ToString());
                }// if database column == field

                if (currentDataRow[FIELD_KEYNAME].ToString() == FIELD_AUTOIMPORT_DIRECTORY)
				{
                    autoImport_Directory = FormatStringForDisplay(currentDataRow[FIELD_KEYVALUE].ToString());
				}// if database column == field

                if (currentDataRow[FIELD_KEYNAME].ToString() ==
                    FIELD_AUTOIMPORT_DISPLAYDURINGIMPORT)
                {
                    // Unlike the other flags, the three auto-import flags use Convert.ToBoolean
                    // directly, which accepts only "True" or "False" (any case, surrounding spaces
                    // allowed) and throws FormatException on anything else.
                    autoImport_DisplayDuringImport = 
                        Convert.ToBoolean(currentDataRow[FIELD_KEYVALUE].ToString());
                }// if database column == field

                if (currentDataRow[FIELD_KEYNAME].ToString() == FIELD_AUTOIMPORT_MODULE1ON)
				{
                    // Only the row whose MODULEID text is "0" sets this flag; rows with the same
                    // key name under other modules are skipped, so with no module-0 row the field
                    // keeps its previous value, false on a new instance.
                    if (currentDataRow[FIELD_MODULEID].ToString() == "0")
                    {
                        autoImport_Module1On =
                            Convert.ToBoolean(currentDataRow[FIELD_KEYVALUE].ToString());
                    }
				}// if database column == field

                if (currentDataRow[FIELD_KEYNAME].ToString() == FIELD_AUTOIMPORT_MODULE2ON)
				{
                    if (currentDataRow[FIELD_MODULEID].ToString() == "0")
                    {
                        autoImport_Module2On =
                            Convert.ToBoolean(currentDataRow[FIELD_KEYVALUE].ToString());
                    }
				}// if database column == field

                if (currentDataRow[FIELD_KEYNAME].ToString() == FIELD_DISPLAYERRORS)
                {
                    displayErrors = 
                        Convert.ToBoolean(handler.ConvertStringToBoolean(currentDataRow[FIELD_KEYVALUE].ToString()));
                }// if database column == field

                if (currentDataRow[FIELD_KEYNAME].ToString() == FIELD_DEFAULTDIRECTORY)
                {
                    defaultDirectory = FormatStringForDisplay(currentDataRow[FIELD_KEYVALUE].ToString());
                }// if database column == field

                if (currentDataRow[FIELD_KEYNAME].ToString() == FIELD_DEFAULTMODULEID)
				{
                    defaultModuleID = Convert.ToInt32(currentDataRow[FIELD_KEYVALUE].ToString());
				}// if database column == field

                if (currentDataRow[FIELD_KEYNAME].ToString() == FIELD_AUTOBACKUPDAYS)
				{
                    autoBackupDays = Convert.ToInt32(currentDataRow[FIELD_KEYVALUE].ToString());
				}// if database column == field

                if (currentDataRow[FIELD_KEYNAME].ToString() == FIELD_AUTOBACKUP_DIRECTORY)
				{
					autoBackup_Directory = FormatStringForDisplay(currentDataRow[FIELD_KEYVALUE].ToString());
				}// if database column == field

                if (currentDataRow[FIELD_KEYNAME].ToString() == FIELD_AUTOBACKUPLASTCHECKED)
                {
                    autoBackupLastChecked = FormatStringForDisplay(currentDataRow[FIELD_KEYVALUE].ToString());
                }// if database column == field
            }// foreach data row


			// dispose of local variables
			handler = null;


			// Returns true in every case, including when the table has no rows.
			return true;
		}// setFields()


		/// <summary>
		/// Writes each changed row of currentDataTable to the user database. The lazy reload uses
		/// Load(false) so that values already placed in fields through setters are not overwritten
		/// from the database before saving.
		/// </summary>
		public bool Save()
		{
            if ((currentDataTable == null) || 
                (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                bool isSuccessful = Load(false);
            }// if ((currentDataTable == null) || ...

            // save for each rows within the table
            foreach (DataRow currentDataRow in currentDataTable.Rows)
            {
                // SaveData returns the table it was given, so currentDataTable keeps pointing at
                // the same object and the enumeration carries on. Unchanged rows are skipped; the
                // AcceptChanges that follows drops Deleted rows and marks the rest Unchanged, so
                // calling Save again sends nothing until another value changes.
                currentDataTable = SaveData(currentDataTable, currentDataRow);
            }// foreach

            // accept the saved changes
            currentDataTable.AcceptChanges();


			return true;
		}// Save()

		
		/// <summary>
		/// Applies the row changes of a table supplied by the caller to the user database. Each
		/// row's RowState, not any difference from the user table, decides whether it is inserted,
		/// updated or deleted.
		/// </summary>
		public bool Save(DataTable systemDataTable)
		{
            // get user db Preference table for comparison/update
            easySuiteConfigDAO_Handler controllerObject = new easySuiteConfigDAO_Handler();
            // Fetches the user's preference rows with the select-all procedure and no parameters;
            // Create, Update and Delete hand this table back untouched, and the writes go straight
            // to the database.
            DataTable userDataTable = controllerObject.GetUserDataTable(
                SP_SELECT_ALL, null, this.TABLE_NAME);

            // save for each rows within the table
            foreach (DataRow systemDataRow in systemDataTable.Rows)
            {
                // AcceptChanges runs on userDataTable, not on systemDataTable, so the caller's
                // rows keep their Added, Modified and Deleted states after this call.
                userDataTable = SaveData(userDataTable, systemDataRow);
            }// foreach

            // accept the saved changes
            userDataTable.AcceptChanges();


            // dispose of local variables
            controllerObject = null;
            // Returns true in every case.
            userDataTable = null;


			return true;
		}// Save()
        
		
		/// <summary>
		/// Applies only the row whose KEYNAME equals name from the given table, then returns that
		/// table as it was passed in, with its row states not accepted.
		/// </summary>
		public DataTable Save(DataTable systemDataTable, string name)
		{
            // get user db Preference table for comparison/update
            easySuiteConfigDAO_Handler controllerObject = new easySuiteConfigDAO_Handler();
            // A one-slot parameter array for the select-by-name procedure; KEYID_INDEX is 0, so
            // the @KeyName parameter fills the only slot.
            OleDbParameter[] targetParameters = new OleDbParameter[1];
            OleDbParameter targetParameter = new OleDbParameter(
                KEYNAME_PARAMETERNAME, name);
            targetParameters[KEYID_INDEX] = targetParameter;
            DataTable userDataTable = controllerObject.GetUserDataTable(
                SP_SELECT_BYNAME, targetParameters, this.TABLE_NAME);


            // A null table, or one without a KEYNAME column, skips the save and the method simply
            // returns what it was given.
            if (systemDataTable != null)
            {
                // Guarding the column keeps Select from failing on a filter that names a missing
                // column.
                if (systemDataTable.Columns.Contains(FIELD_KEYNAME))
                {
                    // save for the desired row within the table
                    string filterName = (name != null) ? name.Replace("'", "''") : name;
                    DataRow[] currentDataRows = systemDataTable.Select(
                        FIELD_KEYNAME + " = '" + filterName + "'");
                    // With several rows of that name only the first in table order is saved; with
                    // none, nothing is written.
                    if (currentDataRows.Length > 0)
                    {
                        userDataTable = SaveData(userDataTable, currentDataRows[0]);
                    }// if (currentDataRows.Length > 0)
                }// if (systemDataTable.Columns.Contains(FIELD_KEYNAME))
            }// if (systemDataTable != null)


            // dispose of local variables
            controllerObject = null;
            userDataTable = null;


            // The caller gets the same table object back, with no row changes applied to it.
            return systemDataTable;
		}// Save()


        /// <summary>
        /// Dispatches one row by its RowState. Unchanged and Detached rows fall through the switch
        /// and cause no database call; the given table comes back unchanged in every case.
        /// </summary>
        private DataTable SaveData(DataTable userDataTable, DataRow systemDataRow)
        {
            // initialize needed variables
            easySuiteConfigDAO_Handler controllerObject = new easySuiteConfigDAO_Handler();


            //handle each local currentDataTable's row depending on row state
            switch (systemDataRow.RowState)
            {
                case DataRowState.Added:
                    {
                        userDataTable = Create(userDataTable, systemDataRow);
                        break;
                    }
                case DataRowState.Modified:
                    {
                        userDataTable = Update(userDataTable, systemDataRow);
                        break;
                    }
                // A Deleted row's current values can no longer be read, which is why Delete takes
                // the key id from the Original version.
                case DataRowState.Deleted:
                    {
                        userDataTable = Delete(userDataTable, systemDataRow);
                        break;
                    }
            }// switch, systemDataRow.RowState



            // dispose local variables
            controllerObject = null;

            return userDataTable;
        }// SaveData()


        /// <summary>
        /// Writes newValue into KEYVALUE only when the row's KEYNAME equals fieldName and the
        /// stored text differs, so an equal value leaves the row as it was. Returns true whether or
        /// not anything was written.
        /// </summary>
        private bool setData(
            DataRow dataRow, string fieldName, string newValue)
        {
            bool isSuccessful = false;

            // set data for the preference object
            if (dataRow[FIELD_KEYNAME].ToString() == fieldName)
            {
                if (dataRow[FIELD_KEYVALUE].ToString() != newValue)
                {
                    dataRow[FIELD_KEYVALUE] = newValue;
                }// if value differs
            }// if key name matches

            isSuccessful = true;

            return isSuccessful;
        }// setData()


        /// <summary>
        /// Resolves the change code text, the enum member name in upper case ("ADD"), and hands it
        /// to the three-argument Create.
        /// </summary>
        private DataTable Create(DataTable userDataTable, DataRow systemDataRow)
        {
            string currentChangeCodeText = Enum.GetName(typeof(easySuiteConfigDAO_Handler.ChangeCode), 
                easySuiteConfigDAO_Handler.ChangeCode.ADD).ToString().ToUpper();
            
            userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);

            return userDataTable;
        }// Create()


		/// <summary>
		/// Inserts one row through the insert procedure on the user connection. The returned table
		/// is the one received, not refreshed from the database, and ExecuteSproc's result is not
		/// reported to the caller.
		/// </summary>
		private DataTable Create(DataTable userDataTable, 
			DataRow systemDataRow, string currentChangeCodeText)
		{
			// initialize needed variables
			easySuiteConfigDAO_Handler controllerObject = new easySuiteConfigDAO_Handler();
            // Four slots filled at indexes 0 to 3, so the insert receives KeyID, ModuleID, KeyName
            // and KeyValue in that order; the key id is passed as the raw column value while the
            // other three are passed as text.
            OleDbParameter[] targetparameters = new OleDbParameter[4];
            OleDbParameter targetParameter;


            // parameter keyId
            targetParameter = new OleDbParameter(KEYID_PARAMETERNAME,
                systemDataRow[FIELD_KEYID]);
            targetparameters[KEYID_INDEX] = targetParameter;

            // parameter moduleId
            targetParameter = new OleDbParameter(MODULEID_PARAMETERNAME,
                systemDataRow[FIELD_MODULEID].ToString());
            targetparameters[MODULEID_INDEX] = targetParameter;

            // parameter FIELD_KEYNAME
            targetParameter = new OleDbParameter(KEYNAME_PARAMETERNAME,
                systemDataRow[FIELD_KEYNAME].ToString());
            targetparameters[KEYNAME_INDEX] = targetParameter;

            // parameter FIELD_KEYVALUE
            targetParameter = new OleDbParameter(KEYVALUE_PARAMETERNAME,
                systemDataRow[FIELD_KEYVALUE].ToString());
            targetparameters[KEYVALUE_INDEX] = targetParameter;


            // execute insert
            bool isSuccessful = controllerObject.ExecuteSproc(SP_INSERT, targetparameters,
                controllerObject.UserConnectionString);


			// Callers get the same table back; the inserted row appears in it only after a later
			// reload.
			return userDataTable;
		}// Create()


        /// <summary>
        /// Resolves the change code text as "CHANGE" and passes it to the three-argument Update,
        /// which forwards it to Create when it falls back to an insert.
        /// </summary>
        private DataTable Update(DataTable userDataTable, DataRow systemDataRow)
        {
            string currentChangeCodeText = Enum.GetName(typeof(easySuiteConfigDAO_Handler.ChangeCode),
                easySuiteConfigDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();

            userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);

            return userDataTable;
        }// Update()


        /// <summary>
        /// Updates one row in the user database, or inserts it when its key id is unknown. The key
        /// id is read as text and parsed with Convert.ToInt32, so an empty KEYID throws
        /// FormatException.
        /// </summary>
        private DataTable Update(DataTable userDataTable, 
			DataRow systemDataRow, string currentChangeCodeText)
		{
			// initialize needed variables
            int keyId = Convert.ToInt32(systemDataRow[FIELD_KEYID].ToString());
            easySuiteConfigDAO_Handler controllerObject = new easySuiteConfigDAO_Handler();
            bool isSuccessful;
            OleDbParameter[] targetparameters = new OleDbParameter[4];
            OleDbParameter targetParameter;

            // if key id does not exist, create the new record
            bool doesKeyIdExist = Exists(keyId);
            // Existence is checked against this object's currentDataTable through Exists, not
            // against the user table; an empty cache is first filled by Load(), which also runs
            // setFields and resets the typed fields.
            if (doesKeyIdExist == false)
            {
                // A key id missing from the cache is inserted instead of updated, using the same
                // parameter order as Create.
                userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                // parameter keyId
                targetParameter = new OleDbParameter(KEYID_PARAMETERNAME,
                    systemDataRow[FIELD_KEYID]);
                // The slots differ from Create: key id in slot 3, module id in 0, key name in 1
                // and value in 2, so the update procedure receives ModuleID, KeyName, KeyValue,
                // KeyID in that order.
                targetparameters[KEYVALUE_INDEX] = targetParameter;

                // parameter moduleId
                targetParameter = new OleDbParameter(MODULEID_PARAMETERNAME,
                    systemDataRow[FIELD_MODULEID].ToString());
                targetparameters[KEYID_INDEX] = targetParameter;

                // parameter FIELD_KEYNAME
                targetParameter = new OleDbParameter(KEYNAME_PARAMETERNAME,
                    systemDataRow[FIELD_KEYNAME].ToString());
                targetparameters[MODULEID_INDEX] = targetParameter;

                // parameter FIELD_KEYVALUE
                targetParameter = new OleDbParameter(KEYVALUE_PARAMETERNAME,
                    systemDataRow[FIELD_KEYVALUE].ToString());
                targetparameters[KEYNAME_INDEX] = targetParameter;


                // execute update
                isSuccessful = controllerObject.ExecuteSproc(SP_UPDATE, targetparameters,
                    controllerObject.UserConnectionString);
            }


            // dispose of local variables
            controllerObject = null;

			// The table is returned unchanged; only the database is written.
			return userDataTable;
		}// Update()


        /// <summary>
        /// Deletes one row by key id. The id is read from the row's Original version, the only
        /// version still readable once a row is in the Deleted state.
        /// </summary>
        private DataTable Delete(DataTable userDataTable, DataRow systemDataRow)
        {
            string currentChangeCodeText = Enum.GetName(typeof(easySuiteConfigDAO_Handler.ChangeCode),
                easySuiteConfigDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();

            int keyId = Convert.ToInt32(systemDataRow[FIELD_KEYID, DataRowVersion.Original].ToString());

            // initialize needed variables
            easySuiteConfigDAO_Handler controllerObject = new easySuiteConfigDAO_Handler();
            OleDbParameter[] targetparameters = new OleDbParameter[1];
            OleDbParameter targetParameter;

            // parameter keyId
            targetParameter = new OleDbParameter(KEYID_PARAMETERNAME,
                systemDataRow[FIELD_KEYID, DataRowVersion.Original]);
            // The delete procedure takes only the key id, in slot 0.
            targetparameters[KEYID_INDEX] = targetParameter;


            // Runs on the user connection; the outcome is not reported and the table comes back
            // unchanged.
            bool isSuccessful = controllerObject.ExecuteSproc(SP_DELETE, targetparameters,
                controllerObject.UserConnectionString);


            // dispose of local variables
            controllerObject = null;


            return userDataTable;
        }// Delete()


		/// <summary>
		/// Finds the first cached row whose KEYID equals id, or returns null. The filter is plain
		/// text, for example "KEYID = 7".
		/// </summary>
		public DataRow Find(int id)
		{
			DataRow foundDataRow = null;


            // load data if this is the first time for this object
            if (currentDataTable == null ||
                (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                // On an unloaded cache this runs the full Load(), so the first lookup by id also
                // overwrites every typed field from the database.
                bool isSuccessful = Load();
            }// if, first time object loaded


            // find the correct row
            DataRow[] foundDataRows = 
                currentDataTable.Select(FIELD_KEYID + " = " + id);
            if (foundDataRows != null)
            {
                if (foundDataRows.Length > 0)
                {
                    foundDataRow = foundDataRows[0];
                }// if
            }// if


			return foundDataRow;
		}


		/// <summary>
		/// Finds the first cached row with the given key name, or null. The setters reach the table
		/// through this method, and the lazy load uses Load(false): a setter assigns its field
		/// before calling setDataRow, and running setFields here would overwrite that new value
		/// with the stored one.
		/// </summary>
		public DataRow Find(string name)
		{
			DataRow foundDataRow = null;


            // load data if this is the first time for this object
            if (currentDataTable == null ||
                (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                bool isSuccessful = Load(false);
            }// if, first time object loaded


            // find the correct data row
            DataRow[] foundDataRows =
                currentDataTable.Select(FIELD_KEYNAME + " = '" + FormatStringForSave(name) + "'");
            // The name is passed through FormatStringForSave before going into the filter, so
            // apostrophes become "apos;" and cannot close the quoted literal; the key names
            // declared above contain none of the characters it rewrites and pass through
            // unchanged.
            if (foundDataRows != null)
            {
                if (foundDataRows.Length > 0)
                {
                    foundDataRow = foundDataRows[0];
                }// if
            }// if


			return foundDataRow;
		}
		
		
		/// <summary>
		/// Finds the first cached row matching both module id and key name, or null. Used by the
		/// module-aware setDataRow overloads.
		/// </summary>
		public DataRow Find(int moduleID, string name)
		{
			DataRow foundDataRow = null;


			// load data if this is the first time for this object
			if (currentDataTable == null ||
                (currentDataTable.TableName == "" && currentDataTable.Rows.Count == 0))
			{
				// An unloaded table is detected through its empty TableName rather than its column
				// count; Load names the tables it returns, and the full Load() here also runs
				// setFields.
				bool isSuccessful = Load();
			}// if, first time object loaded


			// find the correct data row
			if (currentDataTable != null)
			{
                // Without a KEYNAME column the lookup is skipped and null is returned, which keeps
                // Select from failing on an unknown column.
                if (currentDataTable.Columns.Contains(FIELD_KEYNAME))
                {
                    string singleQuoteErrorCharacter = "'";
                    // Each apostrophe is doubled here, and FormatStringForSave then rewrites every
                    // apostrophe as "apos;": "a'b" becomes "a''b" and then "aapos;apos;b" in the
                    // filter.
                    if (name.Contains(singleQuoteErrorCharacter))
                    {
                        name = name.Replace(singleQuoteErrorCharacter, singleQuoteErrorCharacter + singleQuoteErrorCharacter);
                    }// if (name.Contains(singleQuoteErrorCharacter))


                    // The filter looks like "MODULEID = 0 AND KEYNAME = 'MARGINS'", with the
                    // module id as a bare number and the name quoted.
                    DataRow[] foundDataRows =
                    currentDataTable.Select(FIELD_MODULEID + " = " + moduleID +
                        " AND " + FIELD_KEYNAME + " = '" + FormatStringForSave(name) + "'");
                    if (foundDataRows != null)
                    {
                        if (foundDataRows.Length > 0)
                        {
                            foundDataRow = foundDataRows[0];
                        }// if
                    }// if
                }// if (currentDataTable.Columns.Contains(FIELD_KEYNAME))
			}// if


			return foundDataRow;
		}// Find()


		/// <summary>
		/// True when Find(id) returns a row from the cache, with the same lazy full load and field
		/// reset when the cache is empty.
		/// </summary>
		public bool Exists(int id)
		{
			bool doesExist = false;

            DataRow foundDataRow = Find(id);
            if (foundDataRow != null)
            {
                doesExist = true;
            }// if

            return doesExist;
		}// Exists()


        /// <summary>
        /// Stores a text value in the cached row with this key name. Assigning KEYVALUE moves an
        /// Unchanged row to Modified, which Save later sends through the update procedure; with no
        /// matching row nothing is recorded.
        /// </summary>
        private void setDataRow(string keyName, string keyValue)
        {
            DataRow targetDataRow = Find(keyName);
            if (targetDataRow != null)
            {
                targetDataRow[FIELD_KEYVALUE] = keyValue;
            }// if targetDataRow != null
        }// setDataRow()

        /// <summary>
        /// Module-aware form: the lookup goes through Find(int, string), whose lazy load runs
        /// setFields.
        /// </summary>
        private void setDataRow(int moduleID, string keyName, string keyValue)
        {
            DataRow targetDataRow = Find(moduleID, keyName);
            if (targetDataRow != null)
            {
                targetDataRow[FIELD_KEYVALUE] = keyValue;
            }// if targetDataRow != null
        }// setDataRow()

        /// <summary>
        /// Booleans are stored as the text from handler.ConvertBooleanToString, which setFields
        /// reads back through ConvertStringToBoolean for most flag keys.
        /// </summary>
        private void setDataRow(string keyName, bool keyValue)
        {
            easySuiteConfigDAO_Handler handler = new easySuiteConfigDAO_Handler();

            DataRow targetDataRow = Find(keyName);
            if (targetDataRow != null)
            {
                targetDataRow[FIELD_KEYVALUE] = handler.ConvertBooleanToString(keyValue);
            }// if targetDataRow != null

            handler = null;
        }// setDataRow()

        /// <summary>
        /// Same conversion as the boolean overload above, but the row is looked up by module id and
        /// key name.
        /// </summary>
        private void setDataRow(int moduleID, string keyName, bool keyValue)
        {
            easySuiteConfigDAO_Handler handler = new easySuiteConfigDAO_Handler();

            DataRow targetDataRow = Find(moduleID, keyName);
            if (targetDataRow != null)
            {
                targetDataRow[FIELD_KEYVALUE] = handler.ConvertBooleanToString(keyValue);
            }// if targetDataRow != null

            handler = null;
        }// setDataRow()

        /// <summary>
        /// Decimals are stored with ToString under the current culture, which Convert.ToDecimal in
        /// setFields reads back under that same culture.
        /// </summary>
        private void setDataRow(string keyName, decimal keyValue)
        {
            DataRow targetDataRow = Find(keyName);
            if (targetDataRow != null)
            {
                targetDataRow[FIELD_KEYVALUE] = keyValue.ToString();
            }// if targetDataRow != null
        }// setDataRow()

        /// <summary>
        /// Module-aware decimal form; the row must match both module id and key name to be updated.
        /// </summary>
        private void setDataRow(int moduleID, string keyName, decimal keyValue)
        {
            DataRow targetDataRow = Find(moduleID, keyName);
            if (targetDataRow != null)
            {
                targetDataRow[FIELD_KEYVALUE] = keyValue.ToString();
            }// if targetDataRow != null
        }// setDataRow()

        /// <summary>
        /// Integers are stored as their plain ToString text, for example 30 becomes "30".
        /// </summary>
        private void setDataRow(string keyName, int keyValue)
        {
            DataRow targetDataRow = Find(keyName);
            if (targetDataRow != null)
            {
                targetDataRow[FIELD_KEYVALUE] = keyValue.ToString();
            }// if targetDataRow != null
        }// setDataRow()

        /// <summary>
        /// Module-aware integer form; no matching row means no change is recorded.
        /// </summary>
        private void setDataRow(int moduleID, string keyName, int keyValue)
        {
            DataRow targetDataRow = Find(moduleID, keyName);
            if (targetDataRow != null)
            {
                targetDataRow[FIELD_KEYVALUE] = keyValue.ToString();
            }// if targetDataRow != null
        }// setDataRow()


        /// <summary>
        /// Turns stored text into display text through a fixed chain of Replace calls; a null input
        /// is returned as null.
        /// </summary>
        private string FormatStringForDisplay(string strText)
        {
            // initialize needed local variables
            string convertedString = strText;


            // Each Replace works on the result of the one before, so the order decides the output:
            // "Line1#10;Line2 apos;x amp; (C)" becomes "Line1", a CRLF, then "Line2 'x & ©".
            if ((object)strText != null)
            {
                // unconvert carriage return
                convertedString = convertedString.Replace("#10;", "\r\n");

                // format apostrophe for display
                convertedString = convertedString.Replace("apos;", "'");

                // format ampersand for display
                convertedString = convertedString.Replace("amp;", "&");

                // format registered trademark for display
                convertedString = convertedString.Replace("(R)", "®");

                // format copyrighted symbol for display
                convertedString = convertedString.Replace("(C)", "©");

                // format trademark symbol for display
                convertedString = convertedString.Replace("(TM)", "™");
                // String.Replace matches ordinally and case-sensitively, so only these exact
                // spellings are turned into the trademark sign; the last step likewise changes
                // only the exact casing "EasyThreads".
                convertedString = convertedString.Replace("amp;trade;", "™");
                convertedString = convertedString.Replace("amp;amp;trade;", "™");

                // replace "EasyThreads" with "easythreads"
                convertedString = convertedString.Replace("EasyThreads", "easythreads");
            }// if not null


            // return converted string
            return convertedString;
        }// FormatStringForDisplay()


        /// <summary>
        /// Encodes text into the stored form, also used by the Find methods to build their filter
        /// literals; a null input is returned as null.
        /// </summary>
        private string FormatStringForSave(string strText)
        {
            // initialize needed local variables
            string convertedString = strText;


            // Line breaks are converted before ampersands, so a CRLF first becomes "&#10;" and
            // then "amp;#10;". Apostrophes become "apos;", so "Tom's A&B" becomes "Tomapos;s
            // Aamp;B", and "<b><i>" gets a newline between the two tags.
            if ((object)strText != null)
            {
                // convert carriage return
                convertedString = convertedString.Replace("\r\n", "&#10;");

                // format ampersand for save
                convertedString = convertedString.Replace("&", "amp;");

                // format apostrophe for save
                convertedString = convertedString.Replace("'", "apos;");

                // format registered trademark for save
                convertedString = convertedString.Replace("®", "(R)");

                // format copyrighted symbol for save
                convertedString = convertedString.Replace("©", "(C)");

                // format trademark symbol for save
                convertedString = convertedString.Replace("™", "(TM)");

                // format buttons for word wrap
                convertedString = convertedString.Replace("><",
                        ">" + Environment.NewLine + "<");

                // remove multiple ampersand conversions
                convertedString = convertedString.Replace("&amp;amp;", "amp;");
                // These steps match only the exact sequences shown, each Replace running on the
                // result of the previous one.
                convertedString = convertedString.Replace("&amp;amp;amp;", "amp;");
                convertedString = convertedString.Replace("&amp;amp;amp;amp;", "amp;");
                convertedString = convertedString.Replace("&amp;amp;amp;amp;amp;", "amp;");
            }// if not null


            // return converted string
            return convertedString;
        }// FormatStringForSave()


    }// Preference

}// QuanoLix.easySuite.ConfigDAO
