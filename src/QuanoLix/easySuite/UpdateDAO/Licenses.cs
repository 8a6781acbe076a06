/*
 * Manages licence records in a DataTable that joins rows from a database select on the LICENSE
 * table with LICENSE elements read from a per-user XML file. Load, Load(int) and LoadByModule run
 * the shared select script, append one row per matching XML element through getDataTable and
 * addRow, accept the changes and store the result in currentDataTable. Add, Change, Find,
 * FindByModule, Exists and IsExpired all work on that shared currentDataTable. Find and
 * FindByModule load it on first use when it is null, and overloads that take a DataTable replace
 * it first. Save passes currentDataTable to UserLicenses, and GetFilePath chooses which file the
 * loads read.
 */
using System;
using System.Data;
using System.Xml;

namespace QuanoLix.easySuite.UpdateDAO
{ 
public class Licenses
{
    /// <summary>
    /// Shared working table. Every load method replaces it, and every overload taking a DataTable
    /// overwrites it before delegating, so a later call without a table works on whichever table
    /// was set last.
    /// </summary>
    public DataTable currentDataTable;
    /// <summary>
    /// Used as the database table in the select script, as the XML element name searched for in the
    /// licence file, and as the name given to the loaded DataTable.
    /// </summary>
    public readonly string TABLE_NAME = "LICENSE";
    public readonly string PLURAL_TABLE_NAME = "LICENSES";
    /// <summary>
    /// For rows built from the XML file this value is not read from the file: addRow numbers them
    /// 1, 2, 3 in file order, and Add takes GetNextID, so the value only has meaning within the
    /// loaded table.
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

    /// <summary>
    /// Not read from the XML; addRow always writes false, while Add leaves the column unset.
    /// </summary>
    public readonly string FIELD_LICENSEISDELETED = "LICENSEISDELETED";

    /// <summary>
    /// Load() passes this value so that getDataTable includes every XML licence instead of
    /// filtering by module; any caller passing the same value to Load(int) gets the same unfiltered
    /// result.
    /// </summary>
    private int unspecificID = 999999999;

    #region Constructor / Destructor

    /// <summary>
    /// Leaves config_System and usersDataTable null; the load and file-path methods do not need
    /// either.
    /// </summary>
    public Licenses()
	{
    }

    /// <summary>
    /// The system config and the users table that callers hand in; the licences themselves are
    /// read from the database.
    /// </summary>
    public Config_System config_System = null;
    public DataTable usersDataTable;

    public Licenses(Config_System config_system)
    {
        this.config_System = config_system;
    }

    public Licenses(Config_System config_system, DataTable usersdatatable)
    {
        this.config_System = config_system;
        usersDataTable = usersdatatable;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Reads the licence file text and the database rows, then appends every LICENSE element of the
    /// file as a new row. AcceptChanges marks all rows Unchanged, so only rows added or edited
    /// afterwards carry Added or Modified state into Save.
    /// </summary>
    public DataTable Load()
    {
        easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();

        string filePath = GetFilePath();
        // When the file text is empty, getDataTable adds nothing and the table holds database rows
        // only.
        string fileXML = handler.GetFileText(filePath, true);

        string strSQLAll = getMainSelectScript();

        // The query supplies the columns; addRow writes every column by name, so the result must
        // include all of them, the special-edition ones too.
        DataTable dataTable = handler.GetSystemDataTable(strSQLAll, TABLE_NAME);
        // Set again so the table is called LICENSE whatever name the handler gave it.
        dataTable.TableName = TABLE_NAME;

        // get the records from the xml file and put in datatable 
        dataTable = getDataTable(dataTable, fileXML, unspecificID);

        currentDataTable = dataTable;
        currentDataTable.AcceptChanges();

        handler = null;
        return dataTable;
    }

    /// <summary>
    /// The argument is matched by getDataTable against each element's MODULEID attribute, not
    /// against LICENSEID, and the database query stays unfiltered; for example, id 4 keeps every
    /// database row but only XML elements whose MODULEID is 4.
    /// </summary>
    public DataTable Load(int id)
    {
        easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();

        string filePath = GetFilePath();
        string fileXML = handler.GetFileText(filePath, true);

        string strSQLAll = getMainSelectScript();

        DataTable dataTable = handler.GetSystemDataTable(strSQLAll, TABLE_NAME);
        dataTable.TableName = TABLE_NAME;

        // get the records from the xml file and put in datatable 
        dataTable = getDataTable(dataTable, fileXML, id);

        currentDataTable = dataTable;
        currentDataTable.AcceptChanges();

        handler = null;
        return dataTable;
    }

    /// <summary>
    /// Filters both sources, unlike Load(int): the select gets a WHERE clause on MODULEID, and
    /// getDataTable keeps only elements with the same MODULEID.
    /// </summary>
    public DataTable LoadByModule(int moduleid)
    {
        easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();

        string filePath = GetFilePath();
        string fileXML = handler.GetFileText(filePath, true);

        string strSQLAll = getMainSelectScript();

        DataTable dataTable;
        // moduleid is an int, so only digits and an optional minus sign reach the SQL text; for
        // moduleid 7 the script ends with the handler's WHERE text, MODULEID, its equals text and
        // 7.
        strSQLAll = strSQLAll + handler.SQLSCRIPT_WHERE +
                                FIELD_LICENSEMODULEID + handler.SQLSCRIPT_EQUALS + moduleid;

        dataTable = handler.GetSystemDataTable(strSQLAll, TABLE_NAME);
        dataTable.TableName = TABLE_NAME;

        // get the records from the xml file and put in datatable 
        dataTable = getDataTable(dataTable, fileXML, moduleid);

        currentDataTable = dataTable;
        currentDataTable.AcceptChanges();

        handler = null;
        return dataTable;
    }

    /// <summary>
    /// Builds the column list in a fixed order, each name followed by the handler's delimiter
    /// except the last, LICENSEISDELETED, which gets a space before the FROM text. The trailing
    /// space after the table name separates it from any clause a caller appends, as LoadByModule
    /// does.
    /// </summary>
    private string getMainSelectScript()
    {
        easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();

        string strSQLAll;

        strSQLAll = handler.SQLSCRIPT_SELECT +
                    FIELD_LICENSEID + handler.SQLSCRIPT_FIELDDELIMITER +
                    FIELD_LICENSEMODULEID + handler.SQLSCRIPT_FIELDDELIMITER +
                    FIELD_LICENSEPRODUCTACTIVATIONKEY + handler.SQLSCRIPT_FIELDDELIMITER +
                    FIELD_LICENSEPRODUCTACTIVATIONDATE + handler.SQLSCRIPT_FIELDDELIMITER +
                    FIELD_LICENSEPRODUCTCONFIRMATIONCODE + handler.SQLSCRIPT_FIELDDELIMITER +
                    FIELD_LICENSEEDITIONPACKAGE + handler.SQLSCRIPT_FIELDDELIMITER +
                    FIELD_LICENSEEDITIONACTIVATIONKEY + handler.SQLSCRIPT_FIELDDELIMITER +
                    FIELD_LICENSEEDITIONACTIVATIONDATE + handler.SQLSCRIPT_FIELDDELIMITER +
                    FIELD_LICENSEEDITIONCONFIRMATIONCODE + handler.SQLSCRIPT_FIELDDELIMITER +
                    FIELD_LICENSEEDITIONUPGRADEPACKAGE + handler.SQLSCRIPT_FIELDDELIMITER +
                    FIELD_LICENSEEDITIONUPGRADEACTIVATIONKEY + handler.SQLSCRIPT_FIELDDELIMITER +
                    FIELD_LICENSEEDITIONUPGRADEACTIVATIONDATE + handler.SQLSCRIPT_FIELDDELIMITER +
                    FIELD_LICENSEEDITIONUPGRADECONFIRMATIONCODE + handler.SQLSCRIPT_FIELDDELIMITER +
                    FIELD_LICENSESERVICEAGREEMENTPACKAGE + handler.SQLSCRIPT_FIELDDELIMITER +
                    FIELD_LICENSESERVICEAGREEMENTACTIVATIONKEY + handler.SQLSCRIPT_FIELDDELIMITER +
                    FIELD_LICENSESERVICEAGREEMENTACTIVATIONDATE + handler.SQLSCRIPT_FIELDDELIMITER +
                    FIELD_LICENSESERVICEAGREEMENTCONFIRMATIONCODE + handler.SQLSCRIPT_FIELDDELIMITER +
                    FIELD_LICENSESPECIALEDITIONNAME + handler.SQLSCRIPT_FIELDDELIMITER +
                    FIELD_LICENSESPECIALEDITIONIDLIST + handler.SQLSCRIPT_FIELDDELIMITER +

                    FIELD_LICENSEISDELETED +
                    " " +

                    handler.SQLSCRIPT_FROM + TABLE_NAME + " ";

        handler = null;
        return strSQLAll;
    }

    /// <summary>
    /// Appends one row per LICENSE element found at any depth, since the XPath starts with '//'. An
    /// empty string returns the table untouched without parsing, while malformed XML makes LoadXml
    /// throw to the caller.
    /// </summary>
    private DataTable getDataTable(DataTable dataTable, string fileXML, int id)
    {
        //get dataSource from path; add data to rows
        if (fileXML != "")
        {        
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();

            XmlDocument myXmlDocument1 = new XmlDocument();
            myXmlDocument1.LoadXml(fileXML);
        
            XmlNodeList myNodeList = myXmlDocument1.SelectNodes("//" + TABLE_NAME);

            // Numbering restarts at 1 on every call and counts only included elements, so with
            // three elements where the second is filtered out, the rows get LICENSEID 1 and 2.
            int licenseCounter = 1;
            bool include = false;                    
            for (int i = 0; i < myNodeList.Count; i++) 
            {
                XmlNode myNode = myNodeList[i];  
                // With the sentinel every element is included and MODULEID is not examined at this
                // point.
                if (id == unspecificID) {
                    include = true;
                } else {
                    // A non-numeric MODULEID excludes the element instead of letting Convert
                    // throw; the attribute itself must be present, because Value is read from it
                    // directly.
                    if (isNumber(myNode.Attributes[FIELD_LICENSEMODULEID].Value)) {
                        if (Convert.ToInt32(myNode.Attributes[FIELD_LICENSEMODULEID].Value) == id) {
                            include = true;
                        }
                    }
                }

                if (include) {
                    dataTable = addRow(dataTable, myNode, licenseCounter);
                    licenseCounter++;
                }
                // Reset for each element so a match does not carry over to the next one.
                include = false;
            }

            myXmlDocument1 = null;
            myNodeList = null;

            handler = null;
        }

        return dataTable;
    }
            
    /// <summary>
    /// Every attribute except the two special-edition ones must be present, since each Value is
    /// read directly. Package numbers go through ConvertStringToInt and dates through
    /// ConvertStringToDateTime, while keys and codes are copied as strings.
    /// </summary>
    private DataTable addRow(DataTable dataTable, XmlNode node, int licenseCounter)
    {
        easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();

        DataRow newRow;
        newRow = dataTable.NewRow();

        newRow[FIELD_LICENSEID] = licenseCounter;
        newRow[FIELD_LICENSEMODULEID] = handler.ConvertStringToInt(node.Attributes[FIELD_LICENSEMODULEID].Value);
        newRow[FIELD_LICENSEPRODUCTACTIVATIONKEY] = node.Attributes[FIELD_LICENSEPRODUCTACTIVATIONKEY].Value;
        newRow[FIELD_LICENSEPRODUCTACTIVATIONDATE] = handler.ConvertStringToDateTime(node.Attributes[FIELD_LICENSEPRODUCTACTIVATIONDATE].Value);
        newRow[FIELD_LICENSEPRODUCTCONFIRMATIONCODE] = node.Attributes[FIELD_LICENSEPRODUCTCONFIRMATIONCODE].Value;
        newRow[FIELD_LICENSEEDITIONPACKAGE] = handler.ConvertStringToInt(node.Attributes[FIELD_LICENSEEDITIONPACKAGE].Value);
        newRow[FIELD_LICENSEEDITIONACTIVATIONKEY] = node.Attributes[FIELD_LICENSEEDITIONACTIVATIONKEY].Value;
        newRow[FIELD_LICENSEEDITIONACTIVATIONDATE] = handler.ConvertStringToDateTime(node.Attributes[FIELD_LICENSEEDITIONACTIVATIONDATE].Value);
        newRow[FIELD_LICENSEEDITIONCONFIRMATIONCODE] = node.Attributes[FIELD_LICENSEEDITIONCONFIRMATIONCODE].Value;
        newRow[FIELD_LICENSEEDITIONUPGRADEPACKAGE] = handler.ConvertStringToInt(node.Attributes[FIELD_LICENSEEDITIONUPGRADEPACKAGE].Value);
        newRow[FIELD_LICENSEEDITIONUPGRADEACTIVATIONKEY] = node.Attributes[FIELD_LICENSEEDITIONUPGRADEACTIVATIONKEY].Value;
        newRow[FIELD_LICENSEEDITIONUPGRADEACTIVATIONDATE] = handler.ConvertStringToDateTime(node.Attributes[FIELD_LICENSEEDITIONUPGRADEACTIVATIONDATE].Value);
        newRow[FIELD_LICENSEEDITIONUPGRADECONFIRMATIONCODE] = node.Attributes[FIELD_LICENSEEDITIONUPGRADECONFIRMATIONCODE].Value;
        newRow[FIELD_LICENSESERVICEAGREEMENTPACKAGE] = handler.ConvertStringToInt(node.Attributes[FIELD_LICENSESERVICEAGREEMENTPACKAGE].Value);
        newRow[FIELD_LICENSESERVICEAGREEMENTACTIVATIONKEY] = node.Attributes[FIELD_LICENSESERVICEAGREEMENTACTIVATIONKEY].Value;
        newRow[FIELD_LICENSESERVICEAGREEMENTACTIVATIONDATE] = handler.ConvertStringToDateTime(node.Attributes[FIELD_LICENSESERVICEAGREEMENTACTIVATIONDATE].Value);
        newRow[FIELD_LICENSESERVICEAGREEMENTCONFIRMATIONCODE] = node.Attributes[FIELD_LICENSESERVICEAGREEMENTCONFIRMATIONCODE].Value;

        // The special-edition attributes act as a pair: when SPECIALEDITIONNAME is absent both
        // columns keep their defaults, and when it is present SPECIALEDITIONIDLIST must be there
        // too.
        if (node.Attributes[FIELD_LICENSESPECIALEDITIONNAME] != null) {
            newRow[FIELD_LICENSESPECIALEDITIONNAME] = node.Attributes[FIELD_LICENSESPECIALEDITIONNAME].Value;
            newRow[FIELD_LICENSESPECIALEDITIONIDLIST] = node.Attributes[FIELD_LICENSESPECIALEDITIONIDLIST].Value;
        }

        // Rows from the file are always marked not deleted.
        newRow[FIELD_LICENSEISDELETED] = false;
        // The row enters as Added; Load's AcceptChanges afterwards turns it into Unchanged.
        dataTable.Rows.Add(newRow);

        handler = null;
        return dataTable;
    }

    /// <summary>
    /// Hands currentDataTable to UserLicenses and returns its result; the table is passed as is,
    /// including null if nothing has been loaded or set.
    /// </summary>
    public bool Save()
    {
        bool isSaved = false;

        UserLicenses licenseFile = new UserLicenses();
        isSaved = licenseFile.Save(currentDataTable);
        licenseFile = null;
        return isSaved;
    }

    public bool Save(DataTable dataTable)
    {
        bool isSaved = false;

        currentDataTable = dataTable;
        isSaved = Save();
        return isSaved;
    }

    /// <summary>
    /// Delegates with empty strings for the special-edition name and id list. The row goes into
    /// currentDataTable, so that table must already be loaded or set, or the result is false.
    /// </summary>
    public bool Add(int licensemoduleid, string licenseproductactivationkey, DateTime licenseproductactivationdate, string licenseproductconfirmationcode, int licenseeditionpackageid, string licenseeditionactivationkey, DateTime licenseeditionactivationdate, string licenseeditionconfirmationcode, int licenseserviceagreementpackageid, string licenseserviceagreementactivationkey, DateTime licenseserviceagreementactivationdate, string licenseserviceagreementconfirmationcode, int licenseeditionupgradepackageid, string licenseeditionupgradeactivationkey, DateTime licenseeditionupgradeactivationdate, string licenseeditionupgradeconfirmationcode)
    {
        bool isAdded = false;

        string specialeditionname = "";
        string specialeditionidlist = "";

        isAdded = Add(licensemoduleid, licenseproductactivationkey, licenseproductactivationdate, licenseproductconfirmationcode, licenseeditionpackageid, licenseeditionactivationkey, licenseeditionactivationdate, licenseeditionconfirmationcode, licenseserviceagreementpackageid, licenseserviceagreementactivationkey, licenseserviceagreementactivationdate, licenseserviceagreementconfirmationcode, licenseeditionupgradepackageid, licenseeditionupgradeactivationkey, licenseeditionupgradeactivationdate, licenseeditionupgradeconfirmationcode, specialeditionname, specialeditionidlist);

        return isAdded;
    }

    /// <summary>
    /// Sets currentDataTable to the given table before adding, so later calls without a table also
    /// use it.
    /// </summary>
    public bool Add(DataTable dataTable, int licensemoduleid, string licenseproductactivationkey, DateTime licenseproductactivationdate, string licenseproductconfirmationcode, int licenseeditionpackageid, string licenseeditionactivationkey, DateTime licenseeditionactivationdate, string licenseeditionconfirmationcode, int licenseserviceagreementpackageid, string licenseserviceagreementactivationkey, DateTime licenseserviceagreementactivationdate, string licenseserviceagreementconfirmationcode, int licenseeditionupgradepackageid, string licenseeditionupgradeactivationkey, DateTime licenseeditionupgradeactivationdate, string licenseeditionupgradeconfirmationcode)
    {
        bool isAdded = false;

        string specialeditionname = "";
        string specialeditionidlist = "";

        currentDataTable = dataTable;
        isAdded = Add(licensemoduleid, licenseproductactivationkey, licenseproductactivationdate, licenseproductconfirmationcode, licenseeditionpackageid, licenseeditionactivationkey, licenseeditionactivationdate, licenseeditionconfirmationcode, licenseserviceagreementpackageid, licenseserviceagreementactivationkey, licenseserviceagreementactivationdate, licenseserviceagreementconfirmationcode, licenseeditionupgradepackageid, licenseeditionupgradeactivationkey, licenseeditionupgradeactivationdate, licenseeditionupgradeconfirmationcode, specialeditionname, specialeditionidlist);

        return isAdded;
    }

    public bool Add(DataTable dataTable, int licensemoduleid, string licenseproductactivationkey, DateTime licenseproductactivationdate, string licenseproductconfirmationcode, int licenseeditionpackageid, string licenseeditionactivationkey, DateTime licenseeditionactivationdate, string licenseeditionconfirmationcode, int licenseserviceagreementpackageid, string licenseserviceagreementactivationkey, DateTime licenseserviceagreementactivationdate, string licenseserviceagreementconfirmationcode, int licenseeditionupgradepackageid, string licenseeditionupgradeactivationkey, DateTime licenseeditionupgradeactivationdate, string licenseeditionupgradeconfirmationcode, string specialeditionname, string specialeditionidlist)
    {
        bool isAdded = false;

        currentDataTable = dataTable;
        isAdded = Add(licensemoduleid, licenseproductactivationkey, licenseproductactivationdate, licenseproductconfirmationcode, licenseeditionpackageid, licenseeditionactivationkey, licenseeditionactivationdate, licenseeditionconfirmationcode, licenseserviceagreementpackageid, licenseserviceagreementactivationkey, licenseserviceagreementactivationdate, licenseserviceagreementconfirmationcode, licenseeditionupgradepackageid, licenseeditionupgradeactivationkey, licenseeditionupgradeactivationdate, licenseeditionupgradeconfirmationcode, specialeditionname, specialeditionidlist);

        return isAdded;
    }

    /// <summary>
    /// Returns false when currentDataTable is null. Each value is written only if the table has
    /// that column, so a table with fewer columns still accepts the row. Service agreement values
    /// come before edition upgrade values here, the reverse of the order in the second Change
    /// overload.
    /// </summary>
    public bool Add(int licensemoduleid, string licenseproductactivationkey, DateTime licenseproductactivationdate, string licenseproductconfirmationcode, int licenseeditionpackageid, string licenseeditionactivationkey, DateTime licenseeditionactivationdate, string licenseeditionconfirmationcode, int licenseserviceagreementpackageid, string licenseserviceagreementactivationkey, DateTime licenseserviceagreementactivationdate, string licenseserviceagreementconfirmationcode, int licenseeditionupgradepackageid, string licenseeditionupgradeactivationkey, DateTime licenseeditionupgradeactivationdate, string licenseeditionupgradeconfirmationcode, string specialeditionname, string specialeditionidlist)
    {
        bool isAdded = false;
        if (currentDataTable != null)
        {
            DataRow newRow = currentDataTable.NewRow();

            if (currentDataTable.Columns.Contains(FIELD_LICENSEID))
            {
                // GetNextID runs before the new row is added; for non-deleted LICENSEIDs 1, 2 and
                // 5, the new row gets 6.
                newRow[FIELD_LICENSEID] = GetNextID(currentDataTable);
            }

            if (currentDataTable.Columns.Contains(FIELD_LICENSEMODULEID))
            {
                newRow[FIELD_LICENSEMODULEID] = licensemoduleid;
            }

            if (currentDataTable.Columns.Contains(FIELD_LICENSEPRODUCTACTIVATIONKEY))
            {
                newRow[FIELD_LICENSEPRODUCTACTIVATIONKEY] = licenseproductactivationkey;
            }

            if (currentDataTable.Columns.Contains(FIELD_LICENSEPRODUCTACTIVATIONDATE))
            {
                newRow[FIELD_LICENSEPRODUCTACTIVATIONDATE] = licenseproductactivationdate;
            }

            if (currentDataTable.Columns.Contains(FIELD_LICENSEPRODUCTCONFIRMATIONCODE))
            {
                newRow[FIELD_LICENSEPRODUCTCONFIRMATIONCODE] = licenseproductconfirmationcode;
            }

            if (currentDataTable.Columns.Contains(FIELD_LICENSEEDITIONPACKAGE))
            {
                newRow[FIELD_LICENSEEDITIONPACKAGE] = licenseeditionpackageid;
            }

            if (currentDataTable.Columns.Contains(FIELD_LICENSEEDITIONACTIVATIONKEY))
            {
                newRow[FIELD_LICENSEEDITIONACTIVATIONKEY] = licenseeditionactivationkey;
            }

            if (currentDataTable.Columns.Contains(FIELD_LICENSEEDITIONACTIVATIONDATE))
            {
                newRow[FIELD_LICENSEEDITIONACTIVATIONDATE] = licenseeditionactivationdate;
            }

            if (currentDataTable.Columns.Contains(FIELD_LICENSEEDITIONCONFIRMATIONCODE))
            {
                newRow[FIELD_LICENSEEDITIONCONFIRMATIONCODE] = licenseeditionconfirmationcode;
            }
            
            if (currentDataTable.Columns.Contains(FIELD_LICENSESERVICEAGREEMENTPACKAGE))
            {
                newRow[FIELD_LICENSESERVICEAGREEMENTPACKAGE] = licenseserviceagreementpackageid;
            }

            if (currentDataTable.Columns.Contains(FIELD_LICENSESERVICEAGREEMENTACTIVATIONKEY))
            {
                newRow[FIELD_LICENSESERVICEAGREEMENTACTIVATIONKEY] = licenseserviceagreementactivationkey;
            }

            if (currentDataTable.Columns.Contains(FIELD_LICENSESERVICEAGREEMENTACTIVATIONDATE))
            {
                newRow[FIELD_LICENSESERVICEAGREEMENTACTIVATIONDATE] = licenseserviceagreementactivationdate;
            }

            if (currentDataTable.Columns.Contains(FIELD_LICENSESERVICEAGREEMENTCONFIRMATIONCODE))
            {
                newRow[FIELD_LICENSESERVICEAGREEMENTCONFIRMATIONCODE] = licenseserviceagreementconfirmationcode;
            }

            if (currentDataTable.Columns.Contains(FIELD_LICENSEEDITIONUPGRADEPACKAGE))
            {
                newRow[FIELD_LICENSEEDITIONUPGRADEPACKAGE] = licenseeditionupgradepackageid;
            }

            if (currentDataTable.Columns.Contains(FIELD_LICENSEEDITIONUPGRADEACTIVATIONKEY))
            {
                newRow[FIELD_LICENSEEDITIONUPGRADEACTIVATIONKEY] = licenseeditionupgradeactivationkey;
            }

            if (currentDataTable.Columns.Contains(FIELD_LICENSEEDITIONUPGRADEACTIVATIONDATE))
            {
                newRow[FIELD_LICENSEEDITIONUPGRADEACTIVATIONDATE] = licenseeditionupgradeactivationdate;
            }

            if (currentDataTable.Columns.Contains(FIELD_LICENSEEDITIONUPGRADECONFIRMATIONCODE))
            {
                newRow[FIELD_LICENSEEDITIONUPGRADECONFIRMATIONCODE] = licenseeditionupgradeconfirmationcode;
            }

            if (currentDataTable.Columns.Contains(FIELD_LICENSESPECIALEDITIONNAME))
            {
                newRow[FIELD_LICENSESPECIALEDITIONNAME] = specialeditionname;
            }

            if (currentDataTable.Columns.Contains(FIELD_LICENSESPECIALEDITIONIDLIST))
            {
                newRow[FIELD_LICENSESPECIALEDITIONIDLIST] = specialeditionidlist;
            }

            // Rows.Add can throw, for example on a constraint of the table. The exception becomes
            // a false result and the row stays out of the table.
            try
            {
                // add row into table
                currentDataTable.Rows.Add(newRow);
                isAdded = true;

            }
            catch (Exception)
            {
                // The license was not added
                isAdded = false;
            }
        }

        return isAdded;
    }

    /// <summary>
    /// Takes service agreement values before edition upgrade values, like Add, but passes them on
    /// in the order the other Change overload expects, edition upgrade first. Keep both orders in
    /// step when editing either signature.
    /// </summary>
    public bool Change(DataTable dataTable, int licenseid, int licensemoduleid, string licenseproductactivationkey, DateTime licenseproductactivationdate, string licenseproductconfirmationcode, int licenseeditionpackageid, string licenseeditionactivationkey, DateTime licenseeditionactivationdate, string licenseeditionconfirmationcode, int licenseserviceagreementpackageid, string licenseserviceagreementactivationkey, DateTime licenseserviceagreementactivationdate, string licenseserviceagreementconfirmationcode, int licenseeditionupgradepackageid, string licenseeditionupgradeactivationkey, DateTime licenseeditionupgradeactivationdate, string licenseeditionupgradeconfirmationcode, string specialeditionname, string specialeditionidlist)
    {
        bool isChanged = false;

        currentDataTable = dataTable;
        isChanged = Change(licenseid, licensemoduleid, licenseproductactivationkey, licenseproductactivationdate, licenseproductconfirmationcode, licenseeditionpackageid, licenseeditionactivationkey, licenseeditionactivationdate, licenseeditionconfirmationcode, licenseeditionupgradepackageid, licenseeditionupgradeactivationkey, licenseeditionupgradeactivationdate, licenseeditionupgradeconfirmationcode, licenseserviceagreementpackageid, licenseserviceagreementactivationkey, licenseserviceagreementactivationdate, licenseserviceagreementconfirmationcode, specialeditionname, specialeditionidlist);

        return isChanged;
    }

    /// <summary>
    /// Finds the row by LICENSEID and writes each field in turn through the handler's SetField. The
    /// chain stops at the first SetField that returns false: fields already set stay changed and
    /// later ones are skipped, so a false result can mean a partly updated row. Returns false when
    /// no row has the id.
    /// </summary>
    public bool Change(int licenseid, int licensemoduleid, string licenseproductactivationkey, DateTime licenseproductactivationdate, string licenseproductconfirmationcode, int licenseeditionpackageid, string licenseeditionactivationkey, DateTime licenseeditionactivationdate, string licenseeditionconfirmationcode, int licenseeditionupgradepackageid, string licenseeditionupgradeactivationkey, DateTime licenseeditionupgradeactivationdate, string licenseeditionupgradeconfirmationcode, int licenseserviceagreementpackageid, string licenseserviceagreementactivationkey, DateTime licenseserviceagreementactivationdate, string licenseserviceagreementconfirmationcode, string specialeditionname, string specialeditionidlist)
    {
        bool isChanged = false;

        // Find loads currentDataTable through Load() if it is still null, so calling Change first
        // reads the file and the database.
        DataRow row = Find(licenseid);
        if (row != null)
        {
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();

            // The module id goes first; if it fails, no other field is attempted.
            isChanged = handler.SetField(currentDataTable, row, FIELD_LICENSEMODULEID, licensemoduleid);

            if (isChanged) { isChanged = handler.SetField(currentDataTable, row, FIELD_LICENSEPRODUCTACTIVATIONKEY, licenseproductactivationkey); }
            if (isChanged) { isChanged = handler.SetField(currentDataTable, row, FIELD_LICENSEPRODUCTACTIVATIONDATE, licenseproductactivationdate); }
            if (isChanged) { isChanged = handler.SetField(currentDataTable, row, FIELD_LICENSEPRODUCTCONFIRMATIONCODE, licenseproductconfirmationcode); }

            if (isChanged) { isChanged = handler.SetField(currentDataTable, row, FIELD_LICENSEEDITIONPACKAGE, licenseeditionpackageid); }
            if (isChanged) { isChanged = handler.SetField(currentDataTable, row, FIELD_LICENSEEDITIONACTIVATIONKEY, licenseeditionactivationkey); }
            if (isChanged) { isChanged = handler.SetField(currentDataTable, row, FIELD_LICENSEEDITIONACTIVATIONDATE, licenseeditionactivationdate); }
            if (isChanged) { isChanged = handler.SetField(currentDataTable, row, FIELD_LICENSEEDITIONCONFIRMATIONCODE, licenseeditionconfirmationcode); }

            if (isChanged) { isChanged = handler.SetField(currentDataTable, row, FIELD_LICENSEEDITIONUPGRADEPACKAGE, licenseeditionupgradepackageid); }
            if (isChanged) { isChanged = handler.SetField(currentDataTable, row, FIELD_LICENSEEDITIONUPGRADEACTIVATIONKEY, licenseeditionupgradeactivationkey); }
            if (isChanged) { isChanged = handler.SetField(currentDataTable, row, FIELD_LICENSEEDITIONUPGRADEACTIVATIONDATE, licenseeditionupgradeactivationdate); }
            if (isChanged) { isChanged = handler.SetField(currentDataTable, row, FIELD_LICENSEEDITIONUPGRADECONFIRMATIONCODE, licenseeditionupgradeconfirmationcode); }

            if (isChanged) { isChanged = handler.SetField(currentDataTable, row, FIELD_LICENSESERVICEAGREEMENTPACKAGE, licenseserviceagreementpackageid); }
            if (isChanged) { isChanged = handler.SetField(currentDataTable, row, FIELD_LICENSESERVICEAGREEMENTACTIVATIONKEY, licenseserviceagreementactivationkey); }
            if (isChanged) { isChanged = handler.SetField(currentDataTable, row, FIELD_LICENSESERVICEAGREEMENTACTIVATIONDATE, licenseserviceagreementactivationdate); }
            if (isChanged) { isChanged = handler.SetField(currentDataTable, row, FIELD_LICENSESERVICEAGREEMENTCONFIRMATIONCODE, licenseserviceagreementconfirmationcode); }

            if (isChanged) { isChanged = handler.SetField(currentDataTable, row, FIELD_LICENSESPECIALEDITIONNAME, specialeditionname); }
            if (isChanged) { isChanged = handler.SetField(currentDataTable, row, FIELD_LICENSESPECIALEDITIONIDLIST, specialeditionidlist); }        

            handler = null;
        }

        return isChanged;
    }

    /// <summary>
    /// Replaces currentDataTable with the given table, which stays in place for later calls.
    /// </summary>
    public DataRow Find(DataTable dataTable, int id)
    {
        currentDataTable = dataTable;
        DataRow row = Find(id);
        return row;
    }

    /// <summary>
    /// When no table is set, Load() fills it with all licences. A table without a LICENSEID column
    /// yields null rather than an error. Select takes a filter such as "LICENSEID = 3"; when
    /// several rows share the id, the first match is returned.
    /// </summary>
    public DataRow Find(int id)
    {
        DataRow row = null;
        if (currentDataTable == null)
        {
            currentDataTable = Load();
        }

        if (currentDataTable.Columns.Contains(FIELD_LICENSEID))
        {
            DataRow[] rows = currentDataTable.Select(FIELD_LICENSEID + " = " + id);
            if (rows.Length > 0)
            {
                row = rows[0];
            }
        }
        return row;

    }

    public DataRow FindByModule(DataTable dataTable, int moduleid)
    {
        currentDataTable = dataTable;
        DataRow row = FindByModule(moduleid);
        return row;
    }

    public DataRow FindByModule(int moduleid)
    {
        DataRow row = null;
        if (currentDataTable == null)
        {
            // When no table is set, only this module's licences are loaded, so currentDataTable
            // then holds that subset rather than all licences.
            currentDataTable = LoadByModule(moduleid);
        }
        if (currentDataTable.Columns.Contains(FIELD_LICENSEMODULEID))
        {
            // Returns the first row for the module; a module with several licences yields only one
            // of them.
            DataRow[] rows = currentDataTable.Select(FIELD_LICENSEMODULEID + " = " + moduleid);
            if (rows.Length > 0)
            {
                row = rows[0];
            }
        }
        return row;
    }

    /// <summary>
    /// True when Find returns a row; as with Find, the first call may load the table.
    /// </summary>
    public bool Exists(int id)
    {
        bool isFound = false;

        DataRow row = Find(id);
        if (row != null)
        {
            isFound = true;
        }

        return isFound;
    }

    /// <summary>
    /// Returns false when no row has the id. Package 1 never expires; package 2 allows 720 days
    /// from the service agreement activation date and any other package 365. For example, an
    /// activation 400 days ago is expired under package 3 (400 &gt; 365) but not under package 2
    /// (400 ≤ 720).
    /// </summary>
    public bool IsExpired(int id)
    {
        bool isExpired = false;

        DataRow row = Find(id);
        if (row != null)
        {
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();

            // Read through ToString, so a DBNull package becomes an empty string and
            // Convert.ToInt32 throws.
            int licenseserviceagreementpackageid = Convert.ToInt32(row[FIELD_LICENSESERVICEAGREEMENTPACKAGE].ToString());

            if (licenseserviceagreementpackageid == 1)
            {
                isExpired = false;
            }
            else
            {
                DateTime serviceagreementActivationdate = Convert.ToDateTime(row[FIELD_LICENSESERVICEAGREEMENTACTIVATIONDATE].ToString());

                // TimeSpan.Days counts whole days and truncates, so 365 days and 23 hours counts
                // as 365. An activation date later than now gives a negative count, which is never
                // expired.
                int elapsedDays = System.DateTime.Now.Subtract(serviceagreementActivationdate).Days;
                int daysAllowed = 365;
                if (licenseserviceagreementpackageid == 2)
                {
                    daysAllowed = 720;
                }

                // The limit day itself is still valid: exactly 365 elapsed days under the default
                // package is not expired.
                if (elapsedDays <= daysAllowed)
                {
                    isExpired = false;
                }
                else
                {
                    isExpired = true;
                }
            }
        }

        return isExpired;
    }

    /// <summary>
    /// The parameter hides the field of the same name, so any table can be numbered. An empty
    /// table, or one with only deleted rows, gives 1.
    /// </summary>
    public int GetNextID(DataTable currentDataTable)
    {
        int maxid = 0;
        foreach (DataRow blah in currentDataTable.Rows)
        {
            // Deleted rows are skipped because reading a column of a row in Deleted state throws.
            // Their ids can therefore be handed out again: with rows 1, 2 and 3 where 3 is
            // deleted, the next id is 3.
            if (blah.RowState != DataRowState.Deleted)
            {
                // Every non-deleted row needs a LICENSEID that converts to an int; a DBNull value
                // becomes an empty string and makes Convert throw.
                maxid = Math.Max(maxid, Convert.ToInt32(blah[FIELD_LICENSEID].ToString()));
            }
        }
        int nextid = maxid + 1;

        return nextid;
    }


    #region Administrative Functions

    // (note:  not for customer use):  seeks the applicable
    // user-specific 'unlock' file:
    public string GetFilePath()
    {
        // A fresh Config_System is created and loaded here; the config_System field given to the
        // constructors plays no part in choosing the path.
        Config_System config = new Config_System();
        bool configLoaded = config.Load();
        // First candidate: the user's Personal folder with a trailing backslash, joined to the
        // name from GetFileName.
        string file = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\";

        string userFilename = GetFileName(config.File_UserLicense);

        // If the per-user file is missing, the configured user-data directory and the plain
        // configured file name are used instead. That directory is joined by plain concatenation,
        // so its value must already end with a separator.
        if (!fileExists(file + userFilename)) 
        {
            file = config.Directory_UserData;
            userFilename = config.File_UserLicense;
        }

        config = null;
        return file + userFilename;
    }

    /// <summary>
    /// Returns an empty string for a null or empty name and for a name with no dot. Otherwise it
    /// splits at the first dot, so "lic.user.xml" keeps ".user.xml" as the extension. It then joins
    /// the base, an underscore and the first user's name, encrypts that text and appends the
    /// extension.
    /// </summary>
    public string GetFileName(string defaultFileName)
    {
        string newFileName = "";

        // add username to config.File_UserLicense:
        if (!string.IsNullOrEmpty(defaultFileName))
        {

            int charPos = defaultFileName.IndexOf(".");

            if (charPos >= 0 && charPos < defaultFileName.Length)
            {
                string fileext = defaultFileName.Substring(charPos);
                string filename = defaultFileName.Substring(0, charPos);
                string userName = getUserName();
                // For example, default name "license.xml" and user name "user1" encrypt
                // "license_user1" and then add ".xml".
                newFileName = encrypt(filename + "_" + userName) + fileext;

                // remove the characters that I/O doesn't like:
                newFileName = newFileName.Replace("/", "fslash");
                // Both slashes are replaced because GetFilePath joins this name onto a folder
                // path, where either one would be read as a directory separator.
                newFileName = newFileName.Replace("\\", "bslash");
            }
        }

        return newFileName;
    }

    /// <summary>
    /// Takes the user name from the first row Users.Load returns, or an empty string when there are
    /// no rows; the text to encrypt then ends in a bare underscore.
    /// </summary>
    private string getUserName() {
        string strReturn = "";
        Users users = new Users();
        DataTable dataTable = users.Load();
        if (dataTable.Rows.Count > 0) {
            strReturn = dataTable.Rows[0][users.FIELD_USERNAME].ToString();
        }
        dataTable = null;
        users = null;

        return strReturn;
    }

    private bool fileExists(string filePath) 
    {
        bool isFound = false;

        QuanoLix.easySuite.Controllers.IOFunctions.FileFunctions fileFunctions = new QuanoLix.easySuite.Controllers.IOFunctions.FileFunctions();
        isFound = fileFunctions.IsExistingFile(filePath);
        fileFunctions = null;

        return isFound;
    }

    /// <summary>
    /// The text goes to SecureFileText through its "Text" indexer, and the result is read back
    /// through ToString. GetFileName relies on that result, after slash replacement, being usable
    /// as a file name.
    /// </summary>
    private string encrypt(string strText)
    {
        QuanoLix.easySuite.IOFunctions.EncryptDecrypt.SecureFileText encryptor = new QuanoLix.easySuite.IOFunctions.EncryptDecrypt.SecureFileText();
        encryptor["Text"] = strText;
        string text = encryptor.ToString();
        encryptor = null;

        return text; // encrypted filename
    }

    // Validates a string to see if its a valid number:
    public bool isNumber(string strNumber)
    {
        // Accepts any string Convert.ToInt32 can parse within the Int32 range. "12" passes, while
        // "abc" or "3000000000", which overflows, fail. A null string converts to 0 and so counts
        // as a number.
        try
        {
            int thisNum = System.Convert.ToInt32(strNumber);
            return true;
        }
        catch
        {
            return false;
        }
    }

    #endregion


    #endregion
}
}
