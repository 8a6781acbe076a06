/*
 * Keeps the user's fabric wish lists. The inherited parentDataTable, loaded once and reused,
 * supplies the combo box of non-deleted lists, and the inherited currentDataTable is the table
 * that Add, Edit, Delete and Save change. Because these are separate fields, edits show up in the
 * box only when both point at one table. Add and Edit pass DateTime.Now and the current module ID
 * with each row.
 */
using System;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;

using QuanoLix.easySuite.Views.StatusBarView;

using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.InfoPanelController
{ 
    public class MyWishListFabricInfoPanelController : IInfoPanelController
    {
        const string MODULENAME = "MyWishListFabricInfoPanelController.cs";

        public MyWishListFabricInfoPanelController(SuiteStatusBar suitestatusbar)
        {
            suiteStatusBar = suitestatusbar;
        }

        public MyWishListFabricInfoPanelController(SuiteStatusBar suitestatusbar, easyModule currentmodule)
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

                MyWishListLists mywishlisttypes = new MyWishListLists();
                if (parentDataTable == null)
                {
                    parentDataTable = mywishlisttypes.Load();
                }
                // Rows with ID 0 and rows whose deleted flag is true are excluded; each column
                // goes through Convert, so the tests hold for string or numeric storage.
                string filter = "Convert(" + mywishlisttypes.FIELD_MYWISHLISTLISTID + ", 'System.Int32') <> 0 " + " and " + "Convert(" + mywishlisttypes.FIELD_MYWISHLISTLISTISDELETED + ", 'System.Boolean') = false";

                // A null table after loading leaves the box empty rather than failing in Select,
                // and the box is still made visible.
                if (parentDataTable != null)
                {
                    DataRow[] datarows = parentDataTable.Select(filter);
                    foreach (DataRow datarow in datarows)
                    {
                        combobox.Items.Add(commonformatfunctions.FormatStringForDisplay(datarow[mywishlisttypes.FIELD_MYWISHLISTLISTNAME].ToString()));
                    }
                }

                combobox.Sorted = true;
                if (combobox.Items.Count > 0)
                {
                    // No item is matched to currentID here; the first item in sorted order becomes
                    // the selection.
                    combobox.SelectedIndex = 0;
                }

                combobox.Visible = true;

                commonformatfunctions = null;
                mywishlisttypes = null;
            }
        }

        public override bool Add(string name, string imageFileName, string embeddedImage, string notes, string sort)
        {
            bool ret = false;

            MyWishListLists mywishlists = new MyWishListLists();
            // currentModuleID comes from the module passed to the constructor; the one-argument
            // constructor does not set it.
            ret = mywishlists.Add(currentDataTable, name, currentModuleID, imageFileName, embeddedImage, DateTime.Now, notes, sort); 
            mywishlists = null;

            return ret;
        }

        public override bool Edit(int id, string name, string imageFileName, string embeddedImage, string notes, string sort)
        {
            bool ret = false;

            MyWishListLists mywishlists = new MyWishListLists();
            ret = mywishlists.Change(currentDataTable, id, name, currentModuleID, imageFileName, embeddedImage, DateTime.Now, notes, sort);
            mywishlists = null;

            return ret;
        }

        public override bool Delete(int myWishListListID)
        {
            bool ret = false;

            MyWishListLists mywishlists = new MyWishListLists();
            // Removal goes by the list ID argument; no selected row is consulted.
            ret = mywishlists.Remove(currentDataTable, myWishListListID);
            mywishlists = null;

            return ret;
        }
        
        public override bool Save()
        {
            bool ret = false;

            MyWishListLists mywishlists = new MyWishListLists();
            // A null current table makes Save return false without calling the data layer.
            if (currentDataTable != null)
            {
                ret = mywishlists.Save(currentDataTable);
            }
            mywishlists = null;

            return ret;
        }
    }
}
