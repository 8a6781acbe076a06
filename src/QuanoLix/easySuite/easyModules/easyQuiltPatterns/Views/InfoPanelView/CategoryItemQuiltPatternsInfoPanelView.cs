using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.ChartView;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.DatagridView;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.InfoPanelView
{
    /// <summary>
    /// Info panel of the chart of the quilt patterns filed under one category item. The combo box
    /// picks the category item (of the category QuiltPatterns) and the grid shows its quilt
    /// patterns. Add opens a new quilt pattern filed under it, Edit opens the selected pattern's
    /// chart and Delete takes the pattern out of the category item.
    /// </summary>
    public class CategoryItemQuiltPatternsInfoPanelView : IInfoPanelView
    {
        private const string MODULENAME = "CategoryItemQuiltPatternsInfoPanelView.cs";

        /// <summary>
        /// The chart the buttons open: the chart of a single quilt pattern.
        /// </summary>
        private int quiltPatternChartTypeID = (int)IChartView.ChartTypes.QuiltPattern;

        public CategoryItemQuiltPatternsInfoPanelView(SuiteStatusBar suitestatusbar, IDatagridView currentdatagrid, easyModule currentmodule)
            : base(suitestatusbar, currentdatagrid, currentmodule)
        {
        }

        public override void InitializeFilters()
        {
            base.InitializeFilters();
            labelComboBox.Text = "Category:";
            labelComboBox.Visible = true;
            comboBox.Visible = true;
            checkBoxShowDeleted.Visible = false;
            LoadComboBox();
        }

        /// <summary>
        /// Lists the live category items of the category QuiltPatterns, by name.
        /// </summary>
        public override void LoadComboBox()
        {
            CategoryItems categoryItems = new CategoryItems();
            Categories categories = new Categories();
            CommonFormatFunctions formatFunctions = new CommonFormatFunctions();

            object selected = comboBox.SelectedItem;
            comboBox.Items.Clear();

            DataRow categoryRow = categories.Find(categories.Load(), CATEGORYNAME_QUILTPATTERNS);
            categoryItemsDataTable = categoryItems.LoadByModule(currentModuleID);

            if ((categoryRow != null) && (categoryItemsDataTable != null))
            {
                string rowFilter = "Convert(" + categoryItems.FIELD_CATEGORYITEMCATEGORYID + ", 'System.Int32') = " + categoryRow[categories.FIELD_CATEGORYID].ToString()
                    + " and Convert(" + categoryItems.FIELD_CATEGORYITEMISDELETED + ", 'System.Boolean') = false";

                foreach (DataRow dataRow in categoryItemsDataTable.Select(rowFilter, categoryItems.FIELD_CATEGORYITEMNAME))
                {
                    comboBox.Items.Add(formatFunctions.FormatStringForDisplay(dataRow[categoryItems.FIELD_CATEGORYITEMNAME].ToString()));
                }
            }

            if ((selected != null) && comboBox.Items.Contains(selected))
            {
                comboBox.SelectedItem = selected;
            }

            categoryItems = null;
            categories = null;
            formatFunctions = null;
        }

        /// <summary>
        /// The id of the category item picked, 0 when none is.
        /// </summary>
        public int GetSelectedCategoryItemID()
        {
            int categoryItemID = 0;

            if ((comboBox.SelectedItem != null) && (categoryItemsDataTable != null))
            {
                CategoryItems categoryItems = new CategoryItems();
                CommonFormatFunctions formatFunctions = new CommonFormatFunctions();

                DataRow dataRow = categoryItems.Find(categoryItemsDataTable, formatFunctions.FormatStringForSave(comboBox.SelectedItem.ToString()));
                if (dataRow != null)
                {
                    categoryItemID = Convert.ToInt32(dataRow[categoryItems.FIELD_CATEGORYITEMID].ToString());
                }

                categoryItems = null;
                formatFunctions = null;
            }

            return categoryItemID;
        }

        /// <summary>
        /// Shows the quilt patterns filed under the category item picked.
        /// </summary>
        public override void comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            currentID = GetSelectedCategoryItemID();

            ModuleItemCategoryItems moduleItemCategoryItems = new ModuleItemCategoryItems();
            List<int> quiltPatternIDs = new List<int>();

            DataTable links = moduleItemCategoryItems.LoadByModule(currentModuleID);
            if (links != null)
            {
                foreach (DataRow linkRow in links.Rows)
                {
                    if ((linkRow[moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID].ToString() == currentID.ToString())
                        && !Convert.ToBoolean(linkRow[moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMISDELETED].ToString()))
                    {
                        quiltPatternIDs.Add(Convert.ToInt32(linkRow[moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMMODULEITEMID].ToString()));
                    }
                }
            }

            QuiltPatternDatagridView grid = currentDatagridView as QuiltPatternDatagridView;
            if (grid != null)
            {
                // Every manufacturer's patterns show, not only those of the row the grid was on.
                grid.CurrentParentID = 0;
                grid.ShowQuiltPatterns(quiltPatternIDs.ToArray());
            }

            labelChartTitle.Text = (comboBox.SelectedItem != null) ? comboBox.SelectedItem.ToString() : CATEGORYNAME_QUILTPATTERNS;
            if (Parent != null)
            {
                Parent.Text = labelChartTitle.Text;
            }

            EnableEditButtons();
            SetStatusBar();
            moduleItemCategoryItems = null;
        }

        /// <summary>
        /// Opens a new quilt pattern chart, filed under the category item picked.
        /// </summary>
        public override void buttonAdd_Click(object sender, EventArgs e)
        {
            if (currentModule != null)
            {
                currentModule.OpenChart(quiltPatternChartTypeID, 0, GetSelectedCategoryItemID());
            }
        }

        /// <summary>
        /// Opens the chart of the quilt pattern selected in the grid.
        /// </summary>
        public override void buttonEdit_Click(object sender, EventArgs e)
        {
            if ((currentModule != null) && (currentDatagridView != null) && (currentDatagridView.CurrentDataRow != null))
            {
                QuiltPatterns quiltPatterns = new QuiltPatterns();
                currentModule.OpenChart(quiltPatternChartTypeID, Convert.ToInt32(currentDatagridView.CurrentDataRow[quiltPatterns.FIELD_QUILTPATTERNID].ToString()));
                quiltPatterns = null;
            }
        }

        /// <summary>
        /// Takes the selected quilt pattern out of the category item once the user confirms; the
        /// pattern stays in the catalogue.
        /// </summary>
        public override void buttonDelete_Click(object sender, EventArgs e)
        {
            if ((currentDatagridView == null) || (currentDatagridView.CurrentDataRow == null) || (currentID == 0))
            {
                return;
            }

            QuiltPatterns quiltPatterns = new QuiltPatterns();
            ModuleItemCategoryItems moduleItemCategoryItems = new ModuleItemCategoryItems();
            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();

            int quiltPatternID = Convert.ToInt32(currentDatagridView.CurrentDataRow[quiltPatterns.FIELD_QUILTPATTERNID].ToString());
            string message = "Are you sure you want to take " + currentDatagridView.CurrentDataRow[quiltPatterns.FIELD_QUILTPATTERNNAME].ToString()
                + " out of " + labelChartTitle.Text + "?";

            if (commonFormFunctions.MsgBox(mdiParent, message, "Confirm Delete", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                DataTable links = moduleItemCategoryItems.LoadByModuleItem(currentModuleID, quiltPatternID);
                DataRow linkRow = moduleItemCategoryItems.Find(currentModuleID, quiltPatternID, currentID);

                if ((links != null) && (linkRow != null))
                {
                    moduleItemCategoryItems.Remove(links, Convert.ToInt32(linkRow[moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMID].ToString()));
                    if (moduleItemCategoryItems.Save() && (currentModule != null))
                    {
                        comboBox_SelectedIndexChanged(this, EventArgs.Empty);
                        currentModule.UpdateAvailablePanel();
                        currentModule.ReloadCategoryItemsInOpenCharts();
                    }
                }
            }

            quiltPatterns = null;
            moduleItemCategoryItems = null;
            commonFormFunctions = null;
        }

        /// <summary>
        /// The links are written at once, so the panel has nothing left to save.
        /// </summary>
        public override bool Save()
        {
            return true;
        }
    }
}
