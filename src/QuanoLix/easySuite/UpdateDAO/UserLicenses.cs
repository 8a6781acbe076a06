/*
 * Keeps license rows in step with a user database and writes them to an XML file named for a user.
 * SQL text is built by joining column names with keyword fragments from
 * easySuiteUpdateDAO_Handler, which also runs the queries and scripts. Lookups (Find, Exists)
 * search the rows held in currentDataTable, and Update uses Exists to choose between an UPDATE and
 * Create's INSERT. Save turns each row of a table into one XML element and writes the document to
 * a path built from system config and an encoded user name. It then accepts the table's changes.
 */
using System;
using System.Data;
using QuanoLix.easySuite.IOFunctions;
using QuanoLix.easySuite.IOFunctions.EncryptDecrypt;

namespace QuanoLix.easySuite.UpdateDAO
{
    public class UserLicenses
    {
        /// <summary>
        /// Rows that Find searches, and through it Exists and Update. Nothing in this class assigns
        /// it, so a caller must set it first. While it is null or lacks the searched column, Find
        /// returns null and Update takes the insert branch.
        /// </summary>
        public DataTable currentDataTable;
        /// <summary>
        /// Used as the SQL table name and as the element name of each row in the saved XML.
        /// PLURAL_TABLE_NAME below names the XML root element.
        /// </summary>
        public readonly string TABLE_NAME = "LICENSE";
        public readonly string PLURAL_TABLE_NAME = "LICENSES";
        /// <summary>
        /// Column names are shared by the SELECT, INSERT, UPDATE and XML builders, so renaming one
        /// changes every script and the matching XML attribute name together.
        /// </summary>
        public readonly string FIELD_LICENSEID = "LICENSEID";
        public readonly string FIELD_LICENSEMODULEID = "MODULEID";
        public readonly string FIELD_LICENSEPRODUCTACTIVATIONKEY = "PRODUCTACTIVATIONKEY";
        public readonly string FIELD_LICENSEPRODUCTACTIVATIONDATE = "PRODUCTACTIVATIONDATE";
        public readonly string FIELD_LICENSEPRODUCTCONFIRMATIONCODE = "PRODUCTCONFIRMATIONCODE";
        public readonly string FIELD_LICENSEEDITIONPACKAGE = "EDITIONPACKAGE";
        public readonly string FIELD_LICENSEEDITIONACTIVATIONKEY = "EDITIONACTIVATIONKEY";
        public readonly string FIELD_LICENSEEDITIONACTIVATIONDATE = "EDITIONACTIVATIONDATE";
        public readonly string FIELD_LICENSEEDITIONCONFIRMATIONCODE = "EDITIONCONFIRMATIONCODE";
        public readonly string FIELD_LICENSEEDITIONUPGRADEPACKAGE = "EDITIONUPGRADEPACKAGE";
        public readonly string FIELD_LICENSEEDITIONUPGRADEACTIVATIONKEY = "EDITIONUPGRADEACTIVATIONKEY";
        public readonly string FIELD_LICENSEEDITIONUPGRADEACTIVATIONDATE = "EDITIONUPGRADEACTIVATIONDATE";
        public readonly string FIELD_LICENSEEDITIONUPGRADECONFIRMATIONCODE = "EDITIONUPGRADECONFIRMATIONCODE";
        public readonly string FIELD_LICENSESERVICEAGREEMENTPACKAGE = "SERVICEAGREEMENTPACKAGE";
        public readonly string FIELD_LICENSESERVICEAGREEMENTACTIVATIONKEY = "SERVICEAGREEMENTACTIVATIONKEY";
        public readonly string FIELD_LICENSESERVICEAGREEMENTACTIVATIONDATE = "SERVICEAGREEMENTACTIVATIONDATE";
        public readonly string FIELD_LICENSESERVICEAGREEMENTCONFIRMATIONCODE = "SERVICEAGREEMENTCONFIRMATIONCODE";
        public readonly string FIELD_LICENSESPECIALEDITIONNAME = "SPECIALEDITIONNAME";
        public readonly string FIELD_LICENSESPECIALEDITIONIDLIST = "SPECIALEDITIONIDLIST";
        public readonly string FIELD_LICENSEISDELETED = "LICENSEISDELETED";
        public readonly string FIELD_CHANGECODE = "CHANGECODE";

        public UserLicenses()
        {
        }

        /// <summary>
        /// Runs the unfiltered SELECT from getMainSelectScript through GetUserDataTable under
        /// TABLE_NAME. The value returned is the systemDataTable argument.
        /// </summary>
        public DataTable Load(DataTable systemDataTable)
        {
            // A new handler is created for each call. It supplies both the SQL keyword fragments
            // and the data access.
            easySuiteUpdateDAO_Handler myeasySuiteHandler = new easySuiteUpdateDAO_Handler();

            string sqlScript = getMainSelectScript();

            DataTable myDataTable = myeasySuiteHandler.GetUserDataTable(sqlScript, TABLE_NAME);

            myeasySuiteHandler = null;
            myDataTable = null;

            return systemDataTable;
        }

        public DataTable Load(DataTable systemDataTable, string productactivationkey)
        {
            easySuiteUpdateDAO_Handler myeasySuiteHandler = new easySuiteUpdateDAO_Handler();

            string sqlScript = getMainSelectScript();
            // Narrows the SELECT with a WHERE on PRODUCTACTIVATIONKEY. The key is quote-escaped
            // and wrapped in single quotes, so a key ab'c becomes 'ab''c'.
            sqlScript += myeasySuiteHandler.SQLSCRIPT_WHERE + FIELD_LICENSEPRODUCTACTIVATIONKEY + " = '" + escapeSql(productactivationkey) + "'";

            DataTable myDataTable = myeasySuiteHandler.GetUserDataTable(sqlScript, TABLE_NAME);

            myeasySuiteHandler = null;
            myDataTable = null;

            return systemDataTable;
        }


        /// <summary>
        /// Lists all 21 columns in their declaration order after the handler's SELECT fragment,
        /// separated by SQLSCRIPT_FIELDDELIMITER, and ends with the FROM fragment and the table
        /// name. The trailing space lets Load and Find append a WHERE fragment directly.
        /// </summary>
        private string getMainSelectScript()
        {
            easySuiteUpdateDAO_Handler myeasySuiteHandler = new easySuiteUpdateDAO_Handler();

            string result = myeasySuiteHandler.SQLSCRIPT_SELECT + FIELD_LICENSEID + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER;
            result += FIELD_LICENSEMODULEID + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER;
            result += FIELD_LICENSEPRODUCTACTIVATIONKEY + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER;
            result += FIELD_LICENSEPRODUCTACTIVATIONDATE + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER;
            result += FIELD_LICENSEPRODUCTCONFIRMATIONCODE + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER;
            result += FIELD_LICENSEEDITIONPACKAGE + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER;
            result += FIELD_LICENSEEDITIONACTIVATIONKEY + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER;
            result += FIELD_LICENSEEDITIONACTIVATIONDATE + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER;
            result += FIELD_LICENSEEDITIONCONFIRMATIONCODE + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER;
            result += FIELD_LICENSEEDITIONUPGRADEPACKAGE + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER;
            result += FIELD_LICENSEEDITIONUPGRADEACTIVATIONKEY + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER;
            result += FIELD_LICENSEEDITIONUPGRADEACTIVATIONDATE + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER;
            result += FIELD_LICENSEEDITIONUPGRADECONFIRMATIONCODE + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER;
            result += FIELD_LICENSESERVICEAGREEMENTPACKAGE + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER;
            result += FIELD_LICENSESERVICEAGREEMENTACTIVATIONKEY + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER;
            result += FIELD_LICENSESERVICEAGREEMENTACTIVATIONDATE + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER;
            result += FIELD_LICENSESERVICEAGREEMENTCONFIRMATIONCODE + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER;
            result += FIELD_LICENSESPECIALEDITIONNAME + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER;
            result += FIELD_LICENSESPECIALEDITIONIDLIST + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER;
            result += FIELD_LICENSEISDELETED + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER;
            // CHANGECODE is the final column, so a space replaces the delimiter before the FROM
            // fragment.
            result += FIELD_CHANGECODE + " " + myeasySuiteHandler.SQLSCRIPT_FROM + TABLE_NAME + " ";

            myeasySuiteHandler = null;

            return result;
        }


        /// <summary>
        /// Writes the XML file through SaveData, then calls AcceptChanges on the table, which marks
        /// each row Unchanged and removes rows in the Deleted state. The value returned is
        /// SaveData's result, and AcceptChanges runs whatever that result is.
        /// </summary>
        public bool Save(DataTable systemDataTable)
        {
            easySuiteUpdateDAO_Handler myeasySuiteHandler = new easySuiteUpdateDAO_Handler();

            bool result = SaveData(systemDataTable);

            if (systemDataTable != null)
            {
                systemDataTable.AcceptChanges();
            }

            myeasySuiteHandler = null;

            return result;
        }

        /// <summary>
        /// Builds the whole document as one string: a LICENSES root with one LICENSE element per
        /// row from getXML, each on its own line. A null table still yields the root's open and
        /// close tags, and that is written. The string goes to SaveFile at the path from
        /// getFilePath, and SaveFile's bool is returned.
        /// </summary>
        private bool SaveData(DataTable userDataTable)
        {
            easySuiteUpdateDAO_Handler myeasySuiteHandler = new easySuiteUpdateDAO_Handler();

            string xmlDoc = "";
            // The root element opens on its own line, and rows follow in table order.
            xmlDoc = "<" + PLURAL_TABLE_NAME + ">" + Environment.NewLine;

            if (userDataTable != null)
            {
                foreach (DataRow myDataRow in userDataTable.Rows)
                {
                    xmlDoc += getXML(myDataRow);
                }
            }

            xmlDoc += "</" + PLURAL_TABLE_NAME + ">" + Environment.NewLine;

            string theFilePath;
            bool result;

            theFilePath = getFilePath();

            result = myeasySuiteHandler.SaveFile(theFilePath, xmlDoc);

            myeasySuiteHandler = null;

            return result;
        }

        /// <summary>
        /// Emits one self-closing element for a row. Its attributes hold 18 columns, each value in
        /// single quotes and separated by spaces. LICENSEID, LICENSEISDELETED and CHANGECODE are
        /// not written. Values come from ToString, so a DBNull becomes an empty attribute.
        /// </summary>
        private string getXML(DataRow dataRow)
        {
            string result = "";
            string fieldstartDelimiter = " ";
            string fieldvalueDelimiter = "=";
            string quoteDelimiter = "'";
            // Text form of the DateTime that marks an unset date. The comparison is on the
            // ToString output, so it matches only when the current culture formats dates this way.
            string invalidDateTime = "1/1/1970 12:00:00 AM";
            string outputData = "";

            result += "<" + TABLE_NAME + fieldstartDelimiter;

            result += FIELD_LICENSEMODULEID + fieldvalueDelimiter + quoteDelimiter + dataRow[FIELD_LICENSEMODULEID].ToString() + quoteDelimiter + fieldstartDelimiter;
            result += FIELD_LICENSEPRODUCTACTIVATIONKEY + fieldvalueDelimiter + quoteDelimiter + dataRow[FIELD_LICENSEPRODUCTACTIVATIONKEY].ToString() + quoteDelimiter + fieldstartDelimiter;

            // Each activation date is read as text and is blanked in either of the two cases
            // checked next.
            outputData = dataRow[FIELD_LICENSEPRODUCTACTIVATIONDATE].ToString();
            //Blank out invalid dates
            if (outputData == invalidDateTime)
            {
                outputData = "";
            }
            // A date is also blanked when its own activation key is empty. A row with an empty key
            // writes PRODUCTACTIVATIONDATE='' whatever date it holds.
            if (dataRow[FIELD_LICENSEPRODUCTACTIVATIONKEY].ToString() == "")
            {
                outputData = "";
            }
            result += FIELD_LICENSEPRODUCTACTIVATIONDATE + fieldvalueDelimiter + quoteDelimiter + outputData + quoteDelimiter + fieldstartDelimiter;

            result += FIELD_LICENSEPRODUCTCONFIRMATIONCODE + fieldvalueDelimiter + quoteDelimiter + dataRow[FIELD_LICENSEPRODUCTCONFIRMATIONCODE].ToString() + quoteDelimiter + fieldstartDelimiter;

            result += FIELD_LICENSEEDITIONPACKAGE + fieldvalueDelimiter + quoteDelimiter + dataRow[FIELD_LICENSEEDITIONPACKAGE].ToString() + quoteDelimiter + fieldstartDelimiter;
            result += FIELD_LICENSEEDITIONACTIVATIONKEY + fieldvalueDelimiter + quoteDelimiter + dataRow[FIELD_LICENSEEDITIONACTIVATIONKEY].ToString() + quoteDelimiter + fieldstartDelimiter;

            // Edition, edition-upgrade and service-agreement dates follow the same two blanking
            // rules as the product date, each tied to its own activation key.
            outputData = dataRow[FIELD_LICENSEEDITIONACTIVATIONDATE].ToString();
            //Blank out invalid dates
            if (outputData == invalidDateTime)
            {
                outputData = "";
            }
            if (dataRow[FIELD_LICENSEEDITIONACTIVATIONKEY].ToString() == "")
            {
                outputData = "";
            }
            result += FIELD_LICENSEEDITIONACTIVATIONDATE + fieldvalueDelimiter + quoteDelimiter + outputData + quoteDelimiter + fieldstartDelimiter;

            result += FIELD_LICENSEEDITIONCONFIRMATIONCODE + fieldvalueDelimiter + quoteDelimiter + dataRow[FIELD_LICENSEEDITIONCONFIRMATIONCODE].ToString() + quoteDelimiter + fieldstartDelimiter;

            result += FIELD_LICENSEEDITIONUPGRADEPACKAGE + fieldvalueDelimiter + quoteDelimiter + dataRow[FIELD_LICENSEEDITIONUPGRADEPACKAGE].ToString() + quoteDelimiter + fieldstartDelimiter;
            result += FIELD_LICENSEEDITIONUPGRADEACTIVATIONKEY + fieldvalueDelimiter + quoteDelimiter + dataRow[FIELD_LICENSEEDITIONUPGRADEACTIVATIONKEY].ToString() + quoteDelimiter + fieldstartDelimiter;

            outputData = dataRow[FIELD_LICENSEEDITIONUPGRADEACTIVATIONDATE].ToString();
            //Blank out invalid dates
            if (outputData == invalidDateTime)
            {
                outputData = "";
            }
            if (dataRow[FIELD_LICENSEEDITIONUPGRADEACTIVATIONKEY].ToString() == "")
            {
                outputData = "";
            }
            result += FIELD_LICENSEEDITIONUPGRADEACTIVATIONDATE + fieldvalueDelimiter + quoteDelimiter + outputData + quoteDelimiter + fieldstartDelimiter;

            result += FIELD_LICENSEEDITIONUPGRADECONFIRMATIONCODE + fieldvalueDelimiter + quoteDelimiter + dataRow[FIELD_LICENSEEDITIONUPGRADECONFIRMATIONCODE].ToString() + quoteDelimiter + fieldstartDelimiter;

            result += FIELD_LICENSESERVICEAGREEMENTPACKAGE + fieldvalueDelimiter + quoteDelimiter + dataRow[FIELD_LICENSESERVICEAGREEMENTPACKAGE].ToString() + quoteDelimiter + fieldstartDelimiter;
            result += FIELD_LICENSESERVICEAGREEMENTACTIVATIONKEY + fieldvalueDelimiter + quoteDelimiter + dataRow[FIELD_LICENSESERVICEAGREEMENTACTIVATIONKEY].ToString() + quoteDelimiter + fieldstartDelimiter;

            outputData = dataRow[FIELD_LICENSESERVICEAGREEMENTACTIVATIONDATE].ToString();
            //Blank out invalid dates
            if (outputData == invalidDateTime)
            {
                outputData = "";
            }
            if (dataRow[FIELD_LICENSESERVICEAGREEMENTACTIVATIONKEY].ToString() == "")
            {
                outputData = "";
            }
            result += FIELD_LICENSESERVICEAGREEMENTACTIVATIONDATE + fieldvalueDelimiter + quoteDelimiter + outputData + quoteDelimiter + fieldstartDelimiter;

            result += FIELD_LICENSESERVICEAGREEMENTCONFIRMATIONCODE + fieldvalueDelimiter + quoteDelimiter + dataRow[FIELD_LICENSESERVICEAGREEMENTCONFIRMATIONCODE].ToString() + quoteDelimiter + fieldstartDelimiter;

            result += FIELD_LICENSESPECIALEDITIONNAME + fieldvalueDelimiter + quoteDelimiter + dataRow[FIELD_LICENSESPECIALEDITIONNAME].ToString() + quoteDelimiter + fieldstartDelimiter;
            result += FIELD_LICENSESPECIALEDITIONIDLIST + fieldvalueDelimiter + quoteDelimiter + dataRow[FIELD_LICENSESPECIALEDITIONIDLIST].ToString() + quoteDelimiter + fieldstartDelimiter;

            // Closes the element as self-closing and ends the line, so each row takes one line of
            // the file.
            result += "/>" + Environment.NewLine;

            return result;
        }


        /// <summary>
        /// Takes the name of the ADD change code, upper-cased, and delegates to the three-argument
        /// overload.
        /// </summary>
        private DataTable Create(DataTable userDataTable, DataRow systemDataRow)
        {
            string currentChangeCodeText = Enum.GetName(typeof(easySuiteUpdateDAO_Handler.ChangeCode), easySuiteUpdateDAO_Handler.ChangeCode.ADD).ToString().ToUpper();

            userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);

            return userDataTable;
        }

        /// <summary>
        /// Inserts the system row with one script built from the handler's CREATE, VALUES and END
        /// fragments. The column list and the value list share one order, which differs from the
        /// SELECT. Service agreement comes before edition upgrade, and the edition upgrade
        /// confirmation code comes last. A new column must go at matching positions in both lists.
        /// Every value, the ID included, is escaped and quoted. The table argument is returned as
        /// passed.
        /// </summary>
        private DataTable Create(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            // The ID is converted first, so an ID that is not an integer string throws
            // FormatException before any SQL is built. That includes DBNull, which prints as
            // empty.
            int myDataView_id = Convert.ToInt32(systemDataRow[FIELD_LICENSEID].ToString());
            easySuiteUpdateDAO_Handler myeasySuiteHandler = new easySuiteUpdateDAO_Handler();

            string myScript = myeasySuiteHandler.SQLSCRIPT_CREATE + TABLE_NAME + " (";

            myScript += FIELD_LICENSEID + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER;
            myScript += FIELD_LICENSEMODULEID + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER;
            myScript += FIELD_LICENSEPRODUCTACTIVATIONKEY + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER;
            myScript += FIELD_LICENSEPRODUCTACTIVATIONDATE + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER;
            myScript += FIELD_LICENSEPRODUCTCONFIRMATIONCODE + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER;

            myScript += FIELD_LICENSEEDITIONPACKAGE + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER;
            myScript += FIELD_LICENSEEDITIONACTIVATIONKEY + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER;
            myScript += FIELD_LICENSEEDITIONACTIVATIONDATE + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER;
            myScript += FIELD_LICENSEEDITIONCONFIRMATIONCODE + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER;

            myScript += FIELD_LICENSESERVICEAGREEMENTPACKAGE + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER;
            myScript += FIELD_LICENSESERVICEAGREEMENTACTIVATIONKEY + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER;
            myScript += FIELD_LICENSESERVICEAGREEMENTACTIVATIONDATE + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER;
            myScript += FIELD_LICENSESERVICEAGREEMENTCONFIRMATIONCODE + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER;

            myScript += FIELD_LICENSEEDITIONUPGRADEPACKAGE + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER;
            myScript += FIELD_LICENSEEDITIONUPGRADEACTIVATIONKEY + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER;
            myScript += FIELD_LICENSEEDITIONUPGRADEACTIVATIONDATE + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER;

            myScript += FIELD_LICENSESPECIALEDITIONNAME + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER;
            myScript += FIELD_LICENSESPECIALEDITIONIDLIST + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER;

            // The last column closes the list with no delimiter, and its value likewise closes
            // VALUES with a quote and parenthesis.
            myScript += FIELD_LICENSEEDITIONUPGRADECONFIRMATIONCODE + ") ";

            myScript += myeasySuiteHandler.SQLSCRIPT_VALUES + "('";
            // Each value line closes the current quote, adds the delimiter and opens the quote for
            // the next value, so every value ends up inside its own pair of single quotes.
            myScript += escapeSql(systemDataRow[FIELD_LICENSEID].ToString()) + "' " + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER + "'";
            myScript += escapeSql(systemDataRow[FIELD_LICENSEMODULEID].ToString()) + "'" + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER + " '";
            myScript += escapeSql(systemDataRow[FIELD_LICENSEPRODUCTACTIVATIONKEY].ToString()) + "'" + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER + " '";
            myScript += escapeSql(systemDataRow[FIELD_LICENSEPRODUCTACTIVATIONDATE].ToString()) + "'" + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER + " '";
            myScript += escapeSql(systemDataRow[FIELD_LICENSEPRODUCTCONFIRMATIONCODE].ToString()) + "'" + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER + " '";

            myScript += escapeSql(systemDataRow[FIELD_LICENSEEDITIONPACKAGE].ToString()) + "'" + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER + " '";
            myScript += escapeSql(systemDataRow[FIELD_LICENSEEDITIONACTIVATIONKEY].ToString()) + "'" + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER + " '";
            myScript += escapeSql(systemDataRow[FIELD_LICENSEEDITIONACTIVATIONDATE].ToString()) + "'" + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER + " '";
            myScript += escapeSql(systemDataRow[FIELD_LICENSEEDITIONCONFIRMATIONCODE].ToString()) + "'" + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER + " '";

            myScript += escapeSql(systemDataRow[FIELD_LICENSESERVICEAGREEMENTPACKAGE].ToString()) + "'" + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER + " '";
            myScript += escapeSql(systemDataRow[FIELD_LICENSESERVICEAGREEMENTACTIVATIONKEY].ToString()) + "'" + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER + " '";
            myScript += escapeSql(systemDataRow[FIELD_LICENSESERVICEAGREEMENTACTIVATIONDATE].ToString()) + "'" + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER + " '";
            myScript += escapeSql(systemDataRow[FIELD_LICENSESERVICEAGREEMENTCONFIRMATIONCODE].ToString()) + "'" + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER + " '";

            myScript += escapeSql(systemDataRow[FIELD_LICENSEEDITIONUPGRADEPACKAGE].ToString()) + "'" + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER + " '";
            myScript += escapeSql(systemDataRow[FIELD_LICENSEEDITIONUPGRADEACTIVATIONKEY].ToString()) + "'" + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER + " '";
            myScript += escapeSql(systemDataRow[FIELD_LICENSEEDITIONUPGRADEACTIVATIONDATE].ToString()) + "'" + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER + " '";

            myScript += escapeSql(systemDataRow[FIELD_LICENSESPECIALEDITIONNAME].ToString()) + "'" + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER + " '";
            myScript += escapeSql(systemDataRow[FIELD_LICENSESPECIALEDITIONIDLIST].ToString()) + "'" + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER + " '";

            myScript += escapeSql(systemDataRow[FIELD_LICENSEEDITIONUPGRADECONFIRMATIONCODE].ToString()) + "') " + myeasySuiteHandler.SQLSCRIPT_END;

            // The script runs on the handler's UserConnectionString.
            bool myResult = myeasySuiteHandler.ExecuteScript(myScript, myeasySuiteHandler.UserConnectionString);

            return userDataTable;
        }

        /// <summary>
        /// Takes the name of the CHANGE change code and delegates to the three-argument overload.
        /// </summary>
        private DataTable Update(DataTable userDataTable, DataRow systemDataRow)
        {
            string currentChangeCodeText = Enum.GetName(typeof(easySuiteUpdateDAO_Handler.ChangeCode), easySuiteUpdateDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();

            userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);

            return userDataTable;
        }

        /// <summary>
        /// When Exists finds no row with this ID in currentDataTable, the row is inserted through
        /// Create. Otherwise an UPDATE matched on LICENSEID sets every column except
        /// LICENSEISDELETED and CHANGECODE. Because Exists reads currentDataTable, that table
        /// decides the branch rather than the database.
        /// </summary>
        private DataTable Update(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            int myDataView_id = Convert.ToInt32(systemDataRow[FIELD_LICENSEID].ToString());

            easySuiteUpdateDAO_Handler myeasySuiteHandler = new easySuiteUpdateDAO_Handler();

            bool myExistColumn = this.Exists(myDataView_id);

            if (myExistColumn == false)
            {
                //If no row currently exist
                userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                string myScript = myeasySuiteHandler.SQLSCRIPT_UPDATE + TABLE_NAME + " " + myeasySuiteHandler.SQLSCRIPT_SET + FIELD_LICENSEID + " = " + systemDataRow[FIELD_LICENSEID].ToString() + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER + " ";
                myScript += FIELD_LICENSEMODULEID + " = " + systemDataRow[FIELD_LICENSEMODULEID].ToString() + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER + " ";

                myScript += FIELD_LICENSEPRODUCTACTIVATIONKEY + " = '" + escapeSql(systemDataRow[FIELD_LICENSEPRODUCTACTIVATIONKEY].ToString()) + "'" + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER + " ";
                myScript += FIELD_LICENSEPRODUCTACTIVATIONDATE + " = '" + escapeSql(systemDataRow[FIELD_LICENSEPRODUCTACTIVATIONDATE].ToString()) + "'" + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER + " ";
                myScript += FIELD_LICENSEPRODUCTCONFIRMATIONCODE + " = '" + escapeSql(systemDataRow[FIELD_LICENSEPRODUCTCONFIRMATIONCODE].ToString()) + "'" + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER + " ";

                myScript += FIELD_LICENSEEDITIONPACKAGE + " = '" + escapeSql(systemDataRow[FIELD_LICENSEEDITIONPACKAGE].ToString()) + "'" + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER + " ";
                myScript += FIELD_LICENSEEDITIONACTIVATIONKEY + " = '" + escapeSql(systemDataRow[FIELD_LICENSEEDITIONACTIVATIONKEY].ToString()) + "'" + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER + " ";
                myScript += FIELD_LICENSEEDITIONACTIVATIONDATE + " = '" + escapeSql(systemDataRow[FIELD_LICENSEEDITIONACTIVATIONDATE].ToString()) + "'" + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER + " ";
                myScript += FIELD_LICENSEEDITIONCONFIRMATIONCODE + " = '" + escapeSql(systemDataRow[FIELD_LICENSEEDITIONCONFIRMATIONCODE].ToString()) + "'" + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER + " ";

                myScript += FIELD_LICENSESERVICEAGREEMENTPACKAGE + " = '" + escapeSql(systemDataRow[FIELD_LICENSESERVICEAGREEMENTPACKAGE].ToString()) + "'" + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER + " ";
                myScript += FIELD_LICENSESERVICEAGREEMENTACTIVATIONKEY + " = '" + escapeSql(systemDataRow[FIELD_LICENSESERVICEAGREEMENTACTIVATIONKEY].ToString()) + "'" + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER + " ";
                myScript += FIELD_LICENSESERVICEAGREEMENTACTIVATIONDATE + " = '" + escapeSql(systemDataRow[FIELD_LICENSESERVICEAGREEMENTACTIVATIONDATE].ToString()) + "'" + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER + " ";
                myScript += FIELD_LICENSESERVICEAGREEMENTCONFIRMATIONCODE + " = '" + escapeSql(systemDataRow[FIELD_LICENSESERVICEAGREEMENTCONFIRMATIONCODE].ToString()) + "'" + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER + " ";

                myScript += FIELD_LICENSEEDITIONUPGRADEPACKAGE + " = '" + escapeSql(systemDataRow[FIELD_LICENSEEDITIONUPGRADEPACKAGE].ToString()) + "'" + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER + " ";
                myScript += FIELD_LICENSEEDITIONUPGRADEACTIVATIONKEY + " = '" + escapeSql(systemDataRow[FIELD_LICENSEEDITIONUPGRADEACTIVATIONKEY].ToString()) + "'" + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER + " ";
                myScript += FIELD_LICENSEEDITIONUPGRADEACTIVATIONDATE + " = '" + escapeSql(systemDataRow[FIELD_LICENSEEDITIONUPGRADEACTIVATIONDATE].ToString()) + "'" + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER + " ";
                myScript += FIELD_LICENSEEDITIONUPGRADECONFIRMATIONCODE + " = '" + escapeSql(systemDataRow[FIELD_LICENSEEDITIONUPGRADECONFIRMATIONCODE].ToString()) + "'" + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER + " ";

                myScript += FIELD_LICENSESPECIALEDITIONNAME + " = '" + escapeSql(systemDataRow[FIELD_LICENSESPECIALEDITIONNAME].ToString()) + "'" + myeasySuiteHandler.SQLSCRIPT_FIELDDELIMITER + " ";
                // SPECIALEDITIONIDLIST is the last SET item, so it takes no delimiter before the
                // WHERE fragment.
                myScript += FIELD_LICENSESPECIALEDITIONIDLIST + " = '" + escapeSql(systemDataRow[FIELD_LICENSESPECIALEDITIONIDLIST].ToString()) + "'";

                // The WHERE uses the parsed integer ID, so it appears unquoted, as in LICENSEID =
                // 42.
                myScript += myeasySuiteHandler.SQLSCRIPT_WHERE + FIELD_LICENSEID + " = " + myDataView_id + " " + myeasySuiteHandler.SQLSCRIPT_END;

                bool myResult = myeasySuiteHandler.ExecuteScript(myScript, myeasySuiteHandler.UserConnectionString);
            }

            myeasySuiteHandler = null;

            return userDataTable;
        }

        /// <summary>
        /// Deletes the user-table row carrying this system row's ID with one DELETE script. The ID
        /// is parsed as an integer first, so a non-integer ID throws FormatException, and the ID is
        /// then quoted in the WHERE clause.
        /// </summary>
        private DataTable Delete(DataTable userDataTable, DataRow systemDataRow)
        {
            string currentChangeCodeText = Enum.GetName(typeof(easySuiteUpdateDAO_Handler.ChangeCode), easySuiteUpdateDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();

            int myDataView_id = Convert.ToInt32(systemDataRow[FIELD_LICENSEID].ToString());

            easySuiteUpdateDAO_Handler myeasySuiteHandler = new easySuiteUpdateDAO_Handler();

            string myScript = myeasySuiteHandler.SQLSCRIPT_DELETE + TABLE_NAME + " " + myeasySuiteHandler.SQLSCRIPT_WHERE + FIELD_LICENSEID + " = '" + myDataView_id + "' ";
            myScript += myeasySuiteHandler.SQLSCRIPT_END;

            bool myResult = myeasySuiteHandler.ExecuteScript(myScript, myeasySuiteHandler.UserConnectionString);

            return userDataTable;
        }


        /// <summary>
        /// Returns the first row of currentDataTable whose LICENSEID equals id. It returns null
        /// when currentDataTable is null, has no LICENSEID column or has no match. A SELECT for the
        /// same ID also runs through the handler first, but the match is taken only from
        /// currentDataTable.
        /// </summary>
        public DataRow Find(int id)
        {
            DataRow resultDataRow = null;
            easySuiteUpdateDAO_Handler myeasySuiteHandler = new easySuiteUpdateDAO_Handler();

            string sqlScript = getMainSelectScript();

            sqlScript += myeasySuiteHandler.SQLSCRIPT_WHERE + FIELD_LICENSEID + " = " + id;
            DataTable myDataTable = myeasySuiteHandler.GetUserDataTable(sqlScript, TABLE_NAME);

            if (currentDataTable != null)
            {
                if (currentDataTable.Columns.Contains(FIELD_LICENSEID))
                {
                    // Select takes a DataColumn filter expression. For id 42 the filter is
                    // LICENSEID = 42, and when several rows match only the first is returned.
                    DataRow[] resultDataRows = currentDataTable.Select(FIELD_LICENSEID + " = " + id);

                    if (resultDataRows != null)
                    {
                        if (resultDataRows.Length > 0)
                        {
                            resultDataRow = resultDataRows[0];
                        }
                    }
                }
            }

            myeasySuiteHandler = null;

            return resultDataRow;
        }

        /// <summary>
        /// Works like Find(int) but matches PRODUCTACTIVATIONKEY, returning the first row of
        /// currentDataTable with that key, or null.
        /// </summary>
        public DataRow Find(string productactivationkey)
        {
            DataRow resultDataRow = null;
            easySuiteUpdateDAO_Handler myeasySuiteHandler = new easySuiteUpdateDAO_Handler();

            string sqlScript = getMainSelectScript();

            sqlScript += myeasySuiteHandler.SQLSCRIPT_WHERE + FIELD_LICENSEPRODUCTACTIVATIONKEY + " = '" + escapeSql(productactivationkey) + "'";
            DataTable myDataTable = myeasySuiteHandler.GetUserDataTable(sqlScript, TABLE_NAME);

            if (currentDataTable != null)
            {
                if (currentDataTable.Columns.Contains(FIELD_LICENSEPRODUCTACTIVATIONKEY))
                {
                    // Doubling single quotes is also the escape rule inside DataTable.Select
                    // string literals, so a key with an apostrophe still forms a valid filter. For
                    // example, ab'c gives PRODUCTACTIVATIONKEY = 'ab''c'.
                    DataRow[] resultDataRows = currentDataTable.Select(FIELD_LICENSEPRODUCTACTIVATIONKEY + " = '" + escapeSql(productactivationkey) + "'");

                    if (resultDataRows != null)
                    {
                        if (resultDataRows.Length > 0)
                        {
                            resultDataRow = resultDataRows[0];
                        }
                    }
                }
            }

            myeasySuiteHandler = null;

            return resultDataRow;
        }

        /// <summary>
        /// True when Find(id) returns a row, so the result depends on currentDataTable in the same
        /// way.
        /// </summary>
        public bool Exists(int id)
        {
            bool result = false;

            DataRow currentDataRow = this.Find(id);

            if (currentDataRow != null)
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// The string is matched against PRODUCTACTIVATIONKEY through Find(string).
        /// </summary>
        public bool Exists(string name)
        {
            bool result = false;

            DataRow currentDataRow = this.Find(name);

            if (currentDataRow != null)
            {
                result = true;
            }

            return result;
        }


        /// <summary>
        /// Joins Directory_UserLicense from the loaded Config_System with the per-user file name by
        /// plain concatenation. The directory value must end with a path separator for the file to
        /// land inside it.
        /// </summary>
        private string getFilePath()
        {
            Config_System mySystemConfig = new Config_System();
            bool myConfigResult = mySystemConfig.Load();

            string result = mySystemConfig.Directory_UserLicense;
            string filename = getFileName(mySystemConfig.File_UserLicense);

            mySystemConfig = null;

            return result + filename;
        }

        /// <summary>
        /// Splits the configured name at its first dot, encodes the base name joined with the user
        /// name, and reattaches the extension. For license.xml and user name U the result is
        /// encrypt("license_U") followed by .xml. A name with no dot makes IndexOf return -1, and
        /// Substring then throws ArgumentOutOfRangeException.
        /// </summary>
        private string getFileName(string defaultFileName)
        {
            string fileExtension = defaultFileName.Substring(defaultFileName.IndexOf("."));
            string filenameOnly = defaultFileName.Substring(0, defaultFileName.IndexOf("."));
            string currentUserName = getUserName();

            string result = this.encrypt(filenameOnly + "_" + currentUserName) + fileExtension;
            // Slashes in the encoded text are spelled out as fslash and bslash, so they cannot act
            // as directory separators in the path.
            result = result.Replace("/", "fslash");
            result = result.Replace("\\", "bslash");

            return result;
        }

        /// <summary>
        /// Takes USERNAME from the first row that Users.Load returns, or an empty string when there
        /// are no rows. An empty name still produces a file name, from the base name plus an
        /// underscore.
        /// </summary>
        private string getUserName()
        {
            string result = "";

            Users myObj_Users = new Users();
            DataTable userDataTable = myObj_Users.Load();

            if (userDataTable.Rows.Count > 0)
            {
                result = userDataTable.Rows[0][myObj_Users.FIELD_USERNAME].ToString();
            }

            userDataTable = null;
            myObj_Users = null;

            return result;
        }

        /// <summary>
        /// Sets the Text entry of a SecureFileText and returns its ToString output, which becomes
        /// the body of the file name.
        /// </summary>
        private string encrypt(string strText)
        {
            SecureFileText currentSecureFileText = new SecureFileText();

            currentSecureFileText["Text"] = strText;
            string result = currentSecureFileText.ToString();

            currentSecureFileText = null;

            return result;
        }

        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted SQL literal, so ab'c
        /// becomes ab''c. Null becomes an empty string.
        /// </summary>
        private string escapeSql(string value)
        {
            if (value == null)
            {
                return "";
            }

            return value.Replace("'", "''");
        }

    }
}
