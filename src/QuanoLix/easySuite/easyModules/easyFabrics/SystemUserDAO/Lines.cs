/*
 * Keeps an in-memory table of product lines that callers load from stored procedures, search and
 * edit, and then save through UserLines. Each Load variant runs a procedure through
 * easyFabricsSystemUserDAO_Handler, passes the rows through UserLines and makes the result the
 * instance's currentDataTable. Every other method reads and changes that table. Find, Add, Change
 * and Remove load data themselves when the table is null or has neither columns nor rows, and
 * their DataTable overloads first bind currentDataTable to the table passed in. Remove flags a row
 * through LINEISDELETED instead of deleting it. New ids come from a static counter shared by all
 * instances.
 */
using System;
using System.Data;
using System.Data.OleDb;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO
{
    public class Lines
    {
        /// <summary>
        /// Working table for this instance. Each Load and each DataTable overload replaces it, and
        /// later calls keep using the replacement, so a caller holding an earlier reference keeps
        /// the old table.
        /// </summary>
        public DataTable currentDataTable;

        public readonly string TABLE_NAME = "LINE";
        public readonly string PLURAL_TABLE_NAME = "LINES";
        public readonly string MANUFACTURER_TABLE_NAME = "MANUFACTURER";
        public readonly string FIELD_LINEID = "LINEID";
        public readonly string FIELD_LINEMANUFACTURERID = "LINEMANUFACTURERID";
        public readonly string FIELD_LINEMANUFACTURERNAME = "LINEMANUFACTURERNAME";
        public readonly string FIELD_LINENAME = "LINENAME";
        public readonly string FIELD_LINEDESCRIPTION = "LINEDESCRIPTION";
        public readonly string FIELD_LINEPARENTID = "LINEPARENTID";
        public readonly string FIELD_LINELASTUPDATED = "LINELASTUPDATED";
        public readonly string FIELD_LINEISDELETED = "LINEISDELETED";
        public readonly string FIELD_MANUFACTURERID = "MANUFACTURERID";
        public readonly string FIELD_MANUFACTURERNAME = "MANUFACTURERNAME";
        public readonly string SP_SELECT = "LINE_SELECT";
        public readonly string SP_SELECT_ALL = "LINE_SELECT_ALL";
        public readonly string SP_SELECT_BYNAME = "LINE_SELECT_BYNAME";
        public readonly string SP_SELECT_BYMANUFACTURER = "LINE_SELECT_BYMANUFACTURER";
        public readonly string SP_INSERT = "LINE_INSERT";
        public readonly string SP_UPDATE = "LINE_UPDATE";
        public readonly string SP_DELETE = "LINE_DELETE";
        /// <summary>
        /// Slot numbers for parameter arrays. Every single-parameter load puts its one parameter at
        /// LINEID_INDEX, which is 0, whatever column it filters on.
        /// </summary>
        public readonly int LINEID_INDEX = 0;
        public readonly int LINEMANUFACTURERID_INDEX = 1;
        public readonly int LINENAME_INDEX = 2;
        public readonly int LINEDESCRIPTION_INDEX = 3;
        public readonly int LINEPARENTID_INDEX = 4;
        public readonly int LINELASTUPDATED_INDEX = 5;
        public readonly int LINEISDELETED_INDEX = 6;
        public readonly string LINEID_PARAMETERNAME = "@LineID";
        public readonly string LINEMANUFACTURERID_PARAMETERNAME = "@LineManufacturerID";
        public readonly string LINENAME_PARAMETERNAME = "@LineName";
        public readonly string LINEDESCRIPTION_PARAMETERNAME = "@LineDescription";
        public readonly string LINEPARENTID_PARAMETERNAME = "@LineParentID";
        public readonly string LINELASTUPDATED_PARAMETERNAME = "@LineLastUpdated";
        public readonly string LINEISDELETED_PARAMETERNAME = "@LineIsDeleted";
        /// <summary>
        /// Cache for the last id handed out, shared by every instance. 0 means "not yet seeded", so
        /// the first GetNextID call reads the highest id from currentDataTable and later calls only
        /// step from the cached value.
        /// </summary>
        private static int nextID = 0;

        public Lines()
        { }

        /// <summary>
        /// Loads every line with the select-all procedure and no parameters, then runs
        /// SetForeignKeys. If the procedure returns null, currentDataTable keeps the table it held
        /// before, SetForeignKeys still runs on that older table, and null is returned.
        /// </summary>
        public DataTable Load()
        {
            easyFabricsSystemUserDAO_Handler dbhandler = new easyFabricsSystemUserDAO_Handler();
            DataTable datatableresult = dbhandler.GetSystemDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            if (datatableresult != null)
            {
                UserLines linesObj = new UserLines();
                // UserLines.Load receives the raw rows, and the table it returns replaces them.
                // The table name set below and AcceptChanges therefore apply to the returned
                // table.
                datatableresult = linesObj.Load(datatableresult);
                datatableresult.TableName = TABLE_NAME;
                currentDataTable = datatableresult;
                // Marks every fetched row Unchanged, so only rows added or edited after the load
                // carry Added or Modified state.
                currentDataTable.AcceptChanges();
                linesObj = null;
            }

            SetForeignKeys();

            dbhandler = null;

            return datatableresult;
        }

        /// <summary>
        /// Same steps as Load(), except that the select procedure gets the id as its only parameter
        /// and UserLines.Load also receives the id. Find(int) calls this when the working table is
        /// empty, so after such a Find the working table holds only what this query returned.
        /// </summary>
        public DataTable Load(int id)
        {
            easyFabricsSystemUserDAO_Handler dbhandler = new easyFabricsSystemUserDAO_Handler();
            OleDbParameter[] oledbparams = new OleDbParameter[1];
            OleDbParameter oledbparam = new OleDbParameter(LINEID_PARAMETERNAME, id);
            oledbparams[LINEID_INDEX] = oledbparam;
            DataTable datatableresult = dbhandler.GetSystemDataTable(SP_SELECT, oledbparams, TABLE_NAME);

            if (datatableresult != null)
            {
                UserLines linesObj = new UserLines();
                datatableresult = linesObj.Load(datatableresult, id);
                datatableresult.TableName = TABLE_NAME;
                currentDataTable = datatableresult;
                currentDataTable.AcceptChanges();
                linesObj = null;
            }

            SetForeignKeys();

            dbhandler = null;

            return datatableresult;
        }

        /// <summary>
        /// The query parameter is the FormatStringForSave form of the name, while UserLines.Load
        /// receives the name unchanged. The result then becomes the working table before
        /// SetForeignKeys runs.
        /// </summary>
        public DataTable Load(string name)
        {
            easyFabricsSystemUserDAO_Handler dbhandler = new easyFabricsSystemUserDAO_Handler();
            CommonFormatFunctions cf = new CommonFormatFunctions();

            OleDbParameter[] oledbparams = new OleDbParameter[1];
            OleDbParameter oledbparam = new OleDbParameter(LINENAME_PARAMETERNAME, cf.FormatStringForSave(name));
            oledbparams[LINEID_INDEX] = oledbparam;
            DataTable datatableresult = dbhandler.GetSystemDataTable(SP_SELECT_BYNAME, oledbparams, TABLE_NAME);

            if (datatableresult != null)
            {
                UserLines linesObj = new UserLines();
                datatableresult = linesObj.Load(datatableresult, name);
                datatableresult.TableName = TABLE_NAME;
                currentDataTable = datatableresult;
                currentDataTable.AcceptChanges();
                linesObj = null;
            }

            SetForeignKeys();

            dbhandler = null;
            cf = null;

            return datatableresult;
        }

        /// <summary>
        /// Loads the lines of one manufacturer. The manufacturer id goes both to the procedure and
        /// to UserLines.LoadByManufacturer, and the result becomes the working table before
        /// SetForeignKeys runs.
        /// </summary>
        public DataTable LoadByManufacturer(int manufacturerID)
        {
            easyFabricsSystemUserDAO_Handler dbhandler = new easyFabricsSystemUserDAO_Handler();
            CommonFormatFunctions cf = new CommonFormatFunctions();

            OleDbParameter[] oledbparams = new OleDbParameter[1];
            OleDbParameter oledbparam = new OleDbParameter(LINEMANUFACTURERID_PARAMETERNAME, manufacturerID);
            oledbparams[LINEID_INDEX] = oledbparam;
            DataTable datatableresult = dbhandler.GetSystemDataTable(SP_SELECT_BYMANUFACTURER, oledbparams, TABLE_NAME);

            if (datatableresult != null)
            {
                UserLines linesObj = new UserLines();
                datatableresult = linesObj.LoadByManufacturer(datatableresult, manufacturerID);
                datatableresult.TableName = TABLE_NAME;
                currentDataTable = datatableresult;
                currentDataTable.AcceptChanges();
                linesObj = null;
            }

            SetForeignKeys();

            dbhandler = null;
            cf = null;

            return datatableresult;
        }

        /// <summary>
        /// Same as Load() except that SetForeignKeys is not called, so the table comes back as
        /// UserLines.Load left it.
        /// </summary>
        public DataTable LoadWithoutForeignKeys()
        {
            easyFabricsSystemUserDAO_Handler dbhandler = new easyFabricsSystemUserDAO_Handler();
            DataTable datatableresult = dbhandler.GetSystemDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            if (datatableresult != null)
            {
                UserLines linesObj = new UserLines();
                datatableresult = linesObj.Load(datatableresult);
                datatableresult.TableName = TABLE_NAME;
                currentDataTable = datatableresult;
                currentDataTable.AcceptChanges();
                linesObj = null;
            }

            dbhandler = null;

            return datatableresult;
        }

        /// <summary>
        /// Hands the working table to the handler together with the manufacturer-id column and the
        /// manufacturer-name column; what it fills in is up to the handler. It reads
        /// currentDataTable, so it acts on whatever table is bound when it runs.
        /// </summary>
        public void SetForeignKeys()
        {
            easyFabricsSystemUserDAO_Handler dbhandler = new easyFabricsSystemUserDAO_Handler();
            dbhandler.SetForeignKeys_Manufacturer(currentDataTable, FIELD_LINEMANUFACTURERID, FIELD_LINEMANUFACTURERNAME);
            dbhandler = null;
        }

        /// <summary>
        /// Saving is delegated to UserLines.Save on the working table, and its bool is returned
        /// unchanged.
        /// </summary>
        public bool Save()
        {
            bool flag = false;

            UserLines linesObj = new UserLines();
            flag = linesObj.Save(currentDataTable);

            return flag;
        }

        /// <summary>
        /// Rebinds the working table before saving, so later calls on this instance also use the
        /// passed table.
        /// </summary>
        public bool Save(DataTable dataTable)
        {
            bool flag = false;

            currentDataTable = dataTable;

            flag = Save();

            return flag;
        }

        /// <summary>
        /// Like every DataTable overload here, this rebinds currentDataTable to the passed table
        /// before searching, and that binding outlives the call.
        /// </summary>
        public DataRow Find(DataTable dataTable, int id)
        {
            currentDataTable = dataTable;
            DataRow dr = Find(id);
            return dr;
        }

        /// <summary>
        /// Returns the first row whose LINEID, converted to Int32, equals id, or null if there is
        /// none. For id 7 the filter is "Convert(LINEID, 'System.Int32') = 7".
        /// </summary>
        public DataRow Find(int id)
        {
            DataRow dr = null;

            // Only a table with neither columns nor rows counts as not loaded; a table with
            // columns but no rows is searched as it is. The reload fetches just this id through
            // Load(id).
            if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                currentDataTable = Load(id);
            }

            // Without a LINEID column no filter runs and null is returned.
            if (currentDataTable.Columns.Contains(FIELD_LINEID))
            {
                DataRow[] datarows =
                    currentDataTable.Select("Convert(" + FIELD_LINEID + ", 'System.Int32') = " + id);

                if (datarows.Length > 0)
                {
                    dr = datarows[0];
                }
            }

            return dr;
        }

        public DataRow Find(DataTable dataTable, string name)
        {
            currentDataTable = dataTable;
            DataRow dr = Find(name);
            return dr;
        }

        /// <summary>
        /// Matching is left to the handler's Find on the LINENAME column. Every line is loaded
        /// first when the working table is null or empty.
        /// </summary>
        public DataRow Find(string name)
        {
            DataRow dr = null;

            if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                currentDataTable = Load();
            }

            easyFabricsSystemUserDAO_Handler dbhandler = new easyFabricsSystemUserDAO_Handler();
            dr = dbhandler.Find(currentDataTable, name, FIELD_LINENAME);
            dbhandler = null;

            return dr;
        }

        public DataRow Find(DataTable dataTable, int manufacturerID, string name)
        {
            currentDataTable = dataTable;
            DataRow dr = Find(manufacturerID, name);
            return dr;
        }

        /// <summary>
        /// Finds a line by manufacturer and exact name, trying up to three spellings of the name in
        /// turn. The first is the name passed through FormatStringForSave, as a saved line holds it.
        /// If that fails, the second is the raw name, as a line added and not yet saved holds it. If
        /// that also fails, the third is the name with "&amp;" written as "&amp;amp;".
        /// </summary>
        public DataRow Find(int manufacturerID, string name)
        {
            DataRow dr = null;
            CommonFormatFunctions cf = new CommonFormatFunctions();

            // Here an empty working table loads every line, not just one id.
            if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                currentDataTable = Load();
            }

            DataRow[] datarows = null;
            // Without a LINENAME column, datarows stays null, none of the three tries run and null
            // is returned.
            if (currentDataTable.Columns.Contains(FIELD_LINENAME))
            {
                // Search for an exact Match
                datarows =
                    currentDataTable.Select("Convert(" + FIELD_LINEMANUFACTURERID + ", 'System.Int32') = " +
                        manufacturerID + " AND " + FIELD_LINENAME + " = '" + cf.FormatStringForSave(name) + "'");
                // The doubling below happens after the first try has already run, so it affects
                // only the second and third filters.
                string apos = "'";
                // Apostrophes are doubled because the raw name goes inside a quoted string literal in
                // the Select filters below. For example, O'Hara becomes O''Hara. A single apostrophe
                // would end the literal early.
                if (name.Contains(apos))
                {
                    name = name.Replace(apos, apos + apos);
                }
            }

            if (datarows != null)
            {
                if (datarows.Length > 0)
                {
                    dr = datarows[0];
                }
                else
                {
                    if (currentDataTable.Columns.Contains(FIELD_LINENAME))
                    {
                        // Second try, using the raw name with its apostrophes doubled. For
                        // manufacturer 3 and name "A & B" the filter is
                        // "Convert(LINEMANUFACTURERID, 'System.Int32') = 3 AND LINENAME = 'A &
                        // B'".
                        datarows =
                            currentDataTable.Select("Convert(" + FIELD_LINEMANUFACTURERID + ", 'System.Int32') = " +
                                manufacturerID + " AND " + FIELD_LINENAME + " = '" + name + "'");
                    }

                    if (datarows != null)
                    {
                        if (datarows.Length > 0)
                        {
                            dr = datarows[0];
                        }
                        else
                        {
                            if (currentDataTable.Columns.Contains(FIELD_LINENAME))
                            {
                                // Third try, using the same name with each & written as &amp;, so
                                // "A & B" becomes 'A &amp; B'. The first matching row wins, and
                                // null comes back if this try also finds nothing.
                                datarows =
                                    currentDataTable.Select("Convert(" + FIELD_LINEMANUFACTURERID + ", 'System.Int32') = " +
                                        manufacturerID + " AND " + FIELD_LINENAME + " = '" + name.Replace("&", "&amp;") + "'");
                            }

                            if (datarows != null)
                            {
                                if (datarows.Length > 0)
                                {
                                    dr = datarows[0];
                                }
                            }
                        }
                    }
                }
            }

            cf = null;

            return dr;
        }

        public DataRow[] FindByManufacturer(DataTable dataTable, int manufacturerid)
        {
            currentDataTable = dataTable;
            DataRow[] datarows = FindByManufacturer(manufacturerid);
            return datarows;
        }

        /// <summary>
        /// Returns the rows of one manufacturer from the working table. Every line is loaded first
        /// when the table is null or empty.
        /// </summary>
        public DataRow[] FindByManufacturer(int manufacturerid)
        {
            if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                currentDataTable = Load();
            }

            string strAnd = " And ";
            string str = "";

            // A manufacturer id of 0, or a table without the LINEMANUFACTURERID column, leaves the
            // filter empty. DataTable.Select with an empty filter returns every row.
            if (manufacturerid != 0)
            {
                if (currentDataTable.Columns.Contains(FIELD_LINEMANUFACTURERID))
                {
                    str = "Convert(" + FIELD_LINEMANUFACTURERID + ", 'System.Int32') = " + manufacturerid;
                }
            }

            if (str.StartsWith(strAnd))
            {
                str = str.Substring(strAnd.Length);
            }

            DataRow[] datarows = currentDataTable.Select(str);

            return datarows;
        }

        public bool Add
        (
            DataTable dataTable,
            int manufacturerid,
            string name,
            string description,
            int parentid
        )
        {
            bool flag = false;

            currentDataTable = dataTable;
            flag = Add(manufacturerid, name, description, parentid);

            return flag;
        }

        /// <summary>
        /// Appends a new row to the working table, with an id from GetNextID and LINEISDELETED set
        /// to false. LINELASTUPDATED is left unset.
        /// </summary>
        public bool Add
        (
            int manufacturerid,
            string name,
            string description,
            int parentid
        )
        {
            bool flag = false;

            if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                currentDataTable = Load();
            }

            // NewRow and the field writes sit outside the try, so a missing column throws to the
            // caller. Only a failure in Rows.Add, such as a constraint violation, turns into
            // false.
            DataRow dr = currentDataTable.NewRow();
            // The id is drawn before Rows.Add runs, so the shared counter has already advanced
            // even when the add fails.
            dr[FIELD_LINEID] = GetNextID();
            dr[FIELD_LINEMANUFACTURERID] = manufacturerid;
            dr[FIELD_LINENAME] = name;
            dr[FIELD_LINEDESCRIPTION] = description;
            dr[FIELD_LINEPARENTID] = parentid;
            dr[FIELD_LINEISDELETED] = false;

            try
            {
                currentDataTable.Rows.Add(dr);
                flag = true;
            }
            catch (Exception exc)
            {
                string exceptionmessage = exc.Message;
                string exceptionstacktrace = exc.StackTrace;
                flag = false;
            }

            return flag;
        }

        public bool Change
        (
            DataTable dataTable,
            int id,
            int manufacturerid,
            string name,
            string description,
            int parentid
        )
        {
            bool flag = false;

            currentDataTable = dataTable;
            flag = Change(id, manufacturerid, name, description, parentid);

            return flag;
        }

        /// <summary>
        /// Finds the row by id, which may load it, then sets manufacturer id, name, description and
        /// parent id in that order through the handler. Each step runs only if the previous one
        /// returned true, so a failure leaves earlier fields changed and later ones untouched. An
        /// unknown id returns false with nothing changed.
        /// </summary>
        public bool Change
        (
            int id,
            int manufacturerid,
            string name,
            string description,
            int parentid
        )
        {
            bool flag = false;
            DataRow result = Find(id);

            if (result != null)
            {
                easyFabricsSystemUserDAO_Handler dbhandler = new easyFabricsSystemUserDAO_Handler();
                flag = dbhandler.SetField(currentDataTable, result, FIELD_LINEMANUFACTURERID, manufacturerid);
                if (flag)
                {
                    flag = dbhandler.SetField(currentDataTable, result, FIELD_LINENAME, name);
                }
                if (flag)
                {
                    flag = dbhandler.SetField(currentDataTable, result, FIELD_LINEDESCRIPTION, description);
                }
                if (flag)
                {
                    flag = dbhandler.SetField(currentDataTable, result, FIELD_LINEPARENTID, parentid);
                }
                dbhandler = null;
            }

            return flag;
        }

        public bool Remove(DataTable dataTable, int id)
        {
            bool flag = false;

            currentDataTable = dataTable;
            flag = Remove(id);

            return flag;
        }

        /// <summary>
        /// Soft delete: the found row stays in the table, and the handler is asked to set its
        /// LINEISDELETED field to true. False comes back when no row has the id.
        /// </summary>
        public bool Remove(int id)
        {
            bool flag = false;
            DataRow dr = Find(id);

            if (dr != null)
            {
                easyFabricsSystemUserDAO_Handler dbhandler = new easyFabricsSystemUserDAO_Handler();
                flag = dbhandler.SetField(currentDataTable, dr, FIELD_LINEISDELETED, true);
                dbhandler = null;
            }

            return flag;
        }

        public bool Remove(DataTable dataTable, string name)
        {
            bool flag = false;

            currentDataTable = dataTable;
            flag = Remove(name);

            return flag;
        }

        /// <summary>
        /// Same soft delete, with the row chosen by the handler's name match in Find(string).
        /// </summary>
        public bool Remove(string name)
        {
            bool flag = false;
            DataRow dr = Find(name);

            if (dr != null)
            {
                easyFabricsSystemUserDAO_Handler dbhandler = new easyFabricsSystemUserDAO_Handler();
                flag = dbhandler.SetField(currentDataTable, dr, FIELD_LINEISDELETED, true);
                dbhandler = null;
            }

            return flag;
        }

        /// <summary>
        /// Seeds from the highest id in the working table only once. If the table was replaced
        /// afterwards, for example by Load(id) or a passed-in table, the cached value is not
        /// re-read. The value is shared, so a chart's unsaved lines and an import's take ids of
        /// their own.
        /// </summary>
        public int GetNextID()
        {
            if (nextID == 0)
            {
                easyFabricsSystemUserDAO_Handler dbhandler = new easyFabricsSystemUserDAO_Handler();
                nextID = dbhandler.GetCurrentHighestID(currentDataTable, FIELD_LINEID);
                dbhandler = null;
            }

            UserLines user = new UserLines();
            // UserLines.GetNextID derives the next id from the cached value, and the result is
            // stored back, so each call steps from the id the previous call returned.
            nextID = user.GetNextID(nextID);
            user = null;

            return nextID;
        }
    }
}
