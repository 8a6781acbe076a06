/*
 * Backs the inventory list panel. Inventory rows are loaded once, keyed by ID with a sort column,
 * and added, edited and saved in the controller's own table through Inventories. Delete is the
 * only operation that also needs the grid view, whose table is passed to Inventories.Remove
 * together with the inventory table. Save calls ResetLastUpdated before writing, and
 * GetDeleteMessage builds the confirmation text with or without list names.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using QuanoLix.easySuite;
using QuanoLix.easySuite.easyModules.easyThreads.ConfigDAO;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;
using QuanoLix.easySuite.Views.StatusBarView;

namespace  QuanoLix.easySuite.easyModules.easyThreads.Controllers.InfoPanelController
{
    public class InventoryInfoPanelController : IInfoPanelController
    {
        private const string MODULENAME = "InventoryInfoPanelController.cs";

        public InventoryInfoPanelController(SuiteStatusBar suitestatusbar, IDatagridView currentdatagrid, easyModule currentmodule)
        {
            suiteStatusBar = suitestatusbar;
            currentDatagridView = currentdatagrid;
            currentModule = currentmodule;
            InitializeVariables();
            InitializeData();
        }

        public override void InitializeVariables()
        {
            Inventories inventories = new Inventories();            
            COLUMNNAME_SORT = inventories.FIELD_INVENTORYSORT; 
            COLUMNNAME_ID = inventories.FIELD_INVENTORYID;
            inventories = null;
        }

        public override void InitializeData()
        {
            // currentDataTable is assigned only with the first load. The favorites controller, by
            // contrast, reassigns it on every call.
            if (parentDataTable == null)
            {
                Inventories inventories = new Inventories();
                parentDataTable = inventories.Load();
                currentDataTable = parentDataTable;
                inventories = null;
            }
            
            InitializeCurrentDataRow();
        }

        /// <summary>
        /// A non-empty name makes the Inventories.Find result current. An empty name takes the
        /// first row, or keeps the previous row when the table is null or empty. The field is
        /// returned.
        /// </summary>
        public override DataRow SetCurrentDataRow(string name)
        {
            DataRow datarow = null;
            if (name != "")
            {
                Inventories inventories = new Inventories();
                datarow = inventories.Find(currentDataTable, name);
                inventories = null;
                currentDataRow = datarow;
            }
            else
            {
                if (currentDataTable != null)
                {
                    if (currentDataTable.Rows.Count > 0)
                    {
                        currentDataRow = currentDataTable.Rows[0];
                    }
                }
            }

            return currentDataRow;
        }

        public override bool Add(string name, string imageFileName, string embeddedImage, string notes, string sort)
        {
            bool isadded = false;

            Inventories inventories = new Inventories();           
            // Add and Edit use only the controller's table and stamp DateTime.Now, so they do not
            // need a grid view.
            isadded = inventories.Add(currentDataTable, name, imageFileName, embeddedImage, DateTime.Now, notes, sort);
            inventories = null;

            return isadded;
        }

        public override bool Edit(int inventoryID, string name, string imageFileName, string embeddedImage, string notes, string sort)
        {
            bool isediteded = false;

            Inventories inventories = new Inventories();
            isediteded = inventories.Change(currentDataTable, inventoryID, name, imageFileName, embeddedImage, DateTime.Now, notes, sort);
            inventories = null;

            return isediteded;
        }

        public override bool Delete(int inventoryID)
        {            
            bool isdeleted = false;

            Inventories inventories = new Inventories();
            // With no grid view, nothing is removed and false is returned. Otherwise Remove gets
            // the inventory table, the grid view's table and the ID.
            if (currentDatagridView != null)
            {
                isdeleted = inventories.Remove(currentDataTable, currentDatagridView.dataTable, inventoryID);
            }
            inventories = null;

            return isdeleted;
        }

        public override bool Save()
        {
            bool isSaved = false;
            Inventories inventories = new Inventories();
            // ResetLastUpdated runs before the save, so any change it makes to the table is
            // included in what is written.
            ResetLastUpdated();
            isSaved = inventories.Save(currentDataTable);
            inventories = null;
            return isSaved;
        }

        public override string GetDeleteMessage(string names)
        {
            string strl = " Inventory List and all of it's threads";            
            string message = "Are you sure you want to delete the " + strl + "?";
            // An empty names keeps the message without list names. Names "Spring" give "Are you
            // sure you want to delete the Spring Inventory List and all of it's threads?".
            if (names != "")
            {
                message = "Are you sure you want to delete the " + names + strl + "?";
            }

            return message;
        }
    }
}
