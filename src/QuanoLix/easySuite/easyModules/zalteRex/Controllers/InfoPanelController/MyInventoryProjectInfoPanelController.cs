/*
 * Manages inventory lists for one panel. LoadComboBox shows the names of live lists from a cached
 * parent table. Add, Edit and Delete pass the inherited current table to a MyInventoryLists
 * instance along with the caller's values, and Save hands that same current table to
 * MyInventoryLists.Save. The combo box reads the parent table while edits go to the current table,
 * and nothing here copies one into the other. Add and Edit also pass currentModuleID and the time
 * of the call, and only the two-argument constructor sets that id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.zalteRex.Controllers.InfoPanelController
{
    public class MyInventoryProjectInfoPanelController : IInfoPanelController
    {
        // Variable
        private const string MODULENAME = "MyInventoryProjectInfoPanelController.cs";

        #region Constructors

        /// <summary>
        /// MyInventoryProjectInfoPanelController Constructor.
        /// </summary>
        public MyInventoryProjectInfoPanelController(SuiteStatusBar suitestatusbar)
            : base()
        {
            // This overload leaves currentModuleID at whatever the base holds, which Add and Edit
            // then pass on.
            suiteStatusBar = suitestatusbar;
        }
        /// <summary>
        /// MyInventoryProjectInfoPanelController Constructor.
        /// </summary>
        public MyInventoryProjectInfoPanelController(SuiteStatusBar suitestatusbar, easyModule currentmodule)
            : base()
        {
            suiteStatusBar = suitestatusbar;
            currentModule = currentmodule;
            // A null module keeps the inherited module id instead of throwing.
            if (currentModule != null)
            {
                currentModuleID = currentModule.currentModuleID;
            }
        }

        #endregion

        #region Methods

        #region Load

        /// <summary>
        /// Load MyInventoryList ComboBox.
        /// </summary>
        /// <param name="combobox"></param>
        public override void LoadComboBox(ComboBox combobox)
        {
            // A null combo box makes the whole load a no-op.
            if (combobox != null)
            {
                ClearComboBox(combobox);

                // initialize variables
                CommonFormatFunctions commonformatfunctions = new CommonFormatFunctions();
                MyInventoryLists myinventorylists = new MyInventoryLists();
                // The parent table is loaded only while it is null, so later calls reuse the same
                // rows instead of calling Load again; setting parentDataTable to null forces a
                // fresh load.
                if (parentDataTable == null)
                {
                    parentDataTable = myinventorylists.Load();
                }
                // Select reads this as a DataTable expression with both columns cast first: a row
                // with id 5 and deleted flag false is listed, while id 0 or flag true is skipped.
                string criteria = "Convert(" + myinventorylists.FIELD_MYINVENTORYLISTID + ", 'System.Int32') <> 0 " +
                        " and Convert(" + myinventorylists.FIELD_MYINVENTORYLISTISDELETED + ", 'System.Boolean') = false";

                // When Load gives null or no rows, the box stays empty but is still made visible
                // below.
                if ((parentDataTable != null) && (parentDataTable.Rows.Count > 0))
                {
                    // Retrieve the matching rows
                    DataRow[] rows = parentDataTable.Select(criteria);
                    foreach (DataRow row in rows)
                    {
                        // Only the formatted name goes into the box, so a selection maps back to a
                        // row by that display text, not by id.
                        combobox.Items.Add(commonformatfunctions.FormatStringForDisplay(row[myinventorylists.FIELD_MYINVENTORYLISTNAME].ToString()));
                    }
                }

                // Turning Sorted on after the adds reorders the existing items alphabetically, so
                // index 0 is the first name in sort order, not the first table row.
                combobox.Sorted = true;
                // Setting SelectedIndex 0 on an empty box would throw ArgumentOutOfRangeException,
                // hence the count check.
                if (combobox.Items.Count > 0)
                    combobox.SelectedIndex = 0;
                combobox.Visible = true;

                commonformatfunctions = null;
                myinventorylists = null;
            }
        }

        #endregion

        #region Edit

        #region Add

        /// <summary>
        /// Add MyInventoryList.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="imageFileName"></param>
        /// <param name="embeddedImage"></param>
        /// <param name="notes"></param>
        /// <param name="sort"></param>
        /// <returns></returns>
        public override bool Add(String name, String imageFileName, string embeddedImage, String notes, String sort)
        {
            bool returnObj = false;

            //Initialize objects.
            MyInventoryLists myinventorylists = new MyInventoryLists();

            // The data layer's argument order differs from this method's: the module id follows
            // name and the current time follows embeddedImage.
            returnObj = myinventorylists.Add(currentDataTable, name, currentModuleID, imageFileName, embeddedImage, System.DateTime.Now, notes, sort);

            myinventorylists = null;

            return returnObj;
        }

        #endregion

        #region Edit

        /// <summary>
        /// Edit MyInventoryList.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <param name="imageFileName"></param>
        /// <param name="embeddedImage"></param>
        /// <param name="notes"></param>
        /// <param name="sort"></param>
        /// <returns></returns>
        public override bool Edit(int id, String name, String imageFileName, string embeddedImage, String notes, String sort)
        {
            bool returnObj = false;

            //Initialize objects.
            MyInventoryLists myinventorylists = new MyInventoryLists();

            // Change receives the row id plus the same values as Add, including a fresh timestamp
            // from this call.
            returnObj = myinventorylists.Change(currentDataTable, id, name, currentModuleID, imageFileName, embeddedImage, System.DateTime.Now, notes, sort);

            myinventorylists = null;

            return returnObj;
        }

        #endregion

        #region Delete

        /// <summary>
        /// Delete MyInventoryList.
        /// </summary>
        /// <param name="myInventoryListID"></param>
        /// <returns></returns>
        public override bool Delete(int myInventoryListID)
        {
            bool returnObj = false;

            //Initialize objects.
            MyInventoryLists myinventorylists = new MyInventoryLists();

            // The list is removed by the id given, not by the selected row.
            returnObj = myinventorylists.Remove(currentDataTable, myInventoryListID);

            myinventorylists = null;

            return returnObj;
        }

        #endregion

        #region Save

        /// <summary>
        /// Save MyInventoryList.
        /// </summary>
        /// <returns></returns>
        public override bool Save()
        {
            bool returnObj = false;

            //Initialize objects.
            MyInventoryLists myinventorylists = new MyInventoryLists();

            // Without a current table, Save returns false, the same value as a failed save, so
            // callers cannot tell the two cases apart.
            if (currentDataTable != null)
            {
                returnObj = myinventorylists.Save(currentDataTable);
            }

            myinventorylists = null;

            return returnObj;
        }

        #endregion

        #endregion

        #endregion
    }
}
