using System;
using System.Data;

namespace QuanoLix.easySuite.UpdateDAO
{
	/// <summary>
	/// A Data Access Class for the use of loading and finding <FileName> information.
	/// </summary>
	public class FileNames
	{
		#region Variables
		
		// The datatable to store fileName information
		public DataTable currentDataTable = null;

		// Table that will be affected
		public readonly string TABLE_NAME = "FILENAME";
		public readonly string PLURAL_TABLE_NAME = "FILENAMES";
		// Fields of this table
		public readonly string FIELD_FILENAMEID = "FILENAMEID";
		public readonly string FIELD_FILENAMENAME = "NAME";
		public readonly string FIELD_FILENAMEVALUE = "VALUE";

		#endregion
		#region Constructor(s)

		public FileNames()
		{}

		#endregion
		#region Load, Search and Save methods

		/// <summary>
		/// Load all <FileName> information.
		/// </summary>
		public DataTable Load()
		{
			easySuiteUpdateDAO_Handler dao = new easySuiteUpdateDAO_Handler();
			string mainSql = dao.SQLSCRIPT_SELECT + FIELD_FILENAMEID + dao.SQLSCRIPT_FIELDDELIMITER + FIELD_FILENAMENAME
							+ dao.SQLSCRIPT_FIELDDELIMITER + FIELD_FILENAMEVALUE + " " + dao.SQLSCRIPT_FROM + TABLE_NAME;
			// FILENAME entries are read from the system database, not from the user database used
			// by FavoriteThreads.
			DataTable dataTable = dao.GetSystemDataTable(mainSql, TABLE_NAME);
			dataTable.TableName = TABLE_NAME;

			this.currentDataTable = dataTable;
			// AcceptChanges marks every loaded row Unchanged, so nothing loaded here counts as a
			// pending edit.
			this.currentDataTable.AcceptChanges();

			dao = null;
			return dataTable;
		}
		/// <summary>
		/// Load <FileName> information in the database.
		/// </summary>
		/// <param name="id">The ID of the <FileName>.</param>
		public DataTable Load(int id)
		{
			easySuiteUpdateDAO_Handler dao = new easySuiteUpdateDAO_Handler();
			string mainSql = dao.SQLSCRIPT_SELECT + FIELD_FILENAMEID + dao.SQLSCRIPT_FIELDDELIMITER + FIELD_FILENAMENAME
				+ dao.SQLSCRIPT_FIELDDELIMITER + FIELD_FILENAMEVALUE + " " + dao.SQLSCRIPT_FROM + TABLE_NAME 
				+ " " + dao.SQLSCRIPT_WHERE + FIELD_FILENAMEID + " = " + id;
			// Unlike Load(), this overload leaves the table name as the handler set it.
			DataTable dataTable = dao.GetSystemDataTable(mainSql, TABLE_NAME);

			this.currentDataTable = dataTable;
			this.currentDataTable.AcceptChanges();

			dao = null;
			return dataTable;
		}
		/// <summary>
		/// Load <FileName> information in the database.
		/// </summary>
		/// <param name="name">The name of the <FileName>.</param>
		public DataTable Load(string name)
		{
			easySuiteUpdateDAO_Handler dao = new easySuiteUpdateDAO_Handler();
			// Single quotes are doubled so a name such as O'Brien stays inside the SQL string
			// literal. A null name becomes an empty string in the literal.
			string safeName = (name == null) ? null : name.Replace("'", "''");
			string mainSql = dao.SQLSCRIPT_SELECT + FIELD_FILENAMEID + dao.SQLSCRIPT_FIELDDELIMITER + FIELD_FILENAMENAME
				+ dao.SQLSCRIPT_FIELDDELIMITER + FIELD_FILENAMEVALUE + " " + dao.SQLSCRIPT_FROM + TABLE_NAME 
				+ " " + dao.SQLSCRIPT_WHERE + FIELD_FILENAMENAME + " = '" + safeName + "'";
			DataTable dataTable = dao.GetSystemDataTable(mainSql, TABLE_NAME);

			this.currentDataTable = dataTable;
			this.currentDataTable.AcceptChanges();

			dao = null;
			return dataTable;
		}
		
		
		/// <summary>
		/// Tries to find <FileName> from the <dataTable> with <id>. Returns null if not found.
		/// </summary>
		public DataRow Find(DataTable dataTable, int id)
		{
			this.currentDataTable = dataTable;
			DataRow selectedRow = this.Find(id);
			return selectedRow;
		}
		/// <summary>
		/// Tries to find <FileName> in the database with <id>. Returns null if not found.
		/// </summary>
		/// <param name="id">The ID of the <FileName>.</param>
		public DataRow Find(int id)
		{
			DataRow selectedRow = null;
			if(this.currentDataTable == null)
			{
				// With no table held, only this id is loaded. A later Find(string) on the same
				// object then searches just that one row.
				this.currentDataTable = this.Load(id);
			}
			if(this.currentDataTable.Columns.Contains(this.FIELD_FILENAMEID))
			{
				DataRow[] foundrows = this.currentDataTable.Select("Convert(" + this.FIELD_FILENAMEID + 
				                                                   ", 'System.Int32') = " + id);
				// Only the first match is returned. If the id column is missing or nothing
				// matches, null is returned.
				if(foundrows.Length > 0)
				{
					selectedRow = foundrows[0];
				}
			}
			return selectedRow;
		}

		/// <summary>
		/// Tries to find <FileName> from the <dataTable> with <name>. Returns null if not found.
		/// </summary>
		public DataRow Find(DataTable dataTable, string name)
		{
			this.currentDataTable = dataTable;
			DataRow selectedRow = this.Find(name);
			return selectedRow;
		}
		/// <summary>
		/// Tries to find <FileName> in the database with <name>. Returns null if not found.
		/// </summary>
		/// <param name="name">The name of the <FileName>.</param>
		public DataRow Find(string name)
		{
			DataRow selectedRow = null;

			if(this.currentDataTable == null)
			{
				// With no table held, all entries are loaded, because the name search runs in
				// memory through the handler and not in SQL.
				this.currentDataTable = this.Load();
			}
			easySuiteUpdateDAO_Handler dao = new easySuiteUpdateDAO_Handler();
			selectedRow = dao.Find(this.currentDataTable, name, this.FIELD_FILENAMENAME);
			dao = null;
			return selectedRow;
		}

		#endregion
	}
}
