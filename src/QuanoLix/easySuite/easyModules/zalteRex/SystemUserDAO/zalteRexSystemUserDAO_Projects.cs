/*
 * Keeps project data in two ways: as a plain Project object, and as rows in a DataTable that
 * Projects loads through stored procedures and edits in memory. Each Projects load calls
 * zalteRexSystemUserDAO_Handler.GetSystemDataTable with OleDb parameters. It then passes the
 * result through the matching UserProjects method, renames the table to TABLE_NAME, stores it as
 * currentDataTable and accepts its changes. Find, Add, Change, Remove and Save all act on that
 * shared currentDataTable. If it is null or empty they load it first, so callers either load a
 * table or pass one to an overload that takes a DataTable. Removal only marks rows as deleted, and
 * new IDs come from a per-instance counter seeded from the table.
 */
using System;
using System.Data;
using System.Data.OleDb;

using QuanoLix.easySuite.Controllers.CommonFunctions;

// Using directives for attributes
using System.Diagnostics;  // for debugger
using System.Windows.Forms;


namespace QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO
{
	/// <summary>
	/// Summary description for zalteRexSystemUserDAO_Projects.
	/// </summary>
	public class Project {
		/// <summary>
		/// Backing fields for Project's properties; the setters store whatever they are given
		/// without checks, and nothing in Projects reads or fills a Project, since it works on
		/// DataRow values instead.
		/// </summary>
		private int projectID;
		private string projectName;
		private string projectDescription;
		private int projectRatingID;
		private string projectImageFileName;
		private string projectEmbeddedImage;
		/// <summary>
		/// A DateTime field defaults to DateTime.MinValue, so an unset ProjectLastUpdated reads as
		/// that value rather than as null.
		/// </summary>
		private DateTime projectLastUpdated;
		private bool projectIsDeleted;


		/// <summary>
		/// Leaves every field at its default: 0 for the ints, null for the strings,
		/// DateTime.MinValue for the date and false for the deleted flag.
		/// </summary>
		public Project() {

		}

		public int ProjectID
		{
			get {
				return this.projectID;
			}
			set {
				this.projectID = value;
			}
		}

		public string ProjectName
		{
			get {
				return this.projectName;
			}
			set {
				this.projectName = value;
			}
		}

		public string ProjectDescription
		{
			get {
				return this.projectDescription;
			}
			set {
				this.projectDescription = value;
			}
		}

		public int ProjectRatingID
		{
			get {
				return this.projectRatingID;
			}
			set {
				this.projectRatingID = value;
			}
		}

		public string ProjectImageFileName
		{
			get {
				return this.projectImageFileName;
			}
			set {
				this.projectImageFileName = value;
			}
		}

		public string ProjectEmbeddedImage
		{
			get {
				return this.projectEmbeddedImage;
			}
			set {
				this.projectEmbeddedImage = value;
			}
		}

		public DateTime ProjectLastUpdated
		{
			get {
				return this.projectLastUpdated;
			}
			set {
				this.projectLastUpdated = value;
			}
		}

		public bool ProjectIsDeleted
		{
			get {
				return this.projectIsDeleted;
			}
			set {
				this.projectIsDeleted = value;
			}
		}
	}


	/// <summary>
	/// Summary description for zalteRexSystemUserDAO_Projects.
	/// </summary>
	public class Projects {
		/// <summary>
		/// Shared state for the whole class: every Load overload and every overload taking a
		/// DataTable replaces it, and Find, Add, Change, Remove, Save and SetForeignKeys all read
		/// it.
		/// </summary>
		public DataTable currentDataTable;

		/// <summary>
		/// TABLE_NAME is passed to GetSystemDataTable and then set as the TableName of every table
		/// a Load overload returns.
		/// </summary>
		public readonly string TABLE_NAME = "PROJECT";
		public readonly string PLURAL_TABLE_NAME = "PROJECTS";
		public readonly string PROJECT_TABLE_NAME = "PROJECT";

		/// <summary>
		/// Column names looked up in the loaded DataTable; Add writes eight of them, and
		/// Remove(int) also writes CHANGECODE.
		/// </summary>
		public readonly string FIELD_PROJECTID = "PROJECTID";
		public readonly string FIELD_PROJECTNAME = "PROJECTNAME";
		public readonly string FIELD_PROJECTDESCRIPTION = "PROJECTDESCRIPTION";
		public readonly string FIELD_PROJECTRATINGID = "PROJECTRATINGID";
		public readonly string FIELD_PROJECTIMAGEFILENAME = "PROJECTIMAGEFILENAME";
		public readonly string FIELD_PROJECTEMBEDDEDIMAGE = "PROJECTEMBEDDEDIMAGE";
		public readonly string FIELD_PROJECTLASTUPDATED = "PROJECTLASTUPDATED";
		public readonly string FIELD_PROJECTISDELETED = "PROJECTISDELETED";
		public readonly string FIELD_PROJECTCHANGECODE = "CHANGECODE";

		/// <summary>
		/// RATINGNAME is paired with PROJECTRATINGID when SetForeignKeys hands the table to the
		/// handler.
		/// </summary>
		public readonly string FIELD_RATINGID = "RATINGID";
		public readonly string FIELD_RATINGNAME = "RATINGNAME";

		public readonly string FIELD_CATEGORYITEMID = "CATEGORYITEMID";
		public readonly string FIELD_CATEGORYITEMNAME = "CATEGORYITEMNAME";

		public readonly string FIELD_KEYWORDID = "KEYWORDID";
		public readonly string FIELD_KEYWORDNAME = "KEYWORDNAME";
		 
		/// <summary>
		/// The two-key Find filters on MODULEITEMCATEGORYITEMID, but only after checking that the
		/// column exists, because the plain project loads need not include it.
		/// </summary>
		public readonly string FIELD_MODULEITEMCATEGORYITEMID = "MODULEITEMCATEGORYITEMID";
		public readonly string FIELD_MODULEITEMCATEGORYITEMISDELETED = "MODULEITEMCATEGORYITEMISDELETED";
		 
		/// <summary>
		/// Stored procedure names; each select name is used by exactly one Load overload, e.g. the
		/// _WOPICS one only by LoadByCategoryItemWithoutPics.
		/// </summary>
		public readonly string SP_SELECT = "PROJECT_SELECT";
		public readonly string SP_SELECT_ALL = "PROJECT_SELECT_ALL";
		public readonly string SP_SELECT_ALL_DOMESTIC = "PROJECT_SELECT_ALL_DOMESTIC";
		public readonly string SP_SELECT_BYNAME = "PROJECT_SELECT_BYNAME";
		public readonly string SP_SELECT_BYCATEGORYITEM = "PROJECT_SELECT_BYCATEGORYITEM";
		public readonly string SP_SELECT_BYCATEGORYITEMANDISDELETED = "PROJECT_SELECT_BYCATEGORYITEMANDISDELETED";
		public readonly string SP_SELECT_BYCATEGORYITEMANDISDELETED_WOPICS = "PROJECT_SELECT_BYCATEGORYITEMANDISDELETED_WOPICS";
		public readonly string SP_SELECT_BYKEYWORD = "PROJECT_SELECT_BYKEYWORD";
		public readonly string SP_SELECT_BYKEYWORDANDISDELETED = "PROJECT_SELECT_BYKEYWORDANDISDELETED";
		
		public readonly string SP_SELECT_TOP = "PROJECT_SELECT_TOP";
		public readonly string SP_INSERT = "PROJECT_INSERT";
		public readonly string SP_UPDATE = "PROJECT_UPDATE";
		public readonly string SP_DELETE = "PROJECT_DELETE";

		public readonly int PROJECTID_INDEX = 0;
		public readonly int PROJECTNAME_INDEX = 1;
		public readonly int PROJECTDESCRIPTION_INDEX = 2;
		public readonly int PROJECTRATINGID_INDEX = 3;
		public readonly int PROJECTIMAGEFILENAME_INDEX = 4;
		public readonly int PROJECTEMBEDDEDIMAGE_INDEX = 5;
		public readonly int PROJECTLASTUPDATED_INDEX = 6;
		public readonly int PROJECTISDELETED_INDEX = 7;
		public readonly int PROJECTCHANGECODE_INDEX = 8;

		/// <summary>
		/// Parameter names given to the OleDbParameter objects built by the Load overloads.
		/// </summary>
		public readonly string PROJECTID_PARAMETERNAME = "@ProjectID";
		public readonly string PROJECTNAME_PARAMETERNAME = "@ProjectName";
		public readonly string PROJECTDESCRIPTION_PARAMETERNAME = "@ProjectDescription";
		public readonly string PROJECTRATINGID_PARAMETERNAME = "@ProjectRatingID";
		public readonly string PROJECTIMAGEFILENAME_PARAMETERNAME = "@ProjectImageFileName";
		public readonly string PROJECTNEMBEDDEDIMAGE_PARAMETERNAME = "@ProjectEmbeddedImage";
		public readonly string PROJECTLASTUPDATED_PARAMETERNAME = "@ProjectLastUpdated";
		public readonly string PROJECTISDELETED_PARAMETERNAME = "@ProjectIsDeleted";
		public readonly string PROJECTCHANGECODE_PARAMETERNAME = "@ProjectChangeCode";

		public readonly string NUMBEROFROWS_PARAMETERNAME = "@NumberOfRows";

		public readonly string CATEGORYITEMID_PARAMETERNAME = "@CategoryItemID";

		public readonly string KEYWORDID_PARAMETERNAME = "@KeywordID";



		/// <summary>
		/// Zero means the counter has not been seeded; GetNextID then reads the table's highest ID,
		/// and after that it only advances the cached value.
		/// </summary>
		private int nextID = 0;
		/// <summary>
		/// Copied onto each handler SetForeignKeys creates, so set it before SetForeignKeys() or
		/// use the overload that takes a module ID.
		/// </summary>
		public int currentModuleID = 0;

		public Projects() {

		}

		/// <summary>
		/// Loads every project with no parameters; if the handler returns null, null is returned
		/// and currentDataTable keeps its previous table.
		/// </summary>
		public DataTable Load() {
			zalteRexSystemUserDAO_Handler dbHandler = new zalteRexSystemUserDAO_Handler();
			DataTable dataTable = dbHandler.GetSystemDataTable(SP_SELECT_ALL, null, TABLE_NAME);
			if (dataTable != null) {
				UserProjects uProjects = new UserProjects();
				// The UserProjects pass can hand back a different table object, and that result
				// replaces the fetched one from here on.
				dataTable = uProjects.Load(dataTable);
				dataTable.TableName = TABLE_NAME;
				this.currentDataTable = dataTable;
				// AcceptChanges marks all loaded rows unchanged, so the row states seen by Save
				// reflect only edits made afterwards through Add, Change and Remove.
				currentDataTable.AcceptChanges();
				uProjects = null;
			}

			dbHandler = null;
			return dataTable;
		}

		/// <summary>
		/// Same flow as Load(), but it uses the domestic select procedure and
		/// UserProjects.Load_Domestic.
		/// </summary>
		public DataTable Load_Domestic() {
			zalteRexSystemUserDAO_Handler dbHandler = new zalteRexSystemUserDAO_Handler();
			DataTable dataTable = dbHandler.GetSystemDataTable(SP_SELECT_ALL_DOMESTIC, null, TABLE_NAME);
			if (dataTable != null) {
				UserProjects uProjects = new UserProjects();
				dataTable = uProjects.Load_Domestic(dataTable);
				dataTable.TableName = TABLE_NAME;
				this.currentDataTable = dataTable;
				currentDataTable.AcceptChanges();
				uProjects = null;
			}

			dbHandler = null;
			return dataTable;
		}

		public DataTable Load(int id) {
			zalteRexSystemUserDAO_Handler dbHandler = new zalteRexSystemUserDAO_Handler();
			OleDbParameter[] parameters = new OleDbParameter[1];
			OleDbParameter parameter = new OleDbParameter(PROJECTID_PARAMETERNAME, id);
			parameters[PROJECTID_INDEX] = parameter;
			DataTable dataTable = dbHandler.GetSystemDataTable(SP_SELECT, parameters, TABLE_NAME);
			if (dataTable != null) {
				UserProjects uProjects = new UserProjects();
				dataTable = uProjects.Load(dataTable, id);
				dataTable.TableName = TABLE_NAME;
				this.currentDataTable = dataTable;
				currentDataTable.AcceptChanges();
				uProjects = null;
			}

			dbHandler = null;
			return dataTable;
		}

		/// <summary>
		/// Only the stored procedure parameter goes through FormatStringForSave; UserProjects.Load
		/// receives the name exactly as the caller passed it.
		/// </summary>
		public DataTable Load(string name) {
			zalteRexSystemUserDAO_Handler dbHandler = new zalteRexSystemUserDAO_Handler();
			CommonFormatFunctions formatFunctions = new CommonFormatFunctions();
			OleDbParameter[] parameters = new OleDbParameter[1];
			OleDbParameter parameter = new OleDbParameter(PROJECTNAME_PARAMETERNAME, formatFunctions.FormatStringForSave(name));
			parameters[PROJECTID_INDEX] = parameter;
			DataTable dataTable = dbHandler.GetSystemDataTable(SP_SELECT_BYNAME, parameters, TABLE_NAME);
			if (dataTable != null) {
				UserProjects uProjects = new UserProjects();
				dataTable = uProjects.Load(dataTable, name);
				dataTable.TableName = TABLE_NAME;
				this.currentDataTable = dataTable;
				currentDataTable.AcceptChanges();
				uProjects = null;
			}

			dbHandler = null;
			formatFunctions = null;
			return dataTable;
		}

		public DataTable LoadTop(int numberOfRows) {
			zalteRexSystemUserDAO_Handler dbHandler = new zalteRexSystemUserDAO_Handler();
			OleDbParameter[] parameters = new OleDbParameter[1];
			OleDbParameter parameter = new OleDbParameter(NUMBEROFROWS_PARAMETERNAME, numberOfRows);
			parameters[PROJECTID_INDEX] = parameter;
			DataTable dataTable = dbHandler.GetSystemDataTable(SP_SELECT_TOP, parameters, TABLE_NAME);
			if (dataTable != null) {
				UserProjects uProjects = new UserProjects();
				dataTable = uProjects.LoadTop(dataTable, numberOfRows);
				dataTable.TableName = TABLE_NAME;
				this.currentDataTable = dataTable;
				currentDataTable.AcceptChanges();
				uProjects = null;
			}

			dbHandler = null;
			return dataTable;
		}


		public DataTable LoadByCategoryItem(int categoryItemID) {
			zalteRexSystemUserDAO_Handler dbHandler = new zalteRexSystemUserDAO_Handler();
			OleDbParameter[] parameters = new OleDbParameter[1];
			OleDbParameter parameter = new OleDbParameter(CATEGORYITEMID_PARAMETERNAME, categoryItemID);
			parameters[PROJECTID_INDEX] = parameter;
			DataTable dataTable = dbHandler.GetSystemDataTable(SP_SELECT_BYCATEGORYITEM, parameters, TABLE_NAME);
			if (dataTable != null) {
				UserProjects uProjects = new UserProjects();
				dataTable = uProjects.LoadByCategoryItem(dataTable, categoryItemID);
				dataTable.TableName = TABLE_NAME;
				this.currentDataTable = dataTable;
				currentDataTable.AcceptChanges();
				uProjects = null;
			}

			dbHandler = null;
			return dataTable;
		}

		public DataTable LoadByCategoryItem(int categoryItemID, bool isDeleted) {
			zalteRexSystemUserDAO_Handler dbHandler = new zalteRexSystemUserDAO_Handler();
			OleDbParameter[] parameters = new OleDbParameter[2];
			OleDbParameter parameter = new OleDbParameter(CATEGORYITEMID_PARAMETERNAME, categoryItemID);
			parameters[PROJECTID_INDEX] = parameter;
			parameter = new OleDbParameter(PROJECTISDELETED_PARAMETERNAME, isDeleted);
			parameters[PROJECTNAME_INDEX] = parameter;
			DataTable dataTable = dbHandler.GetSystemDataTable(SP_SELECT_BYCATEGORYITEMANDISDELETED, parameters, TABLE_NAME);
			if (dataTable != null) {
				UserProjects uProjects = new UserProjects();
				dataTable = uProjects.LoadByCategoryItem(dataTable, categoryItemID, isDeleted);
				uProjects = null;
				dbHandler = null;
				dataTable.TableName = TABLE_NAME;
				this.currentDataTable = dataTable;
				currentDataTable.AcceptChanges();
				uProjects = null;
			}

			dbHandler = null;
			return dataTable;
		}

		public DataTable LoadByKeyword(int keywordID) {
			zalteRexSystemUserDAO_Handler dbHandler = new zalteRexSystemUserDAO_Handler();
			OleDbParameter[] parameters = new OleDbParameter[1];
			OleDbParameter parameter = new OleDbParameter(KEYWORDID_PARAMETERNAME, keywordID);
			parameters[PROJECTID_INDEX] = parameter;
			DataTable dataTable = dbHandler.GetSystemDataTable(SP_SELECT_BYKEYWORD, parameters, TABLE_NAME);
			if (dataTable != null) {
				UserProjects uProjects = new UserProjects();
				dataTable = uProjects.LoadByKeyword(dataTable, keywordID);
				uProjects = null;
				dbHandler = null;
				dataTable.TableName = TABLE_NAME;
				this.currentDataTable = dataTable;
				currentDataTable.AcceptChanges();
				uProjects = null;
			}

			dbHandler = null;
			return dataTable;
		}

		/// <summary>
		/// Same as LoadByKeyword(int) with the deleted flag added in slot 1 and a different
		/// procedure.
		/// </summary>
		public DataTable LoadByKeyword(int keywordID, bool isDeleted) {
			zalteRexSystemUserDAO_Handler dbHandler = new zalteRexSystemUserDAO_Handler();
			OleDbParameter[] parameters = new OleDbParameter[2];
			OleDbParameter parameter = new OleDbParameter(KEYWORDID_PARAMETERNAME, keywordID);
			parameters[PROJECTID_INDEX] = parameter;
			parameter = new OleDbParameter(PROJECTISDELETED_PARAMETERNAME, isDeleted);
			parameters[PROJECTNAME_INDEX] = parameter;
			DataTable dataTable = dbHandler.GetSystemDataTable(SP_SELECT_BYKEYWORDANDISDELETED, parameters, TABLE_NAME);
			if (dataTable != null) {
				UserProjects uProjects = new UserProjects();
				dataTable = uProjects.LoadByKeyword(dataTable, keywordID, isDeleted);
				uProjects = null;
				dbHandler = null;
				dataTable.TableName = TABLE_NAME;
				this.currentDataTable = dataTable;
				currentDataTable.AcceptChanges();
				uProjects = null;
			}

			dbHandler = null;
			return dataTable;
		}

		/// <summary>
		/// Matches LoadByCategoryItem(int, bool) in its parameters but uses the _WOPICS procedure
		/// and the matching UserProjects method.
		/// </summary>
		public DataTable LoadByCategoryItemWithoutPics(int categoryItemID, bool isDeleted) {
			zalteRexSystemUserDAO_Handler dbHandler = new zalteRexSystemUserDAO_Handler();
			OleDbParameter[] parameters = new OleDbParameter[2];
			OleDbParameter parameter = new OleDbParameter(CATEGORYITEMID_PARAMETERNAME, categoryItemID);
			parameters[PROJECTID_INDEX] = parameter;
			parameter = new OleDbParameter(PROJECTISDELETED_PARAMETERNAME, isDeleted);
			parameters[PROJECTNAME_INDEX] = parameter;
			DataTable dataTable = dbHandler.GetSystemDataTable(SP_SELECT_BYCATEGORYITEMANDISDELETED_WOPICS, parameters, TABLE_NAME);
			if (dataTable != null) {
				UserProjects uProjects = new UserProjects();
				dataTable = uProjects.LoadByCategoryItemWithoutPics(dataTable, categoryItemID, isDeleted);
				uProjects = null;
				dbHandler = null;
				dataTable.TableName = TABLE_NAME;
				this.currentDataTable = dataTable;
				currentDataTable.AcceptChanges();
				uProjects = null;
			}

			dbHandler = null;
			return dataTable;
		}

		/// <summary>
		/// Stores the module ID on this instance, so it also stays in effect for later
		/// parameterless SetForeignKeys calls.
		/// </summary>
		public void SetForeignKeys(int moduleid) {
			this.currentModuleID = moduleid;
			SetForeignKeys();
		}
		
		/// <summary>
		/// Works on currentDataTable as it stands and never loads it, so a Load or table-taking
		/// call must come first; it passes the rating-ID and rating-name column names to the
		/// handler.
		/// </summary>
		public void SetForeignKeys() {
			zalteRexSystemUserDAO_Handler dbHandler = new zalteRexSystemUserDAO_Handler();
			dbHandler.currentModuleID = this.currentModuleID;
			dbHandler.SetForeignKeys_Rating(currentDataTable, FIELD_PROJECTRATINGID, FIELD_RATINGNAME);
			dbHandler = null;

		}

		/// <summary>
		/// Hands the whole currentDataTable to UserProjects.Save and returns its result unchanged.
		/// </summary>
		public bool Save() {
			bool ret = false;
			UserProjects uProjects = new UserProjects();
			ret = uProjects.Save(currentDataTable);
			return ret;
		}

		/// <summary>
		/// Makes the given table current before saving, so later calls on this instance also work
		/// on it.
		/// </summary>
		public bool Save(DataTable dataTable) {
			bool ret = false;
			this.currentDataTable = dataTable;
			ret = Save();
			return ret;
		}

		//
		// Find() methods
		//

		public DataRow Find(DataTable dataTable, int id) {
			// Replaces currentDataTable before searching, so later parameterless calls search the
			// same table.
			this.currentDataTable = dataTable;
			DataRow dataRow = Find(id);
			return dataRow;
		}

		/// <summary>
		/// Loads by id when there is no usable table, then filters on the ID column. For id 42 the
		/// filter is "Convert(PROJECTID, 'System.Int32') = 42", so the match works whether the
		/// column holds numbers or numeric text. Returns the first match, or null when nothing
		/// matches or the column is missing.
		/// </summary>
		public DataRow Find(int id) {
			DataRow dataRow = null;
			// A table counts as empty only when it has no columns and no rows; a table with
			// columns but no rows is searched as it is and not reloaded.
			if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0)) {
				currentDataTable = Load(id);
			}
			if (currentDataTable.Columns.Contains(FIELD_PROJECTID)) {
				DataRow[] dataRows = currentDataTable.Select("Convert(" + FIELD_PROJECTID + ", 'System.Int32') = " + id);
				if (dataRows != null) {
					if (dataRows.Length > 0) {
						dataRow = dataRows[0];
					}
				}
			}
			return dataRow;
		}

		public DataRow Find(DataTable dataTable, string name) {
			this.currentDataTable = dataTable;
			DataRow dataRow = Find(name);
			return dataRow;
		}

		/// <summary>
		/// Loads by name when there is no usable table, then leaves the matching on the PROJECTNAME
		/// column to the handler's Find.
		/// </summary>
		public DataRow Find(string name) {
			DataRow dataRow = null;
			if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0)) {
				currentDataTable = Load(name);
			}

			zalteRexSystemUserDAO_Handler dbHandler = new zalteRexSystemUserDAO_Handler();
			dataRow = dbHandler.Find(currentDataTable, name, FIELD_PROJECTNAME);	
			dbHandler = null;


			return dataRow;
		}


		public DataRow Find(DataTable dataTable, int projectID, int moduleItemCategoryItemID) {
			this.currentDataTable = dataTable;
			DataRow dataRow = Find(projectID, moduleItemCategoryItemID);
			return dataRow;
		}

		/// <summary>
		/// Loads all projects when needed, then needs both IDs to match; projectID 7 and 3 give
		/// "Convert(PROJECTID, 'System.Int32') = 7 AND Convert(MODULEITEMCATEGORYITEMID,
		/// 'System.Int32') = 3".
		/// </summary>
		public DataRow Find(int projectID, int moduleItemCategoryItemID) {
			DataRow dataRow = null;
			if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0)) {
				currentDataTable = Load();
			}
			if (currentDataTable.Columns.Contains(FIELD_PROJECTID) &&
				currentDataTable.Columns.Contains(FIELD_MODULEITEMCATEGORYITEMID)) {
				DataRow[] dataRows = currentDataTable.Select("Convert(" + FIELD_PROJECTID + ", 'System.Int32') = " + projectID + " AND Convert(" + FIELD_MODULEITEMCATEGORYITEMID + ", 'System.Int32') = " + moduleItemCategoryItemID);
				if (dataRows != null) {
					if (dataRows.Length > 0) {
						dataRow = dataRows[0];
					}
				}
			}
			return dataRow;
		}

		//
		// Add() methods
		// 

		public bool Add(DataTable dataTable, string name, string description, int ratingid, string imagefilename, string embeddedimage) {
			bool ret = false;
			this.currentDataTable = dataTable;
			ret = Add(name, description, ratingid, imagefilename, embeddedimage);
			return ret;
		}

		/// <summary>
		/// Appends one new row with a generated ID, the current local time and the deleted flag
		/// false. Only Rows.Add sits inside the try, so an exception there, such as a constraint
		/// violation, makes it return false instead of throwing.
		/// </summary>
		public bool Add(string name, string description, int ratingid, string imagefilename, string embeddedimage)  {
			bool ret = false;
			if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0)) {
				currentDataTable = Load();
			}
			DataRow newDataRow = currentDataTable.NewRow();
			// GetNextID runs after currentDataTable is ensured, so when the counter is first
			// seeded it reads the highest ID from this table.
			newDataRow[FIELD_PROJECTID] = GetNextID();
			newDataRow[FIELD_PROJECTNAME] = name;
			newDataRow[FIELD_PROJECTDESCRIPTION] = description;
			newDataRow[FIELD_PROJECTRATINGID] = ratingid;
			newDataRow[FIELD_PROJECTIMAGEFILENAME] = imagefilename;
			newDataRow[FIELD_PROJECTEMBEDDEDIMAGE] = embeddedimage;
			newDataRow[FIELD_PROJECTLASTUPDATED] = DateTime.Now;
			newDataRow[FIELD_PROJECTISDELETED] = false;
			try	{
				currentDataTable.Rows.Add(newDataRow);
				ret = true;
			}
			catch (Exception ex)	{
				string msg = ex.Message;
				string stacktrace = ex.StackTrace;
				ret = false;
			}
			return ret;
		}


		public bool Change(DataTable dataTable, int id, string name, string description, int ratingid, string imagefilename, string embeddedimage) {
			bool ret = false;
			this.currentDataTable = dataTable;
			ret = Change(id, name, description, ratingid, imagefilename, embeddedimage);
			return ret;
		}

		/// <summary>
		/// Updates an existing row field by field and stops at the first SetField that returns
		/// false; fields already set stay changed. If no row has this id, it adds a new row
		/// instead, and that row gets a generated ID rather than the id passed in.
		/// </summary>
		public bool Change(int id, string name, string description, int ratingid, string imagefilename, string embeddedimage) {
			bool ret = false;
			DataRow dataRow = Find(id);
			if (dataRow != null) {
				zalteRexSystemUserDAO_Handler dbHandler = new zalteRexSystemUserDAO_Handler();
				ret = dbHandler.SetField(currentDataTable, dataRow, FIELD_PROJECTNAME, name);
				if (ret) {
					ret = dbHandler.SetField(currentDataTable, dataRow, FIELD_PROJECTDESCRIPTION, description);
				}
				if (ret) {
					ret = dbHandler.SetField(currentDataTable, dataRow, FIELD_PROJECTRATINGID, ratingid);
				}
				if (ret) {
					ret = dbHandler.SetField(currentDataTable, dataRow, FIELD_PROJECTIMAGEFILENAME, imagefilename);
				}
				if (ret) {
					ret = dbHandler.SetField(currentDataTable, dataRow, FIELD_PROJECTEMBEDDEDIMAGE, embeddedimage);
				}
				if (ret) {
					// The timestamp is written last, so it changes only if all the earlier fields
					// were set.
					ret = dbHandler.SetField(currentDataTable, dataRow, FIELD_PROJECTLASTUPDATED, DateTime.Now);
				}
				dbHandler = null;
			}
			else {
				ret = Add(name, description, ratingid, imagefilename, embeddedimage);
			}
			return ret;
		}

		public bool Remove(DataTable dataTable, int id) {
			bool ret = false;
			this.currentDataTable = dataTable;
			ret = Remove(id);
			return ret;
		}

		/// <summary>
		/// Marks the row deleted and sets its change code to DELETE instead of removing it from the
		/// table. The result reflects only the second SetField, and it is false when no row has the
		/// id.
		/// </summary>
		public bool Remove(int id) {
			bool ret = false;
			DataRow dataRow = Find(id);
			if (dataRow != null) {
				zalteRexSystemUserDAO_Handler dbHandler = new zalteRexSystemUserDAO_Handler();
				ret = dbHandler.SetField(currentDataTable, dataRow, FIELD_PROJECTISDELETED, true);
				ret = dbHandler.SetField(currentDataTable, dataRow, FIELD_PROJECTCHANGECODE, "DELETE");
				dbHandler = null;
			}
			return ret;
		}

		public bool Remove(DataTable dataTable, string name) {
			bool ret = false;
			this.currentDataTable = dataTable;
			ret = Remove(name);
			return ret;
		}

		/// <summary>
		/// Marks the row found by name as deleted; unlike Remove(int), it leaves the change code
		/// untouched.
		/// </summary>
		public bool Remove(string name) {
			bool ret = false;
			DataRow dataRow = Find(name);
			if (dataRow != null) {
				zalteRexSystemUserDAO_Handler dbHandler = new zalteRexSystemUserDAO_Handler();
				ret = dbHandler.SetField(currentDataTable, dataRow, FIELD_PROJECTISDELETED, true);
				dbHandler = null;
			}
			return ret;
		}

		/// <summary>
		/// On the first call, or while the counter is still 0, it seeds nextID from the highest ID
		/// in currentDataTable. Every call then replaces nextID with
		/// UserProjects.GetNextID(nextID). If the table's highest ID is 10, the first call passes
		/// 10, and each later call passes whatever the previous call returned, without rereading
		/// the table.
		/// </summary>
		public int GetNextID() {
			if (nextID == 0) {
				zalteRexSystemUserDAO_Handler dbHandler = new zalteRexSystemUserDAO_Handler();
				nextID = dbHandler.GetCurrentHighestID(currentDataTable, FIELD_PROJECTID);
				dbHandler = null;
			}
			UserProjects uUser = new UserProjects();
			nextID = uUser.GetNextID(nextID);
			uUser = null;
			return nextID;
		}

	}
}
