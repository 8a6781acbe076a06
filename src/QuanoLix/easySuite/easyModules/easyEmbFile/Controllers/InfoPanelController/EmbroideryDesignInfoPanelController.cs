/*
 * Tracks a single embroidery design row for an info panel. It finds the row by name in
 * currentDataTable, derives currentID from its design ID column, stores a new embedded image on
 * it, and deletes it. SetCurrentDataRow is the shared step that EditPicture and Delete both call.
 * When no row matches, it swaps currentDataTable for the Designs DAO's table and creates a new row
 * holding only the name. A currentID of 0 marks a design that was not found or is deleted. The
 * constructors differ only in which of status bar, chart number, ID, MDI parent and module they
 * preset.
 */
using System;
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using System.Drawing;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.InfoPanelController
{
    public class EmbroideryDesignInfoPanelController : IInfoPanelController
    {
        private const string MODULENAME = "EmbroideryDesignInfoPanelController.cs";

        public EmbroideryDesignInfoPanelController(QuanoLix.easySuite.Views.StatusBarView.SuiteStatusBar suitestatusbar)
        {
            this.suiteStatusBar = suitestatusbar;
        }

        public EmbroideryDesignInfoPanelController(QuanoLix.easySuite.Views.StatusBarView.SuiteStatusBar suitestatusbar, int chartnumber)
        {
            this.suiteStatusBar = suitestatusbar;
            this.currentChartNumber = chartnumber;
        }

        public EmbroideryDesignInfoPanelController(int currentid, QuanoLix.easySuite.Views.StatusBarView.SuiteStatusBar suitestatusbar, int chartnumber)
        {
            this.currentID = currentid;
            this.suiteStatusBar = suitestatusbar;
            this.currentChartNumber = chartnumber;
        }

        public EmbroideryDesignInfoPanelController(QuanoLix.easySuite.Views.StatusBarView.SuiteStatusBar suitestatusbar, Form mdiparent)
        {
            this.suiteStatusBar = suitestatusbar;
            this.mdiParent = mdiparent;
        }

        public EmbroideryDesignInfoPanelController(int currentid, QuanoLix.easySuite.Views.StatusBarView.SuiteStatusBar suitestatusbar, int chartnumber, easyModule currentmodule)
        {
            this.currentID = currentid;
            this.suiteStatusBar = suitestatusbar;
            this.currentChartNumber = chartnumber;
            this.currentModule = currentmodule;
        }


        #region Private Variables
        private ErrorLogger errorLogger = new ErrorLogger();
        #endregion

        /// <summary>
        /// Initialize the Current Design's ID
        /// </summary>
        public override void InitializeCurrentID()
        {
            // With no current row, currentID keeps its previous value.
            if (this.currentDataRow != null)
            {             
                QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Designs designsObject = new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Designs();

                // The ID is read as text and then converted, so a DBNull value becomes an empty
                // string and Convert.ToInt32 throws a FormatException.
                this.currentID = Convert.ToInt32(this.currentDataRow[designsObject.FIELD_DESIGNID].ToString());

                designsObject = null;
            }
        }

        /// <summary>
        /// Determines if Design Exists 
        /// </summary>
        /// <param name="name"></param>
        public override void SetCurrentDataRow(string name)
        {
            QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Designs designsObject = new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Designs();

            this.currentDataRow = designsObject.Find(this.currentDataTable, name);

            if (this.currentDataRow != null)
            {
                // Reading a column of a row whose state is Deleted throws, so the ID is only read
                // from rows that are still live.
                if (this.currentDataRow.RowState != DataRowState.Deleted)
                {
                    this.currentID = Convert.ToInt32(this.currentDataRow[designsObject.FIELD_DESIGNID].ToString());
                }
                else
                {                  
                    this.currentID = 0;
                }
            }
            else
            {
                this.currentID = 0;
                // For example, SetCurrentDataRow("Rose") with no match leaves currentID 0 and a
                // row named "Rose". That row comes from NewRow, so it is not part of the table's
                // Rows until it is added.
                this.currentDataTable = designsObject.currentDataTable;
                this.currentDataRow = this.currentDataTable.NewRow();
                this.currentDataRow[designsObject.FIELD_DESIGNNAME] = name;
            }

            designsObject = null; 
        }

        public override Image EditPicture(String embroideryDesignName, string imageFileName, string embeddedImage)
        {
            Image image = null;

            QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Designs designObject = new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Designs();
            CommonFormFunctions commonFormFunctionsObject = new CommonFormFunctions();

            // The image is written to the row that matches the name. If no row matches, it goes on
            // a fresh row that is not attached to the table.
            this.SetCurrentDataRow(embroideryDesignName);

            if (this.currentDataRow != null)
            {
                this.currentDataRow[designObject.FIELD_DESIGNEMBEDDEDIMAGE] = embeddedImage;
            }

            // An empty string gives a null image and skips decoding. The string itself is still
            // stored on the row.
            if (embeddedImage != "")
            {
                image = commonFormFunctionsObject.GetDecodedImage(embeddedImage);
            }

            designObject = null;
            commonFormFunctionsObject = null;

            return image;
        }

        public override bool Delete()
        {
            bool returnFlag = false;

            QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Designs designsObject = new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Designs();

            // The table is loaded for currentID only when none is loaded yet, so an existing table
            // is reused as it is.
            if (this.currentDataTable == null)
            {
                this.currentDataTable = designsObject.Load(this.currentID);
            }

            returnFlag = designsObject.Remove(this.currentDataTable, this.currentID);

            if (returnFlag)
            {
                // Save runs only after Remove succeeds, and its result replaces the flag that is
                // returned.
                returnFlag = designsObject.Save();
            }

            if (returnFlag)
            {
                // After a successful delete, the lookup is run again with an empty name. When
                // nothing matches, this resets currentID to 0 and gives the panel a fresh blank
                // row.
                this.SetCurrentDataRow("");
            }

            designsObject = null;

            return returnFlag;
        }
    }
}
