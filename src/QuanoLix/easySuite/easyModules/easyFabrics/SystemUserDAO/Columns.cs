/*
 * Reads, searches and edits chart column definitions held in one in-memory DataTable,
 * currentDataTable, which every Load, Find, Add, Change and Remove method shares. Load methods
 * fetch rows through easyFabricsSystemUserDAO_Handler.GetSystemDataTable using a stored procedure
 * name, and most pass the result through a UserColumns Load method. They then accept changes and
 * store the table. The overloads taking a DataTable first replace currentDataTable and then run
 * the plain overload, so later calls keep working on that table. Add, Change and Remove work on
 * rows of currentDataTable, and Save hands currentDataTable to UserColumns.Save.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.IOFunctions;

namespace QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO
{
    public class Columns
    {
        #region Declarations

        /// <summary>
        /// Shared working table, replaced by every Load that gets a non-null result and by every
        /// overload taking a DataTable. Find and Add load it on demand only when it is null or has
        /// neither columns nor rows. A loaded table that has columns but zero rows is searched as
        /// it is.
        /// </summary>
        public DataTable currentDataTable;

        public readonly string TABLE_NAME = "COLUMN";
        public readonly string PLURAL_TABLE_NAME = "COLUMNS";

        public readonly string CHARTTYPE_TABLE_NAME = "CHARTTYPE";

        public readonly string FIELD_COLUMNID = "COLUMNID";
        public readonly string FIELD_COLUMNCHARTTYPEID = "COLUMNCHARTTYPEID";
        public readonly string FIELD_CHARTTYPENAME = "CHARTTYPENAME";
        public readonly string FIELD_COLUMNMAPPINGNAME = "COLUMNMAPPINGNAME";
        public readonly string FIELD_COLUMNNAME = "COLUMNNAME";
        public readonly string FIELD_COLUMNWIDTH = "COLUMNWIDTH";
        public readonly string FIELD_COLUMNALIGNMENT = "COLUMNALIGNMENT";
        public readonly string FIELD_COLUMNISDELETED = "COLUMNISDELETED";
        public readonly string FIELD_CHARTTYPEID = "CHARTTYPEID";

        public readonly string SP_SELECT = "COLUMN_SELECT";
        public readonly string SP_SELECT_ALL = "COLUMN_SELECT_ALL";
        public readonly string SP_SELECT_BYNAME = "COLUMN_SELECT_BYNAME";
        public readonly string SP_SELECT_BYCHARTTYPE = "COLUMN_SELECT_BYCHARTTYPE";
        public readonly string SP_INSERT = "COLUMN_INSERT";
        public readonly string SP_UPDATE = "COLUMN_UPDATE";
        public readonly string SP_DELETE = "COLUMN_DELETE";

        public readonly int COLUMNID_INDEX = 0;
        public readonly int COLUMNCHARTTYPEID_INDEX = 1;
        public readonly int COLUMNMAPPINGNAME_INDEX = 2;
        public readonly int COLUMNNAME_INDEX = 3;
        public readonly int COLUMNWIDTH_INDEX = 4;
        public readonly int COLUMNALIGNMENT_INDEX = 5;
        public readonly int COLUMNCHANGECODE_INDEX = 6;

        public readonly string COLUMNID_PARAMETERNAME = "@ColumnID";
        public readonly string COLUMNCHARTTYPEID_PARAMETERNAME = "@ColumnChartTypeID";
        public readonly string COLUMNMAPPINGNAME_PARAMETERNAME = "@ColumnMappingName";
        public readonly string COLUMNNAME_PARAMETERNAME = "@ColumnName";
        public readonly string COLUMNWIDTH_PARAMETERNAME = "@ColumnWidth";
        public readonly string COLUMNALIGNMENT_PARAMETERNAME = "@ColumnAlignment";
        public readonly string COLUMNCHANGECODE_PARAMETERNAME = "@ColumnChangeCode";

        #endregion

        #region Constructor

        public Columns()
        {
        }

        #endregion

        #region Public Load Functions

        /// <summary>
        /// Fetches every record with SP_SELECT_ALL and no parameters. A null result from the
        /// handler is returned as is and leaves currentDataTable untouched. Otherwise the table
        /// returned by UserColumns.Load replaces the fetched one.
        /// </summary>
        public DataTable Load()
        {
            easyFabricsSystemUserDAO_Handler rentetiaHandler = new easyFabricsSystemUserDAO_Handler();
            DataTable dataTable = rentetiaHandler.GetSystemDataTable(SP_SELECT_ALL, null, TABLE_NAME);
            if (dataTable != null)
            {
                UserColumns userColumns = new UserColumns();

                dataTable = userColumns.Load(dataTable);

                // The name is set after UserColumns.Load because the table that call returns is
                // the one kept. AcceptChanges marks every row Unchanged, so freshly read rows
                // carry no pending additions or edits.
                dataTable.TableName = TABLE_NAME;
                currentDataTable = dataTable;
                currentDataTable.AcceptChanges();

                userColumns = null;
            }
            rentetiaHandler = null;

            return dataTable;
        }

        public DataTable Load(int id)
        {
            easyFabricsSystemUserDAO_Handler rentetiaHandler = new easyFabricsSystemUserDAO_Handler();
            OleDbParameter[] parameters = new OleDbParameter[1] 
                { 
                    new OleDbParameter(COLUMNID_PARAMETERNAME, id)
                };
            DataTable dataTable = rentetiaHandler.GetSystemDataTable(SP_SELECT, parameters, TABLE_NAME);

            if (dataTable != null)
            {
                UserColumns userColumns = new UserColumns();

                dataTable = userColumns.Load(dataTable, id);

                dataTable.TableName = TABLE_NAME;
                currentDataTable = dataTable;
                currentDataTable.AcceptChanges();

                userColumns = null;
            }
            rentetiaHandler = null;

            return dataTable;
        }

        /// <summary>
        /// Only the stored procedure parameter gets the name after FormatStringForSave;
        /// UserColumns.Load receives the name unchanged. Find(int, string) uses this overload for
        /// its on-demand load.
        /// </summary>
        public DataTable Load(string name)
        {
            easyFabricsSystemUserDAO_Handler rentetiaHandler = new easyFabricsSystemUserDAO_Handler();
            CommonFormatFunctions formatFunctions = new CommonFormatFunctions();
            OleDbParameter[] parameters = new OleDbParameter[1] 
                { 
                    new OleDbParameter(COLUMNNAME_PARAMETERNAME, formatFunctions.FormatStringForSave(name))
                };
            DataTable dataTable = rentetiaHandler.GetSystemDataTable(SP_SELECT_BYNAME, parameters, TABLE_NAME);

            if (dataTable != null)
            {
                UserColumns userColumns = new UserColumns();

                dataTable = userColumns.Load(dataTable, name);

                dataTable.TableName = TABLE_NAME;
                currentDataTable = dataTable;
                currentDataTable.AcceptChanges();

                userColumns = null;
            }
            rentetiaHandler = null;
            formatFunctions = null;

            return dataTable;
        }

        public DataTable LoadByChartType(int id)
        {
            easyFabricsSystemUserDAO_Handler rentetiaHandler = new easyFabricsSystemUserDAO_Handler();
            OleDbParameter[] parameters = new OleDbParameter[1] 
            { 
                new OleDbParameter(COLUMNCHARTTYPEID_PARAMETERNAME, id)
            };
            DataTable dataTable = rentetiaHandler.GetSystemDataTable(SP_SELECT_BYCHARTTYPE, parameters, TABLE_NAME);
            if (dataTable != null)
            {
                UserColumns userColumns = new UserColumns();

                dataTable = userColumns.LoadByChartType(dataTable, id);

                dataTable.TableName = TABLE_NAME;
                currentDataTable = dataTable;
                currentDataTable.AcceptChanges();

                userColumns = null;
            }
            rentetiaHandler = null;

            return dataTable;
        }

        /// <summary>
        /// Runs the same stored procedure and parameter as LoadByChartType but skips the
        /// UserColumns step. The stored table is exactly what the handler returned.
        /// </summary>
        public DataTable LoadDefault(int id)
        {
            easyFabricsSystemUserDAO_Handler rentetiaHandler = new easyFabricsSystemUserDAO_Handler();
            OleDbParameter[] parameters = new OleDbParameter[1] 
            { 
                new OleDbParameter(COLUMNCHARTTYPEID_PARAMETERNAME, id)
            };
            DataTable dataTable = rentetiaHandler.GetSystemDataTable(SP_SELECT_BYCHARTTYPE, parameters, TABLE_NAME);
            if (dataTable != null)
            {
                dataTable.TableName = TABLE_NAME;
                currentDataTable = dataTable;
                currentDataTable.AcceptChanges();
            }
            rentetiaHandler = null;

            return dataTable;
        }

        #endregion

        /// <summary>
        /// Returns whatever UserColumns.Save reports for currentDataTable; nothing here checks that
        /// a table was loaded first.
        /// </summary>
        public bool Save()
        {
            bool wasSaved = false;

            UserColumns userColumns = new UserColumns();

            wasSaved = userColumns.Save(currentDataTable);

            userColumns = null;

            return wasSaved;
        }

        /// <summary>
        /// Replaces the shared table before saving, so later Find, Add or Change calls also act on
        /// the table passed in.
        /// </summary>
        public bool Save(DataTable dataTable)
        {
            bool wasSaved = false;

            currentDataTable = dataTable;

            wasSaved = Save();

            return wasSaved;
        }

        #region Public Find functions

        public DataRow Find(DataTable dataTable, int id)
        {
            currentDataTable = dataTable;

            DataRow dataRow = Find(id);

            return dataRow;
        }

        /// <summary>
        /// Compares the id column after converting it to Int32, whatever type it was loaded with;
        /// for id 7 the filter reads Convert(COLUMNID, 'System.Int32') = 7. Returns the first
        /// matching row, or null when none matches.
        /// </summary>
        public DataRow Find(int id)
        {
            DataRow dataRow = null;

            if ((currentDataTable == null) || (currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0))
            {
                currentDataTable = Load(id);
            }
            
            DataRow[] dataRowList = currentDataTable.Select("Convert(" + FIELD_COLUMNID + ", 'System.Int32') = " + id);
            if (dataRowList != null)
            {
                if (dataRowList.Length > 0)
                {
                    dataRow = dataRowList[0];
                }
            }

            return dataRow;
        }

        public DataRow Find(DataTable dataTable, string name)
        {
            currentDataTable = dataTable;

            DataRow dataRow = Find(name);

            return dataRow;
        }

        /// <summary>
        /// Loads all records on demand and leaves the match to the handler's Find. It passes
        /// FIELD_COLUMNMAPPINGNAME, so the name is looked up against the mapping name, not
        /// COLUMNNAME.
        /// </summary>
        public DataRow Find(string name)
        {
            DataRow dataRow = null;

            if ((currentDataTable == null) || (currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0))
            {
                currentDataTable = Load();
            }

            easyFabricsSystemUserDAO_Handler easyFabricsSystemUserDAOHandler = new easyFabricsSystemUserDAO_Handler();

            dataRow = easyFabricsSystemUserDAOHandler.Find(currentDataTable, name, FIELD_COLUMNMAPPINGNAME);

            easyFabricsSystemUserDAOHandler = null;

            return dataRow;
        }

        public DataRow Find(DataTable dataTable, int charttypeid, string name)
        {
            currentDataTable = dataTable;

            DataRow dataRow = Find(charttypeid, name);

            return dataRow;
        }

        /// <summary>
        /// Both values must match: the chart type id as an Int32 and the mapping name as text. The
        /// on-demand load goes through Load(name), which queries by column name, so only the rows
        /// returned for that name are searched.
        /// </summary>
        public DataRow Find(int charttypeid, string name)
        {
            DataRow dataRow = null;

            if ((currentDataTable == null) || (currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0))
            {
                currentDataTable = Load(name);
            }

            // A null name becomes an empty string, and each single quote is doubled so the filter
            // literal stays closed. Chart type 3 with the name Customer's gives
            // Convert(COLUMNCHARTTYPEID, 'System.Int32') = 3 and COLUMNMAPPINGNAME =
            // 'Customer''s'.
            DataRow[] dataRowList = currentDataTable.Select("Convert(" + FIELD_COLUMNCHARTTYPEID + ", 'System.Int32') = "
                + charttypeid
                + " and " + FIELD_COLUMNMAPPINGNAME + " = '" + (name ?? string.Empty).Replace("'", "''") + "'");
            if (dataRowList != null)
            {
                if (dataRowList.Length > 0)
                {
                    dataRow = dataRowList[0];
                }
            }

            return dataRow;
        }

        #endregion

        #region Public Add

        public bool Add(DataTable dataTable, int charttypeid, string mappingname, string name, int width, string alignment)
        {
            bool wasAdded = false;

            currentDataTable = dataTable;

            wasAdded = Add(charttypeid, mappingname, name, width, alignment);

            return wasAdded;
        }

        /// <summary>
        /// Builds the row from the shared table's schema, so that table must already have the named
        /// columns. The field assignments run outside the try, so an absent column throws to the
        /// caller.
        /// </summary>
        public bool Add(int charttypeid, string mappingname, string name, int width, string alignment)
        {
            bool wasAdded = false;

            if ((currentDataTable == null) || (currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0))
            {
                currentDataTable = Load();
            }

            DataRow newDataRow = currentDataTable.NewRow();

            // The id comes from UserColumns.GetNextID, not from the rows in this table. Each new
            // row starts with COLUMNISDELETED set to false.
            newDataRow[FIELD_COLUMNID] = GetNextID();
            newDataRow[FIELD_COLUMNCHARTTYPEID] = charttypeid;
            newDataRow[FIELD_COLUMNMAPPINGNAME] = mappingname;
            newDataRow[FIELD_COLUMNNAME] = name;
            newDataRow[FIELD_COLUMNWIDTH] = width;
            newDataRow[FIELD_COLUMNALIGNMENT] = alignment;
            newDataRow[FIELD_COLUMNISDELETED] = false;

            // Any exception from Rows.Add, such as a constraint violation, is caught and reported
            // only as a false return.
            try
            {
                currentDataTable.Rows.Add(newDataRow);

                wasAdded = true;
            }
            catch (Exception exc)
            {
                string errorMessage = exc.Message;

                wasAdded = false;
            }

            return wasAdded;
        }

        #endregion

        #region Public Change

        public bool Change(DataTable dataTable, int id, int charttypeid, string mappingname
            , string name, int width, string alignment)
        {
            bool wasChanged = false;

            currentDataTable = dataTable;

            wasChanged = Change(id, charttypeid, mappingname, name, width, alignment);

            return wasChanged;
        }

        /// <summary>
        /// Locates the row with Find(id), which may load from the database, and returns false when
        /// the row is missing. The SetField calls run in sequence and each runs only if the
        /// previous one returned true. The first failure leaves the later fields unchanged and
        /// makes the result false.
        /// </summary>
        public bool Change(int id, int charttypeid, string mappingname
            , string name, int width, string alignment)
        {
            bool wasChanged = false;

            DataRow dataRow = Find(id);
            if (dataRow != null)
            {
                easyFabricsSystemUserDAO_Handler rentetiaHandler = new easyFabricsSystemUserDAO_Handler();

                // COLUMNID is written back with the same id that found the row, so the key value
                // itself stays the same.
                wasChanged = rentetiaHandler.SetField(currentDataTable, dataRow, FIELD_COLUMNID, id);
                if (wasChanged)
                {
                    wasChanged = rentetiaHandler.SetField(currentDataTable, dataRow, FIELD_COLUMNCHARTTYPEID, charttypeid);
                }
                if (wasChanged)
                {
                    wasChanged = rentetiaHandler.SetField(currentDataTable, dataRow, FIELD_COLUMNMAPPINGNAME, mappingname);
                }
                if (wasChanged)
                {
                    wasChanged = rentetiaHandler.SetField(currentDataTable, dataRow, FIELD_COLUMNNAME, name);
                }
                if (wasChanged)
                {
                    wasChanged = rentetiaHandler.SetField(currentDataTable, dataRow, FIELD_COLUMNWIDTH, width);
                }
                if (wasChanged)
                {
                    wasChanged = rentetiaHandler.SetField(currentDataTable, dataRow, FIELD_COLUMNALIGNMENT, alignment);
                }

                rentetiaHandler = null;
            }

            return wasChanged;
        }

        #endregion

        #region Public Remove Functions

        public bool Remove(DataTable dataTable, int id)
        {
            bool wasRemoved = false;

            currentDataTable = dataTable;

            wasRemoved = Remove(id);

            return wasRemoved;
        }

        /// <summary>
        /// Removal is a soft delete: the row stays in the table and only COLUMNISDELETED is set to
        /// true through the handler.
        /// </summary>
        public bool Remove(int id)
        {
            bool wasRemoved = false;

            DataRow dataRow = Find(id);
            if (dataRow != null)
            {
                easyFabricsSystemUserDAO_Handler rentetiaHandler = new easyFabricsSystemUserDAO_Handler();

                wasRemoved = rentetiaHandler.SetField(currentDataTable, dataRow, FIELD_COLUMNISDELETED, true);

                rentetiaHandler = null;
            }

            return wasRemoved;
        }

        public bool Remove(DataTable dataTable, string name)
        {
            bool wasRemoved = false;

            currentDataTable = dataTable;

            wasRemoved = Remove(name);

            return wasRemoved;
        }

        /// <summary>
        /// Finds the row by mapping name through Find(string), so the same on-demand load of all
        /// records applies.
        /// </summary>
        public bool Remove(string name)
        {
            bool wasRemoved = false;

            DataRow dataRow = Find(name);
            if (dataRow != null)
            {
                easyFabricsSystemUserDAO_Handler rentetiaHandler = new easyFabricsSystemUserDAO_Handler();

                wasRemoved = rentetiaHandler.SetField(currentDataTable, dataRow, FIELD_COLUMNISDELETED, true);

                rentetiaHandler = null;
            }

            return wasRemoved;
        }

        #endregion

        #region Public Get Functions

        /// <summary>
        /// A new UserColumns instance computes every id; this class caches nothing between calls.
        /// </summary>
        public int GetNextID()
        {
            int nextID = 0;

            UserColumns userColumns = new UserColumns();

            nextID = userColumns.GetNextID();

            userColumns = null;

            return nextID;
        }

        #endregion
    }
}
