/*
 * Base class shared by every add/edit controller. Subclass constructors fill its public fields:
 * the current row, the module, the MDI parent and the context ids. It provides combo-box loaders,
 * lookups between names and ids, duplicate checks, file-name helpers and inventory summaries. The
 * category and category-item tables are loaded through their data-access objects the first time
 * any method needs them, then kept in fields and reused by every later call on the same instance.
 * The inventory table is taken from the DataSet that owns currentDataRow instead. Each loader
 * clears the combo box and then adds display-formatted names from a filtered DataView.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.AddEditItemController
{
	/// <summary>
	/// Despite the interface-style name this is a concrete class. Subclasses may override the
	/// virtual loaders, SetFields, UpdatePicture and the IsDuplicateName overloads.
	/// </summary>
	public class IAddEditItemController
	{
		//module name
		private const string MODULENAME = "IAddEditItemController.cs";

		//error logging object
		public ErrorLogger errorLogger = new ErrorLogger();

		/// <summary>
		/// Row being added or edited. The inventory helpers use its Table.DataSet to find the
		/// inventory table.
		/// </summary>
		public DataRow currentDataRow = null;

		private string tableName;

		public string TableName
		{
			get
			{
				return tableName;
			}
			set
			{
				tableName = value;
			}
		}

		/// <summary>
		/// These cached tables start as null and are filled on first use. They are never reloaded,
		/// so later changes in storage are not seen unless a field is set back to null.
		/// </summary>
		public DataTable categoriesDataTable = null;
		public DataTable categoryItemsDataTable = null;
		public DataTable inventoryThreadsDataTable = null;
		
		public int margin = 8;
		/// <summary>
		/// LoadCategoryItemParentComboBox uses this as its category-id filter.
		/// </summary>
		public int currentID = 0;
		/// <summary>
		/// LoadCategoryItemParents uses this as its category id; with the default of 0 it lists the
		/// items whose category id is 0.
		/// </summary>
		public int currentCategoryID = 0;
		public int currentCategoryItemID = 0;

		public string currentBrandTypeName;
		public string currentBrandWeightName;
		public string currentBrandSpoolName;
		public string currentColorFamilyName;
		public string currentParentName;

		public bool setFocus = false;
		public string defaultChartTitle = "";

		public Form mdiParent = null;//handle to the calling module MDI-Parent

		//current easyModule that this Add/Edit instance is being used for
		public easyModule currentModule = null;
		
		/// <summary>
		/// A controller built with this constructor has a null currentModule, so
		/// GetExtension_DataFiles returns an empty string.
		/// </summary>
		public IAddEditItemController()
		{
		}

		public IAddEditItemController(easyModule currentmodule)
		{
			this.currentModule = currentmodule;
		}

		/// <summary>
		/// The base version always reports true. Subclasses override it to fill their own controls.
		/// </summary>
		public virtual bool SetFields()
		{
			bool setControls = true;

			return setControls;
		}


		#region Load Controls		

        /// <summary>
        /// Lists every category not flagged as deleted. The filter converts the stored flag to a
        /// Boolean before comparing it with false.
        /// </summary>
        public virtual void LoadCategoryParents(ComboBox comboBox)
        {
            ClearComboBox(comboBox);
            Categories categories = new Categories();

            string rowFilter = "Convert("
                + categories.FIELD_CATEGORYISDELETED
                + ", 'System.Boolean') = false" ;

            LoadCategoryComboBox(comboBox, rowFilter);
            categories = null;
        }

        /// <summary>
        /// Clears the box first, then lists the non-deleted items of currentCategoryID.
        /// </summary>
        public virtual void LoadCategoryItemParents(ComboBox comboBox)
		{
			ClearComboBox(comboBox);
			int categoryID = this.currentCategoryID;

			LoadComboBox(comboBox, categoryID);
		}
		
		/// <summary>
		/// GetCategoryID returns 0 when no category has this name, so the box is then filled with
		/// the items of category 0, if there are any.
		/// </summary>
		public void LoadBrandTypeComboBox(ComboBox comboBox)
		{
			ClearComboBox(comboBox);
			int categoryID = GetCategoryID("THREADTYPE");
			LoadComboBox(comboBox, categoryID);
		}

		public void LoadBrandWeightComboBox(ComboBox comboBox)
		{
			ClearComboBox(comboBox);
			int categoryID = GetCategoryID("THREADWEIGHT");
			LoadComboBox(comboBox, categoryID);
		}

		public void LoadBrandSpoolSizeComboBox(ComboBox comboBox)
		{
			ClearComboBox(comboBox);
			int categoryID = GetCategoryID("THREADSPOOL");
			LoadComboBox(comboBox, categoryID);
		}

		/// <summary>
		/// Unlike LoadCategoryParents, this filters out the category whose id is 0 rather than
		/// deleted categories, and it always sorts the view by category name.
		/// </summary>
		public void LoadCategoryParentComboBox(ComboBox comboBox)
		{
			ClearComboBox(comboBox);
			Categories categories = new Categories();

			if (this.categoriesDataTable == null)
				this.categoriesDataTable = categories.Load();

			#region DataView parameters
			string tableName = categories.TABLE_NAME;

			string rowFilter = "Convert("
				+ categories.FIELD_CATEGORYID
                + ", 'System.Int32') <> 0";

			string orderBy = categories.FIELD_CATEGORYNAME;
			DataViewRowState dvrState = DataViewRowState.CurrentRows;
			#endregion DataView parameters

			DataView dataView = new DataView(this.categoriesDataTable, rowFilter, orderBy, dvrState);

            easySuite.Controllers.CommonFunctions.CommonFormatFunctions resize = new easySuite.Controllers.CommonFunctions.CommonFormatFunctions();

            for (int i = 0; i < dataView.Count; i++)
            {
                // Each entry is the display-formatted name, not the id, so a selected entry has to
                // be mapped back through a name lookup such as GetCategoryID.
                comboBox.Items.Add(resize.FormatStringForDisplay(dataView[i].Row[categories.FIELD_CATEGORYNAME].ToString()));
            }

			dataView = null;
			categories = null;
            resize = null;

            // Sorted re-orders the entries by their displayed text, whatever order the DataView
            // produced.
            comboBox.Sorted = true;
		}

        /// <summary>
        /// Lists the items whose category id equals currentID. This filter does not check the
        /// deleted flag.
        /// </summary>
        public void LoadCategoryItemParentComboBox(ComboBox comboBox)
        {
            ClearComboBox(comboBox);
            CategoryItems categoryItems = new CategoryItems();

            this.LoadComboBox(
                comboBox,
                "Convert(" + categoryItems.FIELD_CATEGORYITEMCATEGORYID + ", 'System.Int32') = "
                    + currentID);

            categoryItems = null;
        }


		#region LoadAlignment
		/// <summary>
		/// Fixed entries. Sorted is set to false so they stay in this order.
		/// </summary>
		public void LoadColumnAlignmentComboBox(ComboBox comboBox)
		{
			ClearComboBox(comboBox);
			comboBox.Items.Add("Left");
			comboBox.Items.Add("Center");
			comboBox.Items.Add("Right");
			comboBox.Sorted = false;
		}
		#endregion LoadAlignment

		
		public virtual void LoadColorFamilyComboBox(ComboBox comboBox)
        {
			ClearComboBox(comboBox);
			int categoryID = GetCategoryID("ColorFamily");
            LoadComboBox(comboBox, categoryID);
        }
		#endregion Load Controls


		#region Utility
		
		/// <summary>
		/// Removes index 0 once per item present at the start. With 3 items the loop runs 3 times
		/// and leaves the box empty.
		/// </summary>
		public virtual void ClearComboBox(ComboBox comboBox)
		{
			for (int i = comboBox.Items.Count; i > 0; i--)
			{
				comboBox.Items.Remove(comboBox.Items[0]);
			}
		}

		/// <summary>
		/// Builds a filter for non-deleted items of one category and passes it to the string
		/// overload. For categoryID 5 the filter reads: Convert(idColumn, 'System.Int32') = 5 and
		/// Convert(deletedColumn, 'System.Boolean') = false.
		/// </summary>
		public virtual void LoadComboBox(ComboBox comboBox, int categoryID)
		{
			CategoryItems categoryItems = new CategoryItems();
			string rowFilter = "Convert("
				+ categoryItems.FIELD_CATEGORYITEMCATEGORYID
                + ", 'System.Int32') = "
				+ categoryID
				+ " and Convert("
				+ categoryItems.FIELD_CATEGORYITEMISDELETED
                + ", 'System.Boolean') = false";
			LoadComboBox(comboBox, rowFilter);
			categoryItems = null;
		}
		
		/// <summary>
		/// Shared loader behind the category-item combo boxes. It loads the item table on first use
		/// and shows the rows that match rowFilter.
		/// </summary>
		public virtual void LoadComboBox(ComboBox comboBox, string rowFilter)
		{
            easySuite.Controllers.CommonFunctions.CommonFormatFunctions resize = new easySuite.Controllers.CommonFunctions.CommonFormatFunctions();

			CategoryItems categoryItems = new CategoryItems();

			if (this.categoryItemsDataTable == null)
				this.categoryItemsDataTable = categoryItems.Load();

			#region DataView parameters
			string tableName = categoryItems.TABLE_NAME;

			string orderBy = "";
			// The view is sorted by item name only when that column exists; otherwise the empty
			// sort string keeps the table's own row order.
			if (this.categoryItemsDataTable.Columns.Contains(categoryItems.FIELD_CATEGORYITEMNAME))
				orderBy = categoryItems.FIELD_CATEGORYITEMNAME;

			DataViewRowState dvrState = DataViewRowState.CurrentRows;
			#endregion DataView parameters

			DataView dataView = new DataView(this.categoryItemsDataTable, rowFilter, orderBy, dvrState);

			for (int i = 0; i < dataView.Count; i++)
			{
                comboBox.Items.Add(resize.FormatStringForDisplay(dataView[i].Row[categoryItems.FIELD_CATEGORYITEMNAME].ToString()));
			}

			dataView = null;
            resize = null;

			comboBox.Sorted = true;
			categoryItems = null;
		}

		/// <summary>
		/// Same pattern as LoadComboBox, but it reads the cached categories table and adds category
		/// names.
		/// </summary>
		public virtual void LoadCategoryComboBox(ComboBox comboBox, string rowFilter)
		{
            easySuite.Controllers.CommonFunctions.CommonFormatFunctions resize = new easySuite.Controllers.CommonFunctions.CommonFormatFunctions();
			
			Categories categories = new Categories();

			if (this.categoriesDataTable == null)
				this.categoriesDataTable = categories.Load();

			#region DataView parameters
			string tableName = categories.TABLE_NAME;

			string orderBy = "";
			if (this.categoriesDataTable.Columns.Contains(categories.FIELD_CATEGORYNAME))
				orderBy = categories.FIELD_CATEGORYNAME;

			DataViewRowState dvrState = DataViewRowState.CurrentRows;
			#endregion DataView parameters

			DataView dataView = new DataView(this.categoriesDataTable, rowFilter, orderBy, dvrState);

			for (int i = 0; i < dataView.Count; i++)
			{
                comboBox.Items.Add(resize.FormatStringForDisplay(dataView[i].Row[categories.FIELD_CATEGORYNAME].ToString()));
			}

			dataView = null;
            resize = null;
			
			comboBox.Sorted = true;
			categories = null;
		}

        /// <summary>
        /// check to see if the filename is the systemfilename
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="idText"></param>
        /// <param name="systemFileNamePrefix"></param>
        /// <returns></returns>
        public bool ValidateFileName(string fileName, string idText, string systemFileNamePrefix)
        {
            // True only when fileName exactly equals prefix + idText + the text
            // GetExtension_DataFiles returns; the comparison is case-sensitive.
            bool returnValue = false;

            // With no module or module config the extension is empty, so fileName must then equal
            // prefix plus idText exactly.
            string extensionDataFilesValue = GetExtension_DataFiles();

            if (fileName == systemFileNamePrefix + idText + extensionDataFilesValue)
            {
                returnValue = true;
            }
            else
            {
                returnValue = false;
            }

            return returnValue;
        }
		#endregion Utility


		#region Validation
		/// <summary>
		/// Gets the string used to prefix a systemFileName string
		/// based on the value of id
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public string GetNumericalPrefix(int id)
		{
			string returnValue = "";

			// Returns the zeros that pad an id to three digits: 7 gives "00" (007), 42 gives "0"
			// (042), and 100 or more gives "". Zero and negative ids also give "".
			if (id > 0)
			{
				if (id < 10)
					returnValue = "00";
				else
				{
					if (id < 100)
						returnValue = "0";
				}
			}

			return returnValue;
		}

        /// <summary>
        /// gets the string representing the
        /// DataFiles' extension
        /// </summary>
        /// <returns></returns>
        public string GetExtension_DataFiles()
        {
            // Adds a leading dot to the configured extension. If the configured value is null the
            // result is just "." because string concatenation treats null as empty.
            string returnValue = "";

            if (this.currentModule != null)
            {
                if (this.currentModule.moduleConfig_Module != null)
                {
                    returnValue = "." + this.currentModule.moduleConfig_Module.Extension_DataFiles;
                }
            }

            return returnValue;
        }

		/// <summary>
		/// Add is 0 and Edit is 1.
		/// </summary>
		public enum Mode : int { Add, Edit }

		/// <summary>
		/// returns TRUE if there was a duplicate; FALSE otherwise
		/// </summary>
		/// <param name="categoryID"></param>
		/// <param name="categoryName"></param>
		/// <returns></returns>
        public virtual bool IsDuplicateName(int categoryID, string categoryName)
        {
            // Searches the cached item table for a non-deleted item with this exact name in the
            // given category. A null name is treated as empty, and single quotes are doubled so
            // the filter string stays valid: it's becomes it''s.
            bool returnValue = false;

            CategoryItems categoryItems = new CategoryItems();

            if (this.categoryItemsDataTable == null)
                this.categoryItemsDataTable = categoryItems.Load();

            string filter = "Convert("
                + categoryItems.FIELD_CATEGORYITEMCATEGORYID
                + ", 'System.Int32') = "
                + categoryID
                + " and "
                + categoryItems.FIELD_CATEGORYITEMNAME
                + " = '"
                + (categoryName ?? "").Replace("'", "''")
                + "' and "
                + categoryItems.FIELD_CATEGORYITEMISDELETED
                + " = false";
            DataRow[] foundDupes = this.categoryItemsDataTable.Select(filter);

            if (foundDupes.Length > 0)
            {
                returnValue = true;
            }
            else
            {
                returnValue = false;
            }

            categoryItems = null;

            return returnValue;
        }

		/// <summary>
		/// returns TRUE if there was a duplicate; FALSE otherwise
		/// </summary>
		/// <param name="categoryName"></param>
		/// <returns></returns>
		public virtual bool IsDuplicateName(string categoryName)
		{
			// The base version always returns false. FavoritesAddEditItemController and
			// InventoryAddEditItemController override it with real lookups.
			bool returnValue = false;

			return returnValue;
		}
		#endregion Validation


		#region Image for data sets
		/// <summary>
		/// No-op in the base class; it does something only where a subclass overrides it.
		/// </summary>
		public virtual void UpdatePicture(string embeddedImage, string imageFileName)
		{
		}
		#endregion Image for data sets


		#region Areas where DAO is being accessed directly
		/// <summary>
		/// Returns 0 when no category row is found. The combo loaders then pass that 0 on as the
		/// category id.
		/// </summary>
		public int GetCategoryID(string categoryName)
		{
			int returnValue = 0;
			Categories categories = new Categories();

			if (this.categoriesDataTable == null)
				this.categoriesDataTable = categories.Load();

			DataRow dataRow = categories.Find(
				this.categoriesDataTable,
				categoryName);

			if (dataRow != null)
			{
				returnValue = Convert.ToInt32(
					dataRow[categories.FIELD_CATEGORYID].ToString());
			}

			categories = null;

			return returnValue;
		}

		/// <summary>
		/// Returns an empty string when no category row matches the id.
		/// </summary>
		public string GetCategoryName(int categoryID)
		{
			string returnValue = "";
			Categories categories = new Categories();

			if (this.categoriesDataTable == null)
				this.categoriesDataTable = categories.Load();

			DataRow dataRow = categories.Find(
				this.categoriesDataTable,
				categoryID);

			if (dataRow != null)
			{
				returnValue = dataRow[categories.FIELD_CATEGORYNAME].ToString();
			}

			categories = null;

			return returnValue;
		}

		/// <summary>
		/// Same lookup as GetCategoryID but against the category-item table; it returns 0 when the
		/// name is not found.
		/// </summary>
		public int GetCategoryItemID(string categoryItemName)
		{
			int returnValue = 0;
			CategoryItems categoryItems = new CategoryItems();

			if (this.categoryItemsDataTable == null)
				this.categoryItemsDataTable = categoryItems.Load();

			DataRow dataRow = categoryItems.Find(
				this.categoryItemsDataTable,
				categoryItemName);

			if (dataRow != null)
			{
				returnValue = Convert.ToInt32(
					dataRow[categoryItems.FIELD_CATEGORYITEMID].ToString());
			}

			categoryItems = null;

			return returnValue;
		}

		/// <summary>
		/// Returns an empty string when no item row matches the id.
		/// </summary>
		public string GetCategoryItemName(int categoryItemID)
		{
			string returnValue = "";
			CategoryItems categoryItems = new CategoryItems();

			if (this.categoryItemsDataTable == null)
				this.categoryItemsDataTable = categoryItems.Load();

			DataRow dataRow = categoryItems.Find(
				this.categoryItemsDataTable,
				categoryItemID);

			if (dataRow != null)
			{
				returnValue = dataRow[categoryItems.FIELD_CATEGORYITEMNAME].ToString();
			}

			categoryItems = null;

			return returnValue;
		}

		/// <summary>
		/// The inventory table is not loaded through the data-access object here. It is taken from
		/// the DataSet that holds currentDataRow, and only while the cached field is still null.
		/// </summary>
		public bool IsInInventory(int threadID)
		{
			bool returnValue = false;
			InventoryThreads inventoryThreads = new InventoryThreads();

			if (this.inventoryThreadsDataTable == null)
			{
				if (this.currentDataRow != null)
				{
					this.inventoryThreadsDataTable =
					this.currentDataRow.Table.DataSet.Tables[inventoryThreads.TABLE_NAME];
				}
			}

			DataRow[] foundRows = inventoryThreads.FindByThread(
				this.inventoryThreadsDataTable,
				threadID,
				false);

			if (foundRows.Length > 0)
				returnValue = true;

			return returnValue;
		}

        /// <summary>
        /// joins the amounts of all records found for the thread
        /// </summary>
        /// <param name="threadID"></param>
        /// <returns></returns>
		public string GetInventoryAmount(int threadID)
        {
            // Joins the amounts of every matching inventory row with " and ". For two rows with
            // amounts 2 and 5 the loop builds "2 and 5 and ", and the trim step turns it into "2
            // and 5". With no rows the result is an empty string.
            string returnValue = "";
            string delimiter = " and ";
            
            InventoryThreads inventoryThreads = new InventoryThreads();

			if (this.inventoryThreadsDataTable == null)
			{
				if (this.currentDataRow != null)
				{
					this.inventoryThreadsDataTable =
					this.currentDataRow.Table.DataSet.Tables[inventoryThreads.TABLE_NAME];
				}
			}

			DataRow[] foundRows = inventoryThreads.FindByThread(
				this.inventoryThreadsDataTable,
				threadID,
				false);

            foreach (DataRow dataRow in foundRows)
            {
                returnValue = returnValue + dataRow[inventoryThreads.FIELD_INVENTORYTHREADAMOUNT] + delimiter;
            }

            if (returnValue.EndsWith(delimiter))
            {
                returnValue = returnValue.Substring(0, returnValue.Length - delimiter.Length);
            }

            return returnValue;
		}

        /// <summary>
        /// joins the locations of all records found for the thread
        /// </summary>
        /// <param name="threadID"></param>
        /// <returns></returns>
		public string GetInventoryLocation(int threadID)
        {
            // Same joining and trimming as GetInventoryAmount, applied to the location field.
            string returnValue = "";
            string delimiter = " and ";

            InventoryThreads inventoryThreads = new InventoryThreads();

            if (this.inventoryThreadsDataTable == null)
            {
                if (this.currentDataRow != null)
                {
                    this.inventoryThreadsDataTable =
                    this.currentDataRow.Table.DataSet.Tables[inventoryThreads.TABLE_NAME];
                }
            }

            DataRow[] foundRows = inventoryThreads.FindByThread(
                this.inventoryThreadsDataTable,
                threadID,
                false);

            foreach (DataRow dataRow in foundRows)
            {
                returnValue = returnValue + dataRow[inventoryThreads.FIELD_INVENTORYTHREADLOCATION] + delimiter;
            }

            if (returnValue.EndsWith(delimiter))
            {
                returnValue = returnValue.Substring(0, returnValue.Length - delimiter.Length);
            }

            return returnValue;
        }

        /// <summary>
        /// joins the notes of all records found for the thread
        /// </summary>
        /// <param name="threadID"></param>
        /// <returns></returns>
        public string GetInventoryNotes(int threadID)
        {
            // Same joining and trimming as GetInventoryAmount, applied to the notes field.
            string returnValue = "";
            string delimiter = " and ";

            InventoryThreads inventoryThreads = new InventoryThreads();

            if (this.inventoryThreadsDataTable == null)
            {
                if (this.currentDataRow != null)
                {
                    this.inventoryThreadsDataTable =
                    this.currentDataRow.Table.DataSet.Tables[inventoryThreads.TABLE_NAME];
                }
            }

            DataRow[] foundRows = inventoryThreads.FindByThread(
                this.inventoryThreadsDataTable,
                threadID,
                false);

            foreach (DataRow dataRow in foundRows)
            {
                returnValue = returnValue + dataRow[inventoryThreads.FIELD_INVENTORYTHREADNOTES] + delimiter;
            }

            if (returnValue.EndsWith(delimiter))
            {
                returnValue = returnValue.Substring(0, returnValue.Length - delimiter.Length);
            }

            return returnValue;
        }
		#endregion Areas where DAO is being accessed directly


		#region Miscellaneous
        /// <summary>
        /// Reports whether Convert.ToInt32 accepts the text. "12" gives true, while "1.5" and
        /// values beyond the Int32 range throw and give false. A null string converts to 0, so it
        /// gives true.
        /// </summary>
        public bool IsNumber(string strNumber)
        {
            bool returnResult;

            try
            {
                int intnumber = Convert.ToInt32(strNumber);
                returnResult = true;
            }

            catch
            {
                returnResult = false;
            }

            return returnResult;
        }
		#endregion Miscellaneous

    }
}
