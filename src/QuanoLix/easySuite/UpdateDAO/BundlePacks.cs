/*
 * Reads BUNDLEPACK rows into a DataTable through easySuiteUpdateDAO_Handler and looks them up by
 * id, name or active flag. Every Load overload starts from the same column list built by
 * getMainSelectScript and may add a WHERE clause. Each stores its result in currentDataTable after
 * AcceptChanges. Find overloads search currentDataTable and load it first only when it is null.
 * The Find overloads that take a DataTable replace the shared table before searching, so later
 * calls reuse whatever table the last call left. No method here writes changes back.
 */
using System;
using System.Data;

using QuanoLix.easySuite.Controllers.CommonFunctions;


namespace QuanoLix.easySuite.UpdateDAO
{
    public class BundlePacks
    {
        /// <summary>
        /// All Find overloads share this table. Find(int) fills it with a single-id table when it
        /// is null, so a later Find(String) or Find(bool) would search only that one row.
        /// </summary>
        public DataTable currentDataTable;

        public readonly String TABLE_NAME = "BUNDLEPACK";
        public readonly String PLURAL_TABLE_NAME = "BUNDLEPACKS";
        public readonly String FIELD_BUNDLEPACKID = "BUNDLEPACKID";
        public readonly String FIELD_BUNDLEPACKNAME = "BUNDLEPACKNAME";
        public readonly String FIELD_BUNDLEPACKIMAGEINDEXVALUE = "BUNDLEPACKIMAGEINDEXVALUE";
        public readonly String FIELD_BUNDLEPACKSHORTCUT = "BUNDLEPACKSHORTCUT";
        public readonly String FIELD_BUNDLEPACKISINCLUDED = "BUNDLEPACKISINCLUDED";
        public readonly String FIELD_BUNDLEPACKISACTIVE = "BUNDLEPACKISACTIVE";
        public readonly String FIELD_BUNDLEPACKLICENSEFORMAT_STANDARD = "BUNDLEPACKLICENSEFORMAT_STANDARD";
        public readonly String FIELD_BUNDLEPACKLICENSEFORMAT_EDITIONUPGRADE = "BUNDLEPACKLICENSEFORMAT_EDITIONUPGRADE";
        public readonly String FIELD_BUNDLEPACKLICENSEFORMAT_PRO = "BUNDLEPACKLICENSEFORMAT_PRO";
        public readonly String FIELD_BUNDLEPACKCONFIRMATIONCODEFORMAT_STANDARD = "BUNDLEPACKCONFIRMATIONCODEFORMAT_STANDARD";
        public readonly String FIELD_BUNDLEPACKCONFIRMATIONCODEFORMAT_EDITIONUPGRADE = "BUNDLEPACKCONFIRMATIONCODEFORMAT_EDITIONUPGRADE";
        public readonly String FIELD_BUNDLEPACKCONFIRMATIONCODEFORMAT_PRO = "BUNDLEPACKCONFIRMATIONCODEFORMAT_PRO";

        public BundlePacks() { }

        public DataTable Load()
        {
            easySuiteUpdateDAO_Handler daoHandler = new easySuiteUpdateDAO_Handler();
            String selectScript = getMainSelectScript();

            DataTable userDataTable = daoHandler.GetSystemDataTable(selectScript, TABLE_NAME);
            userDataTable.TableName = TABLE_NAME;

            currentDataTable = userDataTable;
            // AcceptChanges marks every loaded row Unchanged, so later edits show as Modified
            // relative to the fetched values.
            currentDataTable.AcceptChanges();

            daoHandler = null;

            return userDataTable;
        }

        public DataTable Load(int id)
        {
            easySuiteUpdateDAO_Handler daoHandler = new easySuiteUpdateDAO_Handler();
            String selectScript = getMainSelectScript();

            // The int id concatenates as a numeric literal. For example, id 7 appends the
            // handler's WHERE token followed by BUNDLEPACKID = 7.
            selectScript = selectScript + daoHandler.SQLSCRIPT_WHERE + FIELD_BUNDLEPACKID + " = " + id;



            DataTable userDataTable = daoHandler.GetSystemDataTable(selectScript, TABLE_NAME);
            userDataTable.TableName = TABLE_NAME;

            currentDataTable = userDataTable;
            currentDataTable.AcceptChanges(); 
            
            daoHandler = null;

            return userDataTable;
        }

        public DataTable Load(String name)
        {
            easySuiteUpdateDAO_Handler daoHandler = new easySuiteUpdateDAO_Handler();
            String selectScript = getMainSelectScript();

            // Doubles each single quote, so Kid's Pack becomes Kid''s Pack inside the quoted
            // literal. A null name stays null and concatenates as an empty string, which gives
            // BUNDLEPACKNAME = ''.
            String escapedName = (name == null) ? name : name.Replace("'", "''");

            selectScript = selectScript + daoHandler.SQLSCRIPT_WHERE + FIELD_BUNDLEPACKNAME +  " = '" + escapedName + "'";

            DataTable userDataTable = daoHandler.GetSystemDataTable(selectScript, TABLE_NAME);
            userDataTable.TableName = TABLE_NAME;

            currentDataTable = userDataTable;
            currentDataTable.AcceptChanges();
            daoHandler = null;

            return userDataTable;
        }

        /// <summary>
        /// Lists the twelve columns in fixed order, separated by the handler's delimiter token,
        /// then FROM BUNDLEPACK. The trailing space lets the Load overloads append a WHERE clause
        /// directly.
        /// </summary>
        private String getMainSelectScript()
        {
            easySuiteUpdateDAO_Handler daoHandler = new easySuiteUpdateDAO_Handler();

            String selectScript =
                daoHandler.SQLSCRIPT_SELECT
                + FIELD_BUNDLEPACKID + daoHandler.SQLSCRIPT_FIELDDELIMITER
                + FIELD_BUNDLEPACKNAME + daoHandler.SQLSCRIPT_FIELDDELIMITER
                + FIELD_BUNDLEPACKSHORTCUT + daoHandler.SQLSCRIPT_FIELDDELIMITER
                + FIELD_BUNDLEPACKIMAGEINDEXVALUE + daoHandler.SQLSCRIPT_FIELDDELIMITER
                + FIELD_BUNDLEPACKISINCLUDED + daoHandler.SQLSCRIPT_FIELDDELIMITER
                + FIELD_BUNDLEPACKISACTIVE + daoHandler.SQLSCRIPT_FIELDDELIMITER
                + FIELD_BUNDLEPACKLICENSEFORMAT_STANDARD + daoHandler.SQLSCRIPT_FIELDDELIMITER
                + FIELD_BUNDLEPACKLICENSEFORMAT_EDITIONUPGRADE + daoHandler.SQLSCRIPT_FIELDDELIMITER
                + FIELD_BUNDLEPACKLICENSEFORMAT_PRO + daoHandler.SQLSCRIPT_FIELDDELIMITER
                + FIELD_BUNDLEPACKCONFIRMATIONCODEFORMAT_STANDARD + daoHandler.SQLSCRIPT_FIELDDELIMITER
                + FIELD_BUNDLEPACKCONFIRMATIONCODEFORMAT_EDITIONUPGRADE + daoHandler.SQLSCRIPT_FIELDDELIMITER
                + FIELD_BUNDLEPACKCONFIRMATIONCODEFORMAT_PRO
                + " "
                + daoHandler.SQLSCRIPT_FROM
                + TABLE_NAME + " ";

            daoHandler = null;

            return selectScript;
        }

        /// <summary>
        /// Replaces the shared table with the caller's before searching. A null argument makes
        /// Find(id) fetch just that id from the database.
        /// </summary>
        public DataRow Find(DataTable dataTable, int id)
        {
            currentDataTable = dataTable;
            DataRow foundUserRow = Find(id);
            return foundUserRow;
        }

        public DataRow Find(int id)
        {
            DataRow foundUserRow = null;

            if (currentDataTable == null)
            {
                currentDataTable = Load(id);
            }

            if (currentDataTable.Columns.Contains(FIELD_BUNDLEPACKID))
            {
                // Convert to System.Int32 makes the comparison numeric whatever type the column
                // holds. Only the first match is returned, and null comes back when nothing
                // matches or the column is missing.
                DataRow[] userDataRowArray = currentDataTable.Select("Convert(" + FIELD_BUNDLEPACKID + ", 'System.Int32') = " + id);

                if (userDataRowArray.Length > 0)
                {
                    foundUserRow = userDataRowArray[0];
                }
            }

            return foundUserRow;
        }

        public DataRow Find(DataTable dataTable, String name)
        {
            currentDataTable = dataTable;
            DataRow foundUserRow = Find(name);
            return foundUserRow;
        }

        public DataRow Find(String name)
        {
            DataRow foundUserRow = null;

            // Loads the full table when none is held. The name matching rules then belong to
            // easySuiteUpdateDAO_Handler.Find.
            if (currentDataTable == null)
            {
                currentDataTable = Load();
            }

            easySuiteUpdateDAO_Handler daoHandler = new easySuiteUpdateDAO_Handler();

            foundUserRow = daoHandler.Find(currentDataTable, name, FIELD_BUNDLEPACKNAME);

            daoHandler = null;

            return foundUserRow;
        }
        public DataRow[] Find(DataTable dataTable, bool isActive)
        {
            currentDataTable = dataTable;
            DataRow[] foundUserRow = Find(isActive);
            return foundUserRow;
        }

        public DataRow[] Find(bool isActive)
        {
            DataRow[] foundUserRow = null;

            if (currentDataTable == null)
            {
                currentDataTable = Load();
            }

            // A bool concatenates as True or False, which the DataTable expression parser reads as
            // a boolean literal. For example, isActive false yields Convert(BUNDLEPACKISACTIVE,
            // 'System.Boolean') = False.
            String lookUpRow = "Convert(" + FIELD_BUNDLEPACKISACTIVE + ", 'System.Boolean') = " + isActive;

            // Returns null rather than an empty array when the column is missing. An empty array
            // means the column exists but no row matched.
            if (currentDataTable.Columns.Contains(FIELD_BUNDLEPACKISACTIVE))
            {
                foundUserRow = currentDataTable.Select(lookUpRow);
            }

            return foundUserRow;
        }
    }
}
