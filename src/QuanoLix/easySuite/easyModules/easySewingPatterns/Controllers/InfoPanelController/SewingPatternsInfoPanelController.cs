using System;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.InfoPanelController
{
    /// <summary>
    /// Controller of the info panel of the sewing patterns chart: the manufacturer combo box
    /// filters the grid, and the pattern rows are edited in the grid's table.
    /// </summary>
    public class SewingPatternsInfoPanelController : IInfoPanelController
    {
        private const string MODULENAME = "SewingPatternsInfoPanelController.cs";

        #region Constructors

        public SewingPatternsInfoPanelController(SuiteStatusBar suitestatusbar)
            : base()
        {
            suiteStatusBar = suitestatusbar;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Fills the combo box with the names of the module's manufacturers that are not deleted,
        /// sorted, and selects the first one.
        /// </summary>
        public override void LoadComboBox(ComboBox combobox)
        {
            if (combobox != null)
            {
                ClearComboBox(combobox);

                CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
                Manufacturers manufacturers = new Manufacturers();

                // The manufacturer table is loaded only once and then reused.
                if (parentDataTable == null)
                {
                    parentDataTable = manufacturers.LoadByModule(GetModuleID());
                }

                if (parentDataTable != null)
                {
                    string filter = "";
                    if (parentDataTable.Columns.Contains(manufacturers.FIELD_MANUFACTURERISDELETED))
                    {
                        filter = "Convert(" + manufacturers.FIELD_MANUFACTURERISDELETED + ", 'System.Boolean') = false";
                    }
                    DataRow[] dataRows = parentDataTable.Select(filter, manufacturers.FIELD_MANUFACTURERNAME);

                    foreach (DataRow dataRow in dataRows)
                    {
                        combobox.Items.Add(commonFormatFunctions.FormatStringForDisplay(dataRow[manufacturers.FIELD_MANUFACTURERNAME].ToString()));
                    }
                }

                combobox.Sorted = true;

                if (combobox.Items.Count > 0)
                {
                    combobox.SelectedIndex = 0;
                }

                combobox.Visible = true;

                commonFormatFunctions = null;
                manufacturers = null;
            }
        }

        /// <summary>
        /// Shows the selected manufacturer's name in the status bar's parent panel.
        /// </summary>
        public override void SetStatusBar()
        {
            if (suiteStatusBar != null)
            {
                string name = "";
                if (currentDataRow != null)
                {
                    Manufacturers manufacturers = new Manufacturers();
                    if (currentDataRow.Table != null && currentDataRow.Table.Columns.Contains(manufacturers.FIELD_MANUFACTURERNAME))
                    {
                        CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
                        name = commonFormatFunctions.FormatStringForDisplay(currentDataRow[manufacturers.FIELD_MANUFACTURERNAME].ToString());
                        commonFormatFunctions = null;
                    }
                    manufacturers = null;
                }
                suiteStatusBar.UpdateCurrentParentPanel(name);
            }
        }

        /// <summary>
        /// Changes a pattern in the current (grid's) table; nothing is saved here.
        /// </summary>
        public override bool Edit(int id, string number, string name, int manufacturerID, int ratingID, string description)
        {
            bool returnObj = false;

            SewingPatterns sewingPatterns = new SewingPatterns();
            returnObj = sewingPatterns.Change(currentDataTable, id, manufacturerID, number, name, description, ratingID);
            sewingPatterns = null;

            return returnObj;
        }

        /// <summary>
        /// Saves the patterns of the current (grid's) table.
        /// </summary>
        public override bool Save()
        {
            bool returnObj = true;

            if (currentDataTable != null)
            {
                SewingPatterns sewingPatterns = new SewingPatterns();
                returnObj = sewingPatterns.Save(currentDataTable);
                sewingPatterns = null;
            }

            return returnObj;
        }

        #endregion
    }
}
