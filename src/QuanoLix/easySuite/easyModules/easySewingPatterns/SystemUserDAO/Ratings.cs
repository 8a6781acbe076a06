using System;
using System.Data;
using System.Data.OleDb;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO
{
    /// <summary>
    /// The ratings a sewing pattern can be given (a name, a value and an image). The shipped rows
    /// come from the system database and the user's rows are merged over them (UserRatings). A
    /// module's ratings are the ones linked to it in MODULERATING; the tables loaded by module
    /// carry the module id.
    /// Works on one in-memory table, currentDataTable, which every Load and every overload that
    /// takes a DataTable replaces.
    /// </summary>
    public class Ratings
    {
        // variables
        public DataTable currentDataTable;

        // table names
        public readonly string TABLE_NAME = "RATING";
        public readonly string PLURAL_TABLE_NAME = "RATINGS";
        public readonly string FIELD_RATINGID = "RATINGID";
        public readonly string FIELD_RATINGNAME = "RATINGNAME";
        public readonly string FIELD_RATINGVALUE = "RATINGVALUE";
        public readonly string FIELD_RATINGIMAGEFILENAME = "RATINGIMAGEFILENAME";
        public readonly string FIELD_RATINGEMBEDDEDIMAGE = "RATINGEMBEDDEDIMAGE";
        public readonly string FIELD_RATINGLASTUPDATED = "RATINGLASTUPDATED";
        public readonly string FIELD_RATINGISDELETED = "RATINGISDELETED";
        public readonly string FIELD_RATINGCHANGECODE = "CHANGECODE";
        // from the join on MODULERATING
        public readonly string FIELD_MODULERATINGMODULEID = "MODULERATINGMODULEID";
        public readonly string FIELD_RATINGMODULEID = "RATINGMODULEID";

        // sp's
        public readonly string SP_SELECT = "RATING_SELECT";
        public readonly string SP_SELECT_ALL = "RATING_SELECT_ALL";
        public readonly string SP_SELECT_BYMODULE = "RATING_SELECT_BYMODULE";

        // field indices
        public readonly int RATINGID_INDEX = 0;

        // parameter names
        public readonly string RATINGID_PARAMETERNAME = "@RatingID";
        public readonly string MODULERATINGMODULEID_PARAMETERNAME = "@ModuleRatingModuleID";

        private int nextID = 0;
        private const int MODULEID = 19;

        public Ratings()
        {
        }

        #region Load

        /// <summary>
        /// Loads the ratings of the sewing patterns module, which its lists and forms offer (the
        /// RATING table holds every module's ratings), with the user's rows merged in.
        /// </summary>
        public DataTable Load()
        {
            return LoadByModule(MODULEID);
        }

        /// <summary>
        /// Loads the ratings of the module, with the user's ratings of the module merged in.
        /// </summary>
        public DataTable LoadByModule(int moduleID)
        {
            easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();

            OleDbParameter[] parameterArray = new OleDbParameter[1];
            parameterArray[RATINGID_INDEX] = new OleDbParameter(MODULERATINGMODULEID_PARAMETERNAME, moduleID);
            DataTable queryTable = dbFunctions.GetSystemDataTable(SP_SELECT_BYMODULE, parameterArray, TABLE_NAME);

            if (queryTable != null)
            {
                UserRatings userTable = new UserRatings();
                queryTable = userTable.LoadByModule(queryTable, moduleID);
                if (queryTable.Columns.Contains(FIELD_RATINGMODULEID))
                {
                    foreach (DataRow dataRow in queryTable.Rows)
                    {
                        if (dataRow[FIELD_RATINGMODULEID] == DBNull.Value)
                        {
                            dataRow[FIELD_RATINGMODULEID] = moduleID;
                        }
                    }
                }
                SetCurrentDataTable(queryTable);
                userTable = null;
            }

            dbFunctions = null;
            return (queryTable);
        }

        private void SetCurrentDataTable(DataTable queryTable)
        {
            queryTable.TableName = TABLE_NAME;

            // The module keeps a rating's value as text (the ratings grid edits it in a text
            // column), whatever type the database gives the column.
            if (queryTable.Columns.Contains(FIELD_RATINGVALUE) && (queryTable.Columns[FIELD_RATINGVALUE].DataType != typeof(string)))
            {
                DataColumn valueColumn = queryTable.Columns[FIELD_RATINGVALUE];
                int ordinal = valueColumn.Ordinal;
                DataColumn textColumn = new DataColumn(FIELD_RATINGVALUE + "TEXT", typeof(string));
                queryTable.Columns.Add(textColumn);
                foreach (DataRow dataRow in queryTable.Rows)
                {
                    if ((dataRow.RowState != DataRowState.Deleted) && (dataRow[valueColumn] != DBNull.Value))
                    {
                        dataRow[textColumn] = dataRow[valueColumn].ToString();
                    }
                }
                queryTable.Columns.Remove(valueColumn);
                textColumn.ColumnName = FIELD_RATINGVALUE;
                textColumn.SetOrdinal(ordinal);
            }

            currentDataTable = queryTable;
            currentDataTable.AcceptChanges();
        }

        #endregion

        #region Save

        public bool Save()
        {
            bool success = false;
            UserRatings userTable = new UserRatings();
            success = userTable.Save(currentDataTable);
            userTable = null;
            return (success);
        }

        public bool Save(DataTable dataTable)
        {
            currentDataTable = dataTable;
            return (Save());
        }

        #endregion

        #region Find

        public DataRow Find(DataTable dataTable, int id)
        {
            currentDataTable = dataTable;
            return (Find(id));
        }

        /// <summary>
        /// The first rating with this id, or null. An empty working table is loaded in full first.
        /// </summary>
        public DataRow Find(int id)
        {
            DataRow datarow = null;

            if ((currentDataTable == null) ||
               ((currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0)))
            {
                currentDataTable = Load();
            }

            if (currentDataTable != null && currentDataTable.Columns.Contains(FIELD_RATINGID))
            {
                DataRow[] datarows = currentDataTable.Select("Convert(" + FIELD_RATINGID + ", 'System.Int32') = " + id);
                if (datarows.Length > 0)
                {
                    datarow = datarows[0];
                }
            }

            return (datarow);
        }

        public DataRow Find(DataTable dataTable, string name)
        {
            currentDataTable = dataTable;
            return (Find(name));
        }

        /// <summary>
        /// The first rating with this name, or null. An empty working table is loaded in full
        /// first.
        /// </summary>
        public DataRow Find(string name)
        {
            DataRow datarow = null;

            if ((currentDataTable == null) ||
               ((currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0)))
            {
                currentDataTable = Load();
            }

            if (currentDataTable != null)
            {
                easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();
                datarow = dbFunctions.Find(currentDataTable, name, FIELD_RATINGNAME);
                dbFunctions = null;
            }

            return (datarow);
        }

        #endregion

        #region Add, Change, Remove

        public bool Add(DataTable dataTable, int moduleID, string name, string value, string imageFileName, string embeddedImage)
        {
            currentDataTable = dataTable;
            return (Add(moduleID, name, value, imageFileName, embeddedImage));
        }

        /// <summary>
        /// Adds a rating to the working table in memory only; nothing is written until Save. When
        /// the table was loaded by module, the new row carries the module id, and Save links it to
        /// the module.
        /// </summary>
        public bool Add(int moduleID, string name, string value, string imageFileName, string embeddedImage)
        {
            bool success = false;

            if ((currentDataTable == null) ||
               ((currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0)))
            {
                currentDataTable = LoadByModule(moduleID);
            }

            DataRow newRow = currentDataTable.NewRow();
            newRow[FIELD_RATINGID] = GetNextID();
            newRow[FIELD_RATINGNAME] = name;
            newRow[FIELD_RATINGVALUE] = value;
            newRow[FIELD_RATINGIMAGEFILENAME] = imageFileName;
            newRow[FIELD_RATINGEMBEDDEDIMAGE] = embeddedImage;
            newRow[FIELD_RATINGLASTUPDATED] = DateTime.Now;
            newRow[FIELD_RATINGISDELETED] = false;
            if (currentDataTable.Columns.Contains(FIELD_MODULERATINGMODULEID))
            {
                newRow[FIELD_MODULERATINGMODULEID] = moduleID;
            }
            if (currentDataTable.Columns.Contains(FIELD_RATINGMODULEID))
            {
                newRow[FIELD_RATINGMODULEID] = moduleID;
            }

            try
            {
                currentDataTable.Rows.Add(newRow);
                success = true;
            }
            catch (System.Exception e)
            {
                string errorMessage = e.Message;
                success = false;
            }

            return (success);
        }

        public bool Change(DataTable dataTable, int id, string name, string value, string imageFileName, string embeddedImage)
        {
            currentDataTable = dataTable;
            return (Change(id, name, value, imageFileName, embeddedImage));
        }

        /// <summary>
        /// Sets the rating's name, value and image; false when there is no rating with this id.
        /// </summary>
        public bool Change(int id, string name, string value, string imageFileName, string embeddedImage)
        {
            bool success = false;
            DataRow datarow = Find(id);

            if (datarow != null)
            {
                easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();
                success = dbFunctions.SetField(currentDataTable, datarow, FIELD_RATINGNAME, name);
                if (success) success = dbFunctions.SetField(currentDataTable, datarow, FIELD_RATINGVALUE, value);
                if (success) success = dbFunctions.SetField(currentDataTable, datarow, FIELD_RATINGIMAGEFILENAME, imageFileName);
                if (success) success = dbFunctions.SetField(currentDataTable, datarow, FIELD_RATINGEMBEDDEDIMAGE, embeddedImage);
                if (success) success = dbFunctions.SetField(currentDataTable, datarow, FIELD_RATINGLASTUPDATED, DateTime.Now);
                dbFunctions = null;
            }

            return (success);
        }

        public bool Remove(DataTable dataTable, int id)
        {
            currentDataTable = dataTable;
            return (Remove(id));
        }

        /// <summary>
        /// Soft delete: the row is flagged deleted and stays in the table.
        /// </summary>
        public bool Remove(int id)
        {
            bool success = false;
            DataRow datarow = Find(id);

            if (datarow != null)
            {
                easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();
                success = dbFunctions.SetField(currentDataTable, datarow, FIELD_RATINGISDELETED, true);
                dbFunctions = null;
            }

            return (success);
        }

        #endregion

        /// <summary>
        /// The next id, above both the working table's highest id and the user database's.
        /// </summary>
        public int GetNextID()
        {
            easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();
            nextID = Math.Max(nextID, dbFunctions.GetCurrentHighestID(currentDataTable, FIELD_RATINGID));
            dbFunctions = null;

            UserRatings userTable = new UserRatings();
            nextID = userTable.GetNextID(nextID);
            userTable = null;

            return (nextID);
        }
    }
}
