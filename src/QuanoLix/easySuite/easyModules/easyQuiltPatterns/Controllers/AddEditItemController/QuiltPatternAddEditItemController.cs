using System;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.Controllers.AddEditItemController
{
    /// <summary>
    /// Controller behind the dialog that adds or edits one quilt pattern of the catalogue. The
    /// dialog's values are written by the quilt patterns info panel; this controller fills the
    /// dialog's lists and checks a new name against the catalogue.
    /// </summary>
    public class QuiltPatternAddEditItemController : IAddEditItemController
    {
        private const string MODULENAME = "QuiltPatternAddEditItemController.cs";

        /// <summary>
        /// A null row, or the mode "Add", means a new quilt pattern.
        /// </summary>
        public QuiltPatternAddEditItemController(DataRow datarow, string mode, int currentid, Form mdiparent, easyModule currentmodule)
        {
            this.currentDataRow = datarow;
            this.currentID = currentid;
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;

            if (currentmodule != null)
            {
                this.currentModuleID = currentmodule.currentModuleID;
            }

            if ((datarow == null) || ((mode != null) && (mode.ToLower() == "add")))
            {
                this.currentMode = Mode.Add;
            }
            else
            {
                this.currentMode = Mode.Edit;
            }
        }

        /// <summary>
        /// Lists the module's manufacturers that are not deleted, sorted by name; they are read
        /// again on every call.
        /// </summary>
        public override ComboBox LoadQuiltPatternManufacturerComboBox(ComboBox comboBox)
        {
            this.ClearComboBox(comboBox);

            Manufacturers manufacturers = new Manufacturers();
            DataTable manufacturersTable = manufacturers.LoadByModule(this.currentModuleID);

            if (manufacturersTable != null)
            {
                string rowFilter = "Convert(" + manufacturers.FIELD_MANUFACTURERISDELETED + ", 'System.Boolean') = false";
                DataView manufacturersDataView = new DataView(manufacturersTable, rowFilter, manufacturers.FIELD_MANUFACTURERNAME, DataViewRowState.CurrentRows);
                this.LoadComboBox(comboBox, manufacturersDataView, manufacturers.FIELD_MANUFACTURERNAME);
            }

            manufacturers = null;

            return comboBox;
        }

        /// <summary>
        /// True when another live quilt pattern already has this name; a deleted one's name may be
        /// given again.
        /// </summary>
        public override bool IsDuplicateName(string newName)
        {
            bool isDuplicate = false;

            QuiltPatterns quiltPatterns = new QuiltPatterns();
            DataTable dataTable = quiltPatterns.Load(commonFormatFunctions.FormatStringForSave(newName));

            foreach (DataRow dataRow in dataTable.Select("Convert(" + quiltPatterns.FIELD_QUILTPATTERNISDELETED + ", 'System.Boolean') = false"))
            {
                isDuplicate = isDuplicate || (Convert.ToInt32(dataRow[quiltPatterns.FIELD_QUILTPATTERNID].ToString()) != this.currentID);
            }

            quiltPatterns = null;

            return isDuplicate;
        }

        /// <summary>
        /// Ticks the category items the quilt pattern is filed under (its live links), matching
        /// the list entries by name.
        /// </summary>
        public override void SetCategoryItemsData(CheckedListBox checkedListBoxQuiltPatternCategoryItems)
        {
            ModuleItemCategoryItems moduleItemCategoryItems = new ModuleItemCategoryItems();
            this.moduleItemCategoryItemsDataTable = moduleItemCategoryItems.LoadByModuleItem(this.currentModuleID, this.currentID);

            if ((this.moduleItemCategoryItemsDataTable != null) && (checkedListBoxQuiltPatternCategoryItems != null))
            {
                foreach (DataRow linkRow in this.moduleItemCategoryItemsDataTable.Rows)
                {
                    if (Convert.ToBoolean(linkRow[moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMISDELETED].ToString()))
                    {
                        continue;
                    }

                    string categoryItemName = GetCategoryItemName(Convert.ToInt32(linkRow[moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID].ToString()));
                    int index = checkedListBoxQuiltPatternCategoryItems.Items.IndexOf(categoryItemName);
                    if (index >= 0)
                    {
                        checkedListBoxQuiltPatternCategoryItems.SetItemChecked(index, true);
                    }
                }
            }

            moduleItemCategoryItems = null;
        }

        /// <summary>
        /// Ticks the keywords the quilt pattern is given (its live links), matching the list
        /// entries by name.
        /// </summary>
        public override void SetKeywordsData(CheckedListBox checkedListBoxQuiltPatternKeywords)
        {
            ModuleItemKeywords moduleItemKeywords = new ModuleItemKeywords();
            Keywords keywords = new Keywords();

            this.moduleItemKeywordsDataTable = moduleItemKeywords.LoadByModuleItem(this.currentModuleID, this.currentID);
            if (this.keywordsDataTable == null)
            {
                this.keywordsDataTable = keywords.LoadByModule(this.currentModuleID);
            }

            if ((this.moduleItemKeywordsDataTable != null) && (this.keywordsDataTable != null) && (checkedListBoxQuiltPatternKeywords != null))
            {
                foreach (DataRow linkRow in this.moduleItemKeywordsDataTable.Rows)
                {
                    if (Convert.ToBoolean(linkRow[moduleItemKeywords.FIELD_MODULEITEMKEYWORDISDELETED].ToString()))
                    {
                        continue;
                    }

                    DataRow keywordRow = keywords.Find(this.keywordsDataTable, Convert.ToInt32(linkRow[moduleItemKeywords.FIELD_MODULEITEMKEYWORDKEYWORDID].ToString()));
                    if (keywordRow != null)
                    {
                        int index = checkedListBoxQuiltPatternKeywords.Items.IndexOf(commonFormatFunctions.FormatStringForDisplay(keywordRow[keywords.FIELD_KEYWORDNAME].ToString()));
                        if (index >= 0)
                        {
                            checkedListBoxQuiltPatternKeywords.SetItemChecked(index, true);
                        }
                    }
                }
            }

            moduleItemKeywords = null;
            keywords = null;
        }
    }
}
