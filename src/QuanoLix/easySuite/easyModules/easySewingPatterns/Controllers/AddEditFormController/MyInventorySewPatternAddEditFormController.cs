using System;
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.AddEditFormController {
	/// <summary>
	/// Controller of the MyInventory sewing pattern form: loads an entry of a MyInventory list, and
	/// adds or changes it with the pattern's category items and keywords.
	/// </summary>
	public class MyInventorySewPatternAddEditFormController : IAddEditFormController {

		private const string MODULENAME = "MyInventorySewPatternAddEditFormController.cs";

		public MyInventorySewPatternAddEditFormController(
			int currentid
			, Form mdiparent
			, easyModule currentmodule
		) {
			mdiParent = mdiparent;
			currentModule = currentmodule;
			if( currentmodule != null ){
				currentModuleID = currentmodule.currentModuleID;
			}

			currentMode = Mode.Add;
			currentID = currentid;
			// The entry is loaded before the mode becomes Edit, so the form sees it when it
			// fills its controls.
			if( currentID != 0 ){
				LoadSewingPatternData(currentID);
				currentMode = Mode.Edit;
			}
		}

		/// <summary>
		/// Loads the list entry with this id into currentDataRow; its pattern's category items and
		/// keywords are the ones the form shows.
		/// </summary>
		public override Boolean LoadSewingPatternData(
			int id
		) {
			Boolean rtnVal = false;

			MyInventorySewingPatterns myInventorySewingPatternsDAO = new MyInventorySewingPatterns();
			DataTable dt = myInventorySewingPatternsDAO.Load( id );
			if( dt != null ){
				DataRow dr = myInventorySewingPatternsDAO.Find( dt, id );
				if( dr != null ){
					this.currentDataRow = dr;
					currentMode = Mode.Edit;
					int sewingPatternID = Convert.ToInt32( dr[myInventorySewingPatternsDAO.FIELD_MYINVENTORYSEWINGPATTERNSEWINGPATTERNID].ToString() );
					LoadCategoryItemData( sewingPatternID );
					LoadKeywordData( sewingPatternID );
				}
			}
			myInventorySewingPatternsDAO = null;
			rtnVal = true;
			return rtnVal;
		} //public Boolean LoadSewingPatternData( int id )

		/// <summary>
		/// Lists the items of the SewingPatterns category that are not deleted; the form ticks the
		/// linked ones itself.
		/// </summary>
		public override void LoadSewingPatternCategoryItemsListBox(
			CheckedListBox checkedListBoxSewingPatternCategoryItems
		) {
			this.ClearListBox(checkedListBoxSewingPatternCategoryItems);

			CategoryItems categoryitems = new CategoryItems();
			// The whole table is cached, so the size and rating names are found in it too.
			if( this.categoryItemsDataTable == null ){
				this.categoryItemsDataTable = categoryitems.Load();
			}
			categoryitems = null;

			this.LoadCategoryItemListBox(
				checkedListBoxSewingPatternCategoryItems
				, this.GetCategoryID("SewingPatterns")
			);
		} // public void LoadSewingPatternCategoryItemsListBox()

		public override void LoadSewingPatternKeywordsListBox(
			CheckedListBox checkedListBoxSewingPatternKeywords
		) {
			this.ClearListBox(checkedListBoxSewingPatternKeywords);
			this.LoadKeywordListBox(checkedListBoxSewingPatternKeywords);
		} // public void LoadSewingPatternKeywordsListBox()

		/// <summary>
		/// Fills the combo box with the sewing patterns that are not deleted, sorted by name.
		/// </summary>
		public override ComboBox LoadSewingPatternsComboBox(
			ComboBox comboBox
		) {
			this.ClearComboBox(comboBox);

			SewingPatterns sewingpatternsDAO = new SewingPatterns();
			if( this.sewingPatternsDataTable == null ){
				this.sewingPatternsDataTable = sewingpatternsDAO.Load();
			}

			String dataFilter = (
				"Convert("
				+ sewingpatternsDAO.FIELD_SEWINGPATTERNISDELETED
				+ ", 'System.Boolean') = false"
			);
			DataView dataView = new DataView(
					this.sewingPatternsDataTable
					, dataFilter
					, sewingpatternsDAO.FIELD_SEWINGPATTERNNAME
					, DataViewRowState.CurrentRows
				);
			this.LoadComboBox(
				comboBox
				, dataView
				, sewingpatternsDAO.FIELD_SEWINGPATTERNNAME
			);

			sewingpatternsDAO = null;
			return comboBox;
		} //LoadSewingPatternsComboBox()

		/// <summary>
		/// Fills the combo box with the items of the SEWINGPATTERNSIZES category.
		/// </summary>
		public override ComboBox LoadSewingSizesComboBox(
			ComboBox comboBox
		) {
			this.ClearComboBox(comboBox);
			this.LoadComboBox(
				comboBox
				, this.GetCategoryID("SEWINGPATTERNSIZES")
			);
			return comboBox;
		} //LoadSewingSizesComboBox()

		/// <summary>
		/// Adds the pattern to the list, or changes the current entry, then saves the pattern's
		/// category items and keywords. A new entry goes into the list of the entry being edited,
		/// or no list when there is none.
		/// </summary>
		public override Boolean Save(
			String sewingPatternName
			, decimal amount
			, String sewingSizeName
			, String ratingName
			, String description
			, CheckedListBox categoryItemsCheckedListBox
			, CheckedListBox keywordCheckedListBox
			, ComboBox comboBoxSewingPattern
			, ComboBox comboBoxSewingSize
			, ComboBox comboBoxSewingPatternRating
		) {
			Boolean rtnVal = false;

			MyInventorySewingPatterns myInventorySewingPatternsDAO = new MyInventorySewingPatterns();

			if( comboBoxSewingPattern != null && comboBoxSewingPattern.SelectedItem != null ){
				sewingPatternName = comboBoxSewingPattern.SelectedItem.ToString();
			}
			if( comboBoxSewingSize != null && comboBoxSewingSize.SelectedItem != null ){
				sewingSizeName = comboBoxSewingSize.SelectedItem.ToString();
			}
			if( comboBoxSewingPatternRating != null && comboBoxSewingPatternRating.SelectedItem != null ){
				ratingName = comboBoxSewingPatternRating.SelectedItem.ToString();
			}

			int sewingPatternID = this.GetSewingPatternID( sewingPatternName );
			int sewingSizeID = this.GetSewingSizeID( sewingSizeName );
			int ratingID = this.GetRatingID( ratingName );

			int listID = 0;
			if( this.currentDataRow != null ){
				listID = Convert.ToInt32( this.currentDataRow[myInventorySewingPatternsDAO.FIELD_MYINVENTORYSEWINGPATTERNMYINVENTORYLISTID].ToString() );
			}

			DataTable dt = myInventorySewingPatternsDAO.Load();
			if( this.currentID == 0 ){
				rtnVal = myInventorySewingPatternsDAO.Add( dt, sewingPatternID, amount, sewingSizeID, ratingID, listID, description );
			}else{
				rtnVal = myInventorySewingPatternsDAO.Change( dt, this.currentID, sewingPatternID, amount, sewingSizeID, ratingID, listID, description );
			}

			if( rtnVal == true ){
				rtnVal = myInventorySewingPatternsDAO.Save();
			}

			// The category items and keywords belong to the sewing pattern itself.
			if( rtnVal == true ){
				int listEntryID = this.currentID;
				this.currentID = sewingPatternID;
				rtnVal = this.SaveModuleItemCategoryItems(
					"SewingPatterns"
					, categoryItemsCheckedListBox
				);
				if( rtnVal == true ){
					rtnVal = this.SaveModuleItemKeywords(
						keywordCheckedListBox
					);
				}
				this.currentID = listEntryID;
			}

			myInventorySewingPatternsDAO = null;
			return rtnVal;
		} //public Boolean Save()

		public override String GetDeleteMessage(
			String sewingPatternName
		) {
			string rtnStr = ("Are you sure you want to remove "
					+ sewingPatternName
					+ " from the list?"
				);
			return rtnStr;
		} //public String GetDeleteMessage()
	}
}
