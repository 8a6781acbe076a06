using System;
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.zalteRex.Controllers.AddEditFormController {
	/// <summary>
	/// Controller of the MyWishList project form: loads an entry of a MyWishList list, and adds or
	/// changes it with the project's category items and keywords.
	/// </summary>
	public class MyWishListProjectAddEditFormController : IAddEditFormController {

		private const string MODULENAME = "MyWishListProjectAddEditFormController.cs";

		public MyWishListProjectAddEditFormController(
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
				LoadProjectData(currentID);
				currentMode = Mode.Edit;
			}
		}

		/// <summary>
		/// Loads the list entry with this id; its project's category items and keywords are the
		/// ones the form shows.
		/// </summary>
		public override Boolean LoadProjectData(
			int id
		) {
			Boolean rtnVal = false;

			MyWishListProjects myWishListProjectsDAO = new MyWishListProjects();
			DataTable dt = myWishListProjectsDAO.Load( id );
			if( dt != null ){
				DataRow dr = myWishListProjectsDAO.Find( dt, id );
				if( dr != null ){
					this.currentDataRow = dr;
					currentMode = Mode.Edit;
					int projectID = Convert.ToInt32( dr[myWishListProjectsDAO.FIELD_MYWISHLISTPROJECTPROJECTID].ToString() );
					LoadCategoryItemData( projectID );
					LoadKeywordData( projectID );
				}
			}
			myWishListProjectsDAO = null;
			rtnVal = true;
			return rtnVal;
		} //public Boolean LoadProjectData( int id )

		/// <summary>
		/// Adds the project to the list, or changes the current entry, then saves the project's
		/// category items and keywords. A new entry goes into the list of the entry being edited,
		/// or no list when there is none.
		/// </summary>
		public override Boolean Save(
			String projectName
			, decimal amount
			, String projectSizeName
			, String ratingName
			, String description
			, CheckedListBox categoryItemsCheckedListBox
			, CheckedListBox keywordCheckedListBox
			, ComboBox comboBoxProject
			, ComboBox comboBoxProjectSize
			, ComboBox comboBoxProjectRating
		) {
			Boolean rtnVal = false;

			MyWishListProjects myWishListProjectsDAO = new MyWishListProjects();

			if( comboBoxProject != null && comboBoxProject.SelectedItem != null ){
				projectName = comboBoxProject.SelectedItem.ToString();
			}
			if( comboBoxProjectSize != null && comboBoxProjectSize.SelectedItem != null ){
				projectSizeName = comboBoxProjectSize.SelectedItem.ToString();
			}
			if( comboBoxProjectRating != null && comboBoxProjectRating.SelectedItem != null ){
				ratingName = comboBoxProjectRating.SelectedItem.ToString();
			}

			int projectID = this.GetProjectID( projectName );
			int projectSizeID = this.GetProjectSizeID( projectSizeName );
			int ratingID = this.GetRatingID( ratingName );

			int listID = 0;
			if( this.currentDataRow != null ){
				listID = Convert.ToInt32( this.currentDataRow[myWishListProjectsDAO.FIELD_MYWISHLISTPROJECTMYWISHLISTLISTID].ToString() );
			}

			DataTable dt = myWishListProjectsDAO.Load();
			if( this.currentID == 0 ){
				rtnVal = myWishListProjectsDAO.Add( dt, projectID, amount, projectSizeID, ratingID, listID, description );
			}else{
				rtnVal = myWishListProjectsDAO.Change( dt, this.currentID, projectID, amount, projectSizeID, ratingID, listID, description );
			}

			if( rtnVal == true ){
				rtnVal = myWishListProjectsDAO.Save();
			}

			// The category items and keywords belong to the project itself.
			if( rtnVal == true ){
				int listEntryID = this.currentID;
				this.currentID = projectID;
				rtnVal = this.SaveModuleItemCategoryItems(
					"Projects"
					, categoryItemsCheckedListBox
				);
				if( rtnVal == true ){
					rtnVal = this.SaveModuleItemKeywords(
						keywordCheckedListBox
					);
				}
				this.currentID = listEntryID;
			}

			myWishListProjectsDAO = null;
			return rtnVal;
		} //public Boolean Save()

		public override String GetDeleteMessage(
			String projectName
		) {
			string rtnStr = ("Are you sure you want to remove "
					+ projectName
					+ " from the list?"
				);
			return rtnStr;
		} //public String GetDeleteMessage()
	}
}
