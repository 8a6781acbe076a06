/*
 * Inventories keeps one working table of inventory rows in currentDataTable and uses it to load,
 * find, add, change and soft-delete rows, then save them through UserInventories. Each overload
 * that takes a DataTable first makes it the working table, then calls the table-less overload.
 * Those overloads load from the database when the working table is null or has neither columns nor
 * rows. Removal sets the deleted flag and then removes the inventory's threads through
 * InventoryThreads, using childDataTable. GetNextID caches its last result in nextID. Inventory is
 * a property holder for one record's values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.OleDb;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO
{
    public class Inventories
    {
        /// <summary>
        /// currentDataTable is shared by every method and replaced by each DataTable overload.
        /// childDataTable is set only by the three-argument Remove and is read only when threads
        /// are removed, so at other times it holds its earlier value or null.
        /// </summary>
        public System.Data.DataTable currentDataTable, childDataTable;

        public readonly string TABLE_NAME = "INVENTORY";
        public readonly string PLURAL_TABLE_NAME = "INVENTORIES";
        public readonly string FIELD_INVENTORYID = "INVENTORYID";
        public readonly string FIELD_INVENTORYNAME = "INVENTORYNAME";
        public readonly string FIELD_INVENTORYIMAGEFILENAME = "INVENTORYIMAGEFILENAME";
        public readonly string FIELD_INVENTORYEMBEDDEDIMAGE = "INVENTORYEMBEDDEDIMAGE";
        public readonly string FIELD_INVENTORYLASTUPDATED = "INVENTORYLASTUPDATED";
        public readonly string FIELD_INVENTORYNOTES = "INVENTORYNOTES";
        public readonly string FIELD_INVENTORYSORT = "INVENTORYSORT";
        public readonly string FIELD_INVENTORYISDELETED = "INVENTORYISDELETED";
        /// <summary>
        /// Stored procedure names passed to the handler's GetUserDataTable.
        /// </summary>
        public readonly string SP_SELECT = "INVENTORY_SELECT";
        public readonly string SP_SELECT_ALL = "INVENTORY_SELECT_ALL";
        public readonly string SP_SELECT_BYNAME = "INVENTORY_SELECT_BYNAME";
        /// <summary>
        /// Positions in the parameter arrays; only slot 0 is used here, since each query takes at
        /// most one parameter.
        /// </summary>
        public readonly int INVENTORYID_INDEX = 0, INVENTORYNAME_INDEX = 1, INVENTORYIMAGEFILENAME_INDEX = 2, INVENTORYEMBEDDEDIMAGE_INDEX = 3, INVENTORYLASTUPDATED_INDEX = 4, INVENTORYNOTES_INDEX = 5, INVENTORYSORT_INDEX = 6, INVENTORYISDELETED_INDEX = 7;
        public readonly string INVENTORYID_PARAMETERNAME = "@InventoryID";
        public readonly string INVENTORYNAME_PARAMETERNAME = "@InventoryName";
        public readonly string INVENTORYIMAGEFILENAME_PARAMETERNAME = "@InventoryImageFileName";
        public readonly string INVENTORYEMBEDDEDIMAGE_PARAMETERNAME = "@InventoryEmbeddedImage";
        public readonly string INVENTORYLASTUPDATED_PARAMETERNAME = "@InventoryLastUpdated";
        public readonly string INVENTORYNOTES_PARAMETERNAME = "@InventoryNotes";
        public readonly string INVENTORYSORT_PARAMETERNAME = "@InventorySort";
        public readonly string INVENTORYISDELETED_PARAMETERNAME = "@InventoryIsDeleted";

        /// <summary>
        /// Zero means no ID has been read yet; GetNextID then seeds it from the highest ID in the
        /// working table.
        /// </summary>
        private int nextID = 0;

        public Inventories()
        {
        }

        /// <summary>
        /// Runs the select-all procedure with no parameters and renames the result to TABLE_NAME
        /// whatever the handler called it. AcceptChanges marks the loaded rows Unchanged. On a null
        /// result, currentDataTable keeps its previous value.
        /// </summary>
        public System.Data.DataTable Load()
        {
            easyThreadsSystemUserDAO_Handler userDAO = new easyThreadsSystemUserDAO_Handler();
            System.Data.OleDb.OleDbParameter[] parameters = null;
            System.Data.DataTable dataTable = userDAO.GetUserDataTable(SP_SELECT_ALL, parameters, TABLE_NAME);
            if (dataTable != null)
            {
                dataTable.TableName = TABLE_NAME;
                this.currentDataTable = dataTable;
                this.currentDataTable.AcceptChanges();
            }
            userDAO = null;
            return dataTable;
        }

        /// <summary>
        /// Makes the working table only the rows the select-by-ID procedure returns for this ID.
        /// </summary>
        public System.Data.DataTable Load(int id)
        {
            easyThreadsSystemUserDAO_Handler userDAO = new easyThreadsSystemUserDAO_Handler();
            System.Data.OleDb.OleDbParameter[] parameters = new System.Data.OleDb.OleDbParameter[1];
            System.Data.OleDb.OleDbParameter idParameter = new System.Data.OleDb.OleDbParameter(INVENTORYID_PARAMETERNAME, id);
            parameters[INVENTORYID_INDEX] = idParameter;

            System.Data.DataTable dataTable = userDAO.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);
            
            if (dataTable != null)
            {
                dataTable.TableName = TABLE_NAME;
                this.currentDataTable = dataTable;
                this.currentDataTable.AcceptChanges();
            }
            userDAO = null;
            return dataTable;
        }

        public System.Data.DataTable Load(string name)
        {
            easyThreadsSystemUserDAO_Handler userDAO = new easyThreadsSystemUserDAO_Handler();
            CommonFormatFunctions commonFunctions = new CommonFormatFunctions();
            System.Data.OleDb.OleDbParameter[] parameters = new System.Data.OleDb.OleDbParameter[1];
            // The name is passed through FormatStringForSave before it is used as the parameter
            // value.
            System.Data.OleDb.OleDbParameter nameParameter = new System.Data.OleDb.OleDbParameter(INVENTORYNAME_PARAMETERNAME, commonFunctions.FormatStringForSave(name));
            // Slot 0 is addressed with INVENTORYID_INDEX, whose value is 0.
            parameters[INVENTORYID_INDEX] = nameParameter;

            System.Data.DataTable dataTable = userDAO.GetUserDataTable(SP_SELECT_BYNAME, parameters, TABLE_NAME);
            if (dataTable != null)
            {
                dataTable.TableName = TABLE_NAME;
                this.currentDataTable = dataTable;
                this.currentDataTable.AcceptChanges();
            }
            userDAO = null;
            return dataTable;
        }

        /// <summary>
        /// Saves the dataTable to the database and returns pass/fail
        /// </summary>
        /// <returns></returns>
        public bool Save()
        {
            // The result is whatever UserInventories.Save returns for the working table.
            bool pass = false;
            UserInventories inventories = new UserInventories();
            pass = inventories.Save(this.currentDataTable);
            inventories = null;
            return pass;
        }

        public bool Save(System.Data.DataTable dataTable)
        {
            bool pass = false;
            this.currentDataTable = dataTable;
            pass = this.Save();
            return pass;
        }

        public System.Data.DataRow Find(System.Data.DataTable dataTable, int id)
        {
            this.currentDataTable = dataTable;
            System.Data.DataRow dataRow = this.Find(id);
            return dataRow;
        }

        /// <summary>
        /// When there is no working table, only this ID is loaded. The filter converts the ID
        /// column to Int32 so text and numeric columns compare alike; for ID 7 the filter reads
        /// "Convert(INVENTORYID, 'System.Int32') = 7". The first match is returned, or null when
        /// the column is missing or nothing matches.
        /// </summary>
        public System.Data.DataRow Find(int id)
        {
            System.Data.DataRow dataRow = null;
            if (this.currentDataTable == null || (this.currentDataTable.Columns.Count == 0 && this.currentDataTable.Rows.Count == 0))
            {
                this.currentDataTable = this.Load(id);
            }
            if (currentDataTable.Columns.Contains(FIELD_INVENTORYID))
            {
                System.Data.DataRow[] dataRows = this.currentDataTable.Select("Convert(" + FIELD_INVENTORYID + ", 'System.Int32') = " + id);
                if (dataRows.Length > 0)
                {
                    dataRow = dataRows[0];
                }
            }
            return dataRow;
        }

        public System.Data.DataRow Find(System.Data.DataTable dataTable, string name)
        {
            this.currentDataTable = dataTable;
            System.Data.DataRow dataRow = this.Find(name);
            return dataRow;
        }

        /// <summary>
        /// Unlike Find(int), a missing working table causes a load of all rows. Matching on
        /// INVENTORYNAME is left to the handler's Find.
        /// </summary>
        public System.Data.DataRow Find(string name)
        {
            System.Data.DataRow dataRow = null;
            if (this.currentDataTable == null || (this.currentDataTable.Columns.Count == 0 && this.currentDataTable.Rows.Count == 0))
            {
                this.currentDataTable = this.Load();
            }
            easyThreadsSystemUserDAO_Handler userDAO = new easyThreadsSystemUserDAO_Handler();
            dataRow = userDAO.Find(this.currentDataTable, name, FIELD_INVENTORYNAME);
            userDAO = null;
            return dataRow;
        }

        public bool Add(System.Data.DataTable dataTable, string name, string imagefilename, string embeddedimage, System.DateTime lastupdated, string notes, string sort)
        {
            bool pass = false;
            this.currentDataTable = dataTable;
            pass = this.Add(name, imagefilename, embeddedimage, lastupdated, notes, sort);
            return pass;
        }

        /// <summary>
        /// Changes only the in-memory table; Save writes it. Single quotes in name, image file name
        /// and notes are doubled, so "it's" becomes "it''s". The embedded image and sort value are
        /// stored as given. A null name, file name or notes throws before the try, and the deleted
        /// flag is left at its column default.
        /// </summary>
        public bool Add(string name, string imagefilename, string embeddedimage, System.DateTime lastupdated, string notes, string sort)
        {
            bool pass = false;
            if (this.currentDataTable == null || (this.currentDataTable.Columns.Count == 0 && this.currentDataTable.Rows.Count == 0))
            {
                this.currentDataTable = this.Load();
            }

            System.Data.DataRow dataRow = this.currentDataTable.NewRow();

            // GetNextID runs for every added row, advancing nextID each time.
            dataRow[FIELD_INVENTORYID] = this.GetNextID();
            dataRow[FIELD_INVENTORYNAME] = name.Replace("'", "''");
            dataRow[FIELD_INVENTORYIMAGEFILENAME] = imagefilename.Replace("'", "''");
            dataRow[FIELD_INVENTORYEMBEDDEDIMAGE] = embeddedimage;
            dataRow[FIELD_INVENTORYLASTUPDATED] = lastupdated;
            dataRow[FIELD_INVENTORYNOTES] = notes.Replace("'", "''");
            dataRow[FIELD_INVENTORYSORT] = sort;

            // Any exception from Rows.Add, such as a constraint violation, is caught and reported
            // as false.
            try
            {
                this.currentDataTable.Rows.Add(dataRow);
                pass = true;
            }
            catch (System.Exception Ex)
            {
                string errorMessage = Ex.Message;
                string errorStackTrace = Ex.StackTrace;
                pass = false;
            }

            return pass;
        }

        public bool Change(System.Data.DataTable dataTable, int id, string name, string imagefilename, string embeddedimage, System.DateTime lastupdated, string notes, string sort)
        {
            bool pass = false;
            this.currentDataTable = dataTable;
            pass = this.Change(id, name, imagefilename, embeddedimage, lastupdated, notes, sort);
            return pass;
        }

        /// <summary>
        /// Updates the row with this ID. If none exists, a row is added with the next free ID and
        /// then given the requested ID. The field writes stop at the first one that fails, and
        /// earlier fields stay changed.
        /// </summary>
        public bool Change(int id, string name, string imagefilename, string embeddedimage, System.DateTime lastupdated, string notes, string sort)
        {
            bool pass = false;
            easyThreadsSystemUserDAO_Handler userDAO = new easyThreadsSystemUserDAO_Handler();
            // Find may load the row from the database by ID when there is no working table.
            System.Data.DataRow dataRow = this.Find(id);
            if (dataRow == null)
            {
                pass = this.Add(name, imagefilename, embeddedimage, lastupdated, notes, sort);
                // The row just added is the last one in the table.
                dataRow = pass ? this.currentDataTable.Rows[this.currentDataTable.Rows.Count - 1] : null;
                if (pass)
                {
                    // nextID keeps the value GetNextID advanced to, even though the row now holds
                    // the requested ID.
                    pass = userDAO.SetField(this.currentDataTable, dataRow, FIELD_INVENTORYID, id);
                }
            }
            else
            {
                // Quotes are doubled exactly as in Add, so a value is stored the same way
                // whichever path handles it.
                pass = userDAO.SetField(this.currentDataTable, dataRow, FIELD_INVENTORYNAME, name.Replace("'", "''"));
                if (pass)
                {
                    pass = userDAO.SetField(this.currentDataTable, dataRow, FIELD_INVENTORYIMAGEFILENAME, imagefilename.Replace("'", "''"));
                }
                if (pass)
                {
                    pass = userDAO.SetField(this.currentDataTable, dataRow, FIELD_INVENTORYEMBEDDEDIMAGE, embeddedimage);
                }
                if (pass)
                {
                    pass = userDAO.SetField(this.currentDataTable, dataRow, FIELD_INVENTORYLASTUPDATED, lastupdated);
                }
                if (pass)
                {
                    pass = userDAO.SetField(this.currentDataTable, dataRow, FIELD_INVENTORYNOTES, notes.Replace("'", "''"));
                }
                if (pass)
                {
                    pass = userDAO.SetField(this.currentDataTable, dataRow, FIELD_INVENTORYSORT, sort);
                }
            }
            userDAO = null;
            return pass;
        }

        public bool Remove(System.Data.DataTable dataTable, int id)
        {
            bool pass = false;
            this.currentDataTable = dataTable;
            pass = this.Remove(id);
            return pass;
        }

        public bool Remove(System.Data.DataTable dataTable, System.Data.DataTable childDataTable, int id)
        {
            bool pass = false;
            this.currentDataTable = dataTable;
            this.childDataTable = childDataTable;
            pass = this.Remove(id);
            return pass;
        }

        /// <summary>
        /// Soft-deletes the row by setting INVENTORYISDELETED, then removes its threads. The value
        /// returned is the result of the thread removal step.
        /// </summary>
        public bool Remove(int id)
        {
            bool pass = false;
            System.Data.DataRow dataRow = Find(id);
            if (dataRow != null)
            {
                easyThreadsSystemUserDAO_Handler userDAO = new easyThreadsSystemUserDAO_Handler();
                // The ID is read from the found row and converted through its string form.
                int uid = Convert.ToInt32(dataRow[FIELD_INVENTORYID].ToString());
                pass = userDAO.SetField(this.currentDataTable, dataRow, FIELD_INVENTORYISDELETED, true);
                pass = this.removeInventoryThreads(uid);
                userDAO = null;
            }
            return pass;
        }

        public bool Remove(System.Data.DataTable dataTable, string name)
        {
            bool pass = false;
            this.currentDataTable = dataTable;
            pass = this.Remove(name);
            return pass;
        }

        /// <summary>
        /// Same steps as Remove(int), but the row is found by name, which may load every inventory
        /// row.
        /// </summary>
        public bool Remove(string name)
        {
            bool pass = false;
            System.Data.DataRow dataRow = Find(name);
            if (dataRow != null)
            {
                easyThreadsSystemUserDAO_Handler userDAO = new easyThreadsSystemUserDAO_Handler();
                pass = userDAO.SetField(this.currentDataTable, dataRow, FIELD_INVENTORYISDELETED, true);
                int uid = Convert.ToInt32(dataRow[FIELD_INVENTORYID].ToString());
                pass = this.removeInventoryThreads(uid);
                userDAO = null;
            }
            return pass;
        }

        /// <summary>
        /// Passes childDataTable, which is null unless the three-argument Remove or earlier use has
        /// set it.
        /// </summary>
        private bool removeInventoryThreads(int inventoryid) {
            InventoryThreads threads = new SystemUserDAO.InventoryThreads();
            bool pass = threads.RemoveByInventory(this.childDataTable, inventoryid);
            threads = null;
            return pass;
        }

        /// <summary>
        /// The first call seeds nextID from the highest ID in the working table. Every call passes
        /// the cached value to UserInventories.GetNextID and stores the result, so later calls
        /// build on it without scanning again. The seed is not recomputed when the working table is
        /// replaced.
        /// </summary>
        public int GetNextID()
        {
            if (this.nextID == 0)
            {
                easyThreadsSystemUserDAO_Handler userDAO = new easyThreadsSystemUserDAO_Handler();
                this.nextID = userDAO.GetCurrentHighestID(this.currentDataTable, FIELD_INVENTORYID);
                userDAO = null;
            }
            UserInventories inventories = new UserInventories();
            this.nextID = inventories.GetNextID(this.nextID);
            inventories = null;
            return this.nextID;
        }
    }

    /// <summary>
    /// Holds one inventory record's values as properties, with no deleted flag and no link to a
    /// table in this code.
    /// </summary>
    public class Inventory
    {
        private int inventoryID;
        private string inventoryName;
        private string inventoryImageFileName;
        private string inventoryEmbeddedImage;
        private System.DateTime inventoryLastUpdated;
        private string inventoryNotes;
        private string inventorySort;


        public Inventory()
        { }

        public int InventoryID
        {
            get { return this.inventoryID; }
            set { this.inventoryID = value; }
        }

        public string InventoryName
        {
            get { return this.inventoryName; }
            set { this.inventoryName = value; }
        }

        public string InventoryImageFileName
        {
            get { return this.inventoryImageFileName; }
            set { this.inventoryImageFileName = value; }
        }

        public string InventoryEmbeddedImage
        {
            get { return this.inventoryEmbeddedImage; }
            set { this.inventoryEmbeddedImage = value; }
        }

        public System.DateTime InventoryLastUpdated
        {
            get { return this.inventoryLastUpdated; }
            set { this.inventoryLastUpdated = value; }
        }

        public string InventoryNotes
        {
            get { return this.inventoryNotes; }
            set { this.inventoryNotes = value; }
        }

        public string InventorySort
        {
            get { return this.inventorySort; }
            set { this.inventorySort = value; }
        }
    }
}
