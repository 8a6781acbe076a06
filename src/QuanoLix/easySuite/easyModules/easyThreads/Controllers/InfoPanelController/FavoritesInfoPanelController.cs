/*
 * Backs the favorites list panel. Favorite rows are loaded once, keyed by ID with a sort column,
 * and are added, edited, removed and saved directly in that same table through Favorites.
 * InitializeData points currentDataTable back at parentDataTable on every call. Save stamps the
 * current row's last-updated time before writing, and GetDeleteMessage builds the confirmation
 * text for deleting a list.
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
    public class FavoritesInfoPanelController : IInfoPanelController
    {
        private const string MODULENAME = "FavoritesInfoPanelController.cs";

        public FavoritesInfoPanelController(SuiteStatusBar suitestatusbar, IDatagridView currentdatagrid, easyModule currentmodule)
        {
            suiteStatusBar = suitestatusbar;
            currentDatagridView = currentdatagrid;
            currentModule = currentmodule;
            InitializeVariables();
            InitializeData();
        }

        public override void InitializeVariables()
        {
            Favorites favorites = new Favorites();            
            COLUMNNAME_SORT = favorites.FIELD_FAVORITESORT; 
            COLUMNNAME_ID = favorites.FIELD_FAVORITEID;
            favorites = null;
        }

        public override void InitializeData()
        {
            // Only the load is guarded. The reassignment below runs every time, so a
            // currentDataTable pointing elsewhere is pulled back to the parent table.
            if (parentDataTable == null)
            {
                Favorites favorites = new Favorites();
                parentDataTable = favorites.Load();
                favorites = null;
            }

            currentDataTable = parentDataTable;
            
            InitializeCurrentDataRow();
        }

        public override DataRow SetCurrentDataRow(string name)
        {
            DataRow datarow = null;
            // A non-empty name makes the Favorites.Find result current. An empty name takes the
            // first row, or keeps the previous row when the table is null or empty.
            if (name != "")
            {
                Favorites favorites = new Favorites();
                datarow = favorites.Find(currentDataTable, name);
                favorites = null;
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

            Favorites favorites = new Favorites();           
            // Add and Edit record DateTime.Now and never use the grid view, so they work even when
            // none is attached.
            isadded = favorites.Add(currentDataTable, name, imageFileName, embeddedImage, DateTime.Now, notes, sort);
            favorites = null;

            return isadded;
        }

        public override bool Edit(int favoritesID, string name, string imageFileName, string embeddedImage, string notes, string sort)
        {
            bool isediteded = false;

            Favorites favorites = new Favorites();
            isediteded = favorites.Change(currentDataTable, favoritesID, name, imageFileName, embeddedImage, DateTime.Now, notes, sort);
            favorites = null;

            return isediteded;
        }

        public override bool Delete(int favoriteID)
        {
            bool isdeleted = false;

            Favorites favorites = new Favorites();
            // Removes by ID from currentDataTable only.
            isdeleted = favorites.Remove(currentDataTable, favoriteID);
            favorites = null;

            return isdeleted;
        }

        public override bool Save()
        {
            Favorites favorites = new Favorites();
            // Runs before the save so the new timestamp is part of what is written.
            ResetLastUpdated();
            bool isSaved = favorites.Save(currentDataTable);
            favorites = null;

            return isSaved;
        }

        /// <summary>
        /// Only the current row is stamped. With no current row, nothing changes.
        /// </summary>
        public override void ResetLastUpdated()
        {
            Favorites favorites = new Favorites();
            if (currentDataRow != null)
            {
                currentDataRow[favorites.FIELD_FAVORITELASTUPDATED] = DateTime.Now;
            }
            favorites = null;
        }

        public override string GetDeleteMessage(string names)
        {
            // With names "Red, Blue" the result is "Are you sure you want to delete the Red, Blue
            // Favorites List and all of it's threads?".
            string strl = " Favorites List and all of it's threads";            
            string message = "Are you sure you want to delete the " + names + strl + "?";
            return message;
        }
    }
}
