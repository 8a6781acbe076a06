/*
 * Loads, looks up, adds, edits and flags user rows in an in-memory DataTable that stands for the
 * USER database table, and hands that table off to be saved. All methods share one
 * currentDataTable. The Load overloads replace it, and the overloads that take a DataTable
 * argument overwrite it before delegating. Find, Add and Exists fill it with a full Load when it
 * is still null. Query text and row lookups come from easySuiteUpdateDAO_Handler, while UserUsers
 * does the actual persisting.
 */
using System;
using System.Data;

using QuanoLix.easySuite.UpdateDAO;

namespace QuanoLix.easySuite.UpdateDAO
{
	/// <summary>
	/// Summary description for Users.
	/// </summary>
	public class Users
	{


		//////////////////////////////////////////////////////////////////////////
		///		This is where the database field information is stored
		//////////////////////////////////////////////////////////////////////////
		#region Declaration

		public DataTable currentDataTable;
		
		/// <summary>
		/// Used both as the SQL table name in the generated SELECT and as the TableName given to
		/// every loaded DataTable.
		/// </summary>
		public readonly string TABLE_NAME="USER";
		public readonly string PLURAL_TABLE_NAME="USERS";

		public readonly string FIELD_USERNAME="USERNAME";
		public readonly string FIELD_USEREMAIL="USEREMAIL";
		public readonly string FIELD_USERCOMPANY="USERCOMPANY";
		public readonly string FIELD_USERADDRESS="USERADDRESS";
		public readonly string FIELD_USERCITY="USERCITY";
		public readonly string FIELD_USERSTATE="USERSTATE";
		public readonly string FIELD_USERZIP="USERZIP";
		public readonly string FIELD_USERCOUNTRY="USERCOUNTRY";
		public readonly string FIELD_USERPHONE="USERPHONE";
		public readonly string FIELD_USERPURCHASEDFROM="USERPURCHASEDFROM";
		public readonly string FIELD_USERCOMPUTERNAME="USERCOMPUTERNAME";
		/// <summary>
		/// Left out of getMainSelectScript's column list; only Remove writes it.
		/// </summary>
		public readonly string FIELD_USERISDELETED="USERISDELETED";
	
		#endregion


		#region Constructor

		public Users()
		{
		}

		#endregion

		#region Load the data table: Load

		/// <summary>
		/// This function loads the data from Database into the DataTable. It selects all the data of the table from the database.
		/// <USAGE>Load()</USAGE>
		/// </summary>
		public DataTable Load()
		{
			UpdateDAO.easySuiteUpdateDAO_Handler updateDAO=new UpdateDAO.easySuiteUpdateDAO_Handler();

			string sqlScript=this.getMainSelectScript();

			// The full query is the SELECT script, plus a WHERE clause in Load(name), passed to
			// the handler along with the table name.
			DataTable aDataTable = updateDAO.GetUserDataTable(sqlScript,TABLE_NAME);

			// Set again after the handler returns, so the table is named TABLE_NAME whatever name
			// the handler gave it.
			aDataTable.TableName=TABLE_NAME;

			currentDataTable=aDataTable;

			// Marks every loaded row Unchanged, so the row states left on the table reflect only
			// edits made afterwards through Add, Change or Remove.
			currentDataTable.AcceptChanges();

			updateDAO=null;

			return aDataTable;
		}

		#endregion

		#region Load the data table by USERNAME: Load(name)
		public DataTable Load(string name)
		{
			easySuiteUpdateDAO_Handler updateDAO=new easySuiteUpdateDAO_Handler();

			string sqlScript=this.getMainSelectScript();

			DataTable aDataTable;

			// Doubling single quotes keeps a name inside the SQL string literal; for example
			// O'Neil becomes O''Neil. A null name stays null, and concatenation turns it into an
			// empty string, so the filter becomes USERNAME = ''.
			string safeName=(name==null) ? null : name.Replace("'","''");

			// Relies on getMainSelectScript ending with a space so the WHERE keyword from the
			// handler follows the bracketed table name directly.
			sqlScript=sqlScript+updateDAO.SQLSCRIPT_WHERE+FIELD_USERNAME+" = '"+safeName+"'";

			aDataTable = updateDAO.GetUserDataTable(sqlScript,TABLE_NAME);

			aDataTable.TableName=TABLE_NAME;

			currentDataTable=aDataTable;

			currentDataTable.AcceptChanges();

			updateDAO=null;

			return aDataTable;
		}

		#endregion

		#region Get the SQL SELECT script:getMainSelectScript
		private string getMainSelectScript()
		{
			UpdateDAO.easySuiteUpdateDAO_Handler updateDAO=new UpdateDAO.easySuiteUpdateDAO_Handler();

			// Builds SELECT with the eleven user columns joined by the handler's delimiter, then
			// FROM and the bracketed table name. A space is added before FROM and after the
			// closing bracket so callers can append a clause.
			string sqlScript=updateDAO.SQLSCRIPT_SELECT+
				FIELD_USERNAME+
				updateDAO.SQLSCRIPT_FIELDDELIMITER+
				FIELD_USEREMAIL+
				updateDAO.SQLSCRIPT_FIELDDELIMITER+
				FIELD_USERCOMPANY+
				updateDAO.SQLSCRIPT_FIELDDELIMITER+
				FIELD_USERADDRESS+
				updateDAO.SQLSCRIPT_FIELDDELIMITER+
				FIELD_USERCITY+
				updateDAO.SQLSCRIPT_FIELDDELIMITER+
				FIELD_USERSTATE+
				updateDAO.SQLSCRIPT_FIELDDELIMITER+
				FIELD_USERZIP+
				updateDAO.SQLSCRIPT_FIELDDELIMITER+
				FIELD_USERCOUNTRY+
				updateDAO.SQLSCRIPT_FIELDDELIMITER+
				FIELD_USERPHONE+
				updateDAO.SQLSCRIPT_FIELDDELIMITER+
				FIELD_USERPURCHASEDFROM+
				updateDAO.SQLSCRIPT_FIELDDELIMITER+
				FIELD_USERCOMPUTERNAME+
				" "+
				updateDAO.SQLSCRIPT_FROM+
				updateDAO.SQLSCRIPT_LEFT_BRACKET+
				TABLE_NAME+
				updateDAO.SQLSCRIPT_RIGHT_BRACKET+
				" ";


			updateDAO=null;

			return sqlScript;
		}
		#endregion


		#region Find a data row in a data table: Find
		public DataRow Find(DataTable dataTable, string name)
		{
			// Overwrites the shared table, so later calls without a table argument work on this
			// one.
			currentDataTable=dataTable;

			DataRow resultDataRow=Find(name);

			return resultDataRow;
		}

		public DataRow Find(string name)
		{
			DataRow resultDataRow=null;
			
			// Lazy fill: the first Find on a fresh instance loads every user from the database.
			if (currentDataTable==null)
			{
				currentDataTable=this.Load();
			}

			UpdateDAO.easySuiteUpdateDAO_Handler updateDAO=new UpdateDAO.easySuiteUpdateDAO_Handler();
			// Matching is done by the handler against the USERNAME column of the shared table.
			resultDataRow=updateDAO.Find(currentDataTable,name,FIELD_USERNAME);
			updateDAO=null;

			return resultDataRow;
		}
		#endregion

		#region Save the data table: Save
		public bool Save()
		{
			bool result=false;

			UserUsers users=new UserUsers();
			// Passes whatever currentDataTable holds, including null when nothing has been loaded
			// or assigned.
			result=users.Save(currentDataTable);
			users=null;

			return result;
		}

		public bool Save(DataTable dataTable)
		{
			bool result=false;
			// Replaces the shared table before saving it, so later calls on this instance use
			// dataTable.
			currentDataTable=dataTable;
			result=this.Save();
			return result;
		}
		#endregion


		#region Add a new data row to the data table: Add
		public bool Add(DataTable dataTable,string username,string useremail,string usercompany,string useraddress,string usercity,string userstate,string userzip,string usercountry,string userphone,string userpurchasedfrom,string usercomputername)
		{
			bool result=false;

			currentDataTable=dataTable;

			result =Add(username,useremail,usercompany,useraddress,usercity,userstate,userzip,usercountry,userphone,userpurchasedfrom,usercomputername);
			
			return result;
		}

		public bool Add(string username,string useremail,string usercompany,string useraddress,string usercity,string userstate,string userzip,string usercountry,string userphone,string userpurchasedfrom,string usercomputername)
		{
			bool result=false;

			// With no table yet, the new row is appended to a freshly loaded copy of all users.
			if (currentDataTable==null)
			{
				currentDataTable=Load();
			}

			// The row takes the table's schema. Each value below is written only if its column
			// exists, so a table with fewer columns still accepts the row and the missing fields
			// are silently dropped.
			DataRow newRow=currentDataTable.NewRow();

			if (currentDataTable.Columns.Contains(FIELD_USERNAME)) {
				newRow[FIELD_USERNAME]=username;
			}
			if (currentDataTable.Columns.Contains(FIELD_USEREMAIL)) {
				newRow[FIELD_USEREMAIL]=useremail;
			}
			if (currentDataTable.Columns.Contains(FIELD_USERCOMPANY)) {
				newRow[FIELD_USERCOMPANY]=usercompany;
			}
			if (currentDataTable.Columns.Contains(FIELD_USERADDRESS)) {
				newRow[FIELD_USERADDRESS]=useraddress;
			}
			if (currentDataTable.Columns.Contains(FIELD_USERCITY)) {
				newRow[FIELD_USERCITY]=usercity;
			}
			if (currentDataTable.Columns.Contains(FIELD_USERSTATE)) {
				newRow[FIELD_USERSTATE]=userstate;
			}
			if (currentDataTable.Columns.Contains(FIELD_USERZIP)) {
				newRow[FIELD_USERZIP]=userzip;
			}
			if (currentDataTable.Columns.Contains(FIELD_USERCOUNTRY)) {
				newRow[FIELD_USERCOUNTRY]=usercountry;
			}
			if (currentDataTable.Columns.Contains(FIELD_USERPHONE)) {
				newRow[FIELD_USERPHONE]=userphone;
			}
			if (currentDataTable.Columns.Contains(FIELD_USERPURCHASEDFROM)) {
				newRow[FIELD_USERPURCHASEDFROM]=userpurchasedfrom;
			}
			if (currentDataTable.Columns.Contains(FIELD_USERCOMPUTERNAME)) {
				newRow[FIELD_USERCOMPUTERNAME]=usercomputername;
			}

			// Rows.Add throws when the row breaks one of the table's constraints, such as a
			// duplicate key. That case is reported as false and the table is left without the row.
			try {
				currentDataTable.Rows.Add(newRow);

				result=true;
			}
			catch(Exception) {
				result=false;
			}

			return result;
		}
		#endregion
		
		#region Change a data row's information in the data tabe: Change
		public bool Change(DataTable dataTable,string username,string useremail,string usercompany,string useraddress,string usercity,string userstate,string userzip,string usercountry,string userphone,string userpurchasedfrom,string usercomputername)
		{
			bool result=false;

			currentDataTable=dataTable;

			result =Change(username,useremail,usercompany,useraddress,usercity,userstate,userzip,usercountry,userphone,userpurchasedfrom,usercomputername);
			
			return result;
		}


		public bool Change(string username,string useremail,string usercompany,string useraddress,string usercity,string userstate,string userzip,string usercountry,string userphone,string userpurchasedfrom,string usercomputername)
		{
			bool result=false;

			// Find may itself trigger a full Load when no table is set.
			DataRow theDataRow=Find(username);

			if (theDataRow==null) {
				// An unknown username is treated as an insert: the shared table is reloaded from
				// the database, which discards any unsaved edits in the previous one, and Add
				// appends the row.
				currentDataTable=this.Load();
				Add (username,useremail,usercompany,useraddress,usercity,userstate,userzip,usercountry,userphone,userpurchasedfrom,usercomputername);
			}
			else {
				UpdateDAO.easySuiteUpdateDAO_Handler updateDAO=new UpdateDAO.easySuiteUpdateDAO_Handler();

				// Each SetField runs only if the one before returned true. If, say, the email
				// update fails, USERNAME has already been written, the company through
				// computer-name fields keep their old values, and the method returns false.
				result=updateDAO.SetField(currentDataTable,theDataRow,FIELD_USERNAME,username);
				
				if (result) {
					result=updateDAO.SetField(currentDataTable,theDataRow,FIELD_USEREMAIL,useremail);
				}
				if (result) {
					result=updateDAO.SetField(currentDataTable,theDataRow,FIELD_USERCOMPANY,usercompany);
				}
				if (result) {
					result=updateDAO.SetField(currentDataTable,theDataRow,FIELD_USERADDRESS,useraddress);
				}
				if (result) {
					result=updateDAO.SetField(currentDataTable,theDataRow,FIELD_USERCITY,usercity);
				}
				if (result) {
					result=updateDAO.SetField(currentDataTable,theDataRow,FIELD_USERSTATE,userstate);
				}
				if (result) {
					result=updateDAO.SetField(currentDataTable,theDataRow,FIELD_USERZIP,userzip);
				}
				if (result) {
					result=updateDAO.SetField(currentDataTable,theDataRow,FIELD_USERCOUNTRY,usercountry);
				}
				if (result) {
					result=updateDAO.SetField(currentDataTable,theDataRow,FIELD_USERPHONE,userphone);
				}
				if (result) {
					result=updateDAO.SetField(currentDataTable,theDataRow,FIELD_USERPURCHASEDFROM,userpurchasedfrom);
				}
				if (result) {
					result=updateDAO.SetField(currentDataTable,theDataRow,FIELD_USERCOMPUTERNAME,usercomputername);
				}

				updateDAO=null;
			}
			return result;
		}
		
		#endregion

		#region Remove a data row from the data table: Remove
		public bool Remove(DataTable dataTable, string name)
		{
			bool result=false;

			currentDataTable=dataTable;

			result =Remove(name);
			
			return result;
		}

		public bool Remove(string name)
		{
			bool result=false;

			DataRow theDataRow=Find(name);
			if (theDataRow!=null) {
				UpdateDAO.easySuiteUpdateDAO_Handler updateDAO=new UpdateDAO.easySuiteUpdateDAO_Handler();
				// A soft delete: the row stays in the table and only its USERISDELETED flag is set
				// to true. An unknown name leaves result false.
				result=updateDAO.SetField(currentDataTable,theDataRow,FIELD_USERISDELETED,true);
				updateDAO=null;
			}
			return result;
		}
		#endregion




		#region Check whether a data row is in a data table: Exists
		public bool Exists(string name)
		{
			bool result=false;

			// Goes through Find, so checking a name on a fresh instance loads the whole user table
			// first.
			DataRow theDataRow=Find(name);
			
			if (theDataRow!=null) {
				result=true;
			}

			return result;
		}
		#endregion
	}
}
