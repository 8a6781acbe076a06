/*
 * Fills a combo box with the names of every chart type whose id is non-zero, taken from a
 * ChartTypes list cached in parentDataTable. The names are sorted alphabetically, the first is
 * selected and the box is shown. Chart types are loaded and filtered even when the combo box is
 * null; only the filling is skipped then.
 */
using System;
using System.Data;
using System.Windows.Forms;
//suite objects
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Views.StatusBarView;


using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.easyWebsites.ConfigDAO;

namespace QuanoLix.easySuite.easyModules.easyWebsites.Controllers.InfoPanelController
{
    /// <summary>
    /// Summary description for ColumnInfoPanelController.
    /// </summary>
    public class ColumnInfoPanelController : IInfoPanelController
    {

        private const string MODULENAME = "ColumnInfoPanelController.cs";


        public ColumnInfoPanelController(SuiteStatusBar suitestatusbar)
        {
            suiteStatusBar = suitestatusbar;
        }

        public override void LoadComboBox(ComboBox combobox)
        {
            ClearComboBox(combobox);
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

            ChartTypes chartTypes = new ChartTypes();

            // Loaded only once per instance, so later calls list the same chart types until
            // parentDataTable is set back to null.
            if (parentDataTable == null)
            {
                parentDataTable = chartTypes.Load();
            }

            string strFilter = "Convert(" + chartTypes.FIELD_CHARTTYPEID + ", 'System.Int32') <> 0 ";

            DataRow[] parentDataRowList = parentDataTable.Select(strFilter);

            if (combobox != null)
            {
                foreach (DataRow parentDataRow in parentDataRowList)
                {
                    combobox.Items.Add(commonFormatFunctions.FormatStringForDisplay(parentDataRow[chartTypes.FIELD_CHARTTYPENAME].ToString()));
                }


                // Sorting after adding makes index 0 the alphabetically first name.
                combobox.Sorted = true;
                if (combobox.Items.Count > 0)
                {
                    combobox.SelectedIndex = 0;
                }
                combobox.Visible = true;
            }


            commonFormatFunctions = null;
            chartTypes = null;
        }
    }

}
