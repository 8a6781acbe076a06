/*
 * Keeps an in-memory table of manufacturers that callers load from stored procedures, search and
 * edit, and then save through UserManufacturers. Each Load variant runs a procedure through
 * easyFabricsSystemUserDAO_Handler, passes the rows through UserManufacturers and makes the result
 * the instance's currentDataTable. Every other method reads and changes that table. Find, Add,
 * Change and Remove load data themselves when that table is null or has neither columns nor rows,
 * and their DataTable overloads first bind currentDataTable to the table passed in. Remove flags
 * rows through MANUFACTURERISDELETED instead of deleting them. New ids come from a static counter
 * shared by all instances.
 */
using System;
using System.Data;
using System.Data.OleDb;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO
{
    public class Manufacturers
    {
        /// <summary>
        /// Working table for this instance. Each Load, the DataTable constructor and each DataTable
        /// overload replace it, and later calls keep using the replacement.
        /// </summary>
        public DataTable currentDataTable;

        public readonly string TABLE_NAME = "MANUFACTURER";
        public readonly string PLURAL_TABLE_NAME = "MANUFACTURERS";
        public readonly string FIELD_MANUFACTURERID = "MANUFACTURERID";
        public readonly string FIELD_MANUFACTURERNAME = "MANUFACTURERNAME";
        public readonly string FIELD_MANUFACTURERDESCRIPTION = "MANUFACTURERDESCRIPTION";
        public readonly string FIELD_MANUFACTURERWEBSITEURL = "MANUFACTURERWEBSITEURL";
        public readonly string FIELD_MANUFACTURERISDELETED = "MANUFACTURERISDELETED";
        public readonly string FIELD_MODULEID = "MODULEID";
        public readonly string SP_SELECT = "MANUFACTURER_SELECT";
        public readonly string SP_SELECT_ALL = "MANUFACTURER_SELECT_ALL";
        public readonly string SP_SELECT_BYNAME = "MANUFACTURER_SELECT_BYNAME";
        public readonly string SP_SELECT_BYISDELETED = "MANUFACTURER_SELECT_BYISDELETED";
        public readonly string SP_SELECT_BYMODULE = "MANUFACTURER_SELECT_BYMODULE";
        /// <summary>
        /// Slot numbers for parameter arrays. Every single-parameter load puts its parameter at
        /// MANUFACTURERID_INDEX, which is 0, whether it carries an id, a name, a flag or a module
        /// id.
        /// </summary>
        public readonly int MANUFACTURERID_INDEX = 0;
        public readonly int MANUFACTURERNAME_INDEX = 1;
        public readonly int MANUFACTURERDESCRIPTION_INDEX = 2;
        public readonly int MANUFACTURERWEBSITEURL_INDEX = 3;
        public readonly int MANUFACTURERISDELETED_INDEX = 4;
        public readonly int MODULEID_INDEX = 5;
        public readonly string MANUFACTURERID_PARAMETERNAME = "@ManufacturerID";
        public readonly string MANUFACTURERNAME_PARAMETERNAME = "@ManufacturerName";
        public readonly string MANUFACTURERDESCRIPTION_PARAMETERNAME = "@ManufacturerDescription";
        public readonly string MANUFACTURERWEBSITEURL_PARAMETERNAME = "@ManufacturerWebsiteUrl";
        public readonly string MANUFACTURERISDELETED_PARAMETERNAME = "@ManufacturerIsDeleted";
        public readonly string MODULEID_PARAMETERNAME = "@ModuleID";
        /// <summary>
        /// 0 means "not yet seeded from the table". Shared by every instance. See GetNextID.
        /// </summary>
        private static int nextID = 0;

        public Manufacturers()
        { }

        /// <summary>
        /// Binds an existing table as the working table, so Find, Add, Change and Remove can run
        /// without a Load. A null table makes those methods load from the database on first use.
        /// </summary>
        public Manufacturers(DataTable currentdatatable)
        {
            currentDataTable = currentdatatable;
        }

        /// <summary>
        /// Loads every manufacturer with the select-all procedure and no parameters. If the
        /// procedure returns null, the previous working table is kept and null is returned.
        /// </summary>
        public DataTable Load()
        {
            easyFabricsSystemUserDAO_Handler dbhandler = new easyFabricsSystemUserDAO_Handler();
            DataTable datatableresult = dbhandler.GetSystemDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            if (datatableresult != null)
            {
                UserManufacturers manufacturersObj = new UserManufacturers();
                // UserManufacturers.Load receives the raw rows, and the table it returns replaces
                // them before the name is set.
                datatableresult = manufacturersObj.Load(datatableresult);
                datatableresult.TableName = TABLE_NAME;
                currentDataTable = datatableresult;
                // Marks the fetched rows Unchanged, so only rows added or edited afterwards carry
                // Added or Modified state.
                currentDataTable.AcceptChanges();
                manufacturersObj = null;
            }

            dbhandler = null;

            return datatableresult;
        }

        /// <summary>
        /// Fetches one manufacturer by id, and UserManufacturers.Load also receives the id.
        /// Find(int) calls this when the working table is empty, which leaves only this query's
        /// rows in the table.
        /// </summary>
        public DataTable Load(int id)
        {
            easyFabricsSystemUserDAO_Handler dbhandler = new easyFabricsSystemUserDAO_Handler();
            OleDbParameter[] oledbparams = new OleDbParameter[1];
            OleDbParameter oledbparam = new OleDbParameter(MANUFACTURERID_PARAMETERNAME, id);
            oledbparams[MANUFACTURERID_INDEX] = oledbparam;
            DataTable datatableresult = dbhandler.GetSystemDataTable(SP_SELECT, oledbparams, TABLE_NAME);


            if (datatableresult != null)
            {
                UserManufacturers manufacturersObj = new UserManufacturers();
                datatableresult = manufacturersObj.Load(datatableresult, id);
                datatableresult.TableName = TABLE_NAME;
                currentDataTable = datatableresult;
                currentDataTable.AcceptChanges();
                manufacturersObj = null;
            }

            dbhandler = null;

            return datatableresult;
        }

        /// <summary>
        /// The query parameter is the FormatStringForSave form of the name, while
        /// UserManufacturers.Load receives the raw name.
        /// </summary>
        public DataTable Load(string name)
        {
            easyFabricsSystemUserDAO_Handler dbhandler = new easyFabricsSystemUserDAO_Handler();
            CommonFormatFunctions cf = new CommonFormatFunctions();
            OleDbParameter[] oledbparams = new OleDbParameter[1];
            OleDbParameter oledbparam = new OleDbParameter(MANUFACTURERNAME_PARAMETERNAME, cf.FormatStringForSave(name));
            oledbparams[MANUFACTURERID_INDEX] = oledbparam;
            DataTable datatableresult = dbhandler.GetSystemDataTable(SP_SELECT_BYNAME, oledbparams, TABLE_NAME);

            if (datatableresult != null)
            {
                UserManufacturers manufacturersObj = new UserManufacturers();
                datatableresult = manufacturersObj.Load(datatableresult, name);
                datatableresult.TableName = TABLE_NAME;
                currentDataTable = datatableresult;
                currentDataTable.AcceptChanges();
                manufacturersObj = null;
            }

            dbhandler = null;
            cf = null;

            return datatableresult;
        }

        /// <summary>
        /// Loads manufacturers by their deleted flag, passing the bool both to the procedure and to
        /// UserManufacturers.Load.
        /// </summary>
        public DataTable Load(bool isDeleted)
        {
            easyFabricsSystemUserDAO_Handler dbhandler = new easyFabricsSystemUserDAO_Handler();
            OleDbParameter[] oledbparams = new OleDbParameter[1];
            OleDbParameter oledbparam = new OleDbParameter(MANUFACTURERISDELETED_PARAMETERNAME, isDeleted);
            oledbparams[MANUFACTURERID_INDEX] = oledbparam;
            DataTable datatableresult = dbhandler.GetSystemDataTable(SP_SELECT_BYISDELETED, oledbparams, TABLE_NAME);

            if (datatableresult != null)
            {
                UserManufacturers manufacturersObj = new UserManufacturers();
                datatableresult = manufacturersObj.Load(datatableresult, isDeleted);
                datatableresult.TableName = TABLE_NAME;
                currentDataTable = datatableresult;
                currentDataTable.AcceptChanges();
                manufacturersObj = null;
            }

            dbhandler = null;

            return datatableresult;
        }

        /// <summary>
        /// Loads the manufacturers for one module id. The id goes both to the procedure and to
        /// UserManufacturers.LoadByModule.
        /// </summary>
        public DataTable LoadByModule(int moduleid)
        {
            easyFabricsSystemUserDAO_Handler dbhandler = new easyFabricsSystemUserDAO_Handler();
            OleDbParameter[] oledbparams = new OleDbParameter[1];
            OleDbParameter oledbparam = new OleDbParameter(MODULEID_PARAMETERNAME, moduleid);
            oledbparams[MANUFACTURERID_INDEX] = oledbparam;
            DataTable datatableresult = dbhandler.GetSystemDataTable(SP_SELECT_BYMODULE, oledbparams, TABLE_NAME);

            if (datatableresult != null)
            {
                UserManufacturers manufacturersObj = new UserManufacturers();
                datatableresult = manufacturersObj.LoadByModule(datatableresult, moduleid);
                datatableresult.TableName = TABLE_NAME;
                currentDataTable = datatableresult;
                currentDataTable.AcceptChanges();
                manufacturersObj = null;
            }

            dbhandler = null;

            return datatableresult;
        }

        /// <summary>
        /// Hands the working table to UserManufacturers.Save and returns its result.
        /// </summary>
        public bool Save()
        {
            bool flag = false;

            UserManufacturers manufacturersObj = new UserManufacturers();
            flag = manufacturersObj.Save(currentDataTable);

            return flag;
        }

        /// <summary>
        /// Rebinds the working table first, so later calls on this instance use the passed table
        /// too.
        /// </summary>
        public bool Save(DataTable dataTable)
        {
            bool flag = false;

            currentDataTable = dataTable;

            flag = Save();

            return flag;
        }

        public DataRow Find(DataTable dataTable, int id)
        {
            currentDataTable = dataTable;
            DataRow dr = Find(id);
            return dr;
        }

        /// <summary>
        /// Returns the first row whose MANUFACTURERID, converted to Int32, equals id. It returns
        /// null when no row matches or the column is missing. A table with neither columns nor rows
        /// is filled through Load(id), so only that id is fetched. For id 12 the filter is
        /// "Convert(MANUFACTURERID, 'System.Int32') = 12".
        /// </summary>
        public DataRow Find(int id)
        {
            DataRow dr = null;

            if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                currentDataTable = Load(id);
            }

            if (currentDataTable.Columns.Contains(FIELD_MANUFACTURERID))
            {
                DataRow[] datarows =
                    currentDataTable.Select("Convert(" + FIELD_MANUFACTURERID + ", 'System.Int32') = " + id);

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
        /// Name matching is done by the handler's Find on the MANUFACTURERNAME column, after every
        /// manufacturer is loaded if the table is empty.
        /// </summary>
        public DataRow Find(string name)
        {
            DataRow dr = null;

            if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                currentDataTable = Load();
            }

            easyFabricsSystemUserDAO_Handler dbhandler = new easyFabricsSystemUserDAO_Handler();
            dr = dbhandler.Find(currentDataTable, name, FIELD_MANUFACTURERNAME);
            dbhandler = null;

            return dr;
        }

        public DataRow[] Find(DataTable dataTable, bool isDeleted)
        {
            currentDataTable = dataTable;
            DataRow[] dr = Find(isDeleted);
            return dr;
        }

        /// <summary>
        /// Returns every row whose MANUFACTURERISDELETED, converted to Boolean, equals isDeleted.
        /// Because a bool formats as True or False, passing true gives the filter
        /// "Convert(MANUFACTURERISDELETED, 'System.Boolean') = True". Without that column the
        /// result is null rather than an empty array.
        /// </summary>
        public DataRow[] Find(bool isDeleted)
        {
            DataRow[] dr = null;
            string query;

            if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                currentDataTable = Load();
            }

            if (currentDataTable.Columns.Contains(FIELD_MANUFACTURERISDELETED))
            {
                query = "Convert(" + FIELD_MANUFACTURERISDELETED + ", 'System.Boolean') = " + isDeleted;
                dr = currentDataTable.Select(query);
            }

            return dr;
        }

        public bool Add
        (
            DataTable dataTable,
            string name,
            string websiteurl,
            string description
        )
        {
            bool flag = false;

            currentDataTable = dataTable;
            flag = Add(name, websiteurl, description);

            return flag;
        }

        /// <summary>
        /// Appends a manufacturer row with the next shared id and the deleted flag false. NewRow
        /// and the field writes sit outside the try, so a missing column throws to the caller,
        /// while a failure in Rows.Add returns false.
        /// </summary>
        public bool Add
        (
            string name,
            string websiteurl,
            string description
        )
        {
            bool flag = false;

            if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                currentDataTable = Load();
            }

            DataRow dr = currentDataTable.NewRow();
            // The id is drawn before Rows.Add runs, so the shared counter has advanced even when
            // the add fails.
            dr[FIELD_MANUFACTURERID] = GetNextID();
            dr[FIELD_MANUFACTURERNAME] = name;
            dr[FIELD_MANUFACTURERWEBSITEURL] = websiteurl;
            dr[FIELD_MANUFACTURERDESCRIPTION] = description;
            dr[FIELD_MANUFACTURERISDELETED] = false;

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
            string name,
            string websiteurl,
            string description
        )
        {
            bool flag = false;

            currentDataTable = dataTable;
            flag = Change(id, name, websiteurl, description);

            return flag;
        }

        /// <summary>
        /// Finds the row by id, then sets name, website URL and description in that order, each
        /// only if the previous SetField returned true. A failing step leaves earlier fields
        /// changed and later ones untouched. An unknown id returns false.
        /// </summary>
        public bool Change
        (
            int id,
            string name,
            string websiteurl,
            string description
        )
        {
            bool flag = false;
            DataRow result = Find(id);

            if (result != null)
            {
                easyFabricsSystemUserDAO_Handler dbhandler = new easyFabricsSystemUserDAO_Handler();
                flag = dbhandler.SetField(currentDataTable, result, FIELD_MANUFACTURERNAME, name);
                if (flag)
                {
                    flag = dbhandler.SetField(currentDataTable, result, FIELD_MANUFACTURERWEBSITEURL, websiteurl);
                }
                if (flag)
                {
                    flag = dbhandler.SetField(currentDataTable, result, FIELD_MANUFACTURERDESCRIPTION, description);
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
        /// Soft delete: the row stays in the table, and the handler is asked to set its
        /// MANUFACTURERISDELETED field to true. An unknown id returns false.
        /// </summary>
        public bool Remove(int id)
        {
            bool flag = false;
            DataRow dr = Find(id);

            if (dr != null)
            {
                easyFabricsSystemUserDAO_Handler dbhandler = new easyFabricsSystemUserDAO_Handler();
                flag = dbhandler.SetField(currentDataTable, dr, FIELD_MANUFACTURERISDELETED, true);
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
        /// Same soft delete, with the row picked by the handler's name match in Find(string).
        /// </summary>
        public bool Remove(string name)
        {
            bool flag = false;
            DataRow dr = Find(name);

            if (dr != null)
            {
                easyFabricsSystemUserDAO_Handler dbhandler = new easyFabricsSystemUserDAO_Handler();
                flag = dbhandler.SetField(currentDataTable, dr, FIELD_MANUFACTURERISDELETED, true);
                dbhandler = null;
            }

            return flag;
        }

        /// <summary>
        /// While the shared counter is still 0, seeds it once from the highest MANUFACTURERID in
        /// the current working table; switching to another working table later does not reseed it.
        /// UserManufacturers.GetNextID then derives the next id from the cached value, and the
        /// result is stored back, so each call steps from the id the previous call returned.
        /// </summary>
        public int GetNextID()
        {
            if (nextID == 0)
            {
                easyFabricsSystemUserDAO_Handler dbhandler = new easyFabricsSystemUserDAO_Handler();
                nextID = dbhandler.GetCurrentHighestID(currentDataTable, FIELD_MANUFACTURERID);
                dbhandler = null;
            }

            UserManufacturers user = new UserManufacturers();
            nextID = user.GetNextID(nextID);
            user = null;

            return nextID;
        }
    }
}
