/*
 * Manages a user's fabric records as an in-memory DataTable that is loaded through stored
 * procedures and written back in one batch. The Load methods fill currentDataTable through
 * easyFabricsSystemUserDAO_Handler and UserFabrics. Find, Add, Change and Remove then work on that
 * same table, and load it themselves when it is null or blank. No edit reaches the database until
 * Save hands currentDataTable to UserFabrics. Each overload that takes a DataTable replaces
 * currentDataTable first, so the table passed in stays the shared state for every later call on
 * the instance.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Xml.Serialization;
using QuanoLix.easySuite.easyModules.easyMyFabrics.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO
{
	/// <summary>
	/// Holds table, column, stored-procedure and parameter names as instance constants, plus one
	/// working table that every public method fills, searches or edits.
	/// </summary>
	public class MyFabrics
	{

        /// <summary>
        /// Working set shared by every method. It is replaced by each Load that gets a result and
        /// by every overload that takes a DataTable, and it is left as it was when a load returns
        /// null.
        /// </summary>
        public DataTable currentDataTable;
        public readonly string TABLE_NAME = "MYFABRIC";
        public readonly string PLURAL_TABLE_NAME = "MYFABRICS";
        public readonly string CATEGORYITEM_TABLE_NAME = "CATEGORYITEM";
        public readonly string MODULEITEMCATEGORYITEM_TABLE_NAME = "MODULEITEMCATEGORYITEM";
        public readonly string MYFABRIC_TABLE_NAME = "MYFABRIC";
        public readonly string FIELD_MYFABRICID = "MYFABRICID";
        public readonly string FIELD_MYFABRICFABRICID = "MYFABRICFABRICID";
        public readonly string FIELD_MYFABRICAMOUNT = "MYFABRICAMOUNT";
        public readonly string FIELD_MYFABRICMEASUREMENTID = "MYFABRICMEASUREMENTID";
        public readonly string FIELD_MYFABRICPRECUTID = "MYFABRICPRECUTID";
        public readonly string FIELD_MYFABRICCATEGORYITEMID = "MYFABRICCATEGORYITEMID";
        public readonly string FIELD_MYFABRICKEYWORDMID = "MYFABRICKEYWORDID";
        public readonly string FIELD_MYFABRICDESCRIPTION = "MYFABRICDESCRIPTION";
        public readonly string FIELD_MYFABRICRATINGID = "MYFABRICRATINGID";
        public readonly string FIELD_MYFABRICLASTUPDATED = "MYFABRICLASTUPDATED";
        public readonly string FIELD_MYFABRICISDELETED = "MYFABRICISDELETED";
        public readonly string FIELD_FABRICID = "FABRICID";
        public readonly string FIELD_FABRICNAME = "FABRICNAME";
        public readonly string FIELD_MEASUREMENTID = "MEASUREMENTID";
        public readonly string FIELD_MEASUREMENTNAME = "MEASUREMENTNAME";
        public readonly string FIELD_PRECUTID = "PRECUTID";
        public readonly string FIELD_PRECUTNAME = "PRECUTNAME";
        public readonly string FIELD_CATEGORYITEMID = "CATEGORYITEMID";
        public readonly string FIELD_CATEGORYITEMNAME = "CATEGORYITEMNAME";
        public readonly string FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID = "MODULEITEMCATEGORYITEMCATEGORYITEMID";
        public readonly string FIELD_MODULEITEMCATEGORYITEMMODULEITEMID = "MODULEITEMCATEGORYITEMMODULEITEMID";
        public readonly string FIELD_KEYWORDID = "KEYWORDID";
        public readonly string FIELD_KEYWORDNAME = "KEYWORDNAME";
        public readonly string FIELD_MODULEITEMKEYWORDKEYWORDID = "MODULEITEMKEYWORDKEYWORDID";
        public readonly string FIELD_MODULEITEMKEYWORDMODULEITEMID = "MODULEITEMKEYWORDMODULEITEMID";
        public readonly string FIELD_RATINGID = "RATINGID";
        public readonly string FIELD_RATINGNAME = "RATINGAME";

        /// <summary>
        /// Procedure names passed to GetSystemDataTable: SELECT_ALL runs with no parameters, SELECT
        /// with the record ID and SELECT_TOP with a row count.
        /// </summary>
        public readonly string SP_SELECT = "MYFABRIC_SELECT";
        public readonly string SP_SELECT_ALL = "MYFABRIC_SELECT_ALL";
        public readonly string SP_SELECT_TOP = "MYFABRIC_SELECT_TOP";
        public readonly string SP_INSERT = "MYFABRIC_INSERT";
        public readonly string SP_UPDATE = "MYFABRIC_UPDATE";
        public readonly string SP_DELETE = "MYFABRIC_DELETE";

        /// <summary>
        /// Zero-based positions. MYFABRICID_INDEX (0) is also the slot used for the single
        /// parameter that Load(int) and LoadTop put in their one-element arrays.
        /// </summary>
        public readonly int MYFABRICID_INDEX = 0;
        public readonly int MYFABRICFABRICID_INDEX = 1;
        public readonly int MYFABRICAMOUNT_INDEX = 2;
        public readonly int MYFABRICMEASUREMENTID_INDEX = 3;
        public readonly int MYFABRICPRECUTID_INDEX = 4;
        public readonly int MYFABRICDESCRIPTIONVALUE_INDEX = 5;
        public readonly int MYFABRICLASTUPDATED_INDEX = 6;
        public readonly int MYFABRICISDELETED_INDEX = 7;
        public readonly int MYFABRICCHANGECODE_INDEX = 8;

        public readonly String MYFABRICID_PARAMETERNAME = "@MyFabricID";
        public readonly String MYFABRICFABRICID_PARAMETERNAME = "@MyFabricFabricID";
        public readonly String MYFABRICAMOUNT_PARAMETERNAME = "@MyFabricAmount";
        public readonly String MYFABRICMEASUREMENTID_PARAMETERNAME = "@MyFabricMeasurementID";
        public readonly String MYFABRICPRECUTID_PARAMETERNAME = "@MyFabricPreCutID";
        public readonly String MYFABRICDESCRIPTION_PARAMETERNAME = "@MyFabricDescription";
        public readonly String MYFABRICLASTUPDATED_PARAMETERNAME = "@MyFabricLastUpdated";
        public readonly String MYFABRICISDELETED_PARAMETERNAME = "@MyFabricIsDeleted";
        public readonly String MYFABRICCHANGECODE_PARAMETERNAME = "@MyFabricChangeCode";
        public readonly String NUMBEROFROWS_PARAMETERNAME = "@NumberOfRows";
        public readonly String CATEGORYITEMID_PARAMETERNAME = "@CategoryItemID";
        /// <summary>
        /// Last issued ID. Zero means it is not yet seeded, which makes GetNextID look up the
        /// highest existing ID first. The value belongs to the instance and is not reset when
        /// currentDataTable is replaced.
        /// </summary>
        private int nextID = 0;


        /// <summary>
		/// Initializes a new instance of the <see cref="MyFabrics"/> class.
		/// </summary>
		public MyFabrics()
		{
        }


        /// <summary>
        /// Runs the select-all procedure without parameters, passes the result through
        /// UserFabrics.Load, renames it to TABLE_NAME and makes it the working table. A null result
        /// returns null and leaves currentDataTable untouched.
        /// </summary>
        public DataTable Load()
        {
            easyFabricsSystemUserDAO_Handler dao_handler = new easyFabricsSystemUserDAO_Handler();
            DataTable dataTable = dao_handler.GetSystemDataTable(SP_SELECT_ALL, null, TABLE_NAME);
            if (dataTable != null)
            {
                UserFabrics userFabrics = new UserFabrics();
                dataTable = userFabrics.Load(dataTable);
                dataTable.TableName = TABLE_NAME;
                currentDataTable = dataTable;
                // AcceptChanges marks every row Unchanged, so only edits made after loading show
                // up as Added or Modified rows.
                currentDataTable.AcceptChanges();
                userFabrics = null;
            }
            dao_handler = null;
            return dataTable;
        }

        public DataTable Load(int id)
        {
            easyFabricsSystemUserDAO_Handler dao_handler = new easyFabricsSystemUserDAO_Handler();
            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter OleDbParameter = new OleDbParameter(MYFABRICID_PARAMETERNAME, id);
            parameters[MYFABRICID_INDEX] = OleDbParameter;

            DataTable dataTable = dao_handler.GetSystemDataTable(SP_SELECT, parameters, TABLE_NAME);
            if (dataTable != null)
            {
                UserFabrics userFabrics = new UserFabrics();
                dataTable = userFabrics.Load(dataTable, id);
                dataTable.TableName = TABLE_NAME;
                currentDataTable = dataTable;
                currentDataTable.AcceptChanges();
                userFabrics = null;
            }
            dao_handler = null;
            return dataTable;
        }

        public DataTable LoadTop(int numberOfRows)
        {
            easyFabricsSystemUserDAO_Handler dao_handler = new easyFabricsSystemUserDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter OleDbParameter = new OleDbParameter(NUMBEROFROWS_PARAMETERNAME, numberOfRows);
            parameters[MYFABRICID_INDEX] = OleDbParameter;

            DataTable dataTable = dao_handler.GetSystemDataTable(SP_SELECT_TOP, parameters, TABLE_NAME);
            if (dataTable != null)
            {
                UserFabrics userFabrics = new UserFabrics();
                dataTable = userFabrics.LoadTop(dataTable, numberOfRows);
                dataTable.TableName = TABLE_NAME;
                currentDataTable = dataTable;
                currentDataTable.AcceptChanges();
                userFabrics = null;
            }
            dao_handler = null;
            return dataTable;
        }

        /// <summary>
        /// Hands the whole working table to UserFabrics.Save and returns its result. Add, Change
        /// and Remove only touch the in-memory rows until this runs.
        /// </summary>
        public Boolean Save()
        {
            Boolean retVal = false;
            UserFabrics userFabrics = new UserFabrics();
            retVal = userFabrics.Save(currentDataTable);
            return retVal;
        }

        /// <summary>
        /// Replaces the working table with the caller's before saving, so the instance keeps
        /// pointing at that table afterwards.
        /// </summary>
        public Boolean Save(DataTable dataTable)
        {
            Boolean retVal = false;
            currentDataTable = dataTable;
            retVal = Save();
            return retVal;
        }

        /// <summary>
        /// Makes the given table the working table for this call and every later one, then searches
        /// it.
        /// </summary>
        public DataRow Find(DataTable dataTable, int id)
        {
            currentDataTable = dataTable;
            DataRow dataRow = Find(id);
            return dataRow;
        }

        /// <summary>
        /// Returns the first row whose MYFABRICID equals id, or null when that column is absent or
        /// nothing matches. A null working table, or one with no columns and no rows, is first
        /// filled by Load(id) rather than by a full load.
        /// </summary>
        public DataRow Find(int id)
        {
            DataRow dataRow = null;
            if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                currentDataTable = this.Load(id);
            }

            if (currentDataTable.Columns.Contains(FIELD_MYFABRICID))
            {
                // Convert casts each stored ID to Int32 so the match is numeric whatever type the
                // column holds. For id 7 the filter reads Convert(MYFABRICID, 'System.Int32') = 7.
                DataRow[] foundDataRows = currentDataTable.Select("Convert(" + FIELD_MYFABRICID + ", 'System.Int32') = " + id);
                if (foundDataRows != null)
                {
                    if (foundDataRows.Length > 0)
                    {
                        dataRow = foundDataRows[0];
                    }
                }
            }
            return dataRow;
        }

        /// <summary>
        /// Sets the working table to the caller's, then adds to it.
        /// </summary>
        public Boolean Add(DataTable dataTable, int fabricID, decimal amount, int measurementID, int preCutID, int ratingID, string description)
        {
            Boolean retVal = false;
            currentDataTable = dataTable;
            retVal = Add(fabricID, amount, measurementID, preCutID, ratingID, description);
            return retVal;
        }

        /// <summary>
        /// Appends a new row, loading the full set first if the working table is null or blank. The
        /// ID comes from GetNextID, LastUpdated is the local time now and IsDeleted starts false.
        /// The row counts as Added until Save runs.
        /// </summary>
        public Boolean Add(int fabricID, decimal amount, int measurementID, int preCutID, int ratingID, string description)
        {
            Boolean retVal = false;
            if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                currentDataTable = this.Load();
            }

            DataRow newDataRow = currentDataTable.NewRow();
            newDataRow[FIELD_MYFABRICID] = this.GetNextID();
            newDataRow[FIELD_MYFABRICFABRICID] = fabricID;
            newDataRow[FIELD_MYFABRICAMOUNT] = amount;
            newDataRow[FIELD_MYFABRICMEASUREMENTID] = measurementID;
            newDataRow[FIELD_MYFABRICPRECUTID] = preCutID;
            newDataRow[FIELD_MYFABRICRATINGID] = ratingID;
            newDataRow[FIELD_MYFABRICDESCRIPTION] = description;
            newDataRow[FIELD_MYFABRICLASTUPDATED] = System.DateTime.Now;
            newDataRow[FIELD_MYFABRICISDELETED] = false;
            // Only Rows.Add is guarded: a failure there, such as a constraint rejecting the row,
            // returns false. A column missing from the table already throws from the assignments
            // above.
            try
            {
                currentDataTable.Rows.Add(newDataRow);
                retVal = true;
            }
            catch (Exception ex) 
            {
                string Message = ex.Message;
                string StackTrace = ex.StackTrace;
                retVal = false;
            }
            return retVal;
        }

        /// <summary>
        /// Sets the working table to the caller's, then changes the row in it.
        /// </summary>
        public Boolean Change(DataTable dataTable, int id, int fabricID, decimal amount, int measurementID, int preCutID, int ratingID, string description)
        {
            Boolean retVal = false;
            currentDataTable = dataTable;
            retVal = Change(id, fabricID, amount, measurementID, preCutID, ratingID, description);
            return retVal;
        }

        /// <summary>
        /// Updates the row found by id one field at a time through SetField, and stops at the first
        /// false. Fields set before a failure stay changed in the row. LastUpdated is stamped only
        /// when every earlier field succeeded, and IsDeleted is never touched here.
        /// </summary>
        public Boolean Change(int id, int fabricID, decimal amount, int measurementID, int preCutID, int ratingID, string description)
        {
            Boolean retVal = false;
            DataRow existingDataRow = this.Find(id);
            if (existingDataRow != null)
            {
                easyFabricsSystemUserDAO_Handler dao_handler = new easyFabricsSystemUserDAO_Handler();
                retVal = dao_handler.SetField(currentDataTable, existingDataRow, FIELD_MYFABRICFABRICID, fabricID);
                if (retVal == true)
                {
                    retVal = dao_handler.SetField(currentDataTable, existingDataRow, FIELD_MYFABRICAMOUNT, amount);
                }
                if (retVal == true)
                {
                    retVal = dao_handler.SetField(currentDataTable, existingDataRow, FIELD_MYFABRICMEASUREMENTID, measurementID);
                }
                if (retVal == true)
                {
                    retVal = dao_handler.SetField(currentDataTable, existingDataRow, FIELD_MYFABRICPRECUTID, preCutID);
                }
                if (retVal == true)
                {
                    retVal = dao_handler.SetField(currentDataTable, existingDataRow, FIELD_MYFABRICRATINGID, ratingID);
                }
                if (retVal == true)
                {
                    retVal = dao_handler.SetField(currentDataTable, existingDataRow, FIELD_MYFABRICDESCRIPTION, description);
                }
                if (retVal == true)
                {
                    retVal = dao_handler.SetField(currentDataTable, existingDataRow, FIELD_MYFABRICLASTUPDATED, System.DateTime.Now);
                }
                dao_handler = null;
            }
            else
            { // Add if can't find
                // The new row gets its ID from GetNextID, so the id argument is not kept.
                retVal = this.Add(fabricID, amount, measurementID, preCutID, ratingID, description);
            }
            return retVal;
        }

        /// <summary>
        /// Sets the working table to the caller's, then marks the row in it.
        /// </summary>
        public Boolean Remove(DataTable dataTable, int id)
        {
            Boolean retVal = false;
            currentDataTable = dataTable;
            retVal = this.Remove(id);
            return retVal;
        }

		/// <summary>
		/// Soft delete: sets MYFABRICISDELETED to true on the matching row and leaves the row in
		/// the table, where Find still returns it. Returns false when no row matches or when
		/// SetField fails.
		/// </summary>
		public Boolean Remove(int id)
		{
            Boolean retVal = false;
            DataRow existingDataRow = this.Find(id);
            if (existingDataRow != null)
            {
                easyFabricsSystemUserDAO_Handler dao_handler = new easyFabricsSystemUserDAO_Handler();
                retVal = dao_handler.SetField(currentDataTable, existingDataRow, FIELD_MYFABRICISDELETED, true);
                dao_handler = null;
            }
            return retVal;
		}
        		
		/// <summary>
		/// While the cached value is zero, it is seeded from the highest MYFABRICID in the working
		/// table. It is then passed to UserFabrics.GetNextID and the result is cached, so later
		/// calls build on that value without scanning the table again.
		/// </summary>
		public int GetNextID()
		{
            if (nextID == 0)
            {
                easyFabricsSystemUserDAO_Handler dao_handler = new easyFabricsSystemUserDAO_Handler();
                nextID = dao_handler.GetCurrentHighestID(currentDataTable, FIELD_MYFABRICID);
                dao_handler = null;
            }

			UserFabrics table = new UserFabrics();
			nextID = table.GetNextID(nextID);
			table = null;

			return nextID;
		}
	}
}
