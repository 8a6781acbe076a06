using System;
using System.Data.OleDb;
using System.Data;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.DALController;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO
{
	/// <summary>
	/// Provides access to all ZALMEREX data (MS Access data);
	/// 
	/// This class is used to manage the list of keywords
	/// available to the modules managed by easyEmbFile
	/// 
	/// </summary>
	public class Keywords
	{
		#region variables declared locally
		// properties of the class
		public DataTable currentDataTable;

		#region variables contained in all collection
		/// <summary>
		/// These names must match the tables, columns and stored procedures in the database
		/// exactly, since they are passed straight into queries, Select filters and column lookups.
		/// </summary>
		public readonly string TABLE_NAME = "KEYWORD";
		public readonly string PLURAL_TABLE_NAME = "KEYWORDS";
		public readonly string MODULEKEYWORDS_TABLE_NAME = "MODULEKEYWORD";
		public readonly string MODULE_TABLE_NAME = "MODULE";

		// fields from static database
		public readonly string FIELD_KEYWORDID = "KEYWORDID";
		public readonly string FIELD_KEYWORDNAME = "KEYWORDNAME";
		public readonly string FIELD_KEYWORDLASTUPDATED = "KEYWORDLASTUPDATED";
		public readonly string FIELD_KEYWORDISDELETED = "KEYWORDISDELETED";
		public readonly string FIELD_KEYWORDCHANGECODE = "CHANGECODE";
		public readonly string FIELD_MODULEKEYWORDMODULEID = "MODULEKEYWORDMODULEID";
		public readonly string FIELD_MODULEKEYWORDKEYWORDID = "MODULEKEYWORDKEYWORDID";
		public readonly string FIELD_KEYWORDMODULEID = "KEYWORDMODULEID";

		// stored procedure for database transactions
		public readonly string SP_SELECT = "KEYWORD_SELECT";
		public readonly string SP_SELECT_ALL = "KEYWORD_SELECT_ALL";
		public readonly string SP_SELECT_BYNAME = "KEYWORD_SELECT_BYNAME";
		public readonly string SP_SELECT_BYMODULE = "KEYWORD_SELECT_BYMODULE";
		public readonly string SP_INSERT = "KEYWORD_INSERT";
		public readonly string SP_UPDATE = "KEYWORD_UPDATE";
		public readonly string SP_DELETE = "KEYWORD_DELETE";
		
		// fields from query
		public readonly int KEYWORDID_INDEX = 0;
		public readonly int KEYWORDNAME_INDEX = 1;
		public readonly int KEYWORDLASTUPDATED_INDEX = 2;
		public readonly int KEYWORDISDELETED_INDEX = 3;
		public readonly int KEYWORDCHANGECODE_INDEX = 4;

		// parameter names
		public readonly string KEYWORDID_PARAMETERNAME = "@KeywordID";
		public readonly string KEYWORDNAME_PARAMETERNAME = "@KeywordName";
		public readonly string KEYWORDLASTUPDATED_PARAMETERNAME = "@KeywordLastUpdated";
		public readonly string KEYWORDISDELETED_PARAMETERNAME = "@KeywordIsDeleted";
		public readonly string KEYWORDCHANGECODE_PARAMETERNAME = "@KeywordChangeCode";
		public readonly string MODULEKEYWORDMODULEID_PARAMETERNAME = "@ModuleKeywordModuleID";
		#endregion

		/// <summary>
		/// Zero means no id has been handed out yet, so the first GetNextID call reads the highest
		/// id from the current table.
		/// </summary>
		private int nextID = 0;
		#endregion

		// methods of the class
		#region constructors
		public Keywords()
		{
			
		}
		#endregion
		
		#region public methods

		/// <summary>
		/// Loads all KEYWORDs
		/// </summary>
		public DataTable Load()
		{
			// create return value
			DataTable ReturnValue;

			// create DAO handle
			easyEmbFileSystemUserDAO_Handler DAO_Handler = new easyEmbFileSystemUserDAO_Handler();

			// load all keywords
			ReturnValue = DAO_Handler.GetSystemDataTable(SP_SELECT_ALL, null, TABLE_NAME);

			if (ReturnValue != null)
			{
				UserKeywords ClassInstance = new UserKeywords();
				ReturnValue = ClassInstance.Load(ReturnValue);
				ReturnValue.TableName = TABLE_NAME;
				currentDataTable = ReturnValue;
				// AcceptChanges marks every loaded row unchanged, so a later Save only sends rows
				// added or edited after this point.
				currentDataTable.AcceptChanges();
				ClassInstance = null;
			}

			// destroy objects
			DAO_Handler = null;

			// send back return value
			return ReturnValue;
		}

		/// <summary>
		/// Loads KEYWORD that ID matches specified ID
		/// </summary>
		public DataTable Load(int id)
		{
			// create return value
			DataTable ReturnValue;

			// create DAO handle
			easyEmbFileSystemUserDAO_Handler DAO_Handler = new easyEmbFileSystemUserDAO_Handler();
			
			// create parameter list
			OleDbParameter [] ParameterList = new OleDbParameter[1];
			OleDbParameter Parameter = new OleDbParameter(KEYWORDID_PARAMETERNAME, id);
			ParameterList[KEYWORDID_INDEX] = Parameter;
			
			// load element
			ReturnValue = DAO_Handler.GetSystemDataTable(SP_SELECT, ParameterList, TABLE_NAME);
			
			if (ReturnValue != null)
			{
				UserKeywords ClassInstance = new UserKeywords();
				// The raw table is passed through UserKeywords before being kept, and the returned
				// table replaces the raw one.
				ReturnValue = ClassInstance.Load(ReturnValue, id);
				ReturnValue.TableName = TABLE_NAME;
				currentDataTable = ReturnValue;
				currentDataTable.AcceptChanges();
				ClassInstance = null;
			}

			// destroy objects
			DAO_Handler = null;

			// send back return value
			return ReturnValue;
		}
		
		/// <summary>
		/// Loads KEYWORD that name matches specified name
		/// </summary>
		public DataTable Load(string name)
		{
			// create return value
			DataTable ReturnValue;

			// create DAO handle
			easyEmbFileSystemUserDAO_Handler DAO_Handler = new easyEmbFileSystemUserDAO_Handler();
			CommonFormatFunctions FormatHandler = new CommonFormatFunctions();
			
			// create parameter list
			OleDbParameter [] ParameterList = new OleDbParameter[1];
			OleDbParameter Parameter = new OleDbParameter(KEYWORDNAME_PARAMETERNAME, FormatHandler.FormatStringForSave(name));
			// Slot 0 of the array is used here even though the parameter is the name, because the
			// array holds a single parameter.
			ParameterList[KEYWORDID_INDEX] = Parameter;
			
			// load element
			ReturnValue = DAO_Handler.GetSystemDataTable(SP_SELECT_BYNAME, ParameterList, TABLE_NAME);
			
			if (ReturnValue != null)
			{
				UserKeywords ClassInstance = new UserKeywords();
				ReturnValue = ClassInstance.Load(ReturnValue, name);
				ReturnValue.TableName = TABLE_NAME;
				currentDataTable = ReturnValue;
				currentDataTable.AcceptChanges();
				ClassInstance = null;
			}

			// destroy objects
			DAO_Handler = null;
			FormatHandler = null;

			// send back return value
			return ReturnValue;
		}

		/// <summary>
		/// Loads all KEYWORDs that belong to specified module
		/// </summary>
		public DataTable LoadByModule(int moduleid)
		{
			// create return value
			DataTable ReturnValue;

			// create DAO handle
			easyEmbFileSystemUserDAO_Handler DAO_Handler = new easyEmbFileSystemUserDAO_Handler();
			
			// create parameter list
			OleDbParameter [] ParameterList = new OleDbParameter[1];
			OleDbParameter Parameter = new OleDbParameter(MODULEKEYWORDMODULEID_PARAMETERNAME, moduleid);
			ParameterList[KEYWORDID_INDEX] = Parameter;
			
			// load element
			ReturnValue = DAO_Handler.GetSystemDataTable(SP_SELECT_BYMODULE, ParameterList, TABLE_NAME);
			
			if (ReturnValue != null)
			{
				UserKeywords ClassInstance = new UserKeywords();
				ReturnValue = ClassInstance.LoadByModule(ReturnValue, moduleid);
				ReturnValue.TableName = TABLE_NAME;
				// Unlike the other loads, AcceptChanges runs before the table is stored, but the
				// end state is the same.
				ReturnValue.AcceptChanges();
				currentDataTable = ReturnValue;
				ClassInstance = null;
			}

			// destroy objects
			DAO_Handler = null;

			// send back return value
			return ReturnValue;
		}

		/// <summary>
		/// Saves KEYWORD
		/// </summary>
		public bool Save()
		{
			// create return value
			bool ReturnValue = false;

			// save user KEYWORD
			UserKeywords ClassInstance = new UserKeywords();
			ReturnValue = ClassInstance.Save(currentDataTable);
			ClassInstance = null;

			// send back return value
			return ReturnValue;		
		}

		/// <summary>
		/// Saves KEYWORD
		/// </summary>
		public bool Save(DataTable dataTable)
		{
			// create return value
			bool ReturnValue = false;
		
			// The passed table becomes the current one, so later Find, Add and Save calls on this
			// instance work on it.
			currentDataTable = dataTable;
			ReturnValue = Save();

			// send back return value
			return ReturnValue;		
		}

		/// <summary>
		/// Finds KEYWORD with specified ID
		/// </summary>
		public DataRow Find(DataTable dataTable, int id)
		{
			currentDataTable = dataTable;
			DataRow ReturnValue = Find(id);

			// send back return value
			return ReturnValue;
		}

		/// <summary>
		/// Finds KEYWORD with specified ID
		/// </summary>
		public DataRow Find(int id)
		{
			// create return value
			DataRow ReturnValue = null;
			DataRow [] SelectedRows;

			// check to see if anything is loaded in current data table
			if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
			{
				// Only the one keyword is loaded here, so the current table then holds just that
				// row rather than the whole list.
				currentDataTable = Load(id);
			}

			// perform select
			SelectedRows = currentDataTable.Select("Convert(" + FIELD_KEYWORDID + ", 'System.Int32') = " + id);

			if (SelectedRows != null)
			{
				if (SelectedRows.Length > 0)
				{
					// Only the first match is returned; if ids repeat, the other rows are ignored.
					ReturnValue = SelectedRows[0];
				}
			}

			// send back return value
			return ReturnValue;

		}

		/// <summary>
		/// Finds KEYWORD with name
		/// </summary>
		public DataRow Find(DataTable dataTable, string name)
		{
			currentDataTable = dataTable;
			DataRow ReturnValue = Find(name);

			// send back return value
			return ReturnValue;
		}

		/// <summary>
		/// Finds KEYWORD with name
		/// </summary>
		public DataRow Find(string name)
		{
			// create return value
			DataRow ReturnValue = null;

			// check to see if anything is loaded in current data table
			if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
			{
				currentDataTable = Load();
			}
			
			// use data access object handler other find method
			easyEmbFileSystemUserDAO_Handler DAO_Handler = new easyEmbFileSystemUserDAO_Handler();
			
			// find element
			ReturnValue = DAO_Handler.Find(currentDataTable, name, FIELD_KEYWORDNAME);
			
			// destroy objects
			DAO_Handler = null;

			// send back return value
			return ReturnValue;
		}

		/// <summary>
		/// Finds KEYWORD with name
		/// </summary>
		public DataRow Find(DataTable dataTable, int moduleid, string name)
		{
			currentDataTable = dataTable;
			DataRow ReturnValue = Find(moduleid, name);

			// send back return value
			return ReturnValue;
		}

		/// <summary>
		/// Finds Keyword for specified name
		/// </summary>
		public DataRow Find(int moduleid, string name)
		{
			DataRow ReturnValue = null;

			// check to see if anything is loaded in current data table
			if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
			{
				// Loads only the keywords of this module, so the name search is limited to that
				// module when nothing was loaded before.
				currentDataTable = LoadByModule(moduleid);
			}

			// check for specified character
			string seperator = "'";
			
			// replace any strings that are there
			if (name.Contains(seperator)) name = name.Replace(seperator, seperator + seperator);
		
			// An exact, whole-name match; a null name throws at the Contains call above.
			DataRow [] SelectedRows = currentDataTable.Select(FIELD_KEYWORDNAME + " = '" + name + "'");
			
			if (SelectedRows != null)
			{
				if (SelectedRows.Length > 0)
				{
					ReturnValue = SelectedRows[0];
				}
			}

            // send back return value
			return ReturnValue;
	
		}
		
		/// <summary>
		/// Finds KEYWORDs that start with name
		/// </summary>
		public DataRow[] FindLike(DataTable dataTable, int moduleid, string name)
		{
			currentDataTable = dataTable;
			DataRow[] ReturnValue = FindLike(moduleid, name);

			// send back return value
			return ReturnValue;
		}

		/// <summary>
		/// Finds KEYWORDs that are like the one for specified name
		/// </summary>
		public DataRow[] FindLike(int moduleid, string name)
		{
			DataRow[] ReturnValue = null;

			// check to see if anything is loaded in current data table
			if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
			{
				currentDataTable = LoadByModule(moduleid);
			}

			// check for specified character
			string seperator = "'";
			
			// replace any strings that are there
			if (name.Contains(seperator)) name = name.Replace(seperator, seperator + seperator);
		
			// Matches names that start with the given text, for example "web" finds "web" and
			// "website"; % and * in the name are not escaped and act as wildcards.
			ReturnValue = currentDataTable.Select(FIELD_KEYWORDNAME + " LIKE '" + name + "%'");

            // send back return value
			return ReturnValue;
	
		}
		
		/// <summary>
		/// Finds KEYWORD with isdeleted value
		/// </summary>
		public DataRow [] Find(DataTable dataTable, bool isDeleted)
		{
			currentDataTable = dataTable;
			DataRow [] ReturnValue = Find(isDeleted);

			// send back return value
			return ReturnValue;
		}

		/// <summary>
		/// Finds KEYWORD with isdeleted value
		/// </summary>
		public DataRow [] Find(bool isDeleted)
		{
			// create return value
			DataRow [] ReturnValue;

			// check to see if anything is loaded in current data table
			if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
			{
				currentDataTable = Load();
			}
			
			// Converting to Boolean lets the flag compare whatever type it was stored as; the bool
			// prints as True or False in the filter.
			string SelectString = "Convert(" + FIELD_KEYWORDISDELETED + ", 'System.Boolean') = " + isDeleted;
			
			ReturnValue = currentDataTable.Select(SelectString);

			// send back return value
			return ReturnValue;
		}


		/// <summary>
		/// Adds new keyword to list of keywords
		/// </summary>
		public bool Add(DataTable dataTable, int moduleid, string name)
		{
			// create return variable
			bool ReturnValue = false;

			// set passed value of data table
			this.currentDataTable = dataTable;
		
			// add new keyword to this data table
			ReturnValue = Add(moduleid, name);

			// send back return value
			return ReturnValue;		

		}
		
		/// <summary>
		/// Adds a new keyword to list
		/// </summary>
		public bool Add(int moduleid, string name)
		{
			// create return variable
			bool ReturnValue = false;

			// check to see if anything is loaded in current data table
			if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
			{
				currentDataTable = Load();
			}

			// The new row is stamped with ChangeCode "ADD" and the current time so the save step
			// can tell it is new.
			DataRow NewRow = currentDataTable.NewRow();
			// The id is taken before the row is added, so a failed add still uses up that id.
			int newid = GetNextID();
			NewRow[FIELD_KEYWORDID] = newid;
			NewRow[FIELD_KEYWORDNAME] = name;
			NewRow[FIELD_KEYWORDLASTUPDATED] = DateTime.Now;
			NewRow[FIELD_KEYWORDISDELETED] = false;
			NewRow[FIELD_KEYWORDCHANGECODE] = "ADD";
			// The module id is only written when the loaded table has that column, as tables from
			// LoadByModule do.
			if (currentDataTable.Columns.Contains(FIELD_MODULEKEYWORDMODULEID)) NewRow[FIELD_MODULEKEYWORDMODULEID] = moduleid;

			try
			{
                currentDataTable.Rows.Add(NewRow);
				ReturnValue = true;
			}

			catch (Exception ex)
			{
				string Message = ex.Message;
				string Stack = ex.StackTrace;
				ReturnValue = false;
			}

			// add new keyword to sets
			ReturnValue = AddModuleKeyword(moduleid, newid);

			// send back return value
			return ReturnValue;		
		}

		/// <summary>
		/// Links the keyword to the module by loading the whole module-keyword table, adding one
		/// link and saving it at once; only the Save result is returned.
		/// </summary>
		private bool AddModuleKeyword(int moduleid, int keywordid)
		{
			// create return variable
			bool ReturnValue = false;

			ModuleKeywords ClassInstance = new ModuleKeywords();
			DataTable DataTable = ClassInstance.Load();
			if (DataTable != null)
			{
				ReturnValue = ClassInstance.Add(DataTable, moduleid, keywordid);
                ReturnValue = ClassInstance.Save();
			}

			ClassInstance = null;

			// send back return value
			return ReturnValue;	
		}

		/// <summary>
		/// Changes the KEYWORD for a specified ID
		/// </summary>
		public bool Change(DataTable dataTable, int id, int moduleid, string name)
		{
			// create return variable
			bool ReturnValue = false;

			// set passed value of data table
			this.currentDataTable = dataTable;
		
			// change keyword in this data table
			ReturnValue = Change(id, moduleid, name);

			// send back return value
			return ReturnValue;		

		}
		
		/// <summary>
		/// Changes the KEYWORD for a specified ID
		/// </summary>
		public bool Change(int id, int moduleid, string name)
		{
			// create return value
			bool ReturnValue = false;

			// find existing
			DataRow Row = Find(id);

			if (Row != null)
			{
				easyEmbFileSystemUserDAO_Handler DAO_Handler = new easyEmbFileSystemUserDAO_Handler();
				// Only the name is changed; moduleid is accepted but not used here.
				ReturnValue = DAO_Handler.SetField(currentDataTable, Row, FIELD_KEYWORDNAME, name);
				DAO_Handler = null;
			}

			// send back return value
			return ReturnValue;
		}
		
		/// <summary>
		/// Removes the Keyword that has specified ID
		/// </summary>
		public bool Remove(DataTable dataTable, int id)
		{
			// create return variable
			bool ReturnValue = false;

			// set passed value of data table
			this.currentDataTable = dataTable;
		
			// remove current
			ReturnValue = Remove(id);

			// send back return value
			return ReturnValue;
		}

		/// <summary>
		/// Removes the Keyword that has specified ID
		/// </summary>
		public bool Remove(int id)
		{
			// create return value
			bool ReturnValue = false;

			// find existing
			DataRow Row = Find(id);

			if (Row != null)
			{
				easyEmbFileSystemUserDAO_Handler DAO_Handler = new easyEmbFileSystemUserDAO_Handler();
				// A soft delete: the row stays in the table with its deleted flag set to true.
				ReturnValue = DAO_Handler.SetField(currentDataTable, Row, FIELD_KEYWORDISDELETED, true);
				DAO_Handler = null;
			}

			// send back return value
			return ReturnValue;
		}

		/// <summary>
		/// Removes the Keyword that that matches specified name
		/// </summary>
		public bool Remove(DataTable dataTable, string name)
		{
			// create return variable
			bool ReturnValue = false;

			// set passed value of data table
			this.currentDataTable = dataTable;
		
			// remove current
			ReturnValue = Remove(name);

			// send back return value
			return ReturnValue;
		}

		/// <summary>
		/// Removes the Keyword that matches specified name
		/// </summary>
		public bool Remove(string name)
		{
			// create return value
			bool ReturnValue = false;

			// find existing
			DataRow Row = Find(name);

			// The lookup by name searches the whole keyword list, not one module, and removes the
			// first match only.
			if (Row != null)
			{
				easyEmbFileSystemUserDAO_Handler DAO_Handler = new easyEmbFileSystemUserDAO_Handler();
				ReturnValue = DAO_Handler.SetField(currentDataTable, Row, FIELD_KEYWORDISDELETED, true);
				DAO_Handler = null;
			}

			// send back return value
			return ReturnValue;
		}
		
		/// <summary>
		/// Gets the next available ID
		/// </summary>
		public int GetNextID()
		{
			// The highest id is read from the table once per instance; later calls just keep
			// counting up from the stored value.
			if (nextID == 0)
			{
				easyEmbFileSystemUserDAO_Handler DAO_Handler = new easyEmbFileSystemUserDAO_Handler();
				// Uses whatever table is current at that moment, so a table holding one keyword or
				// one module can give a lower start than the full list.
				nextID = DAO_Handler.GetCurrentHighestID(currentDataTable, FIELD_KEYWORDID);
				DAO_Handler = null;
			}

			UserKeywords ClassInstance = new UserKeywords();
			// UserKeywords works out the next id from the last one handed out, and the result is
			// kept for the next call.
			nextID = ClassInstance.GetNextID(nextID);
			ClassInstance = null;
			
			return nextID;
		}
		#endregion
	}
}
