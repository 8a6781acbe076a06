namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.InfoPanelController
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    using System.Data;
    using System.Data.Common;
    
    using QuanoLix.easySuite.Controllers.CommonFunctions;

    using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;

    using QuanoLix.easySuite.Views.StatusBarView;

    /// <summary>
    /// Fabrics InfoPanel Controller
    /// </summary>
    public class FabricsInfoPanelController : IInfoPanelController
	{
        private const String MODULENAME = "FabricsInfoPanelController.cs";

        public FabricsInfoPanelController(SuiteStatusBar suitestatusbar)
        {
            suiteStatusBar = suitestatusbar;
        }

        /// <summary>
        /// LoadComboBox
        /// Specific to the Fabrics ComboBoxes display of LineName (Supplier)
        /// </summary>
        /// <param name="combobox"></param>
        public override void LoadComboBox (ComboBox combobox)
        {
            // A null combo box is ignored and nothing is loaded or shown.
            if (combobox != null)
            {
                // Clearing first keeps repeated calls from adding duplicate names.
                this.ClearComboBox (combobox);

                CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions ();
                easyFabrics.SystemUserDAO.Lines lines = new easyFabrics.SystemUserDAO.Lines ();

                // The line table is loaded only once and then reused, so later calls show
                // in-memory edits that have not yet been saved rather than reloading from the
                // store.
                if ( parentDataTable == null )
                    parentDataTable = lines.Load ();

                // The filter converts the deleted flag to Boolean so rows whose column holds a
                // string or numeric flag still compare against false; without the Convert, Select
                // may fail on type mismatch when the column is not already Boolean.
                String strFilter = "Convert(" + lines.FIELD_LINEISDELETED + ", 'System.Boolean') = false";
                String strSortOrder = lines.FIELD_LINENAME + "";   // Order listed as Line Name

                if (parentDataTable != null)
                {
                    DataRow[] drSelect = parentDataTable.Select (strFilter, strSortOrder);

                    foreach (DataRow drFiltered in drSelect)
                    {
                        combobox.Items.Add (commonFormatFunctions.FormatStringForDisplay(drFiltered[lines.FIELD_LINENAME].ToString ()));
                    }
                }

                // Setting Sorted re-sorts the items by their formatted display text, which can
                // differ from the raw LineName order used by Select.
                combobox.Sorted = true;

                // Index zero is only set when at least one line survived the filter; an empty list
                // keeps no selection.
                if (combobox.Items.Count > 0)
                {
                    combobox.SelectedIndex = 0;
                }

                combobox.Visible = true;

                commonFormatFunctions = null;
                lines = null;
            }
        }


        /// <summary>
        /// Add a Fabric
        /// </summary>
        /// <param name="lineID"></param>
        /// <param name="name"></param>
        /// <param name="url"></param>
        /// <param name="description"></param>
        /// <param name="colorFamilyID"></param>
        /// <param name="ratingID"></param>
        /// <param name="imageFileName"></param>
        /// <param name="embeddedImage"></param>
        /// <returns></returns>
        public override bool Add(int lineID, String name, String url, String description, int colorFamilyID, int ratingID, String imageFileName, String embeddedImage)
        {
            Boolean isSuccess = false;
            easyFabrics.SystemUserDAO.Fabrics fabrics = new easyFabrics.SystemUserDAO.Fabrics ();
            // Add, Edit and Delete only change the in-memory fabric table; nothing is written
            // until Save runs.
            isSuccess = fabrics.Add (currentDataTable, lineID, name, url, description, colorFamilyID, ratingID, imageFileName, embeddedImage);
            fabrics = null;

            return isSuccess;
        }
        

        /// <summary>
        /// Edit a Fabric
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <param name="url"></param>
        /// <param name="lineID"></param>
        /// <returns></returns>
        public override bool Edit (int id, String name, String url, int lineID, int colorFamilyID, int ratingID, String imageFileName, String embeddedImage, String description)
        {
            Boolean isSuccess = false;
            easyFabrics.SystemUserDAO.Fabrics fabrics = new easyFabrics.SystemUserDAO.Fabrics ();
            isSuccess = fabrics.Change (currentDataTable, id, lineID, name, url, description, colorFamilyID,  ratingID, imageFileName, embeddedImage);
            fabrics = null;

            return isSuccess;
        }


        /// <summary>
        /// Delete a Fabric (Logically)
        /// </summary>
        /// <param name="fabricID"></param>
        /// <returns></returns>
        public override bool Delete (int fabricID)
        {
            Boolean isSuccess = false;
            easyFabrics.SystemUserDAO.Fabrics fabrics = new easyFabrics.SystemUserDAO.Fabrics ();
            // Removal is logical, so the record stays in the table and is only flagged as deleted.
            isSuccess = fabrics.Remove (currentDataTable, fabricID);
            fabrics = null;

            return isSuccess;
        }


        /// <summary>
        /// Save all changed made to the in-memory parent/master dataTable and to the fabric dataTable
        /// </summary>
        /// <returns></returns>
        public override Boolean Save()
        {
            easyFabrics.SystemUserDAO.Lines lines = new easyFabrics.SystemUserDAO.Lines ();
            // Save writes the parent line table, then the fabric table changed by Add, Edit and
            // Delete.
            Boolean isSuccess = lines.Save (parentDataTable);
            isSuccess = new easyFabrics.SystemUserDAO.Fabrics ().Save (currentDataTable) && isSuccess;
            lines = null;

            return isSuccess;
        }
    }
}
