using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.IOFunctions;


namespace QuanoLix.easySuite.UpdateDAO
{
    /// <summary>
    /// Data access for the THREAD table. Each load merges system threads with user threads from
    /// UserThreads, keeps the result in currentDataTable, and the Find, Add, Change and Remove
    /// members work on that table until Save hands it to UserThreads.
    /// </summary>
    public class Threads
    {

        #region "Field Properties"
        /// <summary>
        /// Shared state. Every Load, Find(dataTable, ...), Add(dataTable, ...), Change(dataTable,
        /// ...) and Remove(dataTable, ...) replaces it, so one instance should serve one table at a
        /// time.
        /// </summary>
        public System.Data.DataTable currentDataTable;
        /// <summary>
        /// Passed to the UserThreads constructor in Save, so it must be set before Save is called
        /// to have any effect.
        /// </summary>
        public Boolean saveSystemThreads = false;

        /// <summary>
        /// Every loaded table is renamed to this, because the delete and save code finds the table
        /// by this name.
        /// </summary>
        public readonly string TABLE_NAME = "THREAD";
        public readonly string PLURAL_TABLE_NAME = "THREADS";
        public readonly string BRAND_TABLE_NAME = "BRAND";
        public readonly string MANUFACTURER_TABLE_NAME = "MANUFACTURER";
        public readonly string COLORFAMILY_TABLE_NAME = "CATEGORYITEM";

        public readonly string FIELD_THREADID = "THREADID";
        public readonly string FIELD_THREADBRANDMANUFACTURERID = "BRANDMANUFACTURERID";
        public readonly string FIELD_MANUFACTURERNAME = "MANUFACTURERNAME";
        public readonly string FIELD_THREADBRANDID = "THREADBRANDID";
        public readonly string FIELD_BRANDNAME = "BRANDDISPLAYNAME";
        public readonly string FIELD_THREADCOLORFAMILYID = "COLORFAMILYID";
        public readonly string FIELD_COLORFAMILYNAME = "COLORFAMILYDISPLAYNAME";
        public readonly string FIELD_THREADNAME = "THREADNAME";
        public readonly string FIELD_THREADCOLOR = "THREADCOLOR";
        public readonly string FIELD_RED = "RED";
        public readonly string FIELD_GREEN = "GREEN";
        public readonly string FIELD_BLUE = "BLUE";
        public readonly string FIELD_THREADISVARIEGATED = "ISVARIEGATED";
        public readonly string FIELD_THREADSWATCH = "THREADSWATCH";
        public readonly string FIELD_THREADISDELETED = "ISDELETED";
        public readonly string FIELD_ISININVENTORY = "ISININVENTORY";
        public readonly string FIELD_INVENTORYAMOUNT = "INVENTORYAMOUNT";
        public readonly string FIELD_INVENTORYLOCATION = "INVENTORYLOCATION";
        public readonly string FIELD_INVENTORYNOTES = "INVENTORYNOTES";
        public readonly string FIELD_INVENTORYTHREADINVENTORYID = "INVENTORYTHREADINVENTORYID";
        /// <summary>
        /// Column alias for the computed match score: 1 is an exact colour match and 0 is the
        /// furthest possible.
        /// </summary>
        public readonly string FIELD_THREADPERCENTAGEMATCH = "PERCENTAGEMATCH";

        public readonly string FIELD_MANUFACTURERID = "MANUFACTURERID";
        public readonly string FIELD_BRANDID = "BRANDID";
        public readonly string FIELD_CATEGORYITEMID = "CATEGORYITEMID";
        public readonly string FIELD_CATEGORYITEMNAME = "CATEGORYITEMNAME";

        #endregion

        #region "Private Properties"
        /// <summary>
        /// Read by getMainSelectScript to build the PERCENTAGEMATCH column. The colour-match loads
        /// set it before they build the select, so the score matches the requested swatch. Other
        /// loads use whatever swatch was set last, or "0,0,0" at first.
        /// </summary>
        private string Swatch = "0,0,0";

        #endregion

        #region "Public Methods"
        /// <summary>
        /// Load from the datalayer.
        /// </summary>
        /// <returns></returns>
        public DataTable Load()
        {
            // Create a SystemData Object
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();

            // Make select script.
            string script = this.getMainSelectScript();

            // Fill Threads table and add foreignkey fields.
            DataTable systemDataTable = handler.GetSystemDataTable(script, TABLE_NAME);

            // Get user threads and add to table.
            UserThreads userThreads = new UserThreads();
            // The result is assigned back because UserThreads.Load returns the table to use from
            // here on.
            systemDataTable = userThreads.Load(systemDataTable);

            // Give it a table name (used for delete and save methods)
            systemDataTable.TableName = TABLE_NAME;

            // set our current datatable to the system data table.
            this.currentDataTable = systemDataTable;

            // Add the foreignkeyfields
            this.SetForeignKeys();

            // Clear Objects
            userThreads = null;
            handler = null;

            // Return the new DataTable
            return systemDataTable;
        }

        /// <summary>
        /// Load from the datalayer.
        /// </summary>
        /// <returns></returns>
        public DataTable Load(int id)
        {
            // Make select script.
            DataTable systemDataTable = this.Load(id, true);

            // Return the new DataTable
            return systemDataTable;
        }

        /// <summary>
        /// Load from the datalayer.
        /// </summary>
        /// <returns></returns>
        public DataTable Load(int id, bool addForeignValues)
        {
            // Create a SystemData Object
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();

            // Make select script.
            string script = this.getMainSelectScript();

            // Add filter to script by id field.
            script = script + handler.SQLSCRIPT_WHERE + this.FIELD_THREADID + " = " + id;

            // Fill Threads table and add foreignkey fields.
            DataTable systemDataTable = handler.GetSystemDataTable(script, TABLE_NAME);

            // Get user threads and add to table.
            UserThreads userThreads = new UserThreads();
            // The user-thread query is filtered by the same id, so both sources return at most the
            // requested thread.
            systemDataTable = userThreads.Load(systemDataTable, id);

            // Give it a table name (used for delete and save methods)
            systemDataTable.TableName = TABLE_NAME;

            // set our current datatable to the system data table.
            this.currentDataTable = systemDataTable;

            // Set Foreign Keys
            if (addForeignValues)
            {
                // Add the foreignkeyfields
                this.SetForeignKeys();
            }

            // Clear Objects
            userThreads = null;
            handler = null;

            // Return the new DataTable
            return systemDataTable;
        }

        /// <summary>
        /// Load from the datalayer.
        /// </summary>
        /// <returns></returns>
        public DataTable Load(string name)
        {
            // Create a SystemData Object
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();

            // Create a Common Format Functions Object
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

            // Make select script.
            string script = this.getMainSelectScript();

            // Add filter to script by name field.
            script = script + handler.SQLSCRIPT_WHERE + this.FIELD_THREADNAME + " = '" + commonFormatFunctions.FormatStringForSave(name) + "'";

            // Fill Threads table and add foreignkey fields.
            DataTable systemDataTable = handler.GetSystemDataTable(script, TABLE_NAME);

            // Get user threads and add to table.
            UserThreads userThreads = new UserThreads();
            systemDataTable = userThreads.Load(systemDataTable, name);

            // Give it a table name (used for delete and save methods)
            systemDataTable.TableName = TABLE_NAME;

            // set our current datatable to the system data table.
            this.currentDataTable = systemDataTable;

            // Add the foreignkeyfields
            this.SetForeignKeys();

            // Clear Objects
            userThreads = null;
            handler = null;
            commonFormatFunctions = null;

            // Return the new DataTable
            return systemDataTable;
        }

        /// <summary>
        /// Load from the datalayer.
        /// </summary>
        /// <param name="isIncluded"></param>
        /// <returns></returns>
        public DataTable Load(bool isIncluded)
        {
            // Create a SystemData Object
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();

            // Get Included Brand ID List
            string brandIDList = this.getIncludedBrandIDList(isIncluded);

            // Make select script.
            string script = this.getMainSelectScript();

            // Add filter to script by brandIDs
            if (brandIDList != "")
            {
                // brandIDList is a comma-separated list with no trailing comma, for example
                // "3,7,12".
                script = script + handler.SQLSCRIPT_WHERE + this.FIELD_THREADBRANDID + " IN (" + brandIDList + ")";
            }

            // Fill Threads table and add foreignkey fields.
            DataTable systemDataTable = handler.GetSystemDataTable(script, TABLE_NAME);

            // Get user threads and add to table.
            UserThreads userThreads = new UserThreads();
            // The same brand list goes to the user-thread load so both sources are filtered alike.
            systemDataTable = userThreads.Load(systemDataTable, isIncluded, brandIDList);

            // Give it a table name (used for delete and save methods)
            systemDataTable.TableName = TABLE_NAME;

            // set our current datatable to the system data table.
            this.currentDataTable = systemDataTable;

            // Add the foreignkeyfields
            this.SetForeignKeys();

            // Clear Objects
            userThreads = null;
            handler = null;

            // Return the new DataTable
            return systemDataTable;
        }

        /// <summary>
        /// Load from Database.  Find all contains that match the condition.
        /// </summary>
        /// <param name="threadID"></param>
        /// <param name="swatch"></param>
        /// <param name="matchingPercentage"></param>
        /// <param name="colorFamilyID"></param>
        /// <param name="includeVariegated"></param>
        /// <param name="notThreadID"></param>
        /// <returns></returns>
        public DataTable Load(int threadID, string swatch, decimal matchingPercentage, int colorFamilyID, Boolean includeVariegated, int notThreadID)
        {
            // Create a SystemData Object
            DataTable systemDataTable = this.Load(threadID, swatch, matchingPercentage, colorFamilyID, includeVariegated, notThreadID, true);

            // Return the new DataTable
            return systemDataTable;
        }

        /// <summary>
        /// Load from Database.  Find all contains that match the condition.
        /// </summary>
        /// <param name="threadID"></param>
        /// <param name="swatch"></param>
        /// <param name="matchingPercentage"></param>
        /// <param name="colorFamilyID"></param>
        /// <param name="includeVariegated"></param>
        /// <param name="notThreadID"></param>
        /// <returns></returns>
        public DataTable Load(int threadID, string swatch, decimal matchingPercentage, int colorFamilyID, Boolean includeVariegated, int notThreadID, bool addForeignValues)
        {
            // Create a SystemData Object
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();

            // Fix Matching Percentage
            if (matchingPercentage > 1)
            {
                // Values above 1 are taken as percentages and values of 1 or less as fractions.
                // For example, 85 becomes 0.85 while 0.85 is left unchanged, and 1 means an exact
                // match only.
                matchingPercentage = matchingPercentage / 100;
            }

            // Get Included Brand IDs
            string brandIDList = this.getIncludedBrandIDList(true);

            // Get Color Where Clause
            string colorWhereClause = this.getColorWhereClause(swatch, matchingPercentage);
            // This must be set before getMainSelectScript, which embeds getExpression(this.Swatch)
            // as PERCENTAGEMATCH. Otherwise the score column would use the previous swatch.
            this.Swatch = swatch;

            // Get Expression
            string expression = this.getExpression(swatch);

            // Make select script.
            string script = this.getMainSelectScript();

            // Add filter to script by swatch
            script = script + handler.SQLSCRIPT_WHERE
                + this.FIELD_THREADID + handler.SQLSCRIPT_ISNOTEQUALTO + notThreadID
                + handler.SQLSCRIPT_AND + this.FIELD_THREADBRANDID + " IN (" + brandIDList + ")"
                + handler.SQLSCRIPT_AND + colorWhereClause
                + handler.SQLSCRIPT_AND + expression + handler.SQLSCRIPT_GREATERTHANOREQUALTO + matchingPercentage.ToString().Replace(",", ".");

            // Add filter to script by colorFamilyID
            if (colorFamilyID != 0)
            {
                // A colorFamilyID of 0 means "any family", so no filter is added.
                script = script
                    + handler.SQLSCRIPT_AND + this.FIELD_THREADCOLORFAMILYID + handler.SQLSCRIPT_EQUALS + colorFamilyID;
            }

            // Add filter to script by bolInclude
            if (includeVariegated == false)
            {
                // Appended as the literal false, matching the "false" constants used in the select
                // list.
                script = script
                    + handler.SQLSCRIPT_AND + this.FIELD_THREADISVARIEGATED + handler.SQLSCRIPT_EQUALS + "false";
            }

            // Add filter to script by threadID
            if (threadID != 0)
            {
                // A threadID of 0 means no restriction. A non-zero value limits the result to that
                // one thread if it also passes the colour test.
                script = script
                    + handler.SQLSCRIPT_AND + this.FIELD_THREADID + handler.SQLSCRIPT_EQUALS + threadID;
            }

            // Order by
            script = script + " ORDER BY " + expression + " DESC";

            // Fill Threads table and add foreignkey fields.
            DataTable systemDataTable = this.getDataTable(script);

            // Get user threads and add to table.
            UserThreads userThreads = new UserThreads();
            // The user threads get the same brand list, swatch, fraction, family and variegated
            // settings, so both sources apply the same match rules.
            systemDataTable = userThreads.Load(systemDataTable, threadID, brandIDList, swatch, matchingPercentage, colorFamilyID, includeVariegated);

            // set our current datatable to the system data table.
            this.currentDataTable = systemDataTable;

            // Add the foreignkeyfields
            // Set Foreign Keys
            if (addForeignValues)
            {
                // Add the foreignkeyfields
                this.SetForeignKeys();
            }

            // Clear Objects
            userThreads = null;
            handler = null;

            // Return the new DataTable
            return systemDataTable;
        }

        /// <summary>
        /// Load from Database.  Find all contains that match the condition.
        /// </summary>
        /// <param name="threadID"></param>
        /// <param name="brandID"></param>
        /// <param name="swatch"></param>
        /// <param name="matchingPercentage"></param>
        /// <param name="colorFamilyID"></param>
        /// <param name="includeVariegated"></param>
        /// <param name="notThreadID"></param>
        /// <returns></returns>
        public DataTable Load(int threadID, int brandID, string swatch, decimal matchingPercentage, int colorFamilyID, Boolean includeVariegated, int notThreadID)
        {
            DataTable systemDataTable = this.Load(threadID, brandID, swatch, matchingPercentage, colorFamilyID, includeVariegated, notThreadID, true);

            // Return the new DataTable
            return systemDataTable;
        }

        /// <summary>
        /// Load from Database.  Find all contains that match the condition.
        /// </summary>
        /// <param name="threadID"></param>
        /// <param name="brandID"></param>
        /// <param name="swatch"></param>
        /// <param name="matchingPercentage"></param>
        /// <param name="colorFamilyID"></param>
        /// <param name="includeVariegated"></param>
        /// <param name="notThreadID"></param>
        /// <returns></returns>
        public DataTable Load(int threadID, int brandID, string swatch, decimal matchingPercentage, int colorFamilyID, Boolean includeVariegated, int notThreadID, Boolean addForeignValues)
        {
            // Create a SystemData Object
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();

            // Fix Matching Percentage
            if (matchingPercentage > 1)
            {
                // Same rule as the other overloads: values above 1 are percentages and are divided
                // by 100.
                matchingPercentage = matchingPercentage / 100;
            }

            // Get Color Where Clause
            string colorWhereClause = this.getColorWhereClause(swatch, matchingPercentage);
            this.Swatch = swatch;

            // Get Expression
            string expression = this.getExpression(swatch);

            // Make select script.
            string script = this.getMainSelectScript();

            // Add filter to script by swatch
            script = script + handler.SQLSCRIPT_WHERE
                + this.FIELD_THREADID + handler.SQLSCRIPT_ISNOTEQUALTO + notThreadID
                + handler.SQLSCRIPT_AND + colorWhereClause
                + handler.SQLSCRIPT_AND + expression + handler.SQLSCRIPT_GREATERTHANOREQUALTO + matchingPercentage.ToString().Replace(",", ".");

            // Add filter to script by brandID if provided.
            if (brandID != 0)
            {
                // A brandID of 0 leaves the brand unrestricted. This overload does not fall back
                // to the included-brand list.
                script = script
                    + handler.SQLSCRIPT_AND + this.FIELD_THREADBRANDID + handler.SQLSCRIPT_EQUALS + brandID;
            }

            // Add filter to script by colorFamilyID
            if (colorFamilyID != 0)
            {
                script = script
                    + handler.SQLSCRIPT_AND + this.FIELD_THREADCOLORFAMILYID + handler.SQLSCRIPT_EQUALS + colorFamilyID;
            }

            // Add filter to script by bolInclude
            if (includeVariegated == false)
            {
                script = script
                    + handler.SQLSCRIPT_AND + this.FIELD_THREADISVARIEGATED + handler.SQLSCRIPT_EQUALS + "false";
            }

            // Add filter to script by threadID
            if (threadID != 0)
            {
                script = script
                    + handler.SQLSCRIPT_AND + this.FIELD_THREADID + handler.SQLSCRIPT_EQUALS + threadID;
            }

            // Order by
            script = script + " ORDER BY " + expression + " DESC";

            // Fill Threads table and add foreignkey fields.
            DataTable systemDataTable = this.getDataTable(script);

            // Get user threads and add to table.
            UserThreads userThreads = new UserThreads();
            // The brandID is passed to the user-thread load, so 0 also means every brand there.
            systemDataTable = userThreads.Load(systemDataTable, threadID, brandID, swatch, matchingPercentage, colorFamilyID, includeVariegated);

            // set our current datatable to the system data table.
            this.currentDataTable = systemDataTable;

            // Add the foreignkeyfields
            if (addForeignValues)
            {
                // Add the foreignkeyfields
                this.SetForeignKeys();
            }

            // Clear Objects
            userThreads = null;
            handler = null;

            // Return the new DataTable
            return systemDataTable;

        }

        /// <summary>
        /// Load from Database.  Find all contains that match the condition.
        /// </summary>
        /// <param name="threadID"></param>
        /// <param name="brandID"></param>
        /// <param name="brandTypeID"></param>
        /// <param name="brandWeightID"></param>
        /// <param name="brandSpoolID"></param>
        /// <param name="swatch"></param>
        /// <param name="matchingPercentage"></param>
        /// <param name="colorFamilyID"></param>
        /// <param name="includeVariegated"></param>
        /// <param name="notThreadID"></param>
        /// <returns></returns>
        public DataTable Load(int threadID, int brandID, int brandTypeID, int brandWeightID, int brandSpoolID, string swatch, decimal matchingPercentage, int colorFamilyID, Boolean includeVariegated, int notThreadID)
        {
            // Create a SystemData Object
            DataTable systemDataTable = this.Load(threadID, brandID, brandTypeID, brandWeightID, brandSpoolID, swatch, matchingPercentage, colorFamilyID, includeVariegated, notThreadID, true);

            // Return the new DataTable
            return systemDataTable;
        }

        /// <summary>
        /// Load from Database.  Find all contains that match the condition.
        /// </summary>
        /// <param name="threadID"></param>
        /// <param name="brandID"></param>
        /// <param name="brandTypeID"></param>
        /// <param name="brandWeightID"></param>
        /// <param name="brandSpoolID"></param>
        /// <param name="swatch"></param>
        /// <param name="matchingPercentage"></param>
        /// <param name="colorFamilyID"></param>
        /// <param name="includeVariegated"></param>
        /// <param name="notThreadID"></param>
        /// <returns></returns>
        public DataTable Load(int threadID, int brandID, int brandTypeID, int brandWeightID, int brandSpoolID, string swatch, decimal matchingPercentage, int colorFamilyID, Boolean includeVariegated, int notThreadID, bool addForeignValues)
        {
            // Create a SystemData Object
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();

            // Fix Matching Percentage
            if (matchingPercentage > 1)
            {
                matchingPercentage = matchingPercentage / 100;
            }

            // Get Brand Where Clause
            string brandWhereClause = this.getBrandWhereClause(brandID, brandTypeID, brandWeightID, brandSpoolID);

            // Get Color Where Clause
            string colorWhereClause = this.getColorWhereClause(swatch, matchingPercentage);
            this.Swatch = swatch;

            // Get Expression
            string expression = this.getExpression(swatch);

            // Make select script.
            string script = this.getMainSelectScript();

            // Add filter to script by swatch
            script = script + handler.SQLSCRIPT_WHERE
                + this.FIELD_THREADID + handler.SQLSCRIPT_ISNOTEQUALTO + notThreadID
                + handler.SQLSCRIPT_AND + brandWhereClause
                + handler.SQLSCRIPT_AND + colorWhereClause
                + handler.SQLSCRIPT_AND + expression + handler.SQLSCRIPT_GREATERTHANOREQUALTO + matchingPercentage.ToString().Replace(",", ".");

            // Add filter to script by colorFamilyID
            if (colorFamilyID != 0)
            {
                script = script
                    + handler.SQLSCRIPT_AND + this.FIELD_THREADCOLORFAMILYID + handler.SQLSCRIPT_EQUALS + colorFamilyID;
            }

            // Add filter to script by bolInclude
            if (includeVariegated == false)
            {
                script = script
                    + handler.SQLSCRIPT_AND + this.FIELD_THREADISVARIEGATED + handler.SQLSCRIPT_EQUALS + "false";
            }

            // Add filter to script by threadID
            if (threadID != 0)
            {
                script = script
                    + handler.SQLSCRIPT_AND + this.FIELD_THREADID + handler.SQLSCRIPT_EQUALS + threadID;
            }

            // Order by
            script = script + " ORDER BY " + expression + " DESC";

            // Fill Threads table and add foreignkey fields.
            DataTable systemDataTable = this.getDataTable(script);

            // Get user threads and add to table.
            UserThreads userThreads = new UserThreads();
            // The user threads are filtered by brandID only. The brand type, weight and spool are
            // not passed on.
            systemDataTable = userThreads.Load(systemDataTable, threadID, brandID, swatch, matchingPercentage, colorFamilyID, includeVariegated);

            // set our current datatable to the system data table.
            this.currentDataTable = systemDataTable;

            // Add the foreignkeyfields
            if (addForeignValues)
            {
                // Add the foreignkeyfields
                this.SetForeignKeys();
            }

            // Clear Objects
            userThreads = null;
            handler = null;

            // Return the new DataTable
            return systemDataTable;
        }

        /// <summary>
        /// Load from Database.  Find all contains that match the condition.
        /// </summary>
        /// <param name="threadID"></param>
        /// <param name="swatch"></param>
        /// <param name="matchingPercentage"></param>
        /// <param name="colorFamilyID"></param>
        /// <param name="includeVariegated"></param>
        /// <param name="notThreadID"></param>
        /// <param name="isInInventory"></param>
        /// <param name="inventoryChartIDs"></param>
        /// <returns></returns>
        public DataTable Load(int threadID, string swatch, decimal matchingPercentage, int colorFamilyID, Boolean includeVariegated, int notThreadID, Boolean isInInventory, string inventoryChartIDs)
        {
            // Create a SystemData Object
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();

            // Fix Matching Percentage
            if (matchingPercentage > 1)
            {
                matchingPercentage = matchingPercentage / 100;
            }

            // Get Included Brand IDs
            string brandIDList = this.getIncludedBrandIDList(true);

            // Get Color Where Clause
            string colorWhereClause = this.getColorWhereClause(swatch, matchingPercentage);
            this.Swatch = swatch;

            // Get Expression
            string expression = this.getExpression(swatch);

            // Make select script.
            string script = this.getMainSelectScript();

            // Add filter to script by swatch
            script = script + handler.SQLSCRIPT_WHERE
                + this.FIELD_THREADID + handler.SQLSCRIPT_ISNOTEQUALTO + notThreadID
                + handler.SQLSCRIPT_AND + this.FIELD_THREADBRANDID + " IN (" + brandIDList + ")"
                + handler.SQLSCRIPT_AND + colorWhereClause
                + handler.SQLSCRIPT_AND + expression + handler.SQLSCRIPT_GREATERTHANOREQUALTO + matchingPercentage.ToString().Replace(",", ".");

            // Add filter to script by colorFamilyID
            if (colorFamilyID != 0)
            {
                script = script
                    + handler.SQLSCRIPT_AND + this.FIELD_THREADCOLORFAMILYID + handler.SQLSCRIPT_EQUALS + colorFamilyID;
            }

            // Add filter to script by bolInclude
            if (includeVariegated == false)
            {
                script = script
                    + handler.SQLSCRIPT_AND + this.FIELD_THREADISVARIEGATED + handler.SQLSCRIPT_EQUALS + "false";
            }

            // Add filter to script by threadID
            if (threadID != 0)
            {
                script = script
                    + handler.SQLSCRIPT_AND + this.FIELD_THREADID + handler.SQLSCRIPT_EQUALS + threadID;
            }

            // Order by
            script = script + " ORDER BY " + expression + " DESC";

            // Fill Threads table and add foreignkey fields.
            DataTable systemDataTable = this.getDataTable(script);

            // Get user threads and add to table.
            UserThreads userThreads = new UserThreads();
            systemDataTable = userThreads.Load(systemDataTable, threadID, brandIDList, swatch, matchingPercentage, colorFamilyID, includeVariegated);

            // set our current datatable to the system data table.
            this.currentDataTable = systemDataTable;

            // Add the foreignkeyfields
            if (isInInventory)
            {
                // Foreign values must be set before getOnlyInventoryRows, because that filter
                // reads ISININVENTORY and INVENTORYTHREADINVENTORYID, which are filled here. The
                // select itself returns false and 0 for them.
                this.SetForeignKeys();
            }

            // Filter on only matching inventory items.
            if (isInInventory)
            {
                // The result is a new table holding only the inventory rows, so currentDataTable
                // is reassigned below.
                systemDataTable = this.getOnlyInventoryRows(this.currentDataTable, inventoryChartIDs);
            }

            // set our current datatable to the system data table.
            this.currentDataTable = systemDataTable;

            // Clear Objects
            userThreads = null;
            handler = null;

            // Return the new DataTable
            return systemDataTable;

        }

        /// <summary>
        /// Load from Database.  Find all contains that match the condition.
        /// </summary>
        /// <param name="threadID"></param>
        /// <param name="swatch"></param>
        /// <param name="matchingPercentage"></param>
        /// <param name="colorFamilyID"></param>
        /// <param name="includeVariegated"></param>
        /// <param name="notThreadID"></param>
        /// <param name="isInInventory"></param>
        /// <param name="inventoryChartIDs"></param>
        /// <returns></returns>
        public DataTable Load(int threadID, string swatch, decimal matchingPercentage, int colorFamilyID, Boolean includeVariegated, int notThreadID, Boolean isInInventory, string inventoryChartIDs, int numberOfRows, bool limitMatches)
        {
            // Create a SystemData Object
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();

            // Fix Matching Percentage
            if (matchingPercentage > 1)
            {
                matchingPercentage = matchingPercentage / 100;
            }

            // Get Included Brand IDs
            string brandIDList = this.getIncludedBrandIDList(true);

            // Get Color Where Clause
            string colorWhereClause = this.getColorWhereClause(swatch, matchingPercentage);
            this.Swatch = swatch;

            // Get Expression
            string expression = this.getExpression(swatch);

            // Make select script.
            string script = this.getMainSelectScript();

            // Add filter to script by swatch
            script = script + handler.SQLSCRIPT_WHERE
                + this.FIELD_THREADID + handler.SQLSCRIPT_ISNOTEQUALTO + notThreadID
                + handler.SQLSCRIPT_AND + this.FIELD_THREADBRANDID + " IN (" + brandIDList + ")"
                + handler.SQLSCRIPT_AND + colorWhereClause
                + handler.SQLSCRIPT_AND + expression + handler.SQLSCRIPT_GREATERTHANOREQUALTO + matchingPercentage.ToString().Replace(",", ".");

            // Add Limit To True number of rows
            if (limitMatches)
            {
                // TOP is written into every "SELECT " in the script. It limits how many rows the
                // database returns for the system threads only.
                script = script.Replace("SELECT ", "SELECT TOP " + numberOfRows + " ");
            }

            // Add filter to script by colorFamilyID
            if (colorFamilyID != 0)
            {
                script = script
                    + handler.SQLSCRIPT_AND + this.FIELD_THREADCOLORFAMILYID + handler.SQLSCRIPT_EQUALS + colorFamilyID;
            }

            // Add filter to script by bolInclude
            if (includeVariegated == false)
            {
                script = script
                    + handler.SQLSCRIPT_AND + this.FIELD_THREADISVARIEGATED + handler.SQLSCRIPT_EQUALS + "false";
            }

            // Add filter to script by threadID
            if (threadID != 0)
            {
                script = script
                    + handler.SQLSCRIPT_AND + this.FIELD_THREADID + handler.SQLSCRIPT_EQUALS + threadID;
            }

            // Order by
            script = script + " ORDER BY " + expression + " DESC";

            // Fill Threads table and add foreignkey fields.
            DataTable systemDataTable = this.getDataTable(script);

            // Get user threads and add to table.
            UserThreads userThreads = new UserThreads();
            systemDataTable = userThreads.Load(systemDataTable, threadID, brandIDList, swatch, matchingPercentage, colorFamilyID, includeVariegated);

            // set our current datatable to the system data table.
            this.currentDataTable = systemDataTable;

            // Add the foreignkeyfields
            if (isInInventory)
            {
                this.SetForeignKeys();
            }

            // Filter on only matching inventory items.
            if (isInInventory)
            {
                // inventoryChartIDs must end with one delimiter character, which
                // getOnlyInventoryRows cuts off, for example "4,9,".
                systemDataTable = this.getOnlyInventoryRows(this.currentDataTable, inventoryChartIDs);
            }

            // set our current datatable to the system data table.
            this.currentDataTable = systemDataTable;

            // Clear Objects
            userThreads = null;
            handler = null;

            // Return the new DataTable
            return systemDataTable;

        }

        /// <summary>
        /// Load from Database.  Find all contains that match the condition.
        /// </summary>
        /// <param name="threadID"></param>
        /// <param name="brandID"></param>
        /// <param name="swatch"></param>
        /// <param name="matchingPercentage"></param>
        /// <param name="colorFamilyID"></param>
        /// <param name="includeVariegated"></param>
        /// <param name="notThreadID"></param>
        /// <param name="inventoryChartIDs"></param>
        /// <returns></returns>
        public DataTable Load(int threadID, int brandID, string swatch, decimal matchingPercentage, int colorFamilyID, Boolean includeVariegated, int notThreadID, Boolean isInInventory, string inventoryChartIDs)
        {
            // Create a SystemData Object
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();

            // Fix Matching Percentage
            if (matchingPercentage > 1)
            {
                matchingPercentage = matchingPercentage / 100;
            }

            // Get Color Where Clause
            string colorWhereClause = this.getColorWhereClause(swatch, matchingPercentage);
            this.Swatch = swatch;

            // Get Expression
            string expression = this.getExpression(swatch);

            // Make select script.
            string script = this.getMainSelectScript();

            // Add filter to script by swatch
            script = script + handler.SQLSCRIPT_WHERE
                + this.FIELD_THREADID + handler.SQLSCRIPT_ISNOTEQUALTO + notThreadID
                + handler.SQLSCRIPT_AND + this.FIELD_THREADBRANDID + handler.SQLSCRIPT_EQUALS + brandID
                + handler.SQLSCRIPT_AND + colorWhereClause
                + handler.SQLSCRIPT_AND + expression + handler.SQLSCRIPT_GREATERTHANOREQUALTO + matchingPercentage.ToString().Replace(",", ".");

            // Add filter to script by colorFamilyID
            if (colorFamilyID != 0)
            {
                script = script
                    + handler.SQLSCRIPT_AND + this.FIELD_THREADCOLORFAMILYID + handler.SQLSCRIPT_EQUALS + colorFamilyID;
            }

            // Add filter to script by bolInclude
            if (includeVariegated == false)
            {
                script = script
                    + handler.SQLSCRIPT_AND + this.FIELD_THREADISVARIEGATED + handler.SQLSCRIPT_EQUALS + "false";
            }

            // Add filter to script by threadID
            if (threadID != 0)
            {
                script = script
                    + handler.SQLSCRIPT_AND + this.FIELD_THREADID + handler.SQLSCRIPT_EQUALS + threadID;
            }

            // Order by
            script = script + " ORDER BY " + expression + " DESC";

            // Fill Threads table and add foreignkey fields.
            DataTable systemDataTable = this.getDataTable(script);

            // Get user threads and add to table.
            UserThreads userThreads = new UserThreads();
            systemDataTable = userThreads.Load(systemDataTable, threadID, brandID, swatch, matchingPercentage, colorFamilyID, includeVariegated);

            // set our current datatable to the system data table.
            this.currentDataTable = systemDataTable;

            // Add the foreignkeyfields
            if (isInInventory)
            {
                this.SetForeignKeys();
            }

            // Filter on only matching inventory items.
            if (isInInventory)
            {
                systemDataTable = this.getOnlyInventoryRows(this.currentDataTable, inventoryChartIDs);
            }
            
            // set our current datatable to the system data table.
            this.currentDataTable = systemDataTable;

            // Clear Objects
            userThreads = null;
            handler = null;

            // Return the new DataTable
            return systemDataTable;

        }

        /// <summary>
        /// Load from Database.  Find all contains that match the condition.
        /// </summary>
        /// <param name="threadID"></param>
        /// <param name="brandID"></param>
        /// <param name="swatch"></param>
        /// <param name="matchingPercentage"></param>
        /// <param name="colorFamilyID"></param>
        /// <param name="includeVariegated"></param>
        /// <param name="notThreadID"></param>
        /// <param name="inventoryChartIDs"></param>
        /// <returns></returns>
        public DataTable Load(int threadID, int brandID, string swatch, decimal matchingPercentage, int colorFamilyID, Boolean includeVariegated, int notThreadID, Boolean isInInventory, string inventoryChartIDs, int numberOfRows, bool limitMatches)
        {
            // Create a SystemData Object
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();

            // Fix Matching Percentage
            if (matchingPercentage > 1)
            {
                matchingPercentage = matchingPercentage / 100;
            }

            // Get Color Where Clause
            string colorWhereClause = this.getColorWhereClause(swatch, matchingPercentage);
            this.Swatch = swatch;

            // Get Expression
            string expression = this.getExpression(swatch);

            // Make select script.
            string script = this.getMainSelectScript();

            // Add filter to script by swatch
            script = script + handler.SQLSCRIPT_WHERE
                + this.FIELD_THREADID + handler.SQLSCRIPT_ISNOTEQUALTO + notThreadID
                + handler.SQLSCRIPT_AND + this.FIELD_THREADBRANDID + handler.SQLSCRIPT_EQUALS + brandID
                + handler.SQLSCRIPT_AND + colorWhereClause
                + handler.SQLSCRIPT_AND + expression + handler.SQLSCRIPT_GREATERTHANOREQUALTO + matchingPercentage.ToString().Replace(",", ".");

            // Add Limit To True number of rows
            if (limitMatches)
            {
                // Placed after the WHERE text but before ORDER BY. Replace acts on the whole
                // string, so the position of this step does not affect the result.
                script = script.Replace("SELECT ", "SELECT TOP " + numberOfRows + " ");
            }

            // Add filter to script by colorFamilyID
            if (colorFamilyID != 0)
            {
                script = script
                    + handler.SQLSCRIPT_AND + this.FIELD_THREADCOLORFAMILYID + handler.SQLSCRIPT_EQUALS + colorFamilyID;
            }

            // Add filter to script by bolInclude
            if (includeVariegated == false)
            {
                script = script
                    + handler.SQLSCRIPT_AND + this.FIELD_THREADISVARIEGATED + handler.SQLSCRIPT_EQUALS + "false";
            }

            // Add filter to script by threadID
            if (threadID != 0)
            {
                script = script
                    + handler.SQLSCRIPT_AND + this.FIELD_THREADID + handler.SQLSCRIPT_EQUALS + threadID;
            }

            // Order by
            script = script + " ORDER BY " + expression + " DESC";

            // Fill Threads table and add foreignkey fields.
            DataTable systemDataTable = this.getDataTable(script);

            // Get user threads and add to table.
            UserThreads userThreads = new UserThreads();
            systemDataTable = userThreads.Load(systemDataTable, threadID, brandID, swatch, matchingPercentage, colorFamilyID, includeVariegated);

            // set our current datatable to the system data table.
            this.currentDataTable = systemDataTable;

            // Add the foreignkeyfields
            if (isInInventory)
            {
                this.SetForeignKeys();
            }

            // Filter on only matching inventory items.
            if (isInInventory)
            {
                systemDataTable = this.getOnlyInventoryRows(this.currentDataTable, inventoryChartIDs);
            }
            
            // set our current datatable to the system data table.
            this.currentDataTable = systemDataTable;

            // Clear Objects
            userThreads = null;
            handler = null;

            // Return the new DataTable
            return systemDataTable;

        }

        /// <summary>
        /// Load from Database.  Find all contains that match the condition.
        /// </summary>
        /// <param name="threadID"></param>
        /// <param name="brandID"></param>
        /// <param name="brandTypeID"></param>
        /// <param name="brandWeightID"></param>
        /// <param name="brandSpoolID"></param>
        /// <param name="swatch"></param>
        /// <param name="matchingPercentage"></param>
        /// <param name="colorFamilyID"></param>
        /// <param name="includeVariegated"></param>
        /// <param name="notThreadID"></param>
        /// <param name="inventoryChartIDs"></param>
        /// <returns></returns>
        public DataTable Load(int threadID, int brandID, int brandTypeID, int brandWeightID, int brandSpoolID, string swatch, decimal matchingPercentage, int colorFamilyID, Boolean includeVariegated, int notThreadID, Boolean isInInventory, string inventoryChartIDs, int numberOfRows, bool limitMatches, bool setInventoryForeignValues)
        {
            // Create a SystemData Object
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();

            // Fix Matching Percentage
            if (matchingPercentage > 1)
            {
                matchingPercentage = matchingPercentage / 100;
            }

            // Get Brand Where Clause
            string brandWhereClause = this.getBrandWhereClause(brandID, brandTypeID, brandWeightID, brandSpoolID);

            // Get Color Where Clause
            string colorWhereClause = this.getColorWhereClause(swatch, matchingPercentage);
            this.Swatch = swatch;

            // Make select script.
            string script = this.getMainSelectScript();
            // An empty MATCHINGTHREADID column is placed at the front of the select list so
            // callers can fill it in later.
            script = script.Replace(handler.SQLSCRIPT_SELECT, handler.SQLSCRIPT_SELECT + " '' AS MATCHINGTHREADID, ");

            // Add filter to script by swatch
            script = script + handler.SQLSCRIPT_WHERE
                + this.FIELD_THREADID + handler.SQLSCRIPT_ISNOTEQUALTO + notThreadID;

            // Add brand where clause
            if (brandWhereClause != "")
            {
                script = script + handler.SQLSCRIPT_AND + brandWhereClause;
            }

            // Add where by colorWhere Clause and Average
            script = script + handler.SQLSCRIPT_AND + colorWhereClause;
            // this.Swatch has already been set above, so the select column and this filter score
            // against the same swatch.
            string expression = this.getExpression(swatch);
            script = script
                + handler.SQLSCRIPT_AND + expression + handler.SQLSCRIPT_GREATERTHANOREQUALTO + matchingPercentage.ToString().Replace(",", ".");

            // Add Limit To True number of rows
            if (limitMatches)
            {
                script = script.Replace("SELECT ", "SELECT TOP " + numberOfRows + " ");
            }

            // Add filter to script by colorFamilyID
            if (colorFamilyID != 0)
            {
                script = script
                    + handler.SQLSCRIPT_AND + this.FIELD_THREADCOLORFAMILYID + handler.SQLSCRIPT_EQUALS + colorFamilyID;
            }

            // Add filter to script by bolInclude
            if (includeVariegated == false)
            {
                script = script
                    + handler.SQLSCRIPT_AND + this.FIELD_THREADISVARIEGATED + handler.SQLSCRIPT_EQUALS + "false";
            }

            // Add filter to script by threadID
            if (threadID != 0)
            {
                script = script
                    + handler.SQLSCRIPT_AND + this.FIELD_THREADID + handler.SQLSCRIPT_EQUALS + threadID;
            }

            // Order by
            script = script + " ORDER BY " + expression + " DESC";

            // Fill Threads table and add foreignkey fields.
            DataTable systemDataTable = this.getDataTable(script);

            // Get user threads and add to table.
            UserThreads userThreads = new UserThreads();
            systemDataTable = userThreads.Load(systemDataTable, threadID, brandID, swatch, matchingPercentage, colorFamilyID, includeVariegated);

            // set our current datatable to the system data table.
            this.currentDataTable = systemDataTable;

            // Add the foreignkeyfields
            if (setInventoryForeignValues)
            {
                // Separate from isInInventory. The inventory filter below only finds rows if
                // foreign values were set, so callers need both flags true for inventory results.
                this.SetForeignKeys();
            }

            // Filter on only matching inventory items.
            if (isInInventory)
            {
                systemDataTable = this.getOnlyInventoryRows(this.currentDataTable, inventoryChartIDs);
            }
            
            // set our current datatable to the system data table.
            this.currentDataTable = systemDataTable;

            // Clear Objects
            userThreads = null;
            handler = null;

            // Return the new DataTable
            return systemDataTable;
        }

        /// <summary>
        /// Load by Brand ID.
        /// </summary>
        /// <param name="brandid"></param>
        /// <returns></returns>
        public DataTable LoadByBrand(int brandid)
        {
            // Create a SystemData Object
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();

            // Make select script.
            string script = this.getMainSelectScript();

            // Add filter to script by brandid field.
            script = script + handler.SQLSCRIPT_WHERE + this.FIELD_THREADBRANDID + " = " + brandid;

            // Fill Threads table and add foreignkey fields.
            DataTable systemDataTable = handler.GetSystemDataTable(script, TABLE_NAME);

            // Get user threads and add to table.
            UserThreads userThreads = new UserThreads();
            // User threads of the same brand are merged into the system rows.
            systemDataTable = userThreads.LoadByBrand(systemDataTable, brandid);

            // Give it a table name (used for delete and save methods)
            systemDataTable.TableName = TABLE_NAME;

            // set our current datatable to the system data table.
            this.currentDataTable = systemDataTable;

            // Add the foreignkeyfields
            this.SetForeignKeys();

            // Clear Objects
            userThreads = null;
            handler = null;

            // Return the new DataTable
            return systemDataTable;
        }

        /// <summary>
        /// Load by brand.
        /// </summary>
        /// <param name="brandid"></param>
        /// <returns></returns>
        public DataTable LoadByBrand(int brandid, bool setThreadForeignValues, bool setInventoryForeignValues)
        {
            // Create a SystemData Object
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();

            // Make select script.
            string script = this.getMainSelectScript();

            // Add filter to script by brandid field.
            script = script + handler.SQLSCRIPT_WHERE + this.FIELD_THREADBRANDID + " = " + brandid;

            // Fill Threads table and add foreignkey fields.
            DataTable systemDataTable = handler.GetSystemDataTable(script, TABLE_NAME);

            // Get user threads and add to table.
            UserThreads userThreads = new UserThreads();
            // Unlike the single-argument overload, this one does not rename the table to
            // TABLE_NAME.
            systemDataTable = userThreads.LoadByBrand(systemDataTable, brandid);

            // set our current datatable to the system data table.
            this.currentDataTable = systemDataTable;

            // Add the foreignkeyfields
            if ((setThreadForeignValues) || (setInventoryForeignValues))
            {
                this.SetForeignKeys();
            }

            // Clear Objects
            userThreads = null;
            handler = null;

            // Return the new DataTable
            return systemDataTable;
        }

        /// <summary>
        /// Load by brand ID list.
        /// </summary>
        /// <param name="brandIDList"></param>
        /// <returns></returns>
        public DataTable LoadByBrands(string brandIDList)
        {
            // Create a SystemData Object
            DataTable systemDataTable = this.LoadByBrands(brandIDList, true);

            // Return the new DataTable
            return systemDataTable;
        }

        /// <summary>
        /// Load by brand ID list.
        /// </summary>
        /// <param name="brandIDList"></param>
        /// <returns></returns>
        public DataTable LoadByBrands(string brandIDList, bool addForeignValues)
        {
            // Create a SystemData Object
            DataTable systemDataTable = null;

            // Only execute if brands exist.
            if (brandIDList != "")
            {
                // Create a SystemData Object
                easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();

                // Make select script.
                string script = this.getMainSelectScript();

                // Add filter to script by brandid field.
                script = script + handler.SQLSCRIPT_WHERE + this.FIELD_THREADBRANDID + " IN (" + brandIDList + ")";

                // Fill Threads table and add foreignkey fields.
                systemDataTable = handler.GetSystemDataTable(script, TABLE_NAME);

                // Get user threads and add to table.
                UserThreads userThreads = new UserThreads();
                systemDataTable = userThreads.LoadByBrands(systemDataTable, brandIDList);

                // Give it a table name (used for delete and save methods)
                systemDataTable.TableName = TABLE_NAME;

                // set our current datatable to the system data table.
                this.currentDataTable = systemDataTable;

                // Add the foreignkeyfields
                if (addForeignValues)
                {
                    this.SetForeignKeys();
                }

                // Clear Objects
                userThreads = null;
                handler = null;
            }

            // Return the new DataTable
            return systemDataTable;
        }

        /// <summary>
        /// Load by thread ID list.
        /// </summary>
        /// <param name="threadIDList"></param>
        /// <returns></returns>
        public DataTable LoadByList(string threadIDList)
        {
            // Create a SystemData Object
            DataTable systemDataTable = this.LoadByList(threadIDList, true);

            // Return the new DataTable
            return systemDataTable;
        }

        /// <summary>
        /// Load by thread ID list.
        /// </summary>
        /// <param name="threadIDList"></param>
        /// <returns></returns>
        public DataTable LoadByList(string threadIDList, bool addForeignValues)
        {
            // Create a SystemData Object
            DataTable systemDataTable = this.LoadByList(threadIDList, 0, addForeignValues);

            // Return the new DataTable
            return systemDataTable;
        }

        /// <summary>
        /// Load by thread ID list.
        /// </summary>
        /// <param name="threadIDList"></param>
        /// <returns></returns>
        public DataTable LoadByList(string threadIDList, int numberOfRows)
        {
            // Create a SystemData Object
            DataTable systemDataTable = this.LoadByList(threadIDList, numberOfRows, true);

            // Return the new DataTable
            return systemDataTable;
        }

        /// <summary>
        /// Load by thread ID list.
        /// </summary>
        /// <param name="threadIDList"></param>
        /// <returns></returns>
        public DataTable LoadByList(string threadIDList, int numberOfRows, bool addForeignValues)
        {
            // Create a SystemData Object
            DataTable systemDataTable = null;

            // Only execute if threads exist.
            if (threadIDList != "")
            {
                // Create a SystemData Object
                easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();

                // Make select script.
                string script = this.getMainSelectScript();

                // Add filter to script by threadid field.
                script = script + handler.SQLSCRIPT_WHERE + this.FIELD_THREADID + " IN (" + threadIDList + ")";

                // set top threads.
                if (numberOfRows > 0)
                {
                    // With 0 or less there is no TOP. The same count is passed to the user-thread
                    // load.
                    script = script.Replace("SELECT ", "SELECT TOP " + numberOfRows + " ");
                }

                // Fill Threads table and add foreignkey fields.
                systemDataTable = handler.GetSystemDataTable(script, TABLE_NAME);

                // Get user threads and add to table.
                UserThreads userThreads = new UserThreads();
                // numberOfRows is applied to each source on its own, so the merged table can hold
                // up to twice that many rows.
                systemDataTable = userThreads.LoadByList(systemDataTable, threadIDList, numberOfRows);

                // Give it a table name (used for delete and save methods)
                systemDataTable.TableName = TABLE_NAME;

                // set our current datatable to the system data table.
                this.currentDataTable = systemDataTable;

                // Add the foreignkeyfields
                if (addForeignValues)
                {
                    this.SetForeignKeys();
                }

                // Clear Objects
                userThreads = null;
                handler = null;
            }

            // Return the new DataTable
            return systemDataTable;
        }
                
        /// <summary>
        /// Load from the datalayer.
        /// </summary>
        /// <returns></returns>
        public DataTable LoadWithoutForeignValues()
        {
            // Create a SystemData Object
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();

            // Make select script.
            string script = this.getMainSelectScript();

            // Fill Threads table.
            DataTable systemDataTable = handler.GetSystemDataTable(script, TABLE_NAME);

            // Get user threads and add to table.
            UserThreads userThreads = new UserThreads();
            systemDataTable = userThreads.Load(systemDataTable);

            // Give it a table name (used for delete and save methods)
            systemDataTable.TableName = TABLE_NAME;

            // set our current datatable to the system data table.
            this.currentDataTable = systemDataTable;

            // Clear Objects
            userThreads = null;
            handler = null;

            // Return the new DataTable
            return systemDataTable;
        }
        #endregion

        #region "Private Methods"
        /// <summary>
        /// Create a datatable from the sqlScript
        /// </summary>
        /// <param name="sqlScript"></param>
        /// <returns></returns>
        private DataTable getDataTable(string sqlScript)
        {
            // Create a SystemData Object
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();

            // Fill Threads table and add foreignkey fields.
            DataTable systemDataTable = handler.GetSystemDataTable(sqlScript, TABLE_NAME);

            // Give it a table name (used for delete and save methods)
            systemDataTable.TableName = TABLE_NAME;

            // set our current datatable to the system data table.
            this.currentDataTable = systemDataTable;

            // Add the foreignkeyfields
            this.SetForeignKeys();

            // Clear Objects
            handler = null;

            // Return the new DataTable
            return systemDataTable;
        }

        /// <summary>
        /// Get the main select script
        /// </summary>
        /// <returns></returns>
        private string getMainSelectScript()
        {
            // Builds the SELECT shared by every load. The inventory and deleted columns start as
            // constants (false, 0, empty strings) and SetForeignKeys fills them later. INNER JOINs
            // drop any thread whose brand, manufacturer or colour family row is missing.
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();

            // Make select script.
            string script = handler.SQLSCRIPT_SELECT + this.FIELD_THREADID + handler.SQLSCRIPT_FIELDDELIMITER
                + this.BRAND_TABLE_NAME + handler.SQLSCRIPT_TABLEDELIMITER + this.FIELD_THREADBRANDMANUFACTURERID + handler.SQLSCRIPT_AS + this.FIELD_THREADBRANDMANUFACTURERID + handler.SQLSCRIPT_FIELDDELIMITER
                + this.MANUFACTURER_TABLE_NAME + handler.SQLSCRIPT_TABLEDELIMITER + this.FIELD_MANUFACTURERNAME + handler.SQLSCRIPT_AS + this.FIELD_MANUFACTURERNAME + handler.SQLSCRIPT_FIELDDELIMITER
                + this.FIELD_THREADBRANDID + handler.SQLSCRIPT_FIELDDELIMITER
                + this.BRAND_TABLE_NAME + handler.SQLSCRIPT_TABLEDELIMITER + this.FIELD_BRANDNAME + handler.SQLSCRIPT_AS + this.FIELD_BRANDNAME + handler.SQLSCRIPT_FIELDDELIMITER
                + this.FIELD_THREADCOLORFAMILYID + handler.SQLSCRIPT_FIELDDELIMITER
                + this.COLORFAMILY_TABLE_NAME + handler.SQLSCRIPT_TABLEDELIMITER + this.FIELD_CATEGORYITEMNAME + handler.SQLSCRIPT_AS + this.FIELD_COLORFAMILYNAME + handler.SQLSCRIPT_FIELDDELIMITER
                + this.FIELD_THREADNAME + handler.SQLSCRIPT_FIELDDELIMITER
                + this.FIELD_THREADCOLOR + handler.SQLSCRIPT_FIELDDELIMITER
                + this.FIELD_RED + handler.SQLSCRIPT_FIELDDELIMITER
                + this.FIELD_GREEN + handler.SQLSCRIPT_FIELDDELIMITER
                + this.FIELD_BLUE + handler.SQLSCRIPT_FIELDDELIMITER
                + this.FIELD_THREADISVARIEGATED + handler.SQLSCRIPT_FIELDDELIMITER
                + this.FIELD_THREADSWATCH + handler.SQLSCRIPT_FIELDDELIMITER
                + "false" + handler.SQLSCRIPT_AS + this.FIELD_ISININVENTORY + handler.SQLSCRIPT_FIELDDELIMITER
                + 0 + handler.SQLSCRIPT_AS + this.FIELD_INVENTORYTHREADINVENTORYID + handler.SQLSCRIPT_FIELDDELIMITER
                + "''" + handler.SQLSCRIPT_AS + this.FIELD_INVENTORYAMOUNT + handler.SQLSCRIPT_FIELDDELIMITER
                + "''" + handler.SQLSCRIPT_AS + this.FIELD_INVENTORYLOCATION + handler.SQLSCRIPT_FIELDDELIMITER
                + "''" + handler.SQLSCRIPT_AS + this.FIELD_INVENTORYNOTES + handler.SQLSCRIPT_FIELDDELIMITER
                + "false" + handler.SQLSCRIPT_AS + this.FIELD_THREADISDELETED + handler.SQLSCRIPT_FIELDDELIMITER
                + this.getExpression(this.Swatch) + handler.SQLSCRIPT_AS + this.FIELD_THREADPERCENTAGEMATCH + " "

                // From
                + handler.SQLSCRIPT_FROM + "((("
                + this.TABLE_NAME + " " + handler.SQLSCRIPT_INNERJOIN + this.BRAND_TABLE_NAME + handler.SQLSCRIPT_ON + "(" + this.TABLE_NAME + handler.SQLSCRIPT_TABLEDELIMITER + this.FIELD_THREADBRANDID + handler.SQLSCRIPT_EQUALS + this.BRAND_TABLE_NAME + handler.SQLSCRIPT_TABLEDELIMITER + this.FIELD_BRANDID + ")) "
                + handler.SQLSCRIPT_INNERJOIN + this.MANUFACTURER_TABLE_NAME + handler.SQLSCRIPT_ON + "(" + this.BRAND_TABLE_NAME + handler.SQLSCRIPT_TABLEDELIMITER + this.FIELD_THREADBRANDMANUFACTURERID + handler.SQLSCRIPT_EQUALS + this.MANUFACTURER_TABLE_NAME + handler.SQLSCRIPT_TABLEDELIMITER + this.FIELD_MANUFACTURERID + ")) "
                + handler.SQLSCRIPT_INNERJOIN + this.COLORFAMILY_TABLE_NAME + handler.SQLSCRIPT_ON + "(" + this.TABLE_NAME + handler.SQLSCRIPT_TABLEDELIMITER + this.FIELD_THREADCOLORFAMILYID + handler.SQLSCRIPT_EQUALS + this.COLORFAMILY_TABLE_NAME + handler.SQLSCRIPT_TABLEDELIMITER + this.FIELD_CATEGORYITEMID + ")) ";

            // Clear Objects.
            handler = null;

            // Return the string.
            return script;
        }

        /// <summary>
        /// Adds Foreign Values
        /// </summary>
        public void SetForeignKeys()
        {
            // Create a SystemData Object
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();

            // Set BrandName where BrandID is found.
            handler.SetForeignKeys_Brand(this.currentDataTable, this.FIELD_THREADBRANDID, this.FIELD_BRANDNAME);

            // Set ColorFamilyName where ColorFamilyID is found.
            handler.SetForeignKeys_ColorFamily(this.currentDataTable, this.FIELD_THREADCOLORFAMILYID, this.FIELD_COLORFAMILYNAME);

            // Set Inventory
            handler.SetForeignKeys_Inventory(this.currentDataTable, this.FIELD_THREADID, this.FIELD_ISININVENTORY, this.FIELD_INVENTORYAMOUNT, this.FIELD_INVENTORYLOCATION, this.FIELD_INVENTORYNOTES, this.FIELD_INVENTORYTHREADINVENTORYID);

            // Clear Objects
            handler = null;
        }

        /// <summary>
        /// Public Save Function.
        /// </summary>
        /// <returns></returns>
        public Boolean Save()
        {
            // Create initial value
            Boolean saveDone = false;

            // Save User Threads
            UserThreads userThreads = new UserThreads(this.saveSystemThreads);
            // The whole table goes to UserThreads, including deleted-flagged and modified rows.
            // The return value is UserThreads' success flag.
            saveDone = userThreads.Save(this.currentDataTable);

            // Return True if Success.
            return saveDone;
        }

        /// <summary>
        /// Public Save Function.
        /// </summary>
        /// <returns></returns>
        public Boolean Save(System.Data.DataTable dataTable)
        {
            // Create initial value
            Boolean saveDone = false;

            // Set Current Data Table
            this.currentDataTable = dataTable;

            // Save
            saveDone = this.Save();

            // Return True if Success.
            return saveDone;
        }

        /// <summary>
        /// Public Find Function.
        /// </summary>
        /// <param name="dataTable"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public System.Data.DataRow Find(System.Data.DataTable dataTable, int id)
        {
            // Set you current Datatable.
            this.currentDataTable = dataTable;

            // Create initial Value.
            System.Data.DataRow foundRow = this.Find(id);

            // Return thedar found.
            return foundRow;
        }

        /// <summary>
        /// Find using currentDataTable.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public System.Data.DataRow Find(int id)
        {
            // Create initial Value.
            System.Data.DataRow foundRow = this.Find(id, true);

            // Return thedar found.
            return foundRow;
        }

        /// <summary>
        /// Public Find Function.
        /// </summary>
        /// <param name="dataTable"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public System.Data.DataRow Find(System.Data.DataTable dataTable, int id, bool addForeignValues)
        {
            // Set you current Datatable.
            this.currentDataTable = dataTable;

            // Create initial Value.
            System.Data.DataRow foundRow = this.Find(id, addForeignValues);

            // Return thedar found.
            return foundRow;
        }

        /// <summary>
        /// Find using currentDataTable.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public System.Data.DataRow Find(int id, bool addForeignValues)
        {
            // Create initial Value.
            System.Data.DataRow foundRow = null;

            // With no table yet, only the requested id is loaded. The table then holds at most
            // that one thread, not the full catalogue.
            if (this.currentDataTable == null)
            {
                this.currentDataTable = this.Load(id, addForeignValues);
            }

            // Get DataRows using the filter string.
            if (this.currentDataTable.Columns.Contains(FIELD_THREADID))
            {
                // The id is converted in the filter because the column may hold text, for example
                // in tables copied by cloneTable.
                System.Data.DataRow[] foundRows = this.currentDataTable.Select("Convert(" + this.FIELD_THREADID + ", 'System.Int32') = " + id);


                // Check to make sure at least one row was found.
                if (foundRows.Length > 0)
                {

                    //FYI if more than one row was found it just returns the first row.
                    foundRow = foundRows[0];
                }
            }

            // Return theData Row.
            return foundRow;
        }

        /// <summary>
        /// Find using Datatable.
        /// </summary>
        /// <param name="dataTable"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public System.Data.DataRow Find(System.Data.DataTable dataTable, string name)
        {
            // Set you current Datatable.
            this.currentDataTable = dataTable;

            // Create initial Value.
            System.Data.DataRow foundRow = this.Find(name);

            // REturn thedar found.
            return foundRow;
        }

        /// <summary>
        /// Find using currentDataTable.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public System.Data.DataRow Find(string name)
        {
            // Create initial Value
            System.Data.DataRow foundRow = null;

            if (this.currentDataTable == null)
            {
                // The full catalogue is loaded the first time a name is searched.
                this.currentDataTable = this.Load();
            }

            // Make Generic Find Function
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            foundRow = handler.Find(this.currentDataTable, name, this.FIELD_THREADNAME);

            // Clear Objects
            handler = null;

            // Return thedar found.
            return foundRow;
        }

        /// <summary>
        /// Find using Datatable.
        /// </summary>
        /// <param name="dataTable"></param>
        /// <param name="isVariegated"></param>
        /// <returns></returns>
        public System.Data.DataRow[] Find(System.Data.DataTable dataTable, Boolean isVariegated)
        {
            // Set you current Datatable.
            this.currentDataTable = dataTable;

            // Create initial Value.
            System.Data.DataRow[] foundRows = this.Find(isVariegated);

            // REturn thedar found.
            return foundRows;
        }

        /// <summary>
        /// Find using currentDataTable.
        /// </summary>
        /// <param name="isVariegated"></param>
        /// <returns></returns>
        public System.Data.DataRow[] Find(Boolean isVariegated)
        {
            if (this.currentDataTable == null)
            {
                this.currentDataTable = this.Load();
            }

            // Stays null when the table has no ISVARIEGATED column, so callers must check for null
            // as well as for an empty array.
            System.Data.DataRow[] foundRows = null;

            // Get DataRows using the filter string.
            if (this.currentDataTable.Columns.Contains(FIELD_THREADISVARIEGATED))
            {
                // A C# bool prints as True or False, which the DataTable expression parser accepts
                // as a boolean literal.
                string filterExpression = "Convert(" + this.FIELD_THREADISVARIEGATED + ", 'System.Boolean') = " + isVariegated;
                foundRows = this.currentDataTable.Select(filterExpression);
            }

            // Return theData Row.
            return foundRows;
        }

        /// <summary>
        /// Find using currentDataTable.
        /// </summary>
        /// <param name="threadIDList"></param>
        /// <returns></returns>
        public System.Data.DataRow[] FindByList(string threadIDList)
        {
            if (this.currentDataTable == null)
            {
                this.currentDataTable = this.Load();
            }

            // Set filter expression.
            string filterExpression = this.FIELD_THREADID + " IN (" + threadIDList + ")";

            // Create initial Value.
            System.Data.DataRow[] foundRows = null;

            // Get DataRows using the filter string.
            if (currentDataTable != null)
            {
                if (currentDataTable.Columns.Contains(FIELD_THREADID))
                {
                    foundRows = this.currentDataTable.Select(filterExpression);
                }
            }

            // Return theData Row.
            return foundRows;
        }

        /// <summary>
        /// Add into the datalayer.
        /// </summary>
        /// <returns></returns>
        public bool Add(DataTable dataTable, int brandid, int colorfamilyid, string threadname, string threadcolor, int red, int green, int blue, Boolean isvariegated, string threadswatch)
        {
            // Create initial value
            bool isDone = false;

            // Set currentDataTable
            this.currentDataTable = dataTable;

            // Add Record
            isDone = this.Add(brandid, colorfamilyid, threadname, threadcolor, red, green, blue, isvariegated, threadswatch);

            // Return Value
            return isDone;
        }

        /// <summary>
        /// Add into the datalayer.
        /// </summary>
        /// <returns></returns>
        public bool Add(int brandid, int colorfamilyid, string threadname, string threadcolor, int red, int green, int blue, Boolean isvariegated, string threadswatch)
        {
            // Create initial value
            bool isDone = false;

            // Determin if currentDataTable is ready to go.
            if (this.currentDataTable == null)
            {
                // With no table yet, all threads are loaded. That lets GetNextID see every brand's
                // ids and gives the row its columns.
                currentDataTable = this.Load();
            }

            // Create a new row
            System.Data.DataRow newRow = this.currentDataTable.NewRow();

            // Each column is set only if it exists, so the same method works on tables that lack
            // some columns.
            if (this.currentDataTable.Columns.Contains(FIELD_THREADID))
            {
                // The id is taken from the rows in the table. Ids already used elsewhere in the
                // database are not seen.
                newRow[this.FIELD_THREADID] = this.GetNextID(currentDataTable);
            }
            if (this.currentDataTable.Columns.Contains(FIELD_THREADBRANDID))
            {
                newRow[this.FIELD_THREADBRANDID] = brandid;
            }
            if (this.currentDataTable.Columns.Contains(FIELD_THREADCOLORFAMILYID))
            {
                newRow[this.FIELD_THREADCOLORFAMILYID] = colorfamilyid;
            }
            if (this.currentDataTable.Columns.Contains(FIELD_THREADNAME))
            {
                newRow[this.FIELD_THREADNAME] = threadname;
            }
            if (this.currentDataTable.Columns.Contains(FIELD_THREADCOLOR))
            {
                newRow[this.FIELD_THREADCOLOR] = threadcolor;
            }
            if (this.currentDataTable.Columns.Contains(FIELD_RED))
            {
                newRow[this.FIELD_RED] = red;
            }
            if (this.currentDataTable.Columns.Contains(FIELD_GREEN))
            {
                newRow[this.FIELD_GREEN] = green;
            }
            if (this.currentDataTable.Columns.Contains(FIELD_BLUE))
            {
                newRow[this.FIELD_BLUE] = blue;
            }
            if (this.currentDataTable.Columns.Contains(FIELD_THREADISVARIEGATED))
            {
                newRow[this.FIELD_THREADISVARIEGATED] = isvariegated;
            }
            if (this.currentDataTable.Columns.Contains(FIELD_THREADSWATCH))
            {
                newRow[this.FIELD_THREADSWATCH] = threadswatch;
            }
            if (this.currentDataTable.Columns.Contains(FIELD_THREADISDELETED))
            {
                // New threads always start as not deleted.
                newRow[this.FIELD_THREADISDELETED] = false;
            }

            // Rows.Add can throw, for example on a constraint breach. The failure is returned as
            // false and the row is not added.
            try
            {
                // Add the row to the datatable
                this.currentDataTable.Rows.Add(newRow);

                // Add information
                isDone = true;
            }
            catch (Exception)
            {
                isDone = false;
            }

            // Return Value
            return isDone;
        }

        /// <summary>
        /// Change in datalayer.
        /// </summary>
        /// <returns></returns>
        public bool Change(DataTable dataTable, int id, int brandid, int colorfamilyid, string threadname, string threadcolor, int red, int green, int blue, Boolean isvariegated, string threadswatch)
        {
            // Create initial Value
            bool isDone = false;

            // Set currentDataTable
            this.currentDataTable = dataTable;

            // Change Record
            isDone = this.Change(id, brandid, colorfamilyid, threadname, threadcolor, red, green, blue, isvariegated, threadswatch);

            // Return Value
            return isDone;
        }

        /// <summary>
        /// Change in datalayer.
        /// </summary>
        /// <returns></returns>
        public bool Change(int id, int brandid, int colorfamilyid, string threadname, string threadcolor, int red, int green, int blue, Boolean isvariegated, string threadswatch)
        {
            // Create initial Value
            bool isDone = false;

            // Find Row
            System.Data.DataRow currentRow = this.Find(id);

            // Determine if you can go forward.
            if (currentRow != null)
            {
                // Create Generic Handler
                easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();

                // Change currentRow
                isDone = handler.SetField(this.currentDataTable, currentRow, FIELD_THREADBRANDID, brandid);
                if (isDone) { isDone = handler.SetField(this.currentDataTable, currentRow, FIELD_THREADCOLORFAMILYID, colorfamilyid); }
                if (isDone) { isDone = handler.SetField(this.currentDataTable, currentRow, FIELD_THREADNAME, threadname); }
                if (isDone) { isDone = handler.SetField(this.currentDataTable, currentRow, FIELD_THREADCOLOR, threadcolor); }
                if (isDone) { isDone = handler.SetField(this.currentDataTable, currentRow, FIELD_RED, red); }
                if (isDone) { isDone = handler.SetField(this.currentDataTable, currentRow, FIELD_GREEN, green); }
                if (isDone) { isDone = handler.SetField(this.currentDataTable, currentRow, FIELD_BLUE, blue); }
                if (isDone) { isDone = handler.SetField(this.currentDataTable, currentRow, FIELD_THREADISVARIEGATED, isvariegated); }
                if (isDone) { isDone = handler.SetField(this.currentDataTable, currentRow, FIELD_THREADSWATCH, threadswatch); }

                // Set it to Modified if it has not been modified.
                if (currentRow.RowState != DataRowState.Modified)
                {
                    // Set it to Modified if it is DataRowState.Unchanged
                    if (currentRow.RowState == DataRowState.Unchanged)
                    {
                        // This allows the system to update the threads in all the inventory lists.
                        currentRow.SetModified();
                    }
                }

                // Clear Objects
                handler = null;
            }

            // Return Value
            return isDone;
        }

        /// <summary>
        /// Remove from datalayer.
        /// </summary>
        /// <returns></returns>
        public bool Remove(DataTable dataTable, int id)
        {
            // Create initial value
            bool isDone = false;

            // Set currentDataTable
            this.currentDataTable = dataTable;

            // Change Record
            isDone = this.Remove(id);

            // Return Value
            return isDone;
        }

        /// <summary>
        /// Remove from datalayer.
        /// </summary>
        /// <returns></returns>
        public bool Remove(int id)
        {
            // Create initial value
            bool isDone = false;

            // Find Row
            System.Data.DataRow currentRow = this.Find(id);

            // Determine if you can go forward.
            if (currentRow != null)
            {
                // Create Generic Handler
                easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();

                // Change currentRow
                isDone = handler.SetField(this.currentDataTable, currentRow, FIELD_THREADISDELETED, true);

                // Clear Objects
                handler = null;
            }

            // Return Value
            return isDone;
        }

        /// <summary>
        /// Remove from datalayer.
        /// </summary>
        /// <returns></returns>
        public bool Remove(DataTable dataTable, string name)
        {
            // Create initial value
            bool isDone = false;

            // Set currentDataTable
            this.currentDataTable = dataTable;

            // Change Record
            isDone = this.Remove(name);

            // Return Value
            return isDone;
        }

        /// <summary>
        /// Remove from datalayer.
        /// </summary>
        /// <returns></returns>
        public bool Remove(string name)
        {
            // Create initial value
            bool isDone = false;

            // Find Row
            System.Data.DataRow currentRow = this.Find(name);

            // Determine if you can go forward.
            if (currentRow != null)
            {
                // Create Generic Handler
                easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();

                // Change currentRow
                isDone = handler.SetField(this.currentDataTable, currentRow, FIELD_THREADISDELETED, true);

                // Clear Objects
                handler = null;
            }

            // Return Value
            return isDone;
        }


        /// <summary>
        /// Get next id to use.
        /// </summary>
        /// <returns></returns>
        public int GetNextID(System.Data.DataTable currentDataTable)
        {
            // Creat inital value
            int nextID = 0;

            foreach (System.Data.DataRow dr in currentDataTable.Rows)
            {
                // Deleted rows are skipped because reading a field of a Deleted row throws.
                if (dr.RowState != DataRowState.Deleted)
                {
                    // Every non-deleted row must have a numeric THREADID. A null or non-numeric
                    // value throws here.
                    nextID = System.Math.Max(nextID, System.Convert.ToInt32(dr[this.FIELD_THREADID].ToString()));
                }
            }

            // Ids below 500000 are shifted up into that range.
            if (nextID < 500000)
            {
                nextID = nextID + 500000;
            }
            // Creat inital value
            int inventoryid = nextID + 1;

            // REturn value
            return inventoryid;
        }

        /// <summary>
        /// Get BrandID List Back
        /// </summary>
        /// <param name="isIncluded"></param>
        /// <returns></returns>
        private string getIncludedBrandIDList(Boolean isIncluded)
        {
            // Create Initial value
            string brandIDList = "";
            string fieldDelimiter = ",";

            // Get Included Brands 
            Brands brands = new Brands();
            // isIncluded selects included or excluded brands. The list is built from whichever set
            // Brands returns.
            DataTable systemDataTable = brands.Load(isIncluded);

            // Create list ob brand IDs
            foreach (DataRow dr in systemDataTable.Rows)
            {
                brandIDList = brandIDList + dr[brands.FIELD_BRANDID].ToString() + fieldDelimiter;
            }

            // Clean Ending
            if (brandIDList != "")
            {
                // Removes the trailing comma. An empty result stays "" and callers treat that as
                // "no brand filter".
                brandIDList = brandIDList.Substring(0, (brandIDList.Length - fieldDelimiter.Length));
            }

            // Clear objects
            systemDataTable = null;
            brands = null;

            // Return Variable
            return brandIDList;
        }

        /// <summary>
        /// Get Brand Where clause
        /// </summary>
        /// <param name="brandID"></param>
        /// <param name="brandTypeID"></param>
        /// <param name="brandWeightID"></param>
        /// <param name="brandSpoolID"></param>
        /// <returns></returns>
        private string getBrandWhereClause(int brandID, int brandTypeID, int brandWeightID, int brandSpoolID)
        {
            // Initial Value
            string brandWhereClause = "";
            string brandIDs = "";
            string delimiter = ",";
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();

            // A non-zero brandID ignores the type, weight and spool ids.
            if (brandID != 0)
            {
                brandWhereClause = this.FIELD_THREADBRANDID + handler.SQLSCRIPT_EQUALS + brandID;
            }
            else
            {
                Brands brands = new Brands();
                DataTable dtbl = brands.Load(brandTypeID, brandWeightID, brandSpoolID, true);
                // Create list ob brand IDs
                foreach (DataRow dr in dtbl.Rows)
                {
                    // Brands.Load is asked for included brands, and this check keeps only the rows
                    // actually flagged as included.
                    if (System.Convert.ToBoolean(dr[brands.FIELD_BRANDISINCLUDED].ToString()))
                    {
                        brandIDs = brandIDs + dr[brands.FIELD_BRANDID].ToString() + delimiter;
                    }
                }

                // Clean Ending
                if (brandIDs != "")
                {
                    brandIDs = brandIDs.Substring(0, (brandIDs.Length - delimiter.Length));
                }

                // Change brandIDs to 0 if nothing found
                if (brandIDs == "")
                {
                    // "0" keeps the IN list valid when no brand qualifies.
                    brandIDs = "0";
                }

                brandWhereClause = this.FIELD_BRANDID + handler.SQLSCRIPT_IN + handler.SQLSCRIPT_LEFT_PARENTHESIS + brandIDs + handler.SQLSCRIPT_RIGHT_PARENTHESIS;

                // Clear Objects
                dtbl = null;
                brands = null;
            }

            // Return Value
            return brandWhereClause;
        }

        /// <summary>
        /// Returns the Color where clause to use.
        /// </summary>
        /// <param name="swatch">3,3,3/4,4,4</param>
        /// <returns></returns>
        private string getColorWhereClause(string swatch, decimal matchingPercentage)
        {
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();

            // Inital Value
            string whereClause = "";

            // Determine the Range
            decimal colorRange = (255 * matchingPercentage);
            // The band narrows as the required match rises. With 0.9: 255 × 0.9 = 229.5,
            // Convert.ToInt32 rounds to 230, and the range is 25. A red of 200 then allows 175 to
            // 225. With 1 the range is 0.
            int range = 255 - Convert.ToInt32(colorRange);

            // Get all color Family numbers.
            string delimiterA = "/";
            char[] delimitersA = delimiterA.ToCharArray();
            string delimiterB = ",";
            char[] delimitersB = delimiterB.ToCharArray();

            int red = 0;
            int green = 0;
            int blue = 0;

            // No "/" means a single colour. Missing or non-numeric parts stay 0, so "200" alone is
            // read as 200,0,0.
            if (swatch.IndexOf(delimiterA) == -1)
            {
                // this is a single expression not variegated
                string[] colorCodes = swatch.Split(delimitersB);

                if (colorCodes.Length > 0)
                {
                    if (colorCodes[0] != "")
                    {
                        if (handler.IsNumber(colorCodes[0]))
                        {
                            red = Convert.ToInt32(colorCodes[0]);
                        }
                    }
                }

                if (colorCodes.Length > 1)
                {
                    if (colorCodes[1] != "")
                    {
                        if (handler.IsNumber(colorCodes[1]))
                        {
                            green = Convert.ToInt32(colorCodes[1]);
                        }
                    }
                }

                if (colorCodes.Length > 2)
                {
                    if (colorCodes[2] != "")
                    {
                        if (handler.IsNumber(colorCodes[2]))
                        {
                            blue = Convert.ToInt32(colorCodes[2]);
                        }
                    }
                }

                // Create where clause
                whereClause = whereClause + this.getColorWhereClause(FIELD_RED, red, range);
                whereClause = whereClause + handler.SQLSCRIPT_OR + this.getColorWhereClause(FIELD_GREEN, green, range);
                whereClause = whereClause + handler.SQLSCRIPT_OR + this.getColorWhereClause(FIELD_BLUE, blue, range);
            }
            else
            {
                // Split the data into seperate arrays.
                string[] options = swatch.Split(delimitersA);
                // The bounds start at 0 and 255. Channel values within 0 to 255 never move them,
                // so each channel gets a range of 127 and a centre of 128, which allows 1 to 255.
                int redMin = 0;
                int redMax = 255;
                int greenMin = 0;
                int greenMax = 255;
                int blueMin = 0;
                int blueMax = 255;
                for (int i = 0; i < options.Length; i++)
                {
                    string[] colors = options[i].Split(delimitersB);

                    // Each "/" part must have three comma-separated values. A missing index throws
                    // IndexOutOfRangeException, and a non-numeric value throws FormatException.
                    if (colors[0] != "")
                    {
                        redMin = Math.Min(redMin, Convert.ToInt32(colors[0]));
                        redMax = Math.Max(redMax, Convert.ToInt32(colors[0]));
                    }

                    if (colors[1] != "")
                    {
                        greenMin = Math.Min(greenMin, Convert.ToInt32(colors[1]));
                        greenMax = Math.Max(greenMax, Convert.ToInt32(colors[1]));
                    }

                    if (colors[2] != "")
                    {
                        blueMin = Math.Min(blueMin, Convert.ToInt32(colors[2]));
                        blueMax = Math.Max(blueMax, Convert.ToInt32(colors[2]));
                    }
                }

                whereClause = whereClause + handler.SQLSCRIPT_LEFT_PARENTHESIS;

                range = ((redMax - redMin) / 2);
                red = redMax - range;
                whereClause = whereClause + this.getColorWhereClause(FIELD_RED, red, range);

                range = ((greenMax - greenMin) / 2);
                green = greenMax - range;
                whereClause = whereClause + handler.SQLSCRIPT_OR + this.getColorWhereClause(FIELD_GREEN, green, range);

                range = ((blueMax - blueMin) / 2);
                blue = blueMax - range;
                whereClause = whereClause + handler.SQLSCRIPT_OR + this.getColorWhereClause(FIELD_BLUE, blue, range);

                // An OR is appended and then cut off again, so the clause ends with the closing
                // bracket.
                whereClause = whereClause + handler.SQLSCRIPT_RIGHT_PARENTHESIS + handler.SQLSCRIPT_OR;

                whereClause = whereClause.Substring(0, whereClause.Length - handler.SQLSCRIPT_OR.Length);
            }


            // The outer brackets keep the ORs from binding with the ANDs around them in the WHERE
            // clause.
            whereClause = handler.SQLSCRIPT_LEFT_PARENTHESIS + whereClause + handler.SQLSCRIPT_RIGHT_PARENTHESIS;

            // Clean objects.
            handler = null;

            // Return Value.
            return whereClause;
        }

        /// <summary>
        /// Get color where clause 
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="color"></param>
        /// <param name="range"></param>
        /// <returns></returns>
        private string getColorWhereClause(string fieldName, int color, int range)
        {
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();

            string whereClause = "";

            // Bounds are clamped to 0 through 255. For example, color 10 with range 25 gives 0 to
            // 35.
            int colorLower = color - range;
            if (colorLower < 0)
            {
                colorLower = 0;
            }
            int colorUpper = color + range;
            if (colorUpper > 255)
            {
                colorUpper = 255;
            }

            whereClause = handler.SQLSCRIPT_LEFT_PARENTHESIS + fieldName + " >= " + colorLower + handler.SQLSCRIPT_AND + fieldName + " <= " + colorUpper + handler.SQLSCRIPT_RIGHT_PARENTHESIS;

            // Clean up Objects
            handler = null;

            // return value
            return whereClause;
        }

        /// <summary>
        /// Gets teh expressions to use.
        /// </summary>
        /// <param name="swatch">000,000,000</param>
        /// <returns></returns>
        private string getExpression(string swatch)
        {
            // Add bits if it does not exit..
            if (swatch == "")
            {
                // An empty swatch is scored against black.
                swatch = "0,0,0";
            }

            // Get all color Family numbers.
            string delimiterA = "/";
            char[] delimitersA = delimiterA.ToCharArray();
            string delimiterB = ",";
            char[] delimitersB = delimiterB.ToCharArray();

            // Initialize values.
            string red = "";
            string green = "";
            string blue = "";

            string expression = "";

            if (swatch.IndexOf(delimiterA) == -1)
            {
                // Split the data into seperate arrays.
                string[] colorCodes = swatch.Split(delimitersB);

                if (colorCodes.Length > 0)
                {
                    // getColorCode turns the part into a clean integer, so only digits are placed
                    // into the SQL.
                    red = "(1-(ABS(RED - " + this.getColorCode(colorCodes[0]) + ")/255))";
                }

                // With fewer than three parts the missing term stays empty, which leaves a "+ +"
                // gap in the SQL. Callers must pass three values.
                if (colorCodes.Length > 1)
                {
                    green = "(1-(ABS(GREEN - " + this.getColorCode(colorCodes[1]) + ")/255))";
                }

                if (colorCodes.Length > 2)
                {
                    blue = "(1-(ABS(BLUE - " + this.getColorCode(colorCodes[2]) + ")/255))";
                }

                expression = "((" + red + " + " + green + " + " + blue + ")/3)";
                // A NULL colour column makes the whole score 0 instead of NULL, so the >= filter
                // and the sort still work.
                expression = "(IIF(ISNULL(" + expression + "), 0, " + expression + "))";
                // The score is cast to double so that comparing it against the decimal threshold
                // is numeric.
                expression = "(CDbl(" + expression + "))";
            }
            else
            {
                // Split the data into seperate arrays.
                string[] options = swatch.Split(delimitersA);
                for (int i = 0; i < options.Length; i++)
                {
                    string[] colorCodes = options[i].Split(delimitersB);

                    red = "(1-(ABS(RED - " + this.getColorCode(colorCodes[0]) + ")/255))";
                    green = "(1-(ABS(GREEN - " + this.getColorCode(colorCodes[1]) + ")/255))";
                    blue = "(1-(ABS(BLUE - " + this.getColorCode(colorCodes[2]) + ")/255))";

                    string tempExpression = "((" + red + " + " + green + " + " + blue + ")/3)";
                    tempExpression = "(IIF(ISNULL(" + tempExpression + "), 0, " + tempExpression + "))";
                    tempExpression = "(CDbl(" + tempExpression + "))";

                    if (i == 0)
                    {
                        expression = tempExpression;
                    }
                    else
                    {
                        // For a variegated swatch a thread's score is its best score against any
                        // part. For example, parts scoring 0.6 and 0.9 give 0.9.
                        expression = "(IIF(" + expression + " > " + tempExpression + ", " + expression + ", " + tempExpression + "))";
                    }
                }
            }

            // Return Value.
            return expression;
        }

        /// <summary>
        /// Builds one SWATCHPARTn score column per "/" part, each followed by ", " so it can be
        /// placed ahead of other select fields. Without "/" it returns "". The formula is the same
        /// 1 - difference/255 average as getExpression, written with IIF instead of ABS.
        /// </summary>
        private string getMultipleVariegatedExpression(string swatch)
        {
            // Create initial value.
            string selectClause = "";


            // Get all color Family numbers.
            string delimiterA = "/";
            char[] delimitersA = delimiterA.ToCharArray();
            string delimiterB = ",";
            char[] delimitersB = delimiterB.ToCharArray();

            if (swatch.IndexOf(delimiterA) > -1)
            {

                // Add bits if it does not exit..
                if (swatch == "")
                {
                    swatch = "0,0,0";
                }

                // Split the data into seperate arrays.
                string red = "";
                string green = "";
                string blue = "";

                // Initialize values.
                string[] options = swatch.Split(delimitersA);
                for (int i = 0; i < options.Length; i++)
                {
                    string[] colors = options[i].Split(delimitersB);
                    string redCode = this.getColorCode(colors[0]);
                    string greenCode = this.getColorCode(colors[1]);
                    string blueCode = this.getColorCode(colors[2]);

                    red = "(IIF(" + redCode + " > RED, 1-((" + redCode + "-RED)/255), 1-((RED-" + redCode + ")/255)))";
                    green = "(IIF(" + greenCode + " > GREEN, 1-((" + greenCode + "-GREEN)/255), 1-((GREEN-" + greenCode + ")/255)))";
                    blue = "(IIF(" + blueCode + " > BLUE, 1-((" + blueCode + "-BLUE)/255), 1-((BLUE-" + blueCode + ")/255)))";

                    string expression = "((" + red + " + " + green + " + " + blue + ")/3)";
                    expression = "(IIF(ISNULL(" + expression + "), 0, " + expression + "))";
                    expression = "(CDbl(" + expression + "))";

                    selectClause = selectClause + expression + " AS SWATCHPART" + i + ", ";
                }
            }

            // Return Value
            return selectClause;
        }

        /// <summary>
        /// Returns the numeric color value of a swatch part, or 0 if it is not a number.
        /// </summary>
        /// <param name="colorCode"></param>
        /// <returns></returns>
        private string getColorCode(string colorCode)
        {
            int value;
            // Parsing uses the invariant culture so the result does not depend on the user's
            // regional settings. Anything that is not a whole number becomes "0".
            if (int.TryParse(colorCode, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
            {
                return value.ToString(CultureInfo.InvariantCulture);
            }
            return "0";
        }

        /// <summary>
        /// Finds Average color
        /// </summary>
        /// <param name="colors"></param>
        /// <returns></returns>
        private int getAverage(int[] colors)
        {
            // Create Initial Value
            int centerColor = 0;

            // If no hits then do not do a average value.
            if (colors.Length != 0)
            {
                // Find Everage color Value.
                foreach (int color in colors)
                {
                    if (centerColor == 0)
                    {
                        centerColor = color;
                    }
                    else
                    {
                        centerColor = (centerColor + color) / 2;
                    }
                }
            }

            // Return Value
            return centerColor;
        }

        /// <summary>
        /// Get all the rows that are in your inventory
        /// </summary>
        /// <param name="inventoryListIDs"></param>
        /// <returns></returns>
        private DataTable getOnlyInventoryRows(System.Data.DataTable systemDataTable, string inventoryListIDs)
        {
            // create a return data table.
            System.Data.DataTable returnDataTable = cloneTable(systemDataTable);

            // Create filter expression.
            string filterExpression = this.FIELD_ISININVENTORY + " = 1";
            // The last character of inventoryListIDs is always cut off, so callers must end the
            // list with one delimiter, for example "3,7," becomes "3,7".
            if (inventoryListIDs != "")
            {
                inventoryListIDs = inventoryListIDs.Substring(0, inventoryListIDs.Length - 1);
                filterExpression = filterExpression + " and " + FIELD_INVENTORYTHREADINVENTORYID + " IN (" + inventoryListIDs + ")";
            }

            // Check to see if there is any rows to transfer.
            if (systemDataTable != null)
            {
                // Check to see if the fileds are in the datatable.
                if (systemDataTable.Columns.Contains(this.FIELD_INVENTORYTHREADINVENTORYID))
                {
                    // Get DataRows using the filter string.
                    DataRow[] inventoryRows = systemDataTable.Select(filterExpression);

                    // Determine if there are any return rows.
                    if (inventoryRows != null)
                    {
                        // Create new rows.
                        foreach (DataRow dr in inventoryRows)
                        {
                            // Create inital Rows
                            System.Data.DataRow newDataRow = returnDataTable.NewRow();
                            // Values are copied by column index, which relies on cloneTable
                            // keeping the same column order.
                            for (int i = 0; i < systemDataTable.Columns.Count; i++)
                            {
                                newDataRow[i] = dr[i];
                            }

                            // Add new Row
                            returnDataTable.Rows.Add(newDataRow);
                        }
                    }
                }
            }

            // Return value.
            return returnDataTable;
        }

        /// <summary>
        /// Create a clone of the datatable provided but make it blank.
        /// </summary>
        /// <param name="systemDataTable"></param>
        /// <returns></returns>
        private System.Data.DataTable cloneTable(System.Data.DataTable systemDataTable)
        {
            // Create initial Value
            System.Data.DataTable returnTable = new DataTable();
            returnTable.TableName = systemDataTable.TableName;

            // Clone structure.
            foreach (System.Data.DataColumn dc in systemDataTable.Columns)
            {
                // Create new Column.
                System.Data.DataColumn newDataColumn = new DataColumn();
                newDataColumn.ColumnMapping = dc.ColumnMapping;
                newDataColumn.Caption = dc.Caption;
                newDataColumn.ColumnName = dc.ColumnName;
                newDataColumn.ReadOnly = dc.ReadOnly;

                // Add new Column.
                returnTable.Columns.Add(newDataColumn);
            }

            // Return Value.
            return returnTable;
        }
        #endregion
    }
}
