using System;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.LinksView;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Views.InfoPanelView
{
    /// <summary>
    /// Info panel of the My Inventory chart: picks the inventory list whose sewing patterns the links view below shows, and adds, edits and removes its entries.
    /// </summary>
    public class MyInventorySewingPatternInfoPanelView : IInfoPanelView
    {
        private const string MODULENAME = "MyInventorySewingPatternInfoPanelView.cs";

        public MyInventorySewingPatternInfoPanelView(SuiteStatusBar suitestatusbar, ILinksView currentlinksview, easyModule currentmodule)
            : base(suitestatusbar, currentlinksview, currentmodule)
        {
            labelComboBox.Text = "Inventory List:";
        }

        /// <summary>
        /// Loads the Inventory List: the combo box lists.
        /// </summary>
        public override void InitializeData()
        {
            if (parentDataTable == null)
            {
                MyInventoryLists dataObject = new MyInventoryLists();
                // The lists table is shared by the modules; only this module's lists are shown.
                parentDataTable = dataObject.Load();
                if (parentDataTable != null)
                {
                    parentDataTable = selectModuleRows(parentDataTable, dataObject.FIELD_MYINVENTORYLISTMODULEID);
                }
                parentIDFieldName = dataObject.FIELD_MYINVENTORYLISTID;
                parentNameFieldName = dataObject.FIELD_MYINVENTORYLISTNAME;
                dataObject = null;
            }
        }
    }
}
