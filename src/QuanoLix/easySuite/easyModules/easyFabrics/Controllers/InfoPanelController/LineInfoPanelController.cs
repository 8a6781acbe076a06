/*
 * Edits lines, each tied to a manufacturer, in the inherited currentDataTable, while a combo box
 * of the module's non-deleted manufacturers comes from parentDataTable. Both constructors set
 * currentID to the ID of the FABRICS category rather than to a line. LoadComboBox loads the
 * manufacturers once and reuses them afterwards. Delete works on the line in currentDataRow, and
 * Save writes the manufacturer table held in parentDataTable.
 */
using System;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;

using QuanoLix.easySuite.Views.StatusBarView;

using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.InfoPanelController
{ 
    public class LineInfoPanelController : IInfoPanelController
    {
        const string MODULENAME = "LineInfoPanelController.cs";

        public LineInfoPanelController(SuiteStatusBar suitestatusbar)
        {
            suiteStatusBar = suitestatusbar;

            currentID = GetCategoryID("FABRICS");
        }

        public LineInfoPanelController(SuiteStatusBar suitestatusbar, int moduleid)
        {
            suiteStatusBar = suitestatusbar;
            currentModuleID = moduleid;

            currentID = GetCategoryID("FABRICS");
        }

        public override void LoadComboBox(ComboBox combobox)
        {
            if (combobox != null)
            {
                ClearComboBox(combobox);

                CommonFormatFunctions commonformatfunctions = new CommonFormatFunctions();

                Manufacturers manufacturers = new Manufacturers();
                if (parentDataTable == null)
                {
                    parentDataTable = manufacturers.LoadByModule(currentModuleID);
                }

                // Select orders the rows by raw name, and Sorted then orders the box by display
                // text, which can differ once names are formatted.
                string filter = "Convert(" + manufacturers.FIELD_MANUFACTURERISDELETED + ", 'System.Boolean') = false";
                string sort   = manufacturers.FIELD_MANUFACTURERNAME;
                DataRow[] datarows = parentDataTable.Select(filter, sort);

                foreach (DataRow datarow in datarows)
                {
                    combobox.Items.Add(commonformatfunctions.FormatStringForDisplay(datarow[manufacturers.FIELD_MANUFACTURERNAME].ToString()));
                }

                combobox.Sorted = true;
                if (combobox.Items.Count > 0)
                {
                    // No item is matched to currentID; the first item in sorted order is selected.
                    combobox.SelectedIndex = 0;
                }

                combobox.Visible = true;

                commonformatfunctions = null;
                manufacturers = null;
            }
        }

        public override bool Add(int manufacturerID, string name, string description, int parentID)
        {
            bool ret = false;

            Lines Lines = new Lines();
            ret = Lines.Add(currentDataTable, manufacturerID, name, description, parentID);
            Lines = null;

            return ret;
        }

        public override bool Edit(int lineID, int manufacturerID, string name, string description, int parentID)
        {
            bool ret = false;

            Lines Lines = new Lines();
            ret = Lines.Change(currentDataTable, lineID, manufacturerID, name, description, parentID);
            Lines = null;

            return ret;
        }

        public override bool Delete()
        {
            bool ret = false;

            Lines Lines = new Lines();
            // With no selected row, Remove is not called and false is returned; the line ID comes
            // from currentDataRow, not from currentID.
            if (currentDataRow != null)
            {
                ret = Lines.Remove(currentDataTable, Convert.ToInt32(currentDataRow[Lines.FIELD_LINEID].ToString()));
            }
            Lines = null;

            return ret;
        }

        public override bool Save()
        {
            Manufacturers manufacturers = new Manufacturers();
            // parentDataTable is passed as it stands, so it is still null here if LoadComboBox has
            // not run.
            bool ret = manufacturers.Save(parentDataTable);
            manufacturers = null;

            return ret;
        }
  }
}
