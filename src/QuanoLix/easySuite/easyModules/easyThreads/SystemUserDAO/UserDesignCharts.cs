/*
 * Moves design chart records between an in-memory DataTable and database stored procedures,
 * reached through easyThreadsSystemUserDAO_Handler. The Load overloads fetch rows with a select
 * procedure and merge them into a caller's table. The Save overloads pick out changed rows and
 * route each through SaveData by its RowState to Create, Update or Delete. Create and Update first
 * call Exists, which goes through Find and so queries the database, and each hands over to the
 * other when the stored state does not match: an added row that is already stored gets updated,
 * and a modified row that is missing gets inserted. Update skips the write when IsChanged finds
 * every column's text equal to the stored row, and nextID is the only state GetNextID keeps
 * between calls.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO
{
	/// <summary>
	/// Each operation creates its own handler and format helper and drops them at the end, so an
	/// instance holds nothing between calls except nextID. The public readonly strings name the
	/// table, columns, procedures and parameters passed to the handler.
	/// </summary>
	public class UserDesignCharts
	{

		#region members

		public DataTable currentDataTable;

		public readonly string TABLE_NAME = "DESIGNCHART";
		public readonly string PLURAL_TABLE_NAME = "DESIGNCHARTS";

		public readonly string FIELD_DESIGNCHARTID = "CHARTID";
		public readonly string FIELD_DESIGNCHARTNAME = "CHARTNAME";
		public readonly string FIELD_DESIGNCHARTPATTERNNAME = "PATTERNNAME";
		public readonly string FIELD_DESIGNCHARTDESIGNEDBY = "DESIGNEDBY";
		public readonly string FIELD_DESIGNCHARTCOMPANY = "COMPANY";
		public readonly string FIELD_DESIGNCHARTCOPYRIGHT = "COPYRIGHT";
		public readonly string FIELD_DESIGNCHARTIMAGEFILENAME = "IMAGEFILENAME";
		public readonly string FIELD_DESIGNCHARTEMBEDDEDIMAGE = "EMBEDDEDIMAGE";
		public readonly string FIELD_DESIGNCHARTLASTUPDATED = "LASTUPDATED";
		public readonly string FIELD_DESIGNCHARTNOTES = "NOTES";
		public readonly string FIELD_DESIGNCHARTSORT = "SORT";
		public readonly string FIELD_DESIGNCHARTISDELETED = "ISDELETED";
		public readonly string FIELD_DESIGNCHARTFILEPATH = "FILEPATH";

		public readonly string SP_SELECT = "DESIGNCHART_SELECT";
		public readonly string SP_SELECT_ALL = "DESIGNCHART_SELECT_ALL";
		public readonly string SP_SELECT_BYNAME = "DESIGNCHART_SELECT_BYNAME";
		public readonly string SP_SELECT_MAXID = "DESIGNCHART_SELECT_MAXID";
		public readonly string SP_INSERT = "DESIGNCHART_INSERT";
		public readonly string SP_UPDATE = "DESIGNCHART_UPDATE";
		public readonly string SP_DELETE = "DESIGNCHART_DELETE";


		/// <summary>
		/// Slot positions in the OleDbParameter arrays built below; every one-parameter call puts
		/// its value in slot 0.
		/// </summary>
		public readonly int DESIGNCHARTID_INDEX = 0;
		public readonly int DESIGNCHARTNAME_INDEX = 1;
		public readonly int DESIGNCHARTPATTERNNAME_INDEX = 2;
		public readonly int DESIGNCHARTDESIGNEDBY_INDEX = 3;
		public readonly int DESIGNCHARTCOMPANY_INDEX = 4;
		public readonly int DESIGNCHARTCOPYRIGHT_INDEX = 5;
		public readonly int DESIGNCHARTIMAGEFILENAME_INDEX = 6;
		public readonly int DESIGNCHARTEMBEDDEDIMAGE_INDEX = 7;
		public readonly int DESIGNCHARTLASTUPDATED_INDEX = 8;
		public readonly int DESIGNCHARTNOTES_INDEX = 9;
		public readonly int DESIGNCHARTSORT_INDEX = 10;
		public readonly int DESIGNCHARTISDELETED_INDEX = 11;
		public readonly int DESIGNCHARTFILEPATH_INDEX = 12;

		/// <summary>
		/// Names given to each OleDbParameter built in this class.
		/// </summary>
		public readonly string DESIGNCHARTID_PARAMETERNAME = "@DesignChartID";
		public readonly string DESIGNCHARTNAME_PARAMETERNAME = "@DesignChartName";
		public readonly string DESIGNCHARTPATTERNNAME_PARAMETERNAME = "@DesignChartPatternName";
		public readonly string DESIGNCHARTDESIGNEDBY_PARAMETERNAME = "@DesignChartDesignedBy";
		public readonly string DESIGNCHARTCOMPANY_PARAMETERNAME = "@DesignChartCompany";
		public readonly string DESIGNCHARTCOPYRIGHT_PARAMETERNAME = "@DesignChartCopyright";
		public readonly string DESIGNCHARTIMAGEFILENAME_PARAMETERNAME = "@DesignChartImageFileName";
		public readonly string DESIGNCHARTEMBEDDEDIMAGE_PARAMETERNAME = "@DesignChartEmbeddedImage";
		public readonly string DESIGNCHARTLASTUPDATED_PARAMETERNAME = "@DesignChartLastUpdated";
		public readonly string DESIGNCHARTNOTES_PARAMETERNAME = "@DesignChartNotes";
		public readonly string DESIGNCHARTSORT_PARAMETERNAME = "@DesignChartSort";
		public readonly string DESIGNCHARTISDELETED_PARAMETERNAME = "@DesignChartIsDeleted";
		public readonly string DESIGNCHARTFILEPATH_PARAMETERNAME = "@DesignChartFilePath";

		/// <summary>
		/// Last value returned by the handler's GetNextID; it is passed back in on the next call,
		/// and GetNextID(int) overwrites it first.
		/// </summary>
		private int nextID = 0;

		#endregion

		#region constructors and destructor

		public UserDesignCharts()
		{

		}

		#endregion

		#region load and save functions

		/// <summary>
		/// Reads every stored row with the select-all procedure and lets the handler's LoadUserData
		/// merge it into systemDataTable, keyed on CHARTID; keep the returned table, not the
		/// argument.
		/// </summary>
		public DataTable Load(DataTable systemDataTable)
		{
			easyThreadsSystemUserDAO_Handler plugIn = new easyThreadsSystemUserDAO_Handler();

			DataTable userDataTable = plugIn.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

			systemDataTable = plugIn.LoadUserData(systemDataTable, userDataTable, FIELD_DESIGNCHARTID, "");

			plugIn = null;
			userDataTable = null;

			return systemDataTable;
		}

		/// <summary>
		/// Works like the Load above, but the select procedure gets the id as its one parameter and
		/// LoadUserData is also told the id.
		/// </summary>
		public DataTable Load(DataTable systemDataTable, int id)
		{
			easyThreadsSystemUserDAO_Handler plugIn = new easyThreadsSystemUserDAO_Handler();

			OleDbParameter[] oleDbParameters = new OleDbParameter[1];
			OleDbParameter oleDbParameter = new OleDbParameter(DESIGNCHARTID_PARAMETERNAME, id);
			oleDbParameters[DESIGNCHARTID_INDEX] = oleDbParameter;

			DataTable userDataTable = plugIn.GetUserDataTable(SP_SELECT, oleDbParameters, TABLE_NAME);

			systemDataTable = plugIn.LoadUserData(systemDataTable, userDataTable, FIELD_DESIGNCHARTID, "", id);

			plugIn = null;
			userDataTable = null;

			return systemDataTable;
		}

		public DataTable Load(DataTable systemDataTable, string name)
		{
			easyThreadsSystemUserDAO_Handler plugIn = new easyThreadsSystemUserDAO_Handler();
			QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions commonFormatFunctions = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions();

			OleDbParameter[] oleDbParameters = new OleDbParameter[1];
			// The name sent to the procedure goes through FormatStringForSave, while LoadUserData
			// below receives the name as given.
			OleDbParameter oleDbParameter = new OleDbParameter(DESIGNCHARTNAME_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(name));
			oleDbParameters[DESIGNCHARTID_INDEX] = oleDbParameter;

			DataTable userDataTable = plugIn.GetUserDataTable(SP_SELECT_BYNAME, oleDbParameters, TABLE_NAME);

			systemDataTable = plugIn.LoadUserData(systemDataTable, userDataTable, FIELD_DESIGNCHARTID, FIELD_DESIGNCHARTNAME, "", name);

			plugIn = null;
			userDataTable = null;
			commonFormatFunctions = null;

			return systemDataTable;
		}

		/// <summary>
		/// Returns the raw select-all result without merging it into any caller table.
		/// </summary>
		public DataTable LoadAll()
		{
			easyThreadsSystemUserDAO_Handler plugIn = new easyThreadsSystemUserDAO_Handler();

			DataTable userDataTable = plugIn.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

			plugIn = null;

			return userDataTable;
		}

		/// <summary>
		/// Iterates thru the SystemTable and Saves all the recods that make a change to the Database
		/// </summary>
		public Boolean Save(DataTable systemDataTable)
		{
			// Returns false only when the table is null; the outcome of the procedure calls made
			// for each row does not change the result.
			bool result = false;

			if (systemDataTable != null)
			{
				foreach (DataRow systemDataRow in systemDataTable.Rows)
				{
					// Unchanged rows are skipped, so a row that was loaded and not edited causes
					// no database call.
					if (systemDataRow.RowState != DataRowState.Unchanged)
					{
						systemDataTable = SaveData(systemDataTable, systemDataRow);
					}
				}

				// Commits every row once all writes are issued: deleted rows leave the table and
				// the rest become Unchanged, so a second Save sends nothing. Without this the same
				// rows would be written again.
				systemDataTable.AcceptChanges();

				result = true;
			}

			return result;

		}

		/// <summary>
		/// Saves only the first row whose CHARTID equals id. A null table, a missing column or no
		/// match leaves everything as it is. This does not call AcceptChanges, so the row keeps its
		/// state and a later bulk Save writes it again.
		/// </summary>
		public DataTable Save(DataTable systemDataTable, int id)
		{
			DataRow[] systemDataRows;

			if (systemDataTable != null)
			{
				if (systemDataTable.Columns.Contains(FIELD_DESIGNCHARTID))
				{
					// For example, id 7 builds the filter "CHARTID = 7". Select with a filter
					// looks only at current rows, so a row already marked Deleted is not found
					// here and its delete is not sent.
					systemDataRows = systemDataTable.Select(FIELD_DESIGNCHARTID + " = " + id);
					if (systemDataRows.Length > 0)
					{
						systemDataTable = SaveData(systemDataTable, systemDataRows[0]);
					}
				}
			}

			return systemDataTable;
		}


		public DataTable Save(DataTable systemDataTable, string name)
		{
			QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions commonFormatFunctions = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions();
			DataRow[] systemDataRows;

			if (systemDataTable != null)
			{
				if (systemDataTable.Columns.Contains(FIELD_DESIGNCHARTNAME))
				{
					// The filter compares CHARTNAME with the formatted name in single quotes, so a
					// row matches only if it holds the name in that same formatted form, and only
					// the first match is saved.
					systemDataRows = systemDataTable.Select(FIELD_DESIGNCHARTNAME + " = '" + commonFormatFunctions.FormatStringForSave(name) + "'");
					if (systemDataRows.Length > 0)
					{
						systemDataTable = SaveData(systemDataTable, systemDataRows[0]);
					}
				}
			}

			commonFormatFunctions = null;

			return systemDataTable;
		}

		private DataTable SaveData(DataTable userDataTable, DataRow systemDataRow)
		{
			// Dispatches on the row's state; a row in any other state falls through, and the table
			// comes back unchanged.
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
				case DataRowState.Deleted:
					{
						userDataTable = Delete(userDataTable, systemDataRow);
						break;
					}
			}

			return userDataTable;
		}

		#endregion

		#region create, update, and delete functions

		private DataTable Create(DataTable userDataTable, DataRow systemDataRow)
		{
			// Tags the insert path with the ADD change code name in upper case and delegates to
			// the three-argument Create.
			string currentChangeCodeText = System.Enum.GetName(typeof(easyThreadsSystemUserDAO_Handler.ChangeCode), easyThreadsSystemUserDAO_Handler.ChangeCode.ADD).ToString().ToUpper();

			userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);

			return userDataTable;
		}

		/// <summary>
		/// Inserts the row through the insert procedure unless a stored row with its id already
		/// exists; in that case it hands over to Update with the same change code.
		/// </summary>
		private DataTable Create(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
		{
			QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions commonFormatFunctions = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions();

			int id = 0;
			// An empty CHARTID, which is what DBNull gives, becomes id 0, and 0 is then checked
			// for existence like any other id.
			if (systemDataRow[FIELD_DESIGNCHARTID].ToString() != "")
			{
				id = System.Convert.ToInt32(systemDataRow[FIELD_DESIGNCHARTID].ToString());
			}

			easyThreadsSystemUserDAO_Handler plugIn = new easyThreadsSystemUserDAO_Handler();

			// Exists queries the database, so every insert costs a round trip first.
			if (Exists(id))
			{
				userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);
			}
			else
			{
				// Column values are sent as text through FormatStringForSave, except CHARTID,
				// which is passed as the raw cell value, and ISDELETED, which the handler turns
				// from text into a boolean and then into an integer.
				OleDbParameter[] oleDbParameters = new OleDbParameter[12];
				OleDbParameter oleDbParameter = new OleDbParameter(DESIGNCHARTID_PARAMETERNAME, systemDataRow[FIELD_DESIGNCHARTID]);
				oleDbParameters[DESIGNCHARTID_INDEX] = oleDbParameter;

				oleDbParameter = new OleDbParameter(DESIGNCHARTNAME_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_DESIGNCHARTNAME].ToString()));
				oleDbParameters[DESIGNCHARTNAME_INDEX] = oleDbParameter;

				oleDbParameter = new OleDbParameter(DESIGNCHARTPATTERNNAME_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_DESIGNCHARTPATTERNNAME].ToString()));
				oleDbParameters[DESIGNCHARTPATTERNNAME_INDEX] = oleDbParameter;

				oleDbParameter = new OleDbParameter(DESIGNCHARTDESIGNEDBY_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_DESIGNCHARTDESIGNEDBY].ToString()));
				oleDbParameters[DESIGNCHARTDESIGNEDBY_INDEX] = oleDbParameter;

				oleDbParameter = new OleDbParameter(DESIGNCHARTCOMPANY_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_DESIGNCHARTCOMPANY].ToString()));
				oleDbParameters[DESIGNCHARTCOMPANY_INDEX] = oleDbParameter;

				oleDbParameter = new OleDbParameter(DESIGNCHARTCOPYRIGHT_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_DESIGNCHARTCOPYRIGHT].ToString()));
				oleDbParameters[DESIGNCHARTCOPYRIGHT_INDEX] = oleDbParameter;

				oleDbParameter = new OleDbParameter(DESIGNCHARTIMAGEFILENAME_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_DESIGNCHARTIMAGEFILENAME].ToString()));
				oleDbParameters[DESIGNCHARTIMAGEFILENAME_INDEX] = oleDbParameter;

				oleDbParameter = new OleDbParameter(DESIGNCHARTEMBEDDEDIMAGE_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_DESIGNCHARTEMBEDDEDIMAGE].ToString()));
				oleDbParameters[DESIGNCHARTEMBEDDEDIMAGE_INDEX] = oleDbParameter;

				oleDbParameter = new OleDbParameter(DESIGNCHARTNOTES_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_DESIGNCHARTNOTES].ToString()));
				oleDbParameters[DESIGNCHARTLASTUPDATED_INDEX] = oleDbParameter;

				oleDbParameter = new OleDbParameter(DESIGNCHARTSORT_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_DESIGNCHARTSORT].ToString()));
				oleDbParameters[DESIGNCHARTNOTES_INDEX] = oleDbParameter;

				oleDbParameter = new OleDbParameter(DESIGNCHARTISDELETED_PARAMETERNAME, plugIn.ConvertBooleanToInt(plugIn.ConvertStringToBoolean(systemDataRow[FIELD_DESIGNCHARTISDELETED].ToString())));
				oleDbParameters[DESIGNCHARTSORT_INDEX] = oleDbParameter;

				oleDbParameter = new OleDbParameter(DESIGNCHARTFILEPATH_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_DESIGNCHARTFILEPATH].ToString()));
				oleDbParameters[DESIGNCHARTISDELETED_INDEX] = oleDbParameter;

				bool wasCreated = plugIn.ExecuteSproc(SP_INSERT, oleDbParameters, plugIn.UserConnectionString);

			}
			 

			plugIn = null;
			commonFormatFunctions = null;

			// The returned table is the one passed in; this method changes only the database.
			return userDataTable;
		}

		private DataTable Update(DataTable userDataTable, DataRow systemDataRow)
		{
			// Tags the update path with the CHANGE change code name in upper case and delegates to
			// the three-argument Update.
			string currentChangeCodeText = System.Enum.GetName(typeof(easyThreadsSystemUserDAO_Handler.ChangeCode), easyThreadsSystemUserDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();

			userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);

			return userDataTable;
		}

		/// <summary>
		/// Writes the row through the update procedure when it is stored and differs from the
		/// stored copy, and inserts it through Create when no stored row has its id.
		/// </summary>
		private DataTable Update(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
		{
			QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions commonFormatFunctions = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions();

			// Unlike Create, this does not guard against an empty CHARTID: Convert.ToInt32 throws
			// a FormatException for an empty string.
			int id = System.Convert.ToInt32(systemDataRow[FIELD_DESIGNCHARTID].ToString());

			easyThreadsSystemUserDAO_Handler plugIn = new easyThreadsSystemUserDAO_Handler();

			if (!(Exists(id)))
			{
				userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
			}
			else
			{
				// The comparison looks for the stored row in the database, not in the table
				// passed in from Save.
				DataRow[] userDataRows = Find(id);
				// Exists has just found rows for this id, so an empty result here means the stored
				// row vanished between the two queries, and that case is treated as changed.
				DataRow userDataRow = userDataRows.Length > 0 ? userDataRows[0] : null;

				bool dataChanged = false;
				if (userDataRow != null)
				{
					// IsChanged compares the text of every column. For example, a stored SORT of 3
					// and a row SORT of 3 match, and if all other columns match too, no update is
					// sent.
					dataChanged = IsChanged(userDataRow, systemDataRow);
				}
				else
				{
					dataChanged = true;
				}

				if (dataChanged)
				{
					// Values are built from systemDataRow the same way as in Create: formatted
					// text, the raw id, and ISDELETED converted to an integer.
					OleDbParameter[] oleDbParameters = new OleDbParameter[12];
					OleDbParameter oleDbParameter = new OleDbParameter(DESIGNCHARTID_PARAMETERNAME, systemDataRow[FIELD_DESIGNCHARTID]);
					oleDbParameters[DESIGNCHARTISDELETED_INDEX] = oleDbParameter;

					oleDbParameter = new OleDbParameter(DESIGNCHARTNAME_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_DESIGNCHARTNAME].ToString()));
					oleDbParameters[DESIGNCHARTID_INDEX] = oleDbParameter;

					oleDbParameter = new OleDbParameter(DESIGNCHARTPATTERNNAME_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_DESIGNCHARTPATTERNNAME].ToString()));
					oleDbParameters[DESIGNCHARTNAME_INDEX] = oleDbParameter;

					oleDbParameter = new OleDbParameter(DESIGNCHARTDESIGNEDBY_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_DESIGNCHARTDESIGNEDBY].ToString()));
					oleDbParameters[DESIGNCHARTPATTERNNAME_INDEX] = oleDbParameter;

					oleDbParameter = new OleDbParameter(DESIGNCHARTCOMPANY_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_DESIGNCHARTCOMPANY].ToString()));
					oleDbParameters[DESIGNCHARTDESIGNEDBY_INDEX] = oleDbParameter;

					oleDbParameter = new OleDbParameter(DESIGNCHARTCOPYRIGHT_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_DESIGNCHARTCOPYRIGHT].ToString()));
					oleDbParameters[DESIGNCHARTCOMPANY_INDEX] = oleDbParameter;

					oleDbParameter = new OleDbParameter(DESIGNCHARTIMAGEFILENAME_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_DESIGNCHARTIMAGEFILENAME].ToString()));
					oleDbParameters[DESIGNCHARTCOPYRIGHT_INDEX] = oleDbParameter;

					oleDbParameter = new OleDbParameter(DESIGNCHARTEMBEDDEDIMAGE_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_DESIGNCHARTEMBEDDEDIMAGE].ToString()));
					oleDbParameters[DESIGNCHARTIMAGEFILENAME_INDEX] = oleDbParameter;

					oleDbParameter = new OleDbParameter(DESIGNCHARTNOTES_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_DESIGNCHARTNOTES].ToString()));
					oleDbParameters[DESIGNCHARTEMBEDDEDIMAGE_INDEX] = oleDbParameter;

					oleDbParameter = new OleDbParameter(DESIGNCHARTSORT_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_DESIGNCHARTSORT].ToString()));
					oleDbParameters[DESIGNCHARTLASTUPDATED_INDEX] = oleDbParameter;

					oleDbParameter = new OleDbParameter(DESIGNCHARTISDELETED_PARAMETERNAME, plugIn.ConvertBooleanToInt(plugIn.ConvertStringToBoolean(systemDataRow[FIELD_DESIGNCHARTISDELETED].ToString())));
					oleDbParameters[DESIGNCHARTNOTES_INDEX] = oleDbParameter;
				
					oleDbParameter = new OleDbParameter(DESIGNCHARTFILEPATH_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_DESIGNCHARTFILEPATH].ToString()));
					oleDbParameters[DESIGNCHARTSORT_INDEX] = oleDbParameter;

					bool wasCreated = plugIn.ExecuteSproc(SP_UPDATE, oleDbParameters, plugIn.UserConnectionString);

				} 
			}

			plugIn = null;
			commonFormatFunctions = null;

			return userDataTable;
		}

		private DataTable Delete(DataTable userDataTable, DataRow systemDataRow)
		{
			easyThreadsSystemUserDAO_Handler plugIn = new easyThreadsSystemUserDAO_Handler();

			// The change code name is computed for Create, which only uses it when the row was
			// never stored.
			string currentChangeCodeText = System.Enum.GetName(typeof(easyThreadsSystemUserDAO_Handler.ChangeCode), easyThreadsSystemUserDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();

			// Reading the Current version of a Deleted row throws, so the id comes from its
			// Original values.
			int id = System.Convert.ToInt32(systemDataRow[FIELD_DESIGNCHARTID, DataRowVersion.Original].ToString());
			// The deleted flag is set on the row before the existence check. A row that was never
			// stored is first inserted with the flag already set, so the delete procedure always
			// has a stored row to act on. The row is restored for this and deleted again after.
			systemDataRow.RejectChanges();
			systemDataRow[FIELD_DESIGNCHARTISDELETED] = true;

			if (!(Exists(id)))
			{
			   // Because RejectChanges restored the original values, the inserted copy carries the
			   // same id read above, plus ISDELETED set to true.
			   userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
			}
			// Marks the row Deleted again so the caller's AcceptChanges removes it; its Original
			// version still holds the id used for the procedure below.
			systemDataRow.Delete();

			OleDbParameter[] oleDbParameters = new OleDbParameter[1];
			OleDbParameter oleDbParameter = new OleDbParameter(DESIGNCHARTID_PARAMETERNAME, systemDataRow[FIELD_DESIGNCHARTID, DataRowVersion.Original]);
			oleDbParameters[DESIGNCHARTID_INDEX] = oleDbParameter;

			bool wasCreated = plugIn.ExecuteSproc(SP_DELETE, oleDbParameters, plugIn.UserConnectionString);

			plugIn = null;

			return userDataTable;
		}

		#endregion

		#region functions

		/// <summary>
		/// Finds all the records that has a matching id
		/// </summary>
		public DataRow[] Find(int id)
		{
			// Asks the select procedure for the id, then filters its result again on CHARTID, so
			// any rows it returns for other ids are dropped. An empty array means no row is
			// stored.
			easyThreadsSystemUserDAO_Handler plugIn = new easyThreadsSystemUserDAO_Handler();

			OleDbParameter[] oleDbParameters = new OleDbParameter[1];
			OleDbParameter oleDbParameter = new OleDbParameter(DESIGNCHARTID_PARAMETERNAME, id);
			oleDbParameters[DESIGNCHARTID_INDEX] = oleDbParameter;

			DataTable userDataTable = plugIn.GetUserDataTable(SP_SELECT, oleDbParameters, TABLE_NAME);

			// For example, id 12 filters with "CHARTID = 12".
			DataRow[] result = (userDataTable.Select(FIELD_DESIGNCHARTID + " = " + id));

			plugIn = null;
			userDataTable = null;

			return result;
		}

		/// <summary>
		/// Finds a single record that has a matching id
		/// </summary>
		public DataRow Find(DataTable userDataTable, int id)
		{
			// Searches only the given table, with no database call, and returns the first current
			// row with that id, or null when there is none.
			DataRow result = null;

			DataRow[] userDataRows = userDataTable.Select(FIELD_DESIGNCHARTID + " = " + id);

			if (userDataRows != null)
			{
				if (userDataRows.Length > 0)
				{
					result = userDataRows[0];
				}
			}

			return result;
		}

		public Boolean Exists(int id)
		{
			// Goes to the database on every call through Find; returns true when at least one row
			// with the id is stored.
			bool result = false;
			DataRow[] dataRows = Find(id);

			if (dataRows.Length > 0)
			{
				result = true;
			}
			return result;
		}

		/// <summary>
		///  Compares a userDataRow with a systemDataRow to see if the userDataRow
		///  has changed in comparison to the systemDataRow.  This is used to 
		///  eliminate Update calls to the Database where nothing has changed.
		/// </summary>
		public Boolean IsChanged(DataRow userDataRow, DataRow systemDataRow)
		{
			// A null on either side yields false, meaning not changed; Update handles a missing
			// stored row itself and counts it as changed.
			bool result = false;

			if (!(userDataRow == null || systemDataRow == null))
			{
				// Each column is compared as text, so DBNull and an empty string both give "" and
				// count as equal. Values whose ToString output matches are also equal even when
				// their types differ.
				if ((userDataRow[FIELD_DESIGNCHARTID].ToString() != systemDataRow[FIELD_DESIGNCHARTID].ToString())
					|| (userDataRow[FIELD_DESIGNCHARTNAME].ToString() != systemDataRow[FIELD_DESIGNCHARTNAME].ToString())
					|| (userDataRow[FIELD_DESIGNCHARTPATTERNNAME].ToString() != systemDataRow[FIELD_DESIGNCHARTPATTERNNAME].ToString())
					|| (userDataRow[FIELD_DESIGNCHARTDESIGNEDBY].ToString() != systemDataRow[FIELD_DESIGNCHARTDESIGNEDBY].ToString())
					|| (userDataRow[FIELD_DESIGNCHARTCOMPANY].ToString() != systemDataRow[FIELD_DESIGNCHARTCOMPANY].ToString())
					|| (userDataRow[FIELD_DESIGNCHARTCOPYRIGHT].ToString() != systemDataRow[FIELD_DESIGNCHARTCOPYRIGHT].ToString())
					|| (userDataRow[FIELD_DESIGNCHARTIMAGEFILENAME].ToString() != systemDataRow[FIELD_DESIGNCHARTIMAGEFILENAME].ToString())
					|| (userDataRow[FIELD_DESIGNCHARTEMBEDDEDIMAGE].ToString() != systemDataRow[FIELD_DESIGNCHARTEMBEDDEDIMAGE].ToString())
					|| (userDataRow[FIELD_DESIGNCHARTNOTES].ToString() != systemDataRow[FIELD_DESIGNCHARTNOTES].ToString())
					|| (userDataRow[FIELD_DESIGNCHARTLASTUPDATED].ToString() != systemDataRow[FIELD_DESIGNCHARTLASTUPDATED].ToString())
					|| (userDataRow[FIELD_DESIGNCHARTSORT].ToString() != systemDataRow[FIELD_DESIGNCHARTSORT].ToString())
					|| (userDataRow[FIELD_DESIGNCHARTISDELETED].ToString() != systemDataRow[FIELD_DESIGNCHARTISDELETED].ToString())
					|| (userDataRow[FIELD_DESIGNCHARTFILEPATH].ToString() != systemDataRow[FIELD_DESIGNCHARTFILEPATH].ToString())
					)
				{
					result = true;
				}
			}

			return result;
		}

		public int GetNextID()
		{
			easyThreadsSystemUserDAO_Handler plugIn = new easyThreadsSystemUserDAO_Handler();

			// The handler receives the previous nextID along with the max-id procedure and the id
			// column, and its answer replaces nextID, so repeated calls on one instance build on
			// each other.
			nextID = plugIn.GetNextID(nextID, SP_SELECT_MAXID, TABLE_NAME, FIELD_DESIGNCHARTID);

			plugIn = null;

			return nextID;
		}

		public int GetNextID(int nextid)
		{
			// Seeds nextID with the caller's value before asking the handler, so the handler sees
			// nextid rather than the last stored result.
			nextID = nextid;
			nextID = GetNextID();

			return nextID;
		}

		#endregion
	}
}
