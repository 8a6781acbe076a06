using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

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
		{ return null; }

		public virtual bool LoadCategoryItemData(int id)
		{ return false; }

		public virtual ComboBox LoadColorFamiliesComboBox(ComboBox comboBox)
		{ return null; }

		public virtual void LoadFabricCategoryItemsListBox(CheckedListBox checkedListBoxFabricCategoryItems)
		{ }

		public virtual bool LoadFabricData(int id)
		{ return false; }

		public virtual void LoadFabricKeywordsListBox(CheckedListBox checkedListBoxFabricKeywords)
		{ }

		public virtual bool LoadKeywordData(int id)
		{ return false; }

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
