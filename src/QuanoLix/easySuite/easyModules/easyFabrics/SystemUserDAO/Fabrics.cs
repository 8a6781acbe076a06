/*
 * Keeps fabric records of the system database in a cached DataTable. Each load method runs one
 * stored procedure through easyFabricsSystemUserDAO_Handler, passes the result through the
 * matching UserFabrics method and keeps the returned table in currentDataTable. Find, Add, Change
 * and Remove then work on that cached table, loading it first when it is null or has neither
 * columns nor rows. Add puts rows into the table in memory, while Change and Remove edit rows
 * through the handler's SetField. Save passes the whole currentDataTable to UserFabrics.Save. New
 * rows get IDs from GetNextID, whose counter is static and so is shared by all instances.
 */
namespace QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Data.OleDb;

    using QuanoLix.easySuite.Controllers.CommonFunctions;

    public class Fabrics
    {
        /// <summary>
        /// This is the table that every Find, Add, Change, Remove and the parameterless Save work
        /// on. Each successful load replaces it. Each overload that takes a DataTable overwrites it
        /// before delegating, so a caller that passes its own table also changes which table later
        /// calls on this instance use.
        /// </summary>
        public DataTable currentDataTable;

        /// <summary>
        /// This name is given to every loaded table and is passed to the handler with each stored
        /// procedure call.
        /// </summary>
        public readonly string TABLE_NAME = "FABRIC";
        public readonly string PLURAL_TABLE_NAME = "FABRICS";
        public readonly string FABRIC_TABLE_NAME = "FABRIC";

        /// <summary>
        /// Column names as they appear in loaded tables. The Select filters and row indexers in
        /// this class are built from them, so they must match the result columns of the stored
        /// procedures.
        /// </summary>
        public readonly string FIELD_FABRICID = "FABRICID";
        public readonly string FIELD_FABRICMANUFACTURERID = "FABRICMANUFACTURERID";
        public readonly string FIELD_FABRICLINEID = "FABRICLINEID";
        public readonly string FIELD_FABRICNAME = "FABRICNAME";
        public readonly string FIELD_FABRICURL = "FABRICURL";
        public readonly string FIELD_FABRICDESCRIPTION = "FABRICDESCRIPTION";
        public readonly string FIELD_FABRICCOLORFAMILYID = "FABRICCOLORFAMILYID";
        public readonly string FIELD_FABRICRATINGID = "FABRICRATINGID";
        public readonly string FIELD_FABRICIMAGEFILENAME = "FABRICIMAGEFILENAME";
        public readonly string FIELD_FABRICEMBEDDEDIMAGE = "FABRICEMBEDDEDIMAGE";
        public readonly string FIELD_FABRICLASTUPDATED = "FABRICLASTUPDATED";
        public readonly string FIELD_FABRICISDELETED = "FABRICISDELETED";
        /// <summary>
        /// Remove(int) writes "DELETE" into this column. It is the one column name here without the
        /// FABRIC prefix.
        /// </summary>
        public readonly string FIELD_FABRICCHANGECODE = "CHANGECODE";

        /// <summary>
        /// Column names of related records that can appear in loaded tables. Find(fabricID,
        /// moduleItemCategoryItemID) filters on FIELD_MODULEITEMCATEGORYITEMID.
        /// </summary>
        public readonly string FIELD_LINEMANUFACTURERID = "LINEMANUFACTURERID";
        public readonly string FIELD_MANUFACTURERID = "MANUFACTURERID";
        public readonly string FIELD_MANUFACTURERNAME = "MANUFACTURERNAME";
        public readonly string FIELD_LINEID = "LINEID";
        public readonly string FIELD_LINENAME = "LINENAME";
        public readonly string FIELD_COLORFAMILYID = "COLORFAMILYID";
        public readonly string FIELD_COLORFAMILYNAME = "COLORFAMILYNAME";
        public readonly string FIELD_CATEGORYITEMID = "CATEGORYITEMID";
        public readonly string FIELD_CATEGORYITEMNAME = "CATEGORYITEMNAME";
        public readonly string FIELD_KEYWORDID = "KEYWORDID";
        public readonly string FIELD_KEYWORDNAME = "KEYWORDNAME";
        public readonly string FIELD_MODULEITEMCATEGORYITEMID = "MODULEITEMCATEGORYITEMID";
        public readonly string FIELD_MODULEITEMCATEGORYITEMISDELETED = "MODULEITEMCATEGORYITEMISDELETED";
        public readonly string FIELD_MODULEITEMIMAGEIMAGEFILENAME = "MODULEITEMIMAGEIMAGEFILENAME";
        public readonly string FIELD_MODULEITEMIMAGEEMBEDDEDIMAGE = "MODULEITEMIMAGEEMBEDDEDIMAGE";

        /// <summary>
        /// Stored procedure names passed to GetSystemDataTable, one for each load method.
        /// </summary>
        public readonly string SP_SELECT = "FABRIC_SELECT";
        public readonly string SP_SELECT_ALL = "FABRIC_SELECT_ALL";
        public readonly string SP_SELECT_ALL_DOMESTIC = "FABRIC_SELECT_ALL_DOMESTIC";
        public readonly string SP_SELECT_BYNAME = "FABRIC_SELECT_BYNAME";
        public readonly string SP_SELECT_BYMANUFACTURER = "FABRIC_SELECT_BYMANUFACTURER";
        public readonly string SP_SELECT_BYLINE = "FABRIC_SELECT_BYLINE";
        public readonly string SP_SELECT_BYCATEGORYITEM = "FABRIC_SELECT_BYCATEGORYITEM";
        public readonly string SP_SELECT_BYCATEGORYITEMANDISDELETED = "FABRIC_SELECT_BYCATEGORYITEMANDISDELETED";
        public readonly string SP_SELECT_BYCATEGORYITEMANDISDELETED_WOPICS = "FABRIC_SELECT_BYCATEGORYITEMANDISDELETED_WOPICS";
        public readonly string SP_SELECT_BYKEYWORD = "FABRIC_SELECT_BYKEYWORD";
        public readonly string SP_SELECT_BYKEYWORDANDISDELETED = "FABRIC_SELECT_BYKEYWORDANDISDELETED";
        public readonly string SP_SELECT_TOP = "FABRIC_SELECT_TOP";
        public readonly string SP_INSERT = "FABRIC_INSERT";
        public readonly string SP_UPDATE = "FABRIC_UPDATE";
        public readonly string SP_DELETE = "FABRIC_DELETE";

        /// <summary>
        /// Positions in the OleDbParameter arrays. OLE DB binds parameters by position, not by
        /// name, so the order must match the stored procedure's parameter list. The load methods
        /// use FABRICID_INDEX for slot 0 and FABRICLINEVALUE_INDEX for slot 1, whatever the
        /// parameter holds; for example, the keyword ID goes into slot 0.
        /// </summary>
        public readonly int FABRICID_INDEX = 0;
        public readonly int FABRICLINEVALUE_INDEX = 1;
        public readonly int FABRICNAME_INDEX = 2;
        public readonly int FABRICURL_INDEX = 3;
        public readonly int FABRICDESCRIPTION_INDEX = 4;
        public readonly int FABRICCOLORFAMILYVALUE_INDEX = 5;
        public readonly int FABRICRATINGID_INDEX = 6;
        public readonly int FABRICIMAGEFILENAME_INDEX = 7;
        public readonly int FABRICEMBEDDEDIMAGE_INDEX = 8;
        public readonly int FABRICLASTUPDATED_INDEX = 9;
        public readonly int FABRICISDELETED_INDEX = 10;
        public readonly int FABRICCHANGECODE_INDEX = 11;

        /// <summary>
        /// Names given to each OleDbParameter. The provider still binds by array position, so a
        /// name alone does not decide which procedure parameter receives the value.
        /// </summary>
        public readonly string FABRICID_PARAMETERNAME = "@FabricID";
        public readonly string FABRICMANUFACTURERID_PARAMETERNAME = "@FabricManufacturerID";
        public readonly string FABRICLINEID_PARAMETERNAME = "@FabricLineID";
        public readonly string FABRICNAME_PARAMETERNAME = "@FabricName";
        public readonly string FABRICURL_PARAMETERNAME = "@FabricUrl";
        public readonly string FABRICDESCRIPTION_PARAMETERNAME = "@FabricDescription";
        public readonly string FABRICCOLORFAMILYID_PARAMETERNAME = "@FabricColorFamilyID";
        public readonly string FABRICRATINGID_PARAMETERNAME = "@FabricRatingID";
        public readonly string FABRICIMAGEFILENAME_PARAMETERNAME = "@FabricImageFileName";
        public readonly string FABRICNEMBEDDEDIMAGE_PARAMETERNAME = "@FabricEmbeddedImage";
        public readonly string FABRICLASTUPDATED_PARAMETERNAME = "@FabricLastUpdated";
        public readonly string FABRICISDELETED_PARAMETERNAME = "@FabricIsDeleted";
        public readonly string FABRICCHANGECODE_PARAMETERNAME = "@FabricChangeCode";
        public readonly string NUMBEROFROWS_PARAMETERNAME = "@NumberOfRows";
        public readonly string CATEGORYITEMID_PARAMETERNAME = "@CategoryItemID";
        public readonly string KEYWORDID_PARAMETERNAME = "@KeywordID";

        /// <summary>
        /// Zero means the ID has not been seeded yet. The first GetNextID call seeds it from the
        /// highest ID in the current table, then keeps counting for every instance.
        /// </summary>
        private static int nextID = 0;

        /// <summary>
        /// Starts with no cached table. The first Find, Add, Change or Remove loads one on demand.
        /// </summary>
        public Fabrics()
        { }

        /// <summary>
        /// Loads all fabrics with FABRIC_SELECT_ALL. When the handler returns null,
        /// currentDataTable is left as it was and null is returned. Otherwise the table that
        /// UserFabrics.Load returns becomes both the result and the cache.
        /// </summary>
        public DataTable Load()
        {
            easyFabricsSystemUserDAO_Handler dataAccess = new easyFabricsSystemUserDAO_Handler();
            DataTable dataTable = dataAccess.GetSystemDataTable(SP_SELECT_ALL, null, TABLE_NAME);
            if (dataTable != null)
            {
                UserFabrics userFabrics = new UserFabrics();
                dataTable = userFabrics.Load(dataTable);
                dataTable.TableName = TABLE_NAME;
                currentDataTable = dataTable;
                // AcceptChanges marks every loaded row Unchanged. After this, only rows added or
                // edited later carry an Added or Modified RowState.
                currentDataTable.AcceptChanges();

                userFabrics = null;
            }
            dataAccess = null;

            return dataTable;
        }

        /// <summary>
        /// Follows the same flow as Load(), but uses FABRIC_SELECT_ALL_DOMESTIC and
        /// UserFabrics.Load_Domestic.
        /// </summary>
        public DataTable Load_Domestic()
        {
            easyFabricsSystemUserDAO_Handler dataAccess = new easyFabricsSystemUserDAO_Handler();
            DataTable dataTable = dataAccess.GetSystemDataTable(SP_SELECT_ALL_DOMESTIC, null, TABLE_NAME);
            if (dataTable != null)
            {
                UserFabrics userFabrics = new UserFabrics();
                dataTable = userFabrics.Load_Domestic(dataTable);
                dataTable.TableName = TABLE_NAME;
                currentDataTable = dataTable;
                currentDataTable.AcceptChanges();

                userFabrics = null;
            }
            dataAccess = null;

            return dataTable;
        }

        /// <summary>
        /// Loads one fabric by ID through FABRIC_SELECT. Find(int) calls this when the cache is
        /// empty, so the cache then holds only this query's result and not the full list.
        /// </summary>
        public DataTable Load(int id)
        {
            easyFabricsSystemUserDAO_Handler dataAccess = new easyFabricsSystemUserDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];

            OleDbParameter ParameterValue = new OleDbParameter(FABRICID_PARAMETERNAME, id);
            // FABRICID_INDEX is 0, the only slot of this one-element array.
            parameters[FABRICID_INDEX] = ParameterValue;

            DataTable dataTable = dataAccess.GetSystemDataTable(SP_SELECT, parameters, TABLE_NAME);
            if (dataTable != null)
            {
                UserFabrics userFabrics = new UserFabrics();
                dataTable = userFabrics.Load(dataTable, id);
                dataTable.TableName = TABLE_NAME;
                currentDataTable = dataTable;
                currentDataTable.AcceptChanges();

                userFabrics = null;
            }
            dataAccess = null;

            return dataTable;
        }

        /// <summary>
        /// Loads fabrics by name through FABRIC_SELECT_BYNAME. The query parameter carries the name
        /// after CommonFormatFunctions.FormatStringForSave, while UserFabrics.Load receives the
        /// name exactly as given.
        /// </summary>
        public DataTable Load(string name)
        {
            easyFabricsSystemUserDAO_Handler dataAccess = new easyFabricsSystemUserDAO_Handler();
            CommonFormatFunctions commonFunctions = new CommonFormatFunctions();

            OleDbParameter[] parameters = new OleDbParameter[1];

            OleDbParameter ParameterValue = new OleDbParameter(FABRICNAME_PARAMETERNAME, commonFunctions.FormatStringForSave(name));
            // Slot 0 holds the name parameter here, even though its index constant is named after
            // the ID.
            parameters[FABRICID_INDEX] = ParameterValue;

            DataTable dataTable = dataAccess.GetSystemDataTable(SP_SELECT_BYNAME, parameters, TABLE_NAME);
            if (dataTable != null)
            {
                UserFabrics userFabrics = new UserFabrics();
                dataTable = userFabrics.Load(dataTable, name);
                dataTable.TableName = TABLE_NAME;
                currentDataTable = dataTable;
                currentDataTable.AcceptChanges();

                userFabrics = null;
            }
            dataAccess = null;
            commonFunctions = null;

            return dataTable;
        }

        /// <summary>
        /// Asks FABRIC_SELECT_TOP for numberOfRows rows, and passes the same count on to
        /// UserFabrics.LoadTop.
        /// </summary>
        public DataTable LoadTop(int numberOfRows)
        {
            easyFabricsSystemUserDAO_Handler dataAccess = new easyFabricsSystemUserDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];

            OleDbParameter numParameterValue = new OleDbParameter(NUMBEROFROWS_PARAMETERNAME, numberOfRows);
            parameters[FABRICID_INDEX] = numParameterValue;

            DataTable dataTable = dataAccess.GetSystemDataTable(SP_SELECT_TOP, parameters, TABLE_NAME);
            if (dataTable != null)
            {
                UserFabrics userFabrics = new UserFabrics();
                dataTable = userFabrics.LoadTop(dataTable, numberOfRows);
                dataTable.TableName = TABLE_NAME;
                currentDataTable = dataTable;
                currentDataTable.AcceptChanges();

                userFabrics = null;
            }
            dataAccess = null;

            return dataTable;
        }

        /// <summary>
        /// Follows the same flow as Load(int), filtering by manufacturer through
        /// FABRIC_SELECT_BYMANUFACTURER.
        /// </summary>
        public DataTable LoadByManufacturer(int manufacturerID)
        {
            easyFabricsSystemUserDAO_Handler dataAccess = new easyFabricsSystemUserDAO_Handler();
            OleDbParameter[] parameters = new OleDbParameter[1];

            OleDbParameter ParameterValue = new OleDbParameter(FABRICMANUFACTURERID_PARAMETERNAME, manufacturerID);
            parameters[FABRICID_INDEX] = ParameterValue;

            DataTable dataTable = dataAccess.GetSystemDataTable(SP_SELECT_BYMANUFACTURER, parameters, TABLE_NAME);
            if (dataTable != null)
            {
                UserFabrics userFabrics = new UserFabrics();
                dataTable = userFabrics.LoadByManufacturer(dataTable, manufacturerID);
                dataTable.TableName = TABLE_NAME;
                currentDataTable = dataTable;
                currentDataTable.AcceptChanges();

                userFabrics = null;
            }
            dataAccess = null;

            return dataTable;
        }

        /// <summary>
        /// Follows the same flow as Load(int), filtering by line through FABRIC_SELECT_BYLINE.
        /// </summary>
        public DataTable LoadByLine(int lineID)
        {
            easyFabricsSystemUserDAO_Handler dataAccess = new easyFabricsSystemUserDAO_Handler();
            OleDbParameter[] parameters = new OleDbParameter[1];

            OleDbParameter ParameterValue = new OleDbParameter(FABRICLINEID_PARAMETERNAME, lineID);
            parameters[FABRICID_INDEX] = ParameterValue;

            DataTable dataTable = dataAccess.GetSystemDataTable(SP_SELECT_BYLINE, parameters, TABLE_NAME);
            if (dataTable != null)
            {
                UserFabrics userFabrics = new UserFabrics();
                dataTable = userFabrics.LoadByLine(dataTable, lineID);
                dataTable.TableName = TABLE_NAME;
                currentDataTable = dataTable;
                currentDataTable.AcceptChanges();

                userFabrics = null;
            }
            dataAccess = null;

            return dataTable;
        }

        /// <summary>
        /// Loads the fabrics of one category item through FABRIC_SELECT_BYCATEGORYITEM, with no
        /// filter on the deleted flag.
        /// </summary>
        public DataTable LoadByCategoryItem(int categoryItemID)
        {
            easyFabricsSystemUserDAO_Handler dataAccess = new easyFabricsSystemUserDAO_Handler();
            OleDbParameter[] parameters = new OleDbParameter[1];

            OleDbParameter ParameterValue = new OleDbParameter(CATEGORYITEMID_PARAMETERNAME, categoryItemID);
            parameters[FABRICID_INDEX] = ParameterValue;

            DataTable dataTable = dataAccess.GetSystemDataTable(SP_SELECT_BYCATEGORYITEM, parameters, TABLE_NAME);
            if (dataTable != null)
            {
                UserFabrics userFabrics = new UserFabrics();
                dataTable = userFabrics.LoadByCategoryItem(dataTable, categoryItemID);
                dataTable.TableName = TABLE_NAME;
                currentDataTable = dataTable;
                currentDataTable.AcceptChanges();

                userFabrics = null;
            }
            dataAccess = null;

            return dataTable;
        }

        /// <summary>
        /// Loads the fabrics of one category item whose deleted flag equals isDeleted. Slot 0
        /// carries the category item ID and slot 1 carries the flag, in that order.
        /// </summary>
        public DataTable LoadByCategoryItem(int categoryItemID, bool isDeleted)
        {
            easyFabricsSystemUserDAO_Handler dataAccess = new easyFabricsSystemUserDAO_Handler();
            OleDbParameter[] parameters = new OleDbParameter[2];

            OleDbParameter ParameterValue = new OleDbParameter(CATEGORYITEMID_PARAMETERNAME, categoryItemID);
            parameters[FABRICID_INDEX] = ParameterValue;

            ParameterValue = new OleDbParameter(FABRICISDELETED_PARAMETERNAME, isDeleted);
            parameters[FABRICLINEVALUE_INDEX] = ParameterValue;

            DataTable dataTable = dataAccess.GetSystemDataTable(SP_SELECT_BYCATEGORYITEMANDISDELETED, parameters, TABLE_NAME);
            if (dataTable != null)
            {
                UserFabrics userFabrics = new UserFabrics();
                dataTable = userFabrics.LoadByCategoryItem(dataTable, categoryItemID, isDeleted);
                userFabrics = null;
                dataAccess = null;

                dataTable.TableName = TABLE_NAME;
                currentDataTable = dataTable;
                currentDataTable.AcceptChanges();

                userFabrics = null;
            }
            dataAccess = null;

            return dataTable;
        }

        /// <summary>
        /// Loads the fabrics tied to one keyword through FABRIC_SELECT_BYKEYWORD.
        /// </summary>
        public DataTable LoadByKeyword(int keywordID)
        {
            easyFabricsSystemUserDAO_Handler dataAccess = new easyFabricsSystemUserDAO_Handler();
            OleDbParameter[] parameters = new OleDbParameter[1];

            OleDbParameter ParameterValue = new OleDbParameter(KEYWORDID_PARAMETERNAME, keywordID);
            parameters[FABRICID_INDEX] = ParameterValue;

            DataTable dataTable = dataAccess.GetSystemDataTable(SP_SELECT_BYKEYWORD, parameters, TABLE_NAME);
            if (dataTable != null)
            {
                UserFabrics userFabrics = new UserFabrics();
                dataTable = userFabrics.LoadByKeyword(dataTable, keywordID);
                userFabrics = null;
                dataAccess = null;

                dataTable.TableName = TABLE_NAME;
                currentDataTable = dataTable;
                currentDataTable.AcceptChanges();

                userFabrics = null;
            }
            dataAccess = null;

            return dataTable;
        }

        /// <summary>
        /// Loads the keyword's fabrics, also filtered on the deleted flag. The keyword ID goes in
        /// slot 0 and isDeleted in slot 1.
        /// </summary>
        public DataTable LoadByKeyword(int keywordID, bool isDeleted)
        {
            easyFabricsSystemUserDAO_Handler dataAccess = new easyFabricsSystemUserDAO_Handler();
            OleDbParameter[] parameters = new OleDbParameter[2];

            OleDbParameter ParameterValue = new OleDbParameter(KEYWORDID_PARAMETERNAME, keywordID);
            parameters[FABRICID_INDEX] = ParameterValue;

            ParameterValue = new OleDbParameter(FABRICISDELETED_PARAMETERNAME, isDeleted);
            parameters[FABRICLINEVALUE_INDEX] = ParameterValue;

            DataTable dataTable = dataAccess.GetSystemDataTable(SP_SELECT_BYKEYWORDANDISDELETED, parameters, TABLE_NAME);
            if (dataTable != null)
            {
                UserFabrics userFabrics = new UserFabrics();
                dataTable = userFabrics.LoadByKeyword(dataTable, keywordID, isDeleted);
                userFabrics = null;
                dataAccess = null;

                dataTable.TableName = TABLE_NAME;
                currentDataTable = dataTable;
                currentDataTable.AcceptChanges();

                userFabrics = null;
            }
            dataAccess = null;

            return dataTable;
        }

        /// <summary>
        /// Takes the same two parameters in the same slots as LoadByCategoryItem(int, bool), but
        /// calls FABRIC_SELECT_BYCATEGORYITEMANDISDELETED_WOPICS and
        /// UserFabrics.LoadByCategoryItemWithoutPics.
        /// </summary>
        public DataTable LoadByCategoryItemWithoutPics(int categoryItemID, bool isDeleted)
        {
            easyFabricsSystemUserDAO_Handler dataAccess = new easyFabricsSystemUserDAO_Handler();
            OleDbParameter[] parameters = new OleDbParameter[2];

            OleDbParameter ParameterValue = new OleDbParameter(CATEGORYITEMID_PARAMETERNAME, categoryItemID);
            parameters[FABRICID_INDEX] = ParameterValue;

            ParameterValue = new OleDbParameter(FABRICISDELETED_PARAMETERNAME, isDeleted);
            parameters[FABRICLINEVALUE_INDEX] = ParameterValue;

            DataTable dataTable = dataAccess.GetSystemDataTable(SP_SELECT_BYCATEGORYITEMANDISDELETED_WOPICS, parameters, TABLE_NAME);
            if (dataTable != null)
            {
                UserFabrics userFabrics = new UserFabrics();
                dataTable = userFabrics.LoadByCategoryItemWithoutPics(dataTable, categoryItemID, isDeleted);
                userFabrics = null;
                dataAccess = null;

                dataTable.TableName = TABLE_NAME;
                currentDataTable = dataTable;
                currentDataTable.AcceptChanges();

                userFabrics = null;
            }
            dataAccess = null;

            return dataTable;
        }

        /// <summary>
        /// Passes the cached table to UserFabrics.Save and returns whatever that method reports.
        /// Call it after a load or an edit so that currentDataTable is set.
        /// </summary>
        public bool Save()
        {
            bool isSaved = false;
            UserFabrics userFabrics = new UserFabrics();
            isSaved = userFabrics.Save(currentDataTable);

            return isSaved;
        }

        /// <summary>
        /// Makes dataTable the cached table before saving, so later calls on this instance keep
        /// using it.
        /// </summary>
        public bool Save(DataTable dataTable)
        {
            bool isSaved = false;
            currentDataTable = dataTable;

            isSaved = this.Save();

            return isSaved;
        }

        // a) Find -------
        public DataRow Find(DataTable dataTable, int id)
        {
            // Replaces the cache with the caller's table, then searches it in the same way as
            // Find(int).
            currentDataTable = dataTable;

            DataRow foundRow = this.Find(id);
            return foundRow;
        }
        /// <summary>
        /// Returns the first row whose FABRICID equals id. It returns null when there is no match
        /// or when the table lacks that column.
        /// </summary>
        public DataRow Find(int id)
        {
            DataRow foundRow = null;
            DataRow[] foundRows;

            // A null table, or one with neither columns nor rows, triggers Load(id). The search
            // then runs over that single query's result.
            if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                currentDataTable = this.Load(id);
            }

            // Convert(..., 'System.Int32') makes the filter compare numbers even when the column
            // has another type. For example, id 7 builds the filter Convert(FABRICID,
            // 'System.Int32') = 7.
            if (currentDataTable.Columns.Contains(this.FIELD_FABRICID))
            {
                // Convert(FABRICID, 'System.Int32') = -1
                foundRows = currentDataTable.Select("Convert(" + this.FIELD_FABRICID + ", 'System.Int32') = " + id);
                if (foundRows != null)
                {
                    if (foundRows.Length > 0)
                    {
                        // Only the first match is used, and any further rows with the same ID are
                        // ignored.
                        foundRow = foundRows[0];
                    }
                }
            }
            return foundRow;
        }

        /// <summary>
        /// Replaces the cache with the caller's table, then searches it by name.
        /// </summary>
        public DataRow Find(DataTable dataTable, string name)
        {
            currentDataTable = dataTable;

            DataRow foundRow = this.Find(name);
            return foundRow;
        }
        /// <summary>
        /// When the cache is empty, loads by name first. The handler then searches the FABRICNAME
        /// column, and how names are matched is left to easyFabricsSystemUserDAO_Handler.Find.
        /// </summary>
        public DataRow Find(string name)
        {
            DataRow foundRow = null;

            if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                currentDataTable = this.Load(name);
            }

            easyFabricsSystemUserDAO_Handler dataAccess = new easyFabricsSystemUserDAO_Handler();
            foundRow = dataAccess.Find(currentDataTable, name, this.FIELD_FABRICNAME);
            dataAccess = null;

            return foundRow;
        }

        /// <summary>
        /// Replaces the cache with the caller's table, then searches it by line and name.
        /// </summary>
        public DataRow Find(DataTable dataTable, int lineID, string name)
        {
            currentDataTable = dataTable;
            DataRow foundRow = this.Find(lineID, name);
            return foundRow;
        }
        /// <summary>
        /// Returns the first row that matches both the name and the line. An empty cache is filled
        /// with Load(name), not with a query by line, so the line filter applies only in memory.
        /// </summary>
        public DataRow Find(int lineID, string name)
        {
            DataRow foundRow = null;

            CommonFormatFunctions commonFunctions = new CommonFormatFunctions();
            string findsingleQuote;
            DataRow[] foundRows;

            if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                currentDataTable = this.Load(name);
            }

            if (currentDataTable.Columns.Contains(this.FIELD_FABRICNAME))
            {
                // FABRICNAME = 'Sample' AND Convert(FABRICLINEID, 'System.Int32') = 3
                findsingleQuote = "'";
                // Doubling each apostrophe escapes it for DataTable filter syntax, where a string
                // literal sits inside single quotes. For example, Men's Twill becomes Men''s
                // Twill.
                if (name.Contains(findsingleQuote))
                {
                    name = name.Replace(findsingleQuote, findsingleQuote + findsingleQuote);
                }
                foundRows = currentDataTable.Select
                    (this.FIELD_FABRICNAME + " = '" + commonFunctions.FormatStringForSave(name) + "' AND "
                    + "Convert(" + this.FIELD_FABRICLINEID + ", 'System.Int32') = " + lineID);
                if (foundRows != null)
                {
                    if (foundRows.Length > 0)
                    {
                        foundRow = foundRows[0];
                    }
                    else
                    {
                        if (name != null)
                        {
                            // If the formatted name found nothing, a second attempt uses the name
                            // as given, but only when it contains no apostrophe. An escaped name
                            // still holds doubled apostrophes, so it never gets this retry.
                            if (name.IndexOf("'") == -1)
                            {
                                foundRows = currentDataTable.Select
                                    (this.FIELD_FABRICNAME + " = '" + name + "' AND "
                                    + "Convert(" + this.FIELD_FABRICLINEID + ", 'System.Int32') = " + lineID);
                                if (foundRows.Length > 0)
                                {
                                    foundRow = foundRows[0];
                                }
                            }
                        }
                    }
                }
            }
            commonFunctions = null;

            return foundRow;
        }

        /// <summary>
        /// Replaces the cache with the caller's table, then searches it by fabric ID and module
        /// item category item ID.
        /// </summary>
        public DataRow Find(DataTable dataTable, int fabricID, int moduleItemCategoryItemID)
        {
            currentDataTable = dataTable;

            DataRow foundRow = this.Find(fabricID, moduleItemCategoryItemID);
            return foundRow;
        }
        /// <summary>
        /// Matches a fabric ID together with a MODULEITEMCATEGORYITEMID value. An empty cache is
        /// filled with Load(). When the table lacks either column, the method returns null without
        /// searching.
        /// </summary>
        public DataRow Find(int fabricID, int moduleItemCategoryItemID)
        {
            DataRow foundRow = null;
            DataRow[] foundRows;

            if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                currentDataTable = this.Load();
            }

            if (currentDataTable.Columns.Contains(this.FIELD_FABRICID) && currentDataTable.Columns.Contains(this.FIELD_MODULEITEMCATEGORYITEMID))
            {
                // Convert(FABRICID, 'System.Int32') = -1
                foundRows = currentDataTable.Select("Convert(" + this.FIELD_FABRICID + ", 'System.Int32') = " + fabricID + " AND "
                    + "Convert(" + this.FIELD_MODULEITEMCATEGORYITEMID + ", 'System.Int32') = " + moduleItemCategoryItemID);
                if (foundRows != null)
                {
                    if (foundRows.Length > 0)
                    {
                        foundRow = foundRows[0];
                    }
                }
            }
            return foundRow;
        }

        // b) Add
        public bool Add(DataTable dataTable, int lineid, string name, string url, string description,
            int colorfamilyid, int ratingid, string imagefilename, string embeddedimage)
        {
            bool success = false;
            // Replaces the cache with the caller's table, so the new row goes into that table.
            currentDataTable = dataTable;

            success = this.Add(lineid, name, url, description, colorfamilyid, ratingid, imagefilename, embeddedimage);

            return success;
        }
        /// <summary>
        /// Builds a new row in the cached table, loading all fabrics first if the cache is empty.
        /// The ID comes from GetNextID, the timestamp from the local clock, and the row starts as
        /// not deleted. FIELD_FABRICMANUFACTURERID and the change code keep whatever default values
        /// NewRow gives them.
        /// </summary>
        public bool Add(int lineid, string name, string url, string description,
            int colorfamilyid, int ratingid, string imagefilename, string embeddedimage)
        {
            bool success = false;

            if ((currentDataTable == null) || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                currentDataTable = this.Load();
            }

            // NewRow only creates a detached row with the table's schema. The row joins the table
            // at Rows.Add below.
            DataRow dataRow = currentDataTable.NewRow();

            // Add values to new datarow
            dataRow[FIELD_FABRICID] = this.GetNextID();               // Set ID
            dataRow[FIELD_FABRICLINEID] = lineid;
            dataRow[FIELD_FABRICNAME] = name;
            dataRow[FIELD_FABRICURL] = url;
            dataRow[FIELD_FABRICDESCRIPTION] = description;
            dataRow[FIELD_FABRICCOLORFAMILYID] = colorfamilyid;
            dataRow[FIELD_FABRICRATINGID] = ratingid;
            dataRow[FIELD_FABRICIMAGEFILENAME] = imagefilename;
            dataRow[FIELD_FABRICEMBEDDEDIMAGE] = embeddedimage;
            // Uses local time from DateTime.Now, not UTC.
            dataRow[FIELD_FABRICLASTUPDATED] = DateTime.Now;          // Set TimeStamp to now
            dataRow[FIELD_FABRICISDELETED] = false;

            // Rows.Add throws on schema or constraint failures, such as a duplicate FABRICID when
            // the table has a primary key. The catch turns that into false, and the row stays out
            // of the table. The ID already taken from the shared counter is not given back.
            try
            {
                currentDataTable.Rows.Add(dataRow);
                success = true;
            }
            catch (Exception ex)
            {
                string errMsg = ex.Message;
                string stack = ex.StackTrace;
                success = false;
            }
            return success;
        }

        // c) Change
        public bool Change(DataTable dataTable, int id, int lineid, string name, string url, string description,
        int colorfamilyid, int ratingid, string imagefilename, string embeddedimage)
        {
            bool success = false;
            // Replaces the cache with the caller's table before finding and updating the row.
            currentDataTable = dataTable;

            success = this.Change(id, lineid, name, url, description, colorfamilyid, ratingid, imagefilename, embeddedimage);

            return success;
        }
        /// <summary>
        /// Updates the row found by Find(id) one field at a time through the handler's SetField. It
        /// stops at the first field that reports failure, and fields set before that keep their new
        /// values. The deleted flag and change code are not touched. If no row has that ID, it adds
        /// a new fabric instead, and that row takes an ID from GetNextID rather than id.
        /// </summary>
        public bool Change(int id, int lineID, string name, string url, string description,
            int colorfamilyid, int ratingid, string imagefilename, string embeddedimage)
        {
            bool success = false;
            DataRow dataRow = this.Find(id);

            if (dataRow != null)
            {
                easyFabricsSystemUserDAO_Handler dataAccess = new easyFabricsSystemUserDAO_Handler();
                success = dataAccess.SetField(currentDataTable, dataRow, FIELD_FABRICLINEID, lineID);
                if (success)
                {
                    success = dataAccess.SetField(currentDataTable, dataRow, FIELD_FABRICNAME, name);
                }
                if (success)
                {
                    success = dataAccess.SetField(currentDataTable, dataRow, FIELD_FABRICURL, url);
                }
                if (success)
                {
                    success = dataAccess.SetField(currentDataTable, dataRow, FIELD_FABRICDESCRIPTION, description);
                }
                if (success)
                {
                    success = dataAccess.SetField(currentDataTable, dataRow, FIELD_FABRICCOLORFAMILYID, colorfamilyid);
                }
                if (success)
                {
                    success = dataAccess.SetField(currentDataTable, dataRow, FIELD_FABRICRATINGID, ratingid);
                }
                if (success)
                {
                    success = dataAccess.SetField(currentDataTable, dataRow, FIELD_FABRICIMAGEFILENAME, imagefilename);
                }
                if (success)
                {
                    success = dataAccess.SetField(currentDataTable, dataRow, FIELD_FABRICEMBEDDEDIMAGE, embeddedimage);
                }
                if (success)
                {
                    // The timestamp is written last, so it changes only when every earlier field
                    // was set.
                    success = dataAccess.SetField(currentDataTable, dataRow, FIELD_FABRICLASTUPDATED, DateTime.Now);
                }
                dataAccess = null;
            }
            else
            {
                success = this.Add(lineID, name, url, description, colorfamilyid, ratingid, imagefilename, embeddedimage);
            }

            return success;
        }

        // d) Remove
        public bool Remove(DataTable dataTable, int id)
        {
            // Replaces the cache with the caller's table before flagging the row.
            bool success = false;
            currentDataTable = dataTable;

            success = this.Remove(id);

            return success;
        }
        /// <summary>
        /// Marks the fabric as removed without deleting the row: FABRICISDELETED becomes true and
        /// CHANGECODE becomes "DELETE". The row stays in the table, so Find still returns it.
        /// Returns false when no row has that ID.
        /// </summary>
        public bool Remove(int id)
        {
            bool success = false;
            DataRow dataRow = this.Find(id);

            if (dataRow != null)
            {
                easyFabricsSystemUserDAO_Handler dataAccess = new easyFabricsSystemUserDAO_Handler();
                success = dataAccess.SetField(currentDataTable, dataRow, FIELD_FABRICISDELETED, true);
                success = dataAccess.SetField(currentDataTable, dataRow, FIELD_FABRICCHANGECODE, "DELETE");
                dataAccess = null;
            }
            return success;
        }

        public bool Remove(DataTable dataTable, string name)
        {
            // Replaces the cache with the caller's table before flagging the row by name.
            bool success = false;
            currentDataTable = dataTable;

            success = this.Remove(name);

            return success;
        }
        /// <summary>
        /// Flags the fabric in the same way, but finds it by name through Find(string). Only
        /// FABRICISDELETED is set here, and CHANGECODE is left as it was.
        /// </summary>
        public bool Remove(string name)
        {
            bool success = false;
            DataRow dataRow = this.Find(name);

            if (dataRow != null)
            {
                easyFabricsSystemUserDAO_Handler dataAccess = new easyFabricsSystemUserDAO_Handler();
                success = dataAccess.SetField(currentDataTable, dataRow, FIELD_FABRICISDELETED, true);
                dataAccess = null;
            }
            return success;
        }

        /// <summary>
        /// The first call seeds the counter from the highest ID in currentDataTable. Later calls
        /// build on the value cached for every instance, so a chart's unsaved rows and an
        /// import's take ids of their own.
        /// </summary>
        public int GetNextID()
        {
            // Seeding runs only while the counter is 0. After that, tables loaded later are not
            // rescanned for higher IDs.
            if (nextID == 0)
            {
                easyFabricsSystemUserDAO_Handler dataAccess = new easyFabricsSystemUserDAO_Handler();
                // The scan reads currentDataTable, so it needs a loaded table. Add makes sure of
                // this by loading before it asks for an ID.
                nextID = dataAccess.GetCurrentHighestID(currentDataTable, FIELD_FABRICID);
                dataAccess = null;
            }

            UserFabrics userFabrics = new UserFabrics();
            // UserFabrics.GetNextID turns the current value into the next one. That result is
            // stored as the new shared value and returned.
            nextID = userFabrics.GetNextID(nextID);
            userFabrics = null;

            return nextID;
        }

    }
}
