/*
 * Website records are read and edited through one shared DataTable, currentDataTable. Each Load
 * overload fetches rows through easyWebsitesSystemUserDAO_Handler, passes them through the
 * matching UserWebsites method, then stores the result with all rows accepted. Find, Add, Change
 * and Remove work on that table in memory. They first load it themselves when it is missing or
 * blank, and Save hands it to UserWebsites. The overloads that take a DataTable first replace
 * currentDataTable with the caller's table, so every later call on the instance sees that table.
 * Remove marks rows as deleted instead of taking them out, and GetNextID keeps its last id in
 * nextID between calls.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.IOFunctions;

namespace QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO
{
	/// <summary>
	/// Instances carry state between calls: currentDataTable and nextID persist, so the order of
	/// Load, Find, Add and Save calls on one object decides which rows each call sees.
	/// </summary>
	public class Websites
	{
		#region Public Member Variables
		/// <summary>
		/// Passed to the handler on each fetch and then set again as the TableName of the returned
		/// table, so callers see the same table name whichever query filled it.
		/// </summary>
		public readonly string TABLE_NAME = "WEBSITE";
		public readonly string PLURAL_TABLE_NAME = "WEBSITES";
        public readonly string CATEGORYITEM_TABLE_NAME = "CATEGORYITEM";
        public readonly string MODULEITEMCATEGORYITEM_TABLE_NAME = "MODULEITEMCATEGORYITEM";
        /// <summary>
        /// Holds the same text as TABLE_NAME; the select scripts use it to qualify WEBSITE columns
        /// in the select list, while TABLE_NAME qualifies them in the FROM and join conditions.
        /// </summary>
        public readonly string WEBSITE_TABLE_NAME = "WEBSITE";
        public readonly string KEYWORD_TABLE_NAME = "KEYWORD";
        public readonly string MODULEITEMKEYWORD_TABLE_NAME = "MODULEITEMKEYWORD";
        public readonly string RATING_TABLE_NAME = "RATING";

        /// <summary>
        /// The working table shared by the methods below: Load overloads replace it with their
        /// latest fetch, the DataTable-taking overloads replace it with the caller's table,
        /// Find/Add/Change/Remove read and edit it, and Save sends it on.
        /// </summary>
        public DataTable currentDataTable;
		#endregion

		#region Private Member Variables
        /// <summary>
        /// Column names used both in the generated SQL text and in DataRow indexers and Select
        /// filters, so they must match the column names of the table that UserWebsites returns.
        /// </summary>
        public readonly string FIELD_WEBSITEID = "WEBSITEID";
        public readonly string FIELD_WEBSITECATEGORYITEMID = "WEBSITECATEGORYITEMID";
        public readonly string FIELD_WEBSITENAME = "WEBSITENAME";
        public readonly string FIELD_WEBSITEURL = "WEBSITEURL";
        public readonly string FIELD_WEBSITEDESCRIPTION = "WEBSITEDESCRIPTION";
        public readonly string FIELD_WEBSITERATINGID = "WEBSITERATINGID";
        public readonly string FIELD_WEBSITEIMAGEFILENAME = "WEBSITEIMAGEFILENAME";
        public readonly string FIELD_WEBSITEEMBEDDEDIMAGE = "WEBSITEEMBEDDEDIMAGE";
        public readonly string FIELD_WEBSITELASTUPDATED = "WEBSITELASTUPDATED";
        public readonly string FIELD_WEBSITEISDELETED = "WEBSITEISDELETED";

        public readonly string FIELD_CATEGORYITEMID = "CATEGORYITEMID";
        public readonly string FIELD_CATEGORYITEMNAME = "CATEGORYITEMNAME";

        public readonly string FIELD_MODULEITEMCATEGORYITEMID = "MODULEITEMCATEGORYITEMID";
        /// <summary>
        /// Category id column of the category link table; the category script aliases it to
        /// CATEGORYITEMID, the column FindByCategoryItem(int) filters on.
        /// </summary>
        public readonly string FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID = "MODULEITEMCATEGORYITEMCATEGORYITEMID";
        /// <summary>
        /// Link-table column matched against WEBSITEID in the category join.
        /// </summary>
        public readonly string FIELD_MODULEITEMCATEGORYITEMMODULEITEMID = "MODULEITEMCATEGORYITEMMODULEITEMID";
        public readonly string FIELD_MODULEITEMCATEGORYITEMISDELETED = "MODULEITEMCATEGORYITEMISDELETED";

        public readonly string FIELD_KEYWORDID = "KEYWORDID";
        public readonly string FIELD_KEYWORDNAME = "KEYWORDNAME";

        /// <summary>
        /// Keyword id column of the keyword link table; the keyword script aliases it to KEYWORDID,
        /// and its companion below is matched against WEBSITEID in the join.
        /// </summary>
        public readonly string FIELD_MODULEITEMKEYWORDKEYWORDID = "MODULEITEMKEYWORDKEYWORDID";
        public readonly string FIELD_MODULEITEMKEYWORDMODULEITEMID = "MODULEITEMKEYWORDMODULEITEMID";

        public readonly string FIELD_RATINGID = "RATINGID";
        public readonly string FIELD_RATINGNAME = "RATINGNAME";
        public readonly string FIELD_RATINGIMAGEFILENAME = "RATINGIMAGEFILENAME";
        public readonly string FIELD_RATINGEMBEDDEDIMAGE = "RATINGEMBEDDEDIMAGE";

		/// <summary>
		/// Names passed to GetSystemDataTable together with a parameter array, or with null for
		/// SP_SELECT_ALL.
		/// </summary>
		public readonly string SP_SELECT = "WEBSITE_SELECT";
        public readonly string SP_SELECT_ALL = "WEBSITE_SELECT_ALL";
		public readonly string SP_SELECT_BYNAME = "WEBSITE_SELECT_BYNAME";
        public readonly string SP_SELECT_BYMODULE = "WEBSITE_SELECT_BYMODULE";
        public readonly string SP_SELECT_BYCATEGORYITEM = "WEBSITE_SELECT_BYCATEGORYITEM";
        public readonly string SP_SELECT_BYCATEGORYITEMANDISDELETED = "WEBSITE_SELECT_BYCATEGORYITEMANDISDELETED";
        public readonly string SP_SELECT_BYKEYWORD = "WEBSITE_SELECT_BYKEYWORD";
        public readonly string SP_SELECT_BYKEYWORDANDISDELETED = "WEBSITE_SELECT_BYKEYWORDANDISDELETED";
        public readonly string SP_SELECT_TOP = "WEBSITE_SELECT_TOP";

        public readonly string SP_INSERT = "WEBSITE_INSERT";
        public readonly string SP_UPDATE = "WEBSITE_UPDATE";
		public readonly string SP_DELETE = "WEBSITE_DELETE";

        /// <summary>
        /// Slot numbers in the OleDbParameter arrays; the Load overloads reuse WEBSITEID_INDEX (0)
        /// and WEBSITENAME_INDEX (1) for whatever parameter goes first and second, e.g. category id
        /// in slot 0 and the deleted flag in slot 1.
        /// </summary>
        public readonly int WEBSITEID_INDEX = 0;
        public readonly int WEBSITENAME_INDEX = 1;
        public readonly int RATINVALUE_INDEX = 2;
        public readonly int WEBSITEIMAGEFILENAME_INDEX = 3;
        public readonly int WEBSITEEMBEDDEDIMAGE_INDEX = 4;
        public readonly int WEBSITELASTUPDATED_INDEX = 5;
        public readonly int WEBSITEISDELETED_INDEX = 6;
        public readonly int WEBSITECHANGECODE_INDEX = 7;

        public readonly string WEBSITEID_PARAMETERNAME = "@WebsiteID";
        public readonly string WEBSITENAME_PARAMETERNAME = "@WebsiteName";
        public readonly string WEBSITEVALUE_PARAMETERNAME = "@WebsiteValue";
        public readonly string WEBSITEIMAGEFILENAME_PARAMETERNAME = "@WebsiteImageFileName";
        public readonly string WEBSITENEMBEDDEDIMAGE_PARAMETERNAME = "@WebsiteEmbeddedImage";
        public readonly string WEBSITELASTUPDATED_PARAMETERNAME = "@WebsiteLastUpdated";
        public readonly string WEBSITEISDELETED_PARAMETERNAME = "@WebsiteIsDeleted";
        public readonly string WEBSITECHANGECODE_PARAMETERNAME = "@WebsiteChangeCode";
        public readonly string MODULEWEBSITEMODULEID_PARAMETERNAME = "@ModuleWebsiteModuleID";
        public readonly string NUMBEROFROWS_PARAMETERNAME = "@NumberOfRows";
        public readonly string CATEGORYITEMID_PARAMETERNAME = "@CategoryItemID";
        public readonly string KEYWORDID_PARAMETERNAME = "@KeywordID";


        /// <summary>
        /// Last id handed out by GetNextID; 0 means not yet computed, which makes the next call
        /// seed it from the highest WEBSITEID in currentDataTable.
        /// </summary>
        private int nextID = 0;

        #endregion

		#region Constructors and Destructors
        /// <summary>
        /// Leaves currentDataTable null, so the first Find, Add, Change or Remove call loads data
        /// itself.
        /// </summary>
        public Websites()
        {
        }
		#endregion

		#region Public Methods
        /// <summary>
        /// On a non-null fetch the table passes through UserWebsites.Load, whose returned table
        /// replaces currdt and becomes currentDataTable; on a null fetch currentDataTable keeps its
        /// old value and null is returned.
        /// </summary>
        public DataTable Load()	
		{
			// System User Obtainin a DataTable Method:
			easyWebsitesSystemUserDAO_Handler sudh = new easyWebsitesSystemUserDAO_Handler();
			// The null parameter array is how this call asks for every row, with no filter value.
			DataTable currdt = sudh.GetSystemDataTable(SP_SELECT_ALL, null, TABLE_NAME);

			if (currdt != null)
			{
			    UserWebsites uws = new UserWebsites();
				currdt = uws.Load(currdt);
				// The name is set on the table UserWebsites returned, so it holds even if that is
				// a different object from the one fetched.
				currdt.TableName = TABLE_NAME;
				currentDataTable = currdt;
				// AcceptChanges marks every loaded row Unchanged, so the only pending row states
				// afterwards come from later Add, Change and Remove edits.
				currentDataTable.AcceptChanges();
			    uws = null;
			}
			sudh = null;

			return currdt;
		} //Load()

        /// <summary>
        /// Fetches with the id as the single parameter and passes the id on to UserWebsites.Load;
        /// because currentDataTable is replaced, a later Find for another id searches only these
        /// rows.
        /// </summary>
        public DataTable Load(int id)
        {
			easyWebsitesSystemUserDAO_Handler sudh = new easyWebsitesSystemUserDAO_Handler();
			OleDbParameter[] param = new OleDbParameter[1];
			OleDbParameter paramID = new OleDbParameter(WEBSITEID_PARAMETERNAME, id);
			param[WEBSITEID_INDEX] = paramID;
			DataTable currdt = sudh.GetSystemDataTable(SP_SELECT, param, TABLE_NAME);
			if (currdt != null)
			{
			    UserWebsites uws = new UserWebsites();
				currdt = uws.Load(currdt, id);
				currdt.TableName = TABLE_NAME;
                currentDataTable = currdt;
				currentDataTable.AcceptChanges();
			    uws = null;
			}
			sudh = null;

			return currdt;
        } //Load()

        /// <summary>
        /// The bound parameter holds the name as reformatted by FormatStringForSave, while
        /// UserWebsites.Load receives the name exactly as given.
        /// </summary>
        public DataTable Load(string name)
        {
			easyWebsitesSystemUserDAO_Handler sudh = new easyWebsitesSystemUserDAO_Handler();
			CommonFormatFunctions cff = new CommonFormatFunctions();
			OleDbParameter[] param = new OleDbParameter[1];
			OleDbParameter paramName = new OleDbParameter(WEBSITENAME_PARAMETERNAME, cff.FormatStringForSave(name));
			// The name parameter occupies slot 0, the slot named by WEBSITEID_INDEX.
			param[WEBSITEID_INDEX] = paramName;
			DataTable currdt = sudh.GetSystemDataTable(SP_SELECT_BYNAME, param, TABLE_NAME);
			if (currdt != null)
			{
			    UserWebsites uws = new UserWebsites();
				currdt = uws.Load(currdt, name);
				currdt.TableName = TABLE_NAME;
				currentDataTable = currdt;
				currentDataTable.AcceptChanges();
			    uws = null;
			}
			sudh = null;
            cff = null;

			return currdt;
        } //Load()

        /// <summary>
        /// The row count goes both to the fetch as its only parameter and to UserWebsites.LoadTop.
        /// </summary>
        public DataTable LoadTop(int numberOfRows)
        {
			easyWebsitesSystemUserDAO_Handler sudh = new easyWebsitesSystemUserDAO_Handler();
			OleDbParameter[] param = new OleDbParameter[1];
			OleDbParameter paramNumberOfRows = new OleDbParameter(NUMBEROFROWS_PARAMETERNAME, numberOfRows);
			param[WEBSITEID_INDEX] = paramNumberOfRows;
			DataTable currdt = sudh.GetSystemDataTable(SP_SELECT_TOP, param, TABLE_NAME);
			if (currdt != null)
			{
			    UserWebsites uws = new UserWebsites();
				currdt = uws.LoadTop(currdt, numberOfRows);
				currdt.TableName = TABLE_NAME;
				currentDataTable = currdt;
				currentDataTable.AcceptChanges();
			    uws = null;
			}
			sudh = null;

			return currdt;
        } //LoadTop()

        /// <summary>
        /// Single-parameter fetch by category id; the result replaces currentDataTable like the
        /// other loads.
        /// </summary>
        public DataTable LoadByCategoryItem(int categoryItemID)
        {
			easyWebsitesSystemUserDAO_Handler sudh = new easyWebsitesSystemUserDAO_Handler();
			OleDbParameter[] param = new OleDbParameter[1];
			OleDbParameter paramCategoryItemID = new OleDbParameter(CATEGORYITEMID_PARAMETERNAME, categoryItemID);
			param[WEBSITEID_INDEX] = paramCategoryItemID;
			DataTable currdt = sudh.GetSystemDataTable(SP_SELECT_BYCATEGORYITEM, param, TABLE_NAME);
			if (currdt != null)
			{
			    UserWebsites uws = new UserWebsites();
				currdt = uws.LoadByCategoryItem(currdt, categoryItemID);
				currdt.TableName = TABLE_NAME;
				currentDataTable = currdt;
				currentDataTable.AcceptChanges();
			    uws = null;
			}
			sudh = null;

			return currdt;
        } //LoadByCategoryItem()

        /// <summary>
        /// Two parameters in fixed order: category id in slot 0, then the deleted flag in slot 1;
        /// swapping the slots would change which value lands in which position.
        /// </summary>
        public DataTable LoadByCategoryItem(int categoryItemID, bool isDeleted)
        {
			easyWebsitesSystemUserDAO_Handler sudh = new easyWebsitesSystemUserDAO_Handler();
			OleDbParameter[] param = new OleDbParameter[2];
			OleDbParameter paramCategoryItemID = new OleDbParameter(CATEGORYITEMID_PARAMETERNAME, categoryItemID);
			param[WEBSITEID_INDEX] = paramCategoryItemID;
			OleDbParameter paramIsDeleted = new OleDbParameter(WEBSITEISDELETED_PARAMETERNAME, isDeleted);
			param[WEBSITENAME_INDEX] = paramIsDeleted;
			DataTable currdt = sudh.GetSystemDataTable(SP_SELECT_BYCATEGORYITEMANDISDELETED, param, TABLE_NAME);
			if (currdt != null)
			{
			    UserWebsites uws = new UserWebsites();
				currdt = uws.LoadByCategoryItem(currdt, categoryItemID, isDeleted);
			    uws = null;
				sudh = null;
				currdt.TableName = TABLE_NAME;
				currentDataTable = currdt;
				currentDataTable.AcceptChanges();
			    uws = null;
			}
			sudh = null;

			return currdt;
        } //LoadByCategoryItem()

        /// <summary>
        /// Single-parameter fetch by keyword id, carried in the local named paramCategoryItemID.
        /// </summary>
        public DataTable LoadByKeyword(int keywordID)
        {
			easyWebsitesSystemUserDAO_Handler sudh = new easyWebsitesSystemUserDAO_Handler();
			OleDbParameter[] param = new OleDbParameter[1];
			OleDbParameter paramCategoryItemID = new OleDbParameter(KEYWORDID_PARAMETERNAME, keywordID);
			param[WEBSITEID_INDEX] = paramCategoryItemID;
			DataTable currdt = sudh.GetSystemDataTable(SP_SELECT_BYKEYWORD, param, TABLE_NAME);
			if (currdt != null)
			{
			    UserWebsites uws = new UserWebsites();
				currdt = uws.LoadByKeyword(currdt, keywordID);
				currdt.TableName = TABLE_NAME;
				currentDataTable = currdt;
				currentDataTable.AcceptChanges();
			    uws = null;
			}
			sudh = null;

			return currdt;
        } //LoadByKeyword()

        /// <summary>
        /// Same two-slot layout as LoadByCategoryItem(int, bool): keyword id in slot 0, deleted
        /// flag in slot 1.
        /// </summary>
        public DataTable LoadByKeyword(int keywordID, bool isDeleted)
        {
			easyWebsitesSystemUserDAO_Handler sudh = new easyWebsitesSystemUserDAO_Handler();
			OleDbParameter[] param = new OleDbParameter[2];
			OleDbParameter paramKeywordID = new OleDbParameter(KEYWORDID_PARAMETERNAME, keywordID);
			param[WEBSITEID_INDEX] = paramKeywordID;
			OleDbParameter paramIsDeleted = new OleDbParameter(WEBSITEISDELETED_PARAMETERNAME, isDeleted);
			param[WEBSITENAME_INDEX] = paramIsDeleted;
			DataTable currdt = sudh.GetSystemDataTable(SP_SELECT_BYKEYWORDANDISDELETED, param, TABLE_NAME);
			if (currdt != null)
			{
			    UserWebsites uws = new UserWebsites();
				currdt = uws.LoadByKeyword(currdt, keywordID, isDeleted);
			    uws = null;
				sudh = null;
				currdt.TableName = TABLE_NAME;
				currentDataTable = currdt;
				currentDataTable.AcceptChanges();
			    uws = null;
			}
			sudh = null;

			return currdt;
        } //LoadByKeyword()

        /// <summary>
        /// Unlike the other loads, this passes generated SQL text through the two-argument
        /// GetSystemDataTable overload, and the result carries the KEYWORDNAME column that
        /// FindByKeyword filters on.
        /// </summary>
        public DataTable LoadForKeyword()
        {
			easyWebsitesSystemUserDAO_Handler sudh = new easyWebsitesSystemUserDAO_Handler();
            string sqlScript = getMainSelectScript_Keyword();
			DataTable currdt = sudh.GetSystemDataTable(sqlScript, TABLE_NAME);
			if (currdt != null)
			{
			    UserWebsites uws = new UserWebsites();
				currdt = uws.LoadForKeyword(currdt);
			    uws = null;
				sudh = null;
				currdt.TableName = TABLE_NAME;
				currentDataTable = currdt;
				currentDataTable.AcceptChanges();
			    uws = null;
			}
			sudh = null;

			return currdt;
        } //LoadForKeyword()

        /// <summary>
        /// Builds the website list with its category. WEBSITE is left-joined to the link table and
        /// then to CATEGORYITEM, so sites without a category still appear with null category
        /// columns, and then to RATING on the rating id, so sites without a rating appear too.
        /// </summary>
        private string getMainSelectScript()
        {
			easyWebsitesSystemUserDAO_Handler sudh = new easyWebsitesSystemUserDAO_Handler();
            // The FROM text opens four parentheses and each ON adds one; the closings are 2 + 2 +
            // 3 = 7, matching the 4 + 3 opened. Any join added or removed must keep that count
            // balanced.
            string sqlScript = 
                sudh.SQLSCRIPT_SELECT +
                FIELD_WEBSITEID + sudh.SQLSCRIPT_FIELDDELIMITER +
                MODULEITEMCATEGORYITEM_TABLE_NAME + sudh.SQLSCRIPT_TABLEDELIMITER + FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID + sudh.SQLSCRIPT_AS + FIELD_CATEGORYITEMID + sudh.SQLSCRIPT_FIELDDELIMITER +
                CATEGORYITEM_TABLE_NAME + sudh.SQLSCRIPT_TABLEDELIMITER + FIELD_CATEGORYITEMNAME + sudh.SQLSCRIPT_FIELDDELIMITER +
                FIELD_WEBSITENAME + sudh.SQLSCRIPT_FIELDDELIMITER +
                FIELD_WEBSITEURL + sudh.SQLSCRIPT_FIELDDELIMITER +
                FIELD_WEBSITERATINGID + sudh.SQLSCRIPT_FIELDDELIMITER +
                WEBSITE_TABLE_NAME + sudh.SQLSCRIPT_TABLEDELIMITER + FIELD_WEBSITENAME + sudh.SQLSCRIPT_AS + FIELD_WEBSITENAME + sudh.SQLSCRIPT_FIELDDELIMITER +
                WEBSITE_TABLE_NAME + sudh.SQLSCRIPT_TABLEDELIMITER + FIELD_WEBSITEIMAGEFILENAME + sudh.SQLSCRIPT_AS + FIELD_WEBSITEIMAGEFILENAME + sudh.SQLSCRIPT_FIELDDELIMITER +
                WEBSITE_TABLE_NAME + sudh.SQLSCRIPT_TABLEDELIMITER + FIELD_WEBSITEEMBEDDEDIMAGE + sudh.SQLSCRIPT_AS + FIELD_WEBSITEEMBEDDEDIMAGE + sudh.SQLSCRIPT_FIELDDELIMITER +
                FIELD_WEBSITEIMAGEFILENAME + sudh.SQLSCRIPT_FIELDDELIMITER + 
                FIELD_WEBSITEEMBEDDEDIMAGE + sudh.SQLSCRIPT_FIELDDELIMITER +
                FIELD_WEBSITEDESCRIPTION + sudh.SQLSCRIPT_FIELDDELIMITER +
                FIELD_WEBSITELASTUPDATED + sudh.SQLSCRIPT_FIELDDELIMITER +
                FIELD_WEBSITEISDELETED + " " +
                sudh.SQLSCRIPT_FROM +
                "((((" + TABLE_NAME + " " +
                sudh.SQLSCRIPT_LEFTOUTERJOIN + MODULEITEMCATEGORYITEM_TABLE_NAME + sudh.SQLSCRIPT_ON + "(" + TABLE_NAME + sudh.SQLSCRIPT_TABLEDELIMITER + FIELD_WEBSITEID + sudh.SQLSCRIPT_EQUALS + MODULEITEMCATEGORYITEM_TABLE_NAME + sudh.SQLSCRIPT_TABLEDELIMITER + FIELD_MODULEITEMCATEGORYITEMMODULEITEMID + ")) " +
                sudh.SQLSCRIPT_LEFTOUTERJOIN + CATEGORYITEM_TABLE_NAME + sudh.SQLSCRIPT_ON + "(" + MODULEITEMCATEGORYITEM_TABLE_NAME + sudh.SQLSCRIPT_TABLEDELIMITER + FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID + sudh.SQLSCRIPT_EQUALS + CATEGORYITEM_TABLE_NAME + sudh.SQLSCRIPT_TABLEDELIMITER + FIELD_CATEGORYITEMID + ")) " +
                sudh.SQLSCRIPT_LEFTOUTERJOIN + RATING_TABLE_NAME + sudh.SQLSCRIPT_ON + "(" + TABLE_NAME + sudh.SQLSCRIPT_TABLEDELIMITER + FIELD_WEBSITERATINGID + sudh.SQLSCRIPT_EQUALS + RATING_TABLE_NAME + sudh.SQLSCRIPT_TABLEDELIMITER + FIELD_RATINGID + "))) ";
			sudh = null;
            return sqlScript;
        }

        /// <summary>
        /// Same shape as the category script, with the keyword link table and KEYWORD in place of
        /// the category tables. Because the joins are left joins, a site with no keyword appears
        /// once with null keyword columns. A site linked to keywords 2 and 9 appears twice, with
        /// KEYWORDID 2 and 9.
        /// </summary>
        private string getMainSelectScript_Keyword()
        {
			easyWebsitesSystemUserDAO_Handler sudh = new easyWebsitesSystemUserDAO_Handler();
            string sqlScript = 
                sudh.SQLSCRIPT_SELECT +
                FIELD_WEBSITEID + sudh.SQLSCRIPT_FIELDDELIMITER +
                MODULEITEMKEYWORD_TABLE_NAME + sudh.SQLSCRIPT_TABLEDELIMITER + FIELD_MODULEITEMKEYWORDKEYWORDID + sudh.SQLSCRIPT_AS + FIELD_KEYWORDID + sudh.SQLSCRIPT_FIELDDELIMITER +
                KEYWORD_TABLE_NAME + sudh.SQLSCRIPT_TABLEDELIMITER + FIELD_KEYWORDNAME + sudh.SQLSCRIPT_FIELDDELIMITER +
                FIELD_WEBSITENAME + sudh.SQLSCRIPT_FIELDDELIMITER +
                FIELD_WEBSITEURL + sudh.SQLSCRIPT_FIELDDELIMITER +
                FIELD_WEBSITERATINGID + sudh.SQLSCRIPT_FIELDDELIMITER +
                WEBSITE_TABLE_NAME + sudh.SQLSCRIPT_TABLEDELIMITER + FIELD_WEBSITENAME + sudh.SQLSCRIPT_AS + FIELD_WEBSITENAME + sudh.SQLSCRIPT_FIELDDELIMITER +
                WEBSITE_TABLE_NAME + sudh.SQLSCRIPT_TABLEDELIMITER + FIELD_WEBSITEIMAGEFILENAME + sudh.SQLSCRIPT_AS + FIELD_WEBSITEIMAGEFILENAME + sudh.SQLSCRIPT_FIELDDELIMITER +
                WEBSITE_TABLE_NAME + sudh.SQLSCRIPT_TABLEDELIMITER + FIELD_WEBSITEEMBEDDEDIMAGE + sudh.SQLSCRIPT_AS + FIELD_WEBSITEEMBEDDEDIMAGE + sudh.SQLSCRIPT_FIELDDELIMITER +
                FIELD_WEBSITEIMAGEFILENAME + sudh.SQLSCRIPT_FIELDDELIMITER + 
                FIELD_WEBSITEEMBEDDEDIMAGE + sudh.SQLSCRIPT_FIELDDELIMITER +
                FIELD_WEBSITEDESCRIPTION + sudh.SQLSCRIPT_FIELDDELIMITER +
                FIELD_WEBSITELASTUPDATED + sudh.SQLSCRIPT_FIELDDELIMITER +
                FIELD_WEBSITEISDELETED + " " +
                sudh.SQLSCRIPT_FROM +
                "((((" + TABLE_NAME + " " +
                sudh.SQLSCRIPT_LEFTOUTERJOIN + MODULEITEMKEYWORD_TABLE_NAME + sudh.SQLSCRIPT_ON + "(" + TABLE_NAME + sudh.SQLSCRIPT_TABLEDELIMITER + FIELD_WEBSITEID + sudh.SQLSCRIPT_EQUALS + MODULEITEMKEYWORD_TABLE_NAME + sudh.SQLSCRIPT_TABLEDELIMITER + FIELD_MODULEITEMKEYWORDMODULEITEMID + ")) " +
                sudh.SQLSCRIPT_LEFTOUTERJOIN + KEYWORD_TABLE_NAME + sudh.SQLSCRIPT_ON + "(" + MODULEITEMKEYWORD_TABLE_NAME + sudh.SQLSCRIPT_TABLEDELIMITER + FIELD_MODULEITEMKEYWORDKEYWORDID + sudh.SQLSCRIPT_EQUALS + KEYWORD_TABLE_NAME + sudh.SQLSCRIPT_TABLEDELIMITER + FIELD_KEYWORDID + ")) " +
                sudh.SQLSCRIPT_LEFTOUTERJOIN + RATING_TABLE_NAME + sudh.SQLSCRIPT_ON + "(" + TABLE_NAME + sudh.SQLSCRIPT_TABLEDELIMITER + FIELD_WEBSITERATINGID + sudh.SQLSCRIPT_EQUALS + RATING_TABLE_NAME + sudh.SQLSCRIPT_TABLEDELIMITER + FIELD_RATINGID + "))) ";
			sudh = null;
            return sqlScript;
        }

		/// <summary>
		/// Returns whatever UserWebsites.Save reports for currentDataTable; nothing here calls
		/// AcceptChanges after saving.
		/// </summary>
		public bool Save()	
		{
			bool success = false;
            UserWebsites uws = new UserWebsites();
			success = uws.Save(currentDataTable);
			return success;
		} //Save()

		/// <summary>
		/// Makes the caller's table the working table before saving it, so later calls on this
		/// instance also use it.
		/// </summary>
		public bool Save(DataTable dataTable)	
		{
			bool success = false;
			currentDataTable = dataTable;
			success = Save();
			return success;
		} //Save()

        /// <summary>
        /// Replaces currentDataTable with the caller's table before searching it.
        /// </summary>
        public DataRow Find(DataTable dataTable, int id)       
        {
            currentDataTable = dataTable;
            DataRow currdr = Find(id);
            return currdr;
        } //Find()
            
        /// <summary>
        /// Returns the first row whose WEBSITEID equals id, or null when none matches or the column
        /// is absent.
        /// </summary>
        public DataRow Find(int id)       
        {
            DataRow foundDR = null;

            // A blank table means one with neither columns nor rows; a table with columns but no
            // rows is kept and searched as is. When loading, only the rows for this id are
            // fetched.
            if ((currentDataTable == null) || ((currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0)))
                currentDataTable = Load(id);
            
            if (currentDataTable.Columns.Contains(FIELD_WEBSITEID))
            {
                // Convert makes the comparison numeric whatever the column's stored type; for id 7
                // the filter reads Convert(WEBSITEID, 'System.Int32') = 7.
                DataRow[] currdra = currentDataTable.Select("Convert(" + FIELD_WEBSITEID + ", 'System.Int32') = " + id);
                if (currdra != null)
                {
                    if (currdra.Length > 0)
                    {
                        foundDR = currdra[0];
                    }
                }
            }
            
            return foundDR;
        } //Find()

        public DataRow Find(DataTable dataTable, string name)       
        {
            currentDataTable = dataTable;
            DataRow currdr = Find(name);
            return currdr;
        } //Find()
            
        /// <summary>
        /// A blank working table is filled with every row before the lookup.
        /// </summary>
        public DataRow Find(string name)       
        {
            DataRow foundDR = null;

            if ((currentDataTable == null) || ((currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0)))
                currentDataTable = Load();
            
			easyWebsitesSystemUserDAO_Handler sudh = new easyWebsitesSystemUserDAO_Handler();
			// How the name is matched is left to the handler's Find on the WEBSITENAME column.
			foundDR = sudh.Find(currentDataTable, name, FIELD_WEBSITENAME);
			sudh = null;

            return foundDR;
        } //Find()

        public DataRow[] FindByCategoryItem(DataTable dataTable, int categoryItemID)       
        {
            currentDataTable = dataTable;
            DataRow[] currdra = FindByCategoryItem(categoryItemID);
            return currdra;
        } //FindByCategoryItem()
            
        /// <summary>
        /// Only a null table triggers a load here, by this category id; an empty but existing table
        /// is searched as is.
        /// </summary>
        public DataRow[] FindByCategoryItem(int categoryItemID)       
        {
            DataRow[] foundDRA;

            if (currentDataTable == null)
                currentDataTable = LoadByCategoryItem(categoryItemID);
            
            // Starting with an empty array means callers get zero rows, not null, when the
            // CATEGORYITEMID column is missing.
            foundDRA = new DataRow[0];
            if (currentDataTable.Columns.Contains(FIELD_CATEGORYITEMID))
            {
                // For category 12 the filter reads CATEGORYITEMID = 12; it matches the aliased
                // link-table column, so one site can appear in several results.
                foundDRA = currentDataTable.Select(FIELD_CATEGORYITEMID + " = " + categoryItemID);
            }
            
            return foundDRA;
        } //FindByCategoryItem()

        public DataRow[] FindByCategoryItem(DataTable dataTable, string categoryItemName)       
        {
            currentDataTable = dataTable;
            DataRow[] currdra = FindByCategoryItem(categoryItemName);
            return currdra;
        } //FindByCategoryItem()
            
        /// <summary>
        /// Loads every row when the working table is null, then matches category names with LIKE.
        /// </summary>
        public DataRow[] FindByCategoryItem(string categoryItemName)       
        {
            DataRow[] foundDRA;

            if (currentDataTable == null)
                currentDataTable = Load();
            
            foundDRA = new DataRow[0];
            if (currentDataTable.Columns.Contains(FIELD_CATEGORYITEMNAME))
            {
                // Null becomes an empty string and each single quote is doubled so the expression
                // stays parseable: Kid's Sites becomes 'Kid''s Sites'. With no wildcard the whole
                // value must match, but callers may pass * or % wildcards.
                foundDRA = currentDataTable.Select(FIELD_CATEGORYITEMNAME + " LIKE '" + (categoryItemName ?? string.Empty).Replace("'", "''") + "'");
            }
            
            return foundDRA;
        } //FindByCategoryItem()

        /// <summary>
        /// The caller's table is stored, but FindByKeyword(string) replaces it with a fresh
        /// LoadForKeyword result before searching.
        /// </summary>
        public DataRow[] FindByKeyword(DataTable dataTable, string keyword)       
        {
            currentDataTable = dataTable;
            DataRow[] currdra = FindByKeyword(keyword);
            return currdra;
        } //FindByKeyword()

        /// <summary>
        /// Always reloads through LoadForKeyword, so any earlier contents of currentDataTable are
        /// replaced, and keyword names are matched with LIKE.
        /// </summary>
        public DataRow[] FindByKeyword(string keywordName)       
        {
            DataRow[] foundDRA;

            currentDataTable = LoadForKeyword();    
            foundDRA = new DataRow[0];
            if (currentDataTable.Columns.Contains(FIELD_KEYWORDNAME))
            {
                // Quote doubling and the null-to-empty rule work as in the category-name search.
                foundDRA = currentDataTable.Select(FIELD_KEYWORDNAME + " LIKE '" + (keywordName ?? string.Empty).Replace("'", "''") + "'");
            }
            
            return foundDRA;
        } //FindByKeyword()

        public DataRow Find(DataTable dataTable, int websiteID, int moduleItemCategoryItemID)       
        {
            currentDataTable = dataTable;
            DataRow currdr = Find(websiteID, moduleItemCategoryItemID);
            return currdr;
        } //Find()
            
        /// <summary>
        /// Matches both ids at once and returns null unless both columns exist in the working
        /// table.
        /// </summary>
        public DataRow Find(int websiteID, int moduleItemCategoryItemID)       
        {
            DataRow foundDR = null;

            if ((currentDataTable == null) || ((currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0)))
                currentDataTable = Load();
            
            if (currentDataTable.Columns.Contains(FIELD_WEBSITEID) && currentDataTable.Columns.Contains(FIELD_MODULEITEMCATEGORYITEMID))
            {
                // For ids 3 and 8 the filter reads Convert(WEBSITEID, 'System.Int32') = 3 AND
                // Convert(MODULEITEMCATEGORYITEMID, 'System.Int32') = 8.
                DataRow[] currdra = currentDataTable.Select("Convert(" + FIELD_WEBSITEID + ", 'System.Int32') = " + websiteID + " AND Convert(" + FIELD_MODULEITEMCATEGORYITEMID + ", 'System.Int32') = " + moduleItemCategoryItemID);
                if (currdra != null)
                {
                    if (currdra.Length > 0)
                    {
                        foundDR = currdra[0];
                    }
                }
            }
            
            return foundDR;
        } //Find()

        public bool Add (DataTable dataTable, string name, string url, int websiteid, string imagefilename, string embeddedimage, string description)        
        {
            bool success = false;
            currentDataTable = dataTable;
            success = Add(name, url, websiteid, imagefilename, embeddedimage, description);
            return success;
        } //Add()

        /// <summary>
        /// Appends a new row with a fresh id, the current time and the deleted flag false; nothing
        /// is written to the database until Save.
        /// </summary>
        public bool Add (string name, string url, int websiteid, string imagefilename, string embeddedimage, string description)
        {
            bool success = false;
            if ((currentDataTable == null) || ((currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0)))
                currentDataTable = Load();
                        
            DataRow currdr = currentDataTable.NewRow();
            // GetNextID reads currentDataTable on its first call, so the table must already be
            // loaded here.
            currdr[FIELD_WEBSITEID] = GetNextID();
            currdr[FIELD_WEBSITENAME] = name;
            currdr[FIELD_WEBSITEURL] = url;
            currdr[FIELD_WEBSITEDESCRIPTION] = description;
            // The websiteid argument is written to the rating id column.
            currdr[FIELD_WEBSITERATINGID] = websiteid;
            currdr[FIELD_WEBSITEIMAGEFILENAME] = imagefilename;
            currdr[FIELD_WEBSITEEMBEDDEDIMAGE] = embeddedimage;
            currdr[FIELD_WEBSITELASTUPDATED] = DateTime.Now;
            currdr[FIELD_WEBSITEISDELETED] = false;

            // Only Rows.Add sits inside the try; a failure there, such as a constraint rejecting
            // the row, gives false. The column assignments above run outside it, so their
            // exceptions reach the caller.
            try
            {
                currentDataTable.Rows.Add(currdr);
                success = true;
            }
            catch (Exception ex)
            {
                // Exception details go into locals and are not passed on; the caller sees only
                // false.
                string exMessage = ex.Message;
                string exStackTrace = ex.StackTrace;
                success = false;
            }
            
            return success;
        } //Add()
            
        public bool Change (DataTable dataTable, int id, string name, string url, int websiteid, string imagefilename, string embeddedimage, string description)        
        {
            bool success = false;
            currentDataTable = dataTable;
            success = Change(id, name, url, websiteid, imagefilename, embeddedimage, description);
            return success;
        } //Change()

        /// <summary>
        /// Finds the row by id, which may load only that id's rows, then sets each field in turn
        /// and stops at the first false from SetField. The timestamp is set last, so it changes
        /// only when every earlier field succeeded. When no row matches, it falls back to Add,
        /// which gives the row a new id from GetNextID rather than the id passed in.
        /// </summary>
        public bool Change (int id, string name, string url, int websiteid, string imagefilename, string embeddedimage, string description)
        {
            bool success = false;
            DataRow foundDR = Find(id);
            if (foundDR != null)
            {
				easyWebsitesSystemUserDAO_Handler sudh = new easyWebsitesSystemUserDAO_Handler();

                success = sudh.SetField(currentDataTable, foundDR, FIELD_WEBSITENAME, name);
                if (success)
                    success = sudh.SetField(currentDataTable, foundDR, FIELD_WEBSITEURL, url);
                if (success)
                    success = sudh.SetField(currentDataTable, foundDR, FIELD_WEBSITERATINGID, websiteid);
                if (success)
                    success = sudh.SetField(currentDataTable, foundDR, FIELD_WEBSITEIMAGEFILENAME, imagefilename);
                if (success)
                    success = sudh.SetField(currentDataTable, foundDR, FIELD_WEBSITEEMBEDDEDIMAGE, embeddedimage);
                if (success)
                    success = sudh.SetField(currentDataTable, foundDR, FIELD_WEBSITEDESCRIPTION, description);
                if (success)
                    success = sudh.SetField(currentDataTable, foundDR, FIELD_WEBSITELASTUPDATED, DateTime.Now);
				sudh = null;
            }
            else
                success = Add(name, url, websiteid, imagefilename, embeddedimage, description);
            
            return success;
        } //Change()
            
        public bool Remove (DataTable dataTable, int id)        
        {
            bool success = false;
            currentDataTable = dataTable;
            success = Remove(id);
            return success;
        } //Remove()

        /// <summary>
        /// Sets the deleted flag on the matching row instead of deleting it, so the row stays in
        /// the table; false when no row has this id.
        /// </summary>
        public bool Remove (int id)
        {
            bool success = false;
            DataRow foundDR = Find(id);
            if (foundDR != null)
            {
				easyWebsitesSystemUserDAO_Handler sudh = new easyWebsitesSystemUserDAO_Handler();
                // The return value is whatever SetField reports for the flag change.
                success = sudh.SetField(currentDataTable, foundDR, FIELD_WEBSITEISDELETED, true);
				sudh = null;
            }
            
            return success;
        } //Remove()
            
        public bool Remove (DataTable dataTable, string name)        
        {
            bool success = false;
            currentDataTable = dataTable;
            success = Remove(name);
            return success;
        } //Remove()

        /// <summary>
        /// Same flag-based removal as Remove(int), located by name through Find(string), which may
        /// first load every row.
        /// </summary>
        public bool Remove (string name)
        {
            bool success = false;
            DataRow foundDR = Find(name);
            if (foundDR != null)
            {
				easyWebsitesSystemUserDAO_Handler sudh = new easyWebsitesSystemUserDAO_Handler();
                success = sudh.SetField(currentDataTable, foundDR, FIELD_WEBSITEISDELETED, true);
				sudh = null;
            }
            
            return success;
        } //Remove()

        /// <summary>
        /// The first call seeds the cache from the highest WEBSITEID in currentDataTable; each call
        /// then passes the cached value to UserWebsites.GetNextID and keeps the result. If the
        /// highest id is 41, 41 is passed first, and whatever comes back is passed on the next
        /// call.
        /// </summary>
        public int GetNextID()
        {
            if (nextID == 0)
            {
				easyWebsitesSystemUserDAO_Handler sudh = new easyWebsitesSystemUserDAO_Handler();
                // Seeding happens once per instance; reloading currentDataTable later does not
                // reseed, because nextID is then no longer 0.
                nextID = sudh.GetCurrentHighestID(currentDataTable, FIELD_WEBSITEID);
				sudh = null;
            }
            UserWebsites uws = new UserWebsites();
            nextID = uws.GetNextID(nextID);
            uws = null;
            return nextID;
        } //GetNextID()
		#endregion
    }
}
