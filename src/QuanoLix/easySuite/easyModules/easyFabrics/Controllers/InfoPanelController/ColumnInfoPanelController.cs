/*
 * Controller that fills a combo box with chart type names. Chart types are loaded once into
 * parentDataTable, and rows with id 0 are dropped. Only ids defined in the IChartView.ChartTypes
 * enum are added, as display-formatted names. The list is then sorted, its first item is selected
 * and the box is made visible.
 */
using System;

//easyDataSuite
using QuanoLix.easySuite.easyModules.easyFabrics.ConfigDAO;
using ChartTypes = QuanoLix.easySuite.UpdateDAO.ChartTypes;
using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.InfoPanelController
{
    public class ColumnInfoPanelController : IInfoPanelController
    {
        private const string MODULENAME = "ColumnInfoPanelController.cs";
        
        #region CONSTRUCTORS

        /// <summary>
        /// Only the status bar is set; mdiParent and currentModuleID keep their base defaults.
        /// </summary>
        public ColumnInfoPanelController(SuiteStatusBar suitestatusbar)
        {
            suiteStatusBar = suitestatusbar;
        }
        #endregion CONSTRUCTORS

        /// <summary>
        /// Loads a combo box
        /// </summary>
        public override void LoadComboBox(ComboBox combobox)
        {
            // clear all previously loaded menu items
            ClearComboBox(combobox);

            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
            ChartTypes chartTypes = new ChartTypes();
            string filter;

            // Later calls reuse the table loaded here, so newly stored chart types appear only
            // after parentDataTable is set back to null.
            if (parentDataTable == null)
            {
                parentDataTable = chartTypes.Load();
            }

            filter = "Convert(" + chartTypes.FIELD_CHARTTYPEID + ", 'System.Int32') <> 0 ";
            DataRow[] parents = parentDataTable.Select(filter);
            // The load and the filter run even for a null combo box; only the filling is skipped.
            if (combobox != null)
            {
                foreach (DataRow dr in parents)
                {
                    // Only the chart types of this module's charts are listed.
                    if (Enum.IsDefined(typeof(QuanoLix.easySuite.easyModules.easyFabrics.Views.ChartView.IChartView.ChartTypes), Convert.ToInt32(dr[chartTypes.FIELD_CHARTTYPEID].ToString())))
                    {
                        combobox.Items.Add(commonFormatFunctions.FormatStringForDisplay(dr[chartTypes.FIELD_CHARTTYPENAME].ToString()));
                    }
                }

                // Sorting after the adds puts the names in order, so index 0 selects the
                // alphabetically first chart type.
                combobox.Sorted = true;

                // Set the selected index to the first menu item.
                if (combobox.Items.Count > 0)
                {
                    combobox.SelectedIndex = 0;
                }

                // Make the combo box menu visible.
                combobox.Visible = true;
            }
            commonFormatFunctions = null;
            chartTypes = null;
        }
    }
}
