/*
 * Manages the user's fabric inventory lists. A combo box of non-deleted lists is filled from the
 * inherited parentDataTable, while Add, Edit, Delete and Save act on the inherited
 * currentDataTable. The box reflects those edits only if both fields hold the same table. Each new
 * or changed list is stamped with DateTime.Now and with currentModuleID, which only the
 * constructor taking a module sets.
 */
using System;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;

using QuanoLix.easySuite.Views.StatusBarView;

using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.InfoPanelController
{ 
    public class MyInventoryFabricInfoPanelController : IInfoPanelController
    {
        const string MODULENAME = "MyInventoryFabricInfoPanelController.cs";

        public MyInventoryFabricInfoPanelController(SuiteStatusBar suitestatusbar)
        {
            suiteStatusBar = suitestatusbar;
        }

        public MyInventoryFabricInfoPanelController(SuiteStatusBar suitestatusbar, easyModule currentmodule)
        {
            suiteStatusBar = suitestatusbar;
            currentModule  = currentmodule;
            if (currentmodule != null) currentModuleID = currentmodule.currentModuleID;
        }

        public override void LoadComboBox(ComboBox combobox)
        {
            if (combobox != null)
            {
                ClearComboBox(combobox);

                CommonFormatFunctions commonformatfunctions = new CommonFormatFunctions();

                MyInventoryLists myinventorytypes = new MyInventoryLists();
                if (parentDataTable == null)
                {
                    parentDataTable = myinventorytypes.Load();
                }
                // The filter drops the row with ID 0 and any row flagged deleted; Convert makes
                // both tests work whatever type the columns store.
                string filter = "Convert(" + myinventorytypes.FIELD_MYINVENTORYLISTID + ", 'System.Int32') <> 0 " + " and " + "Convert(" + myinventorytypes.FIELD_MYINVENTORYLISTISDELETED + ", 'System.Boolean') = false";

                // If the table is still null after loading, the box is shown empty instead of
                // Select throwing.
                if (parentDataTable != null)
                {
                    DataRow[] datarows = parentDataTable.Select(filter);
                    foreach (DataRow datarow in datarows)
                    {
                        combobox.Items.Add(commonformatfunctions.FormatStringForDisplay(datarow[myinventorytypes.FIELD_MYINVENTORYLISTNAME].ToString()));
                    }
                }

                combobox.Sorted = true;
                if (combobox.Items.Count > 0)
                {
                    // The first item after sorting is selected, so the choice depends on display
                    // text and not on currentID.
                    combobox.SelectedIndex = 0;
                }

                combobox.Visible = true;

                commonformatfunctions = null;
                myinventorytypes = null;
            }
        }

        public override bool Add(string name, string imageFileName, string embeddedImage, string notes, string sort)
        {
            bool ret = false;

            MyInventoryLists myinventorys = new MyInventoryLists();
            // The list is tied to whatever currentModuleID holds, as set by the constructor.
            ret = myinventorys.Add(currentDataTable, name, currentModuleID, imageFileName, embeddedImage, DateTime.Now, notes, sort); 
            myinventorys = null;

            return ret;
        }

        public override bool Edit(int id, string name, string imageFileName, string embeddedImage, string notes, string sort)
        {
            bool ret = false;

            MyInventoryLists myinventorys = new MyInventoryLists();
            ret = myinventorys.Change(currentDataTable, id, name, currentModuleID, imageFileName, embeddedImage, DateTime.Now, notes, sort);
            myinventorys = null;

            return ret;
        }

        public override bool Delete(int myInventoryListID)
        {
            bool ret = false;

            MyInventoryLists myinventorys = new MyInventoryLists();
            // The list is removed by the ID passed in, not by a selected row.
            ret = myinventorys.Remove(currentDataTable, myInventoryListID);
            myinventorys = null;

            return ret;
        }
        
        public override bool Save()
        {
            bool ret = false;

            MyInventoryLists myinventorys = new MyInventoryLists();
            // With no current table, nothing is written and false is returned, so a caller can
            // tell a skipped save from a successful one.
            if (currentDataTable != null)
            {
                ret = myinventorys.Save(currentDataTable);
            }
            myinventorys = null;

            return ret;
        }
    }
}
