using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.AddEditFormController
{
	// SKELETON
	public class IAddEditFormController
	{
		private const string MODULENAME = "IAddEditFormController.cs";

		public IAddEditFormController()
		{
		}

        public virtual string GetDeleteMessage(string fabricName)
        {
            string result = "";

            return result;
        }

        public virtual bool LoadCategoryItemData(int id)
        {
            bool result = false;


            return result;
        }

		public virtual ComboBox LoadColorFamiliesComboBox(ComboBox comboBox)
		{ return null; }

		public virtual void LoadFabricCategoryItemsListBox(CheckedListBox checkedListBoxFabricCategoryItems)
		{ }

        public virtual bool LoadFabricData(int id)
        {
            bool result = false;


            return result;
        }

		public virtual void LoadFabricKeywordsListBox(CheckedListBox checkedListBoxFabricKeywords)
		{ }

        public virtual bool LoadKeywordData(int id)
        {
            bool result = false;


            return result;
        }

		public virtual ComboBox LoadLinesComboBox(ComboBox comboBox, int manufacturerID)
		{ return null; }

		public virtual ComboBox LoadManufacturersComboBox(ComboBox comboBox)
		{ return null; }

		public virtual ComboBox LoadPreCutsComboBox(ComboBox comboBox)
		{ return null; }

		public virtual bool Save(string name, string url, string manufacturerName, string lineName, string colorFamilyName, string imageFileName, string embeddedImage, string ratingName, string description, ComboBox comboBoxFabricManufacturer, ComboBox comboBoxFabricLine, ComboBox comboBoxFabricColorFamily, CheckedListBox categoryItemsCheckedListBox, CheckedListBox keywordCheckedListBox, ComboBox comboBoxFabricRating)
		{ return false; }

		public virtual void SetCategoryItemsData(CheckedListBox checkedListBoxFabricCategoryItems)
		{ }

		public virtual void SetKeywordsData(CheckedListBox checkedListBoxFabricKeywords)
		{ }
	}
}
