using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.zalteRex.Controllers.AddEditFormController {
	/// <summary>
	/// Controller for the project add/edit form. A currentID of 0 means a new project; any
	/// other value is the stored project being edited.
	/// </summary>
	public class ProjectAddEditFormController : QuanoLix.easySuite.easyModules.zalteRex.Controllers.AddEditFormController.IAddEditFormController {

		private const string MODULENAME = "ProjectAddEditFormController.cs";
		public string delimStr = ",";

		public ProjectAddEditFormController(
			int currentid
			, Form mdiparent
			, easyModule currentmodule
		) {

			mdiParent = mdiparent;
			currentModule = currentmodule;
			currentModuleID = currentmodule.currentModuleID;

			currentMode = Mode.Add;
			currentID = currentid;
			// The record, its category links and its keyword links are loaded before the mode
			// becomes Edit, so the form sees them when it fills its controls.
			if (currentID == 0) {
				currentMode = Mode.Add;
			} else {
				LoadProjectData(currentID);
				LoadCategoryItemData(currentID);
				LoadKeywordData(currentID);
				currentMode = Mode.Edit;
			}
		}

		public override void LoadProjectCategoryItemsListBox(
			CheckedListBox checkedListBoxProjectCategoryItems
		) {
			this.ClearListBox(checkedListBoxProjectCategoryItems);

			int categoryitemcategoryid = this.GetCategoryID("PROJECTS");

			SystemUserDAO.CategoryItems categoryitems = new SystemUserDAO.CategoryItems();

			// Only items of the PROJECTS category that are not marked deleted are shown.
			// Both fields are passed through Convert so the filter compares them as an integer and
			// a boolean.
			String categoryitemsDataFilter = (
				"Convert("
				+ categoryitems.FIELD_CATEGORYITEMCATEGORYID
				+ ", 'System.Int32') = "
				+ categoryitemcategoryid
				+ " and Convert("
				+ categoryitems.FIELD_CATEGORYITEMISDELETED
				+ ", 'System.Boolean') = false"
			);

			// The category items table is read once and reused on later calls. The saved links in
			// SetCategoryItemsData are resolved against this same table.
			if (this.categoryItemsDataTable == null) {
				this.categoryItemsDataTable = categoryitems.Load();
			}

			String categoryitemsTableName = categoryitems.TABLE_NAME;
			String categoryitemsOrderAttrName = categoryitems.FIELD_CATEGORYITEMNAME;
			DataView categoryitemsDataView = new DataView(
					this.categoryItemsDataTable
					, categoryitemsDataFilter
					, categoryitemsOrderAttrName
					, DataViewRowState.CurrentRows
				);

			this.LoadListBox(
				checkedListBoxProjectCategoryItems
				, categoryitemsDataView
				, categoryitemsDataFilter
				, categoryitems.FIELD_CATEGORYITEMNAME
			);

			this.SetCategoryItemsData(checkedListBoxProjectCategoryItems);
		} // public void LoadProjectCategoryItemsListBox()

		/// <summary>
		/// Ticks the categories already linked to this project. Each link is matched to a list
		/// entry by its display name, and only the first entry with that name is ticked.
		/// </summary>
		public override void SetCategoryItemsData(
			CheckedListBox checkedListBoxProjectCategoryItems
		) {
			//Get Category Item DAO
			SystemUserDAO.CategoryItems categoryitems = new SystemUserDAO.CategoryItems();

			//Get Module Item Category Item DAO
			SystemUserDAO.ModuleItemCategoryItems moduleitemcategoryitemsDAO = new SystemUserDAO.ModuleItemCategoryItems();
			this.moduleItemCategoryItemsDataTable = moduleitemcategoryitemsDAO.LoadByModuleItem(
					this.currentModuleID
					, this.currentID
				);

			// With no link table, nothing is ticked and the list is left as loaded.
			if (this.moduleItemCategoryItemsDataTable != null) {
				foreach (System.Data.DataRow moduleitemcategoryitemsDataRow in this.moduleItemCategoryItemsDataTable.Rows) {
					int id = Convert.ToInt32(moduleitemcategoryitemsDataRow[moduleitemcategoryitemsDAO.FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID].ToString());
					DataRow categoryitemsDataRow = categoryitems.Find(this.categoryItemsDataTable, id);
					String name = categoryitemsDataRow[categoryitems.FIELD_CATEGORYITEMNAME].ToString();

					if (checkedListBoxProjectCategoryItems != null) {
						for (int i = 0; i < checkedListBoxProjectCategoryItems.Items.Count; i++) {
							if (checkedListBoxProjectCategoryItems.Items[i].ToString() == name) {
								checkedListBoxProjectCategoryItems.SetItemChecked(i, true);
								break;
							}
						}
					} //if( checkedListBoxProjectCategoryItems != null )

				} // foreach( DataRow moduleitemcategoryitemsDataRow in this.moduleItemCategoryItemsDataTable.Rows )
			}//if( this.moduleItemCategoryItemsDataTable != null )

			categoryitems = null;
			moduleitemcategoryitemsDAO = null;
		} //public void SetCategoryItemsData()

		public override void LoadProjectKeywordsListBox(
			CheckedListBox checkedListBoxProjectKeywords
		) {
			this.ClearListBox(checkedListBoxProjectKeywords);

			int keywordcategoryid = this.GetCategoryID("Projects");

			SystemUserDAO.Keywords keywords = new SystemUserDAO.Keywords();

			String keywordsDataFilter = (
				"Convert("
				+ keywords.FIELD_KEYWORDISDELETED
				+ ", 'System.Boolean') = false"
			);

			// The keywords table is read once for the module and reused afterwards, so
			// SetKeywordsData resolves keyword IDs against it.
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

			// The list is filled first, then the saved keyword rows are reloaded, then the ticks
			// are applied. Ticking before filling would find no entries to match.
			this.LoadKeywordListBox(checkedListBoxProjectKeywords);
			this.LoadKeywordData(this.currentID);
			this.SetKeywordsData(checkedListBoxProjectKeywords);
		} // public void LoadProjectKeywordsListBox()

		/// <summary>
		/// Ticks the keywords linked to this project, matched by name in the same way as the
		/// categories.
		/// </summary>
		public override void SetKeywordsData(
			CheckedListBox checkedListBoxProjectKeywords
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

					if (checkedListBoxProjectKeywords != null) {
						for (int i = 0; i < checkedListBoxProjectKeywords.Items.Count; i++) {
							if (checkedListBoxProjectKeywords.Items[i].ToString() == name) {
								checkedListBoxProjectKeywords.SetItemChecked(i, true);
								break;
							}
						}
					} //if( checkedListBoxProjectKeywords != null )

				} // foreach( DataRow moduleitemkeywordsDataRow in this.moduleItemKeywordsDataTable.Rows )
			}//if( this.moduleItemKeywordsDataTable != null )

			keywords = null;
			moduleitemkeywordsDAO = null;
		} //public void SetKeywordsData()


		/// <summary>
		/// Stores the first row found for id in currentDataRow and switches to Edit mode. The
		/// result is true whether or not a row was found; when none is found, currentDataRow is
		/// left unchanged.
		/// </summary>
		public override Boolean LoadProjectData(
			int id
		) {
			Boolean rtnVal = false;

			SystemUserDAO.Projects projectsDAO = new SystemUserDAO.Projects();
			projectsDAO.currentModuleID = this.currentModuleID;
			DataTable dt = projectsDAO.Load( id );
			if( dt != null  ){
				if( dt.Rows.Count > 0 ){
					this.currentDataRow = dt.Rows[0];
					currentMode = Mode.Edit;
				}
			}
			projectsDAO = null;
			rtnVal = true;
			return rtnVal;
		} //public Boolean LoadProjectData( int id )

		public override Boolean LoadCategoryItemData(
			int id
		) {
			Boolean rtnVal = false;

			SystemUserDAO.ModuleItemCategoryItems moduleitemcategoryitems = new SystemUserDAO.ModuleItemCategoryItems();
			DataTable dt = moduleitemcategoryitems.LoadByModuleItem(
					this.currentModuleID
					, id
				);

			// The array is sized to the row count, so an empty link table gives an empty array. A
			// null table leaves the previous array in place.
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

		public override Boolean LoadKeywordData(
			int id
		) {
			Boolean rtnVal = false;

			SystemUserDAO.ModuleItemKeywords moduleitemkeywords = new SystemUserDAO.ModuleItemKeywords();
			DataTable dt = moduleitemkeywords.LoadByModuleItem(
					this.currentModuleID
					, id
				);

			// Same as for the category links: the array matches the row count, and a null table
			// keeps the previous array.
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
		/// Adds a new project or changes the current one, then saves its category items and
		/// keywords. A new project whose name is already taken is refused: isDuplicate is set and
		/// nothing is written.
		/// </summary>
		public override Boolean Save(
			String name
			, String imageFileName
			, String embeddedImage
			, String ratingName
			, String description
			, CheckedListBox categoryItemsCheckedListBox
			, CheckedListBox keywordCheckedListBox
			, ComboBox comboBoxProjectRating
		) {
			Boolean rtnVal = false;

			SystemUserDAO.Projects projectsDAO = new SystemUserDAO.Projects();
			projectsDAO.currentModuleID = this.currentModuleID;

			DataTable dt;
			int projectrating = 0;

			// The rating chosen in the combo box replaces the ratingName argument; it stays 0
			// when nothing is selected.
			if( comboBoxProjectRating != null ){
				if( comboBoxProjectRating.SelectedItem != null ){
					ratingName = comboBoxProjectRating.SelectedItem.ToString();
				}
			}
			if( !String.IsNullOrEmpty( ratingName ) ){
				projectrating = this.GetRatingID(
					ratingName
				);
			}

			this.isDuplicate = false;
			if( this.currentID == 0 ){
				// Only the projects of the name not deleted count (a deleted one's name may be given again).
				dt = projectsDAO.Load();
				DataRow dr = projectsDAO.Find( new DataView( dt, "Convert(" + projectsDAO.FIELD_PROJECTISDELETED + ", 'System.Boolean') = false", "", DataViewRowState.CurrentRows ).ToTable(), name);
				if( dr != null ){
					this.isDuplicate = true;
					rtnVal = false;
				}else{
					rtnVal = projectsDAO.Add(
							dt
							, name
							, description
							, projectrating
							, imageFileName
							, embeddedImage
						);
				}
			}else{
				// The project's row is loaded into the DAO first so that Change has a row to
				// update.
				dt = projectsDAO.Load( this.currentID );
				rtnVal = projectsDAO.Change(
						this.currentID
						, name
						, description
						, projectrating
						, imageFileName
						, embeddedImage
					);
			}

			//Save
			if( rtnVal == true){
				rtnVal = projectsDAO.Save();
			}

			//Set the project ID if adding
			if( rtnVal == true){
				DataRow projectDR = null;
				if( this.currentID == 0 ){
					// The new project is the row Add appended: a deleted project of the name may come first by name.
					projectDR = projectsDAO.currentDataTable.Rows[ projectsDAO.currentDataTable.Rows.Count - 1 ];
				}else{
					projectDR = projectsDAO.Find( this.currentID );
				}

				if( projectDR != null ){
					this.currentID = Convert.ToInt32(
						projectDR[projectsDAO.FIELD_PROJECTID].ToString()
					);
					this.currentDataRow = projectDR;
				}
				rtnVal = this.SaveModuleItemCategoryItems(
					"Projects"
					, categoryItemsCheckedListBox
				);

				// Keywords are saved only when the category links saved, and the overall result is
				// false if either step fails.
				if( rtnVal == true){
					rtnVal = this.SaveModuleItemKeywords(
						keywordCheckedListBox
					);
				}
			}//if( rtnVal == true)

			projectsDAO = null;
			return rtnVal;
		} //public Boolean Save()

		/// <summary>
		/// Builds the confirmation text. For a project named "Summer Dress" it reads: Are you sure
		/// you want to delete the Summer Dress project?
		/// </summary>
		public override String GetDeleteMessage(
			String projectName
		) {
			string rtnStr = ("Are you sure you want to delete the "
					+ projectName
					+ " project?"
				);
			return rtnStr;
		} //public String GetDeleteMessage()

	} //public class ProjectAddEditFormController : IAddEditFormController
} //namespace QuanoLix.easySuite.easyModules.zalteRex.Controllers.AddEditFormController
