/*
 * Backs the add/edit form for one sewing pattern: it loads the pattern row and its category-item
 * and keyword links, fills the form's lists and combo boxes from lookup tables, and writes the
 * pattern and its links back. The constructor picks Add or Edit mode from the id, and the list
 * loaders tick the entries already linked to currentID. Category items and keywords are cached in
 * categoryItemsDataTable and keywordsDataTable after their first load, and the Set methods look
 * names up in those caches. Save writes the pattern first, then sets currentID from the saved row,
 * then saves the category links and finally the keyword links.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.AddEditFormController {
	public class SewingPatternAddEditFormController : QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.AddEditFormController.IAddEditFormController {

		private const string MODULENAME = "SewingPatternAddEditFormController.cs";
		public string delimStr = ",";

		/// <summary>
		/// A nonzero id loads the pattern row and its category and keyword link rows and sets Edit
		/// mode; zero loads nothing and stays in Add. Edit is set even if no pattern with that id
		/// exists, because the load results are not checked.
		/// </summary>
		public SewingPatternAddEditFormController(
			int currentid
			, Form mdiparent
			, easyModule currentmodule
		) {

			mdiParent = mdiparent;
			currentModule = currentmodule;
			currentModuleID = currentmodule.currentModuleID;

			currentMode = Mode.Add;
			currentID = currentid;
			if (currentID == 0) {
				currentMode = Mode.Add;
			} else {
				LoadSewingPatternData(currentID);
				LoadCategoryItemData(currentID);
				LoadKeywordData(currentID);
				currentMode = Mode.Edit;
			}
		}

		/// <summary>
		/// Lists the non-deleted items of the sewing pattern category, sorted by name, then ticks
		/// those linked to the current pattern. The item table is fetched only on the first call
		/// and then reused.
		/// </summary>
		public override void LoadSewingPatternCategoryItemsListBox(
			CheckedListBox checkedListBoxSewingPatternCategoryItems
		) {
			this.ClearListBox(checkedListBoxSewingPatternCategoryItems);

			int categoryitemcategoryid = this.GetCategoryID("SEWINGPATTERNS");

			SystemUserDAO.CategoryItems categoryitems = new SystemUserDAO.CategoryItems();

			// Convert makes the comparison numeric and boolean whatever the column's stored type;
			// for category id 3 the filter keeps rows whose category id equals 3 and whose deleted
			// flag is false.
			String categoryitemsDataFilter = (
				"Convert("
				+ categoryitems.FIELD_CATEGORYITEMCATEGORYID
				+ ", 'System.Int32') = "
				+ categoryitemcategoryid
				+ " and Convert("
				+ categoryitems.FIELD_CATEGORYITEMISDELETED
				+ ", 'System.Boolean') = false"
			);

			if (this.categoryItemsDataTable == null) {
				this.categoryItemsDataTable = categoryitems.Load();
			}

			String categoryitemsTableName = categoryitems.TABLE_NAME;
			String categoryitemsOrderAttrName = categoryitems.FIELD_CATEGORYITEMNAME;
			// CurrentRows also leaves out DataRows marked Deleted in the table itself, which is
			// separate from the is-deleted flag column.
			DataView categoryitemsDataView = new DataView(
					this.categoryItemsDataTable
					, categoryitemsDataFilter
					, categoryitemsOrderAttrName
					, DataViewRowState.CurrentRows
				);

			this.LoadListBox(
				checkedListBoxSewingPatternCategoryItems
				, categoryitemsDataView
				, categoryitemsDataFilter
				, categoryitems.FIELD_CATEGORYITEMNAME
			);

			// Ticking must come after LoadListBox, because it finds entries by their displayed
			// text.
			this.SetCategoryItemsData(checkedListBoxSewingPatternCategoryItems);
		} // public void LoadSewingPatternCategoryItemsListBox()

		/// <summary>
		/// Reloads the link rows for the current module and pattern on every call and stores them
		/// in moduleItemCategoryItemsDataTable. It reads names from categoryItemsDataTable, so that
		/// cache must already be loaded.
		/// </summary>
		public override void SetCategoryItemsData(
			CheckedListBox checkedListBoxSewingPatternCategoryItems
		) {
			//Get Category Item DAO
			SystemUserDAO.CategoryItems categoryitems = new SystemUserDAO.CategoryItems();

			//Get Module Item Category Item DAO
			SystemUserDAO.ModuleItemCategoryItems moduleitemcategoryitemsDAO = new SystemUserDAO.ModuleItemCategoryItems();
			this.moduleItemCategoryItemsDataTable = moduleitemcategoryitemsDAO.LoadByModuleItem(
					this.currentModuleID
					, this.currentID
				);

			if (this.moduleItemCategoryItemsDataTable != null) {
				foreach (System.Data.DataRow moduleitemcategoryitemsDataRow in this.moduleItemCategoryItemsDataTable.Rows) {
					// Links hold ids while the list holds names, so each id is turned into a name
					// before matching. Example: a link to id 12 named Dresses ticks the first
					// entry whose text is Dresses. If two entries share that name, the later one
					// stays unticked.
					int id = Convert.ToInt32(moduleitemcategoryitemsDataRow[moduleitemcategoryitemsDAO.FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID].ToString());
					DataRow categoryitemsDataRow = categoryitems.Find(this.categoryItemsDataTable, id);
					String name = categoryitemsDataRow[categoryitems.FIELD_CATEGORYITEMNAME].ToString();

					if (checkedListBoxSewingPatternCategoryItems != null) {
						for (int i = 0; i < checkedListBoxSewingPatternCategoryItems.Items.Count; i++) {
							if (checkedListBoxSewingPatternCategoryItems.Items[i].ToString() == name) {
								checkedListBoxSewingPatternCategoryItems.SetItemChecked(i, true);
								break;
							}
						}
					} //if( checkedListBoxSewingPatternCategoryItems != null )

				} // foreach( DataRow moduleitemcategoryitemsDataRow in this.moduleItemCategoryItemsDataTable.Rows )
			}//if( this.moduleItemCategoryItemsDataTable != null )

			categoryitems = null;
			moduleitemcategoryitemsDAO = null;
		} //public void SetCategoryItemsData()

		/// <summary>
		/// Shows the non-deleted keywords of this module, then re-reads the pattern's keyword links
		/// and ticks the linked ones.
		/// </summary>
		public override void LoadSewingPatternKeywordsListBox(
			CheckedListBox checkedListBoxSewingPatternKeywords
		) {
			this.ClearListBox(checkedListBoxSewingPatternKeywords);

			int keywordcategoryid = this.GetCategoryID("SewingPatterns");

			SystemUserDAO.Keywords keywords = new SystemUserDAO.Keywords();

			String keywordsDataFilter = (
				"Convert("
				+ keywords.FIELD_KEYWORDISDELETED
				+ ", 'System.Boolean') = false"
			);

			// The keyword table is loaded for the current module only on the first call. Later
			// calls reuse it, so keywords added meanwhile do not appear.
			if (this.keywordsDataTable == null) {
				this.keywordsDataTable = keywords.LoadByModule(
						this.currentModuleID
					);
			}

			String keywordsTableName = keywords.TABLE_NAME;
			String keywordsOrderAttrName = keywords.FIELD_KEYWORDNAME;
			DataView keywordsDataView = new DataView(
					this.keywordsDataTable
					, keywordsDataFilter
					, keywordsOrderAttrName
					, DataViewRowState.CurrentRows
				);

			// The order matters: the list is filled, currentKeywordsDataRows is refreshed for
			// currentID, and then the linked names are ticked against the filled list.
			this.LoadKeywordListBox(checkedListBoxSewingPatternKeywords);
			this.LoadKeywordData(this.currentID);
			this.SetKeywordsData(checkedListBoxSewingPatternKeywords);
		} // public void LoadSewingPatternKeywordsListBox()

		/// <summary>
		/// Works like SetCategoryItemsData. It refreshes moduleItemKeywordsDataTable and resolves
		/// names through the cached keywordsDataTable.
		/// </summary>
		public override void SetKeywordsData(
			CheckedListBox checkedListBoxSewingPatternKeywords
		) {
			//Get Keyword DAO
			SystemUserDAO.Keywords keywords = new SystemUserDAO.Keywords();

			//Get Module Item Keyword DAO
			SystemUserDAO.ModuleItemKeywords moduleitemkeywordsDAO = new SystemUserDAO.ModuleItemKeywords();
			this.moduleItemKeywordsDataTable = moduleitemkeywordsDAO.LoadByModuleItem(
					this.currentModuleID
					, this.currentID
				);

			if (this.moduleItemKeywordsDataTable != null) {
				foreach (System.Data.DataRow moduleitemkeywordsDataRow in this.moduleItemKeywordsDataTable.Rows) {
					int id = Convert.ToInt32(moduleitemkeywordsDataRow[moduleitemkeywordsDAO.FIELD_MODULEITEMKEYWORDKEYWORDID].ToString());
					DataRow keywordsDataRow = keywords.Find(this.keywordsDataTable, id);
					String name = keywordsDataRow[keywords.FIELD_KEYWORDNAME].ToString();

					if (checkedListBoxSewingPatternKeywords != null) {
						for (int i = 0; i < checkedListBoxSewingPatternKeywords.Items.Count; i++) {
							if (checkedListBoxSewingPatternKeywords.Items[i].ToString() == name) {
								checkedListBoxSewingPatternKeywords.SetItemChecked(i, true);
								break;
							}
						}
					} //if( checkedListBoxSewingPatternKeywords != null )

				} // foreach( DataRow moduleitemkeywordsDataRow in this.moduleItemKeywordsDataTable.Rows )
			}//if( this.moduleItemKeywordsDataTable != null )

			keywords = null;
			moduleitemkeywordsDAO = null;
		} //public void SetKeywordsData()

		/// <summary>
		/// Unlike the list loaders, this reloads the manufacturers on every call. It returns the
		/// same combo box it was given, now filled with the non-deleted names in name order.
		/// </summary>
		public override ComboBox LoadManufacturersComboBox(
			ComboBox comboBox
		) {
			this.ClearComboBox(comboBox);

			SystemUserDAO.Manufacturers manufacturer = new SystemUserDAO.Manufacturers();

			DataTable dt = manufacturer.LoadByModule(this.currentModuleID);

			String dataFilter = (
				"Convert("
				+ manufacturer.FIELD_MANUFACTURERISDELETED
				+ ", 'System.Boolean') = false"
			);
			String tableName = manufacturer.TABLE_NAME;
			String orderAttrName = manufacturer.FIELD_MANUFACTURERNAME;
			DataView MyDataView = new DataView(
					dt
					, dataFilter
					, orderAttrName
					, DataViewRowState.CurrentRows
				);
			this.LoadComboBox(
				comboBox
				, MyDataView
				, manufacturer.FIELD_MANUFACTURERNAME
			);

			return comboBox;
		} //LoadManufacturersComboBox()

		/// <summary>
		/// Loads one pattern by id, with the DAO scoped to the current module.
		/// </summary>
		public override Boolean LoadSewingPatternData(
			int id
		) {
			Boolean rtnVal = false;

			SystemUserDAO.SewingPatterns sewingpatternsDAO = new SystemUserDAO.SewingPatterns();
			sewingpatternsDAO.currentModuleID = this.currentModuleID;
			DataTable dt = sewingpatternsDAO.Load( id );
			if( dt != null  ){
				if( dt.Rows.Count > 0 ){
					// Only the first row is kept, and Edit mode is set only when a row is found.
					this.currentDataRow = dt.Rows[0];
					currentMode = Mode.Edit;
				}
			}
			sewingpatternsDAO = null;
			// The result is true whether or not a row was found. A missing pattern shows only as
			// currentDataRow left as it was.
			rtnVal = true;
			return rtnVal;
		} //public Boolean LoadSewingPatternData( int id )

		/// <summary>
		/// Copies the pattern's category link rows into a new array sized to the row count. When
		/// the load returns null, the previous array is left in place.
		/// </summary>
		public override Boolean LoadCategoryItemData(
			int id
		) {
			Boolean rtnVal = false;

			SystemUserDAO.ModuleItemCategoryItems moduleitemcategoryitems = new SystemUserDAO.ModuleItemCategoryItems();
			DataTable dt = moduleitemcategoryitems.LoadByModuleItem(
					this.currentModuleID
					, id
				);

			if( dt != null  ){
				this.currentCategoryItemsDataRows = new DataRow[ dt.Rows.Count ];
				int i = 0;
				foreach( DataRow moduleitemcategoryitemrows in dt.Rows ){
					this.currentCategoryItemsDataRows[i] = moduleitemcategoryitemrows;
					i++;
				} //foreach( DataRow moduleitemcategoryitemrows in dt.Rows )
			}


			moduleitemcategoryitems = null;

			rtnVal = true;
			return rtnVal;
		} //public Boolean LoadCategoryItemData()

		/// <summary>
		/// Same as LoadCategoryItemData, but for the keyword link rows, stored in
		/// currentKeywordsDataRows.
		/// </summary>
		public override Boolean LoadKeywordData(
			int id
		) {
			Boolean rtnVal = false;

			SystemUserDAO.ModuleItemKeywords moduleitemkeywords = new SystemUserDAO.ModuleItemKeywords();
			DataTable dt = moduleitemkeywords.LoadByModuleItem(
					this.currentModuleID
					, id
				);

			if( dt != null  ){
				this.currentKeywordsDataRows = new DataRow[ dt.Rows.Count ];
				int i = 0;
				foreach( DataRow moduleitemkeywordrows in dt.Rows ){
					this.currentKeywordsDataRows[i] = moduleitemkeywordrows;
					i++;
				} //foreach( DataRow moduleitemkeywordrows in dt.Rows )
			}


			moduleitemkeywords = null;

			rtnVal = true;
			return rtnVal;
		} //public Boolean LoadKeywordData()

		/// <summary>
		/// Returns true only when the pattern write, the DAO save, the category link save and the
		/// keyword link save all succeed. Each later step runs only if the earlier ones returned
		/// true.
		/// </summary>
		public override Boolean Save(
			String number
			, String name
			, String manufacturerName
			, String ratingName
			, String description
			, ComboBox comboBoxSewingPatternManufacturer
			, CheckedListBox categoryItemsCheckedListBox
			, CheckedListBox keywordCheckedListBox
			, ComboBox comboBoxSewingPatternRating
		) {
			Boolean rtnVal = false;

			SystemUserDAO.SewingPatterns sewingpatternsDAO = new SystemUserDAO.SewingPatterns();
			sewingpatternsDAO.currentModuleID = this.currentModuleID;

			SystemUserDAO.ModuleItemCategoryItems moduleitemcategoryitemsDAO = new SystemUserDAO.ModuleItemCategoryItems();
			SystemUserDAO.CategoryItems categoryitemsDAO = new SystemUserDAO.CategoryItems();

			DataTable dt;
			int sewingpatternpublichercode = 0;
			int sewingpatternappearance = 0;

			// A selected manufacturer overrides the manufacturerName argument and is turned into
			// an id. With no selection the code stays 0.
			if( comboBoxSewingPatternManufacturer != null ){
				if( comboBoxSewingPatternManufacturer.SelectedItem != null ){
					manufacturerName = comboBoxSewingPatternManufacturer.SelectedItem.ToString();
					sewingpatternpublichercode = this.GetManufacturerID(
							manufacturerName
						);
				}
			}


            sewingpatternappearance = 0;
			// The rating is handled the same way: the selected text becomes an id, and it stays 0
			// with no selection.
			if( comboBoxSewingPatternRating != null ){
				if( comboBoxSewingPatternRating.SelectedItem != null ){
					ratingName = comboBoxSewingPatternRating.SelectedItem.ToString();
					sewingpatternappearance = this.GetRatingID(
						ratingName
					);
				}
			}

			// A new pattern is refused when a live pattern with the same name already exists (a
			// deleted one's name may be given again). isDuplicate is set and false is returned, and
			// nothing is written, so the form can tell a duplicate from a failed save.
			if( this.currentID == 0 ){
				DataRow[] liveRows = sewingpatternsDAO.Load( name ).Select( "Convert(" + sewingpatternsDAO.FIELD_SEWINGPATTERNISDELETED + ", 'System.Boolean') = false" );
				// The full table is loaded after the name check and before Add, which appends to
				// the DAO's currentDataTable.
				dt = sewingpatternsDAO.Load();
				if( liveRows.Length > 0 ){
					this.isDuplicate = true;
					rtnVal = false;
				}else{
					rtnVal = sewingpatternsDAO.Add(
							sewingpatternsDAO.currentDataTable
							, sewingpatternpublichercode
							, number
							, name
							, description
							, sewingpatternappearance
						);
				}
			}else{
				// In Edit the pattern row is loaded before Change updates it by currentID.
				dt = sewingpatternsDAO.Load( this.currentID );
				rtnVal = sewingpatternsDAO.Change(
						this.currentID
						, sewingpatternpublichercode
						, number
						, name
						, description
						, sewingpatternappearance
					);
			}


			//Save
			if( rtnVal == true){
				// The DAO's Save is called only after Add or Change succeeded.
				rtnVal = sewingpatternsDAO.Save();
			}


			//Set the sewing pattern ID if adding
			if( rtnVal == true){
				DataRow sewingpatternDR = null;
				// Once a new pattern is saved, currentID takes the new row's id, for example 0
				// becoming 57. A later Save on this controller then edits 57 instead of adding
				// again.
				if( this.currentID == 0 ){
					// The row Add appended: a pattern of the same name, also a deleted one, may come
					// first by name.
					sewingpatternDR = sewingpatternsDAO.currentDataTable.Rows[sewingpatternsDAO.currentDataTable.Rows.Count - 1];
				}else{
					sewingpatternDR = sewingpatternsDAO.Find( this.currentID );
				}

				if( sewingpatternDR != null ){
					this.currentID = Convert.ToInt32(
						sewingpatternDR[sewingpatternsDAO.FIELD_SEWINGPATTERNID].ToString()
					);
				}
				// Links are saved only after currentID is set, so a new pattern's links use its
				// new id. Keywords are saved only when the category links saved.
				rtnVal = this.SaveModuleItemCategoryItems(
					"SewingPatterns"
					, categoryItemsCheckedListBox
				);

				if( rtnVal == true){
					rtnVal = this.SaveModuleItemKeywords(
						keywordCheckedListBox
					);
				}
			}//if( rtnVal == true)

			sewingpatternsDAO = null;
			return rtnVal;
		} //public Boolean Save()

		/// <summary>
		/// Builds the delete confirmation text, for example "Are you sure you want to delete the
		/// Summer Dress sewing pattern?".
		/// </summary>
		public override String GetDeleteMessage(
			String sewingPatternName
		) {
			string rtnStr = ("Are you sure you want to delete the "
					+ sewingPatternName
					+ " sewing pattern?"
				);
			return rtnStr;
		} //public String GetDeleteMessage()

	} //public class SewingPatternAddEditFormController : IAddEditFormController
} //namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.AddEditFormController
