using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.AddEditItemController
{
	// SKELETON
	public class IAddEditItemController
	{
		private const string MODULENAME = "IAddEditItemController.cs";

		public IAddEditItemController()
		{
		}

		public virtual string GetDeleteMessage(string fabricName)
		{ return null; }

		public virtual bool IsDuplicateName(string newName)
		{ return false; }

		public virtual void LoadCategoryItemParentComboBox(ComboBox comboBoxParent)
		{ }

		public virtual void LoadCategoryParentComboBox(ComboBox comboBoxParent)
		{ }

		public virtual void LoadColumnAlignmentComboBox(ComboBox comboBoxParent)
		{ }

		public virtual void LoadFabricCategoryItemsListBox(CheckedListBox checkedListBoxFabricCategoryItems)
		{ }

		public virtual ComboBox LoadFabricColorFamilyComboBox(ComboBox comboBoxFabricColorFamily)
		{ return null; }

		public virtual ComboBox LoadFabricComboBox(ComboBox comboBox, int lineID)
		{ return null; }

		public virtual ComboBox LoadFabricComboBox(ComboBox comboBox, int lineID, bool showDeleted)
		{ return null; }

		public virtual bool LoadFabricData(int myInventoryFabricID)
		{ return false; }

		public virtual void LoadFabricKeywordsListBox(CheckedListBox checkedListBoxFabricKeywords)
		{ }

		public virtual ComboBox LoadFabricLineComboBox(ComboBox comboBoxFabricLine)
		{ return null; }

		public virtual ComboBox LoadFabricLineComboBox(ComboBox comboBox, int manufacturerID)
		{ return null; }

		public virtual ComboBox LoadFabricManufacturerComboBox(ComboBox comboBox)
		{ return null; }

		public virtual ComboBox LoadFabricRatingComboBox(ComboBox comboBoxFabricRating)
		{ return null; }

		public virtual void LoadFabricsListBox(ListBox listBox)
		{ }

		public virtual ComboBox LoadMeasurementsComboBox(ComboBox comboBox)
		{ return null; }

		public virtual ComboBox LoadParentLineComboBox(ComboBox comboBox)
		{ return null; }

		public virtual ComboBox LoadPreCutsComboBox(ComboBox comboBox)
		{ return null; }

		public virtual bool Save(string fabricName, decimal amount, string measurementName, string preCutName, string ratingName, int myinventorylistid, string description, CheckedListBox categoryItemsCheckedListBox, CheckedListBox keywordCheckedListBox, ComboBox comboBoxFabric, ComboBox comboBoxMeasurement, ComboBox comboBoxPreCut, ComboBox comboBoxFabricRating)
		{ return false; }

		public virtual void SetCategoryItemsData(CheckedListBox checkedListBoxFabricCategoryItems)
		{ }

		public virtual void SetKeywordsData(CheckedListBox checkedListBoxFabricKeywords)
		{ }
	}
}
