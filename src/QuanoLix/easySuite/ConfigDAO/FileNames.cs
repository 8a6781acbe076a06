/*
 * Loads file-name rows through easySuiteConfigDAO_Handler stored procedures and looks them up by
 * ID or name. Each Load overload runs its own procedure, renames the result to TABLE_NAME, caches
 * it in currentDataTable and accepts changes. The Find overloads search that shared cache and load
 * it only when it is null or has neither columns nor rows. As a result, Find(name) after Load(id)
 * searches only the rows that load returned.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace QuanoLix.easySuite.ConfigDAO
{
	public class FileNames
	{
		/// <summary>
		/// This public cache is replaced by each non-null Load result and by the two-argument Find
		/// overloads.
		/// </summary>
		public DataTable currentDataTable;

		public readonly string	TABLE_NAME	= "FILENAME";
		public readonly string	PLURAL_TABLE_NAME = "FILENAMES";
		public readonly string	FIELD_FILENAMEID	= "FILENAMEID";
		public readonly string	FIELD_FILENAMENAME	= "NAME";
		public readonly string	FIELD_FILENAMEVALUE	= "VALUE";
		public readonly string	SP_SELECT	= "FILENAME_SELECT";
		public readonly string	SP_SELECT_ALL	= "FILENAME_SELECT_ALL";
		public readonly string	SP_SELECT_BYNAME	= "FILENAME_SELECT_BYNAME";

		/// <summary>
		/// These are slots in the parameter array, but each Load passes only one parameter, so only
		/// slot 0 is ever filled.
		/// </summary>
		public readonly int FILENAMEID_INDEX	= 0;
		public readonly int FILENAMENAME_INDEX	= 1;
		public readonly int FILENAMEVALUE_INDEX	= 2;
		public readonly string FILENAMEID_PARAMETERNAME		= "@FileNameID";
		public readonly string FILENAMENAME_PARAMETERNAME	= "@FileNameName";
		public readonly string FILENAMEVALUE_PARAMETERNAME	= "@FileNameValue";

		public	FileNames()
		{
		}

		public DataTable Load()
		{
			easySuiteConfigDAO_Handler da = new easySuiteConfigDAO_Handler();

			// The select-all procedure takes no parameters, so null is passed; if the call returns
			// null, the previous cache is kept.
			DataTable dt = da.GetSystemDataTable(SP_SELECT_ALL, null, TABLE_NAME);
			if (dt != null)
			{
				dt.TableName	= TABLE_NAME;
				currentDataTable = dt;
				// AcceptChanges marks every row as unchanged, so later change tracking starts from
				// the loaded state.
				currentDataTable.AcceptChanges();
			}

			da	= null;
			return dt;
		}

		public DataTable Load(int id)
		{
			easySuiteConfigDAO_Handler da = new easySuiteConfigDAO_Handler();

			OleDbParameter []pa	= new OleDbParameter[1];

			OleDbParameter p1 = new OleDbParameter(FILENAMEID_PARAMETERNAME, id);
			pa[FILENAMEID_INDEX]	= p1;

			DataTable dt = da.GetSystemDataTable(SP_SELECT, pa, TABLE_NAME);
			if (dt != null)
			{
				dt.TableName	= TABLE_NAME;
				currentDataTable = dt;
				currentDataTable.AcceptChanges();
			}

			da	= null;
			return dt;
		}

		public DataTable Load(string name)
		{
			easySuiteConfigDAO_Handler da = new easySuiteConfigDAO_Handler();

			OleDbParameter []pa	= new OleDbParameter[1];

			OleDbParameter p6 = new OleDbParameter(FILENAMENAME_PARAMETERNAME, name);
			// Slot 0 is the only slot in the single-element array, whichever index name is used to
			// reach it.
			pa[FILENAMEID_INDEX]	= p6;

			DataTable dt = da.GetSystemDataTable(SP_SELECT_BYNAME, pa, TABLE_NAME);
			if (dt != null)
			{
				dt.TableName	= TABLE_NAME;
				currentDataTable = dt;
				currentDataTable.AcceptChanges();
			}

			da	= null;
			return dt;
		}

		public DataRow Find(DataTable dataTable,int id)
		{
			// This overwrites the shared cache, so later one-argument Find calls search the
			// caller's table.
			this.currentDataTable	= dataTable;
			DataRow dr				= this.Find(id);
			return dr;
		}

		public DataRow Find(int id)
		{
			DataRow dr	= null;

			// A table that has columns but no rows counts as loaded, so it is not reloaded and the
			// lookup returns null.
			if (this.currentDataTable == null || (this.currentDataTable.Columns.Count == 0 && this.currentDataTable.Rows.Count == 0))
			{
				this.currentDataTable	= this.Load(id);
			}

			// Convert compares the ID column as an Int32 whatever its stored type; for example, id
			// 7 builds "Convert(FILENAMEID, 'System.Int32') = 7", and only the first match is
			// returned.
			DataRow[] drarr = this.currentDataTable.Select("Convert(" + FIELD_FILENAMEID + ", 'System.Int32') = " + id.ToString());

			if (drarr.Length > 0)
				dr	= drarr[0];

			return dr;
		}

		public DataRow Find(DataTable dataTable,string name)
		{
			this.currentDataTable	= dataTable;
			DataRow dr				= this.Find(name);
			return dr;
		}

		public DataRow Find(string name)
		{
			DataRow dr	= null;

			if (this.currentDataTable == null || (this.currentDataTable.Columns.Count == 0 && this.currentDataTable.Rows.Count == 0))
			{
				this.currentDataTable	= this.Load(name);
			}

			string singleQuote	= "'";
			// Doubling single quotes keeps a name such as it's from ending the filter's string
			// literal early: it becomes 'it''s'.
			if (name.IndexOf(singleQuote) > -1)
				name	= name.Replace(singleQuote, singleQuote + singleQuote);

			DataRow[] drarr = this.currentDataTable.Select(
				this.FIELD_FILENAMENAME + " = '" + name + "'"
				);

			if (drarr.Length > 0)
				dr	= drarr[0];

			return dr;
		}
	}
}
