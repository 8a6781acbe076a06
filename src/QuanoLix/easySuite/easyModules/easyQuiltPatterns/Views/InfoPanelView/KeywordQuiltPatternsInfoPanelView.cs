/*
 * Lets the user pick one of the module's keywords that are not marked deleted, fills the quilt
 * pattern grid with the patterns linked to it, and opens, creates or unlinks patterns.
 * LoadComboBox fills the combo box and caches the keyword rows in keywordsDataTable.
 * GetSelectedKeywordID maps the shown name back to an id through that cache, so the combo box must
 * be loaded before a selection can be resolved. The selection handler stores that id in currentID
 * and passes the ids of the patterns linked to it to the grid. The delete handler uses currentID
 * and the grid's current row to remove one link, saves it, then reruns the selection handler to
 * refresh the grid.
 */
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
    /// Info panel of the chart of the quilt patterns given one keyword. The combo box picks the
    /// keyword and the grid shows its quilt patterns. Add opens a new quilt pattern, Edit opens
    /// the selected pattern's chart and Delete takes the keyword off the pattern.
    /// </summary>
    public class KeywordQuiltPatternsInfoPanelView : IInfoPanelView
    {
        private const string MODULENAME = "KeywordQuiltPatternsInfoPanelView.cs";

        /// <summary>
        /// The chart the buttons open: the chart of a single quilt pattern.
        /// </summary>
        private int quiltPatternChartTypeID = (int)IChartView.ChartTypes.QuiltPattern;

        /// <summary>
        /// Cached keyword rows of the module, deleted ones included; set by LoadComboBox and read
        /// by GetSelectedKeywordID, and null until loaded or when the load returns null.
        /// </summary>
        private DataTable keywordsDataTable;

        public KeywordQuiltPatternsInfoPanelView(SuiteStatusBar suitestatusbar, IDatagridView currentdatagrid, easyModule currentmodule)
            : base(suitestatusbar, currentdatagrid, currentmodule)
        {
        }

        public override void InitializeFilters()
        {
            base.InitializeFilters();
            labelComboBox.Text = "Keyword:";
            labelComboBox.Visible = true;
            comboBox.Visible = true;
            // The show-deleted box is hidden because the keyword list already leaves out deleted
            // keywords.
            checkBoxShowDeleted.Visible = false;
            LoadComboBox();
        }

        /// <summary>
        /// Lists the module's live keywords, by name.
        /// </summary>
        public override void LoadComboBox()
        {
            Keywords keywords = new Keywords();
            CommonFormatFunctions formatFunctions = new CommonFormatFunctions();

            // The selection is kept so it can be restored after the items are rebuilt; a keyword
            // no longer listed leaves nothing selected.
            object selected = comboBox.SelectedItem;
            comboBox.Items.Clear();

            keywordsDataTable = keywords.LoadByModule(currentModuleID);
            if (keywordsDataTable != null)
            {
                // Converting the deleted flag in the filter expression keeps the comparison
                // independent of the column's stored type, and sorting by name orders the items
                // alphabetically.
                string rowFilter = "Convert(" + keywords.FIELD_KEYWORDISDELETED + ", 'System.Boolean') = false";
                foreach (DataRow dataRow in keywordsDataTable.Select(rowFilter, keywords.FIELD_KEYWORDNAME))
                {
                    // Items hold the display-formatted name; GetSelectedKeywordID reverses this
                    // with FormatStringForSave before matching the cached row.
                    comboBox.Items.Add(formatFunctions.FormatStringForDisplay(dataRow[keywords.FIELD_KEYWORDNAME].ToString()));
                }
            }

            if ((selected != null) && comboBox.Items.Contains(selected))
            {
                comboBox.SelectedItem = selected;
            }

            keywords = null;
            formatFunctions = null;
        }

        /// <summary>
        /// The id of the keyword picked, 0 when none is.
        /// </summary>
        public int GetSelectedKeywordID()
        {
            int keywordID = 0;

            if ((comboBox.SelectedItem != null) && (keywordsDataTable != null))
            {
                Keywords keywords = new Keywords();
                CommonFormatFunctions formatFunctions = new CommonFormatFunctions();

                DataRow dataRow = keywords.Find(keywordsDataTable, formatFunctions.FormatStringForSave(comboBox.SelectedItem.ToString()));
                if (dataRow != null)
                {
                    // The result stays 0 when nothing is selected, the cache is null or no row
                    // matches the name.
                    keywordID = Convert.ToInt32(dataRow[keywords.FIELD_KEYWORDID].ToString());
                }

                keywords = null;
                formatFunctions = null;
            }

            return keywordID;
        }

        /// <summary>
        /// Shows the quilt patterns given the keyword picked.
        /// </summary>
        public override void comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // currentID is shared with buttonDelete_Click, which does nothing while it is 0.
            currentID = GetSelectedKeywordID();

            ModuleItemKeywords moduleItemKeywords = new ModuleItemKeywords();
            List<int> quiltPatternIDs = new List<int>();

            DataTable links = moduleItemKeywords.LoadByModule(currentModuleID);
            if (links != null)
            {
                foreach (DataRow linkRow in links.Rows)
                {
                    // Ids are compared as strings, so the column's stored type does not matter,
                    // and links marked deleted are skipped. For example, with currentID 7, a link
                    // row with keyword id "7", deleted false and item id 12 adds 12 to the list.
                    if ((linkRow[moduleItemKeywords.FIELD_MODULEITEMKEYWORDKEYWORDID].ToString() == currentID.ToString())
                        && !Convert.ToBoolean(linkRow[moduleItemKeywords.FIELD_MODULEITEMKEYWORDISDELETED].ToString()))
                    {
                        quiltPatternIDs.Add(Convert.ToInt32(linkRow[moduleItemKeywords.FIELD_MODULEITEMKEYWORDMODULEITEMID].ToString()));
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

            // Falls back to "Keywords" when nothing is selected; the delete prompt reuses this
            // text as the keyword's name.
            labelChartTitle.Text = (comboBox.SelectedItem != null) ? comboBox.SelectedItem.ToString() : "Keywords";
            if (Parent != null)
            {
                Parent.Text = labelChartTitle.Text;
            }

            // Buttons and status bar are updated only after the grid holds the new rows, so they
            // reflect the current row.
            EnableEditButtons();
            SetStatusBar();
            moduleItemKeywords = null;
        }

        public override void buttonAdd_Click(object sender, EventArgs e)
        {
            if (currentModule != null)
            {
                // An id of 0 asks the chart for a new quilt pattern rather than an existing one.
                currentModule.OpenChart(quiltPatternChartTypeID, 0);
            }
        }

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
        /// Takes the keyword off the selected quilt pattern once the user confirms.
        /// </summary>
        public override void buttonDelete_Click(object sender, EventArgs e)
        {
            // A grid row and a picked keyword are both needed to identify the link to remove.
            if ((currentDatagridView == null) || (currentDatagridView.CurrentDataRow == null) || (currentID == 0))
            {
                return;
            }

            QuiltPatterns quiltPatterns = new QuiltPatterns();
            ModuleItemKeywords moduleItemKeywords = new ModuleItemKeywords();
            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();

            int quiltPatternID = Convert.ToInt32(currentDatagridView.CurrentDataRow[quiltPatterns.FIELD_QUILTPATTERNID].ToString());
            string message = "Are you sure you want to take the keyword " + labelChartTitle.Text + " off "
                + currentDatagridView.CurrentDataRow[quiltPatterns.FIELD_QUILTPATTERNNAME].ToString() + "?";

            if (commonFormFunctions.MsgBox(mdiParent, message, "Confirm Delete", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // The pattern's link table is loaded so Remove can act on it, and Find gives the
                // links joining this module, pattern and keyword; only the first match is removed.
                DataTable links = moduleItemKeywords.LoadByModuleItem(currentModuleID, quiltPatternID);
                DataRow[] linkRows = moduleItemKeywords.Find(currentModuleID, quiltPatternID, currentID);

                if ((links != null) && (linkRows != null) && (linkRows.Length > 0))
                {
                    moduleItemKeywords.Remove(links, Convert.ToInt32(linkRows[0][moduleItemKeywords.FIELD_MODULEITEMKEYWORDID].ToString()));
                    // The grid is refreshed only if the save succeeds, so after a failed save the
                    // pattern still shows.
                    if (moduleItemKeywords.Save())
                    {
                        comboBox_SelectedIndexChanged(this, EventArgs.Empty);
                    }
                }
            }

            quiltPatterns = null;
            moduleItemKeywords = null;
            commonFormFunctions = null;
        }

        public override bool Save()
        {
            // Returns true with nothing to write, since the delete handler saves its change at
            // once.
            return true;
        }
    }
}
