using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyWebsites.Controllers.InfoPanelController
{
    /// <summary>
    /// For use with the website information panel
    /// </summary>
    public class WebsiteInfoPanelController : IInfoPanelController
    {
        private const string MODULENAME = "WebsiteInfoPanelController.cs";
        private ErrorLogger errorLogger = new ErrorLogger();

        /// <summary>
        /// The constuctor for the items info panel - no id
        /// </summary>
        public WebsiteInfoPanelController(SuiteStatusBar suitestatusbar)
        {
            this.suiteStatusBar = suitestatusbar;
        }

        /// <summary>
        /// The constuctor for the items info panel - no id
        /// </summary>
        public WebsiteInfoPanelController(SuiteStatusBar suitestatusbar
            , int chartnumber)
        {
            this.suiteStatusBar = suitestatusbar;
            this.currentChartNumber = chartnumber;
        }

        /// <summary>
        /// The constuctor for the items info panel - id
        /// </summary>
        public WebsiteInfoPanelController(int currentid
            , SuiteStatusBar suitestatusbar, int chartnumber)
        {
            this.currentID = currentid;
            this.suiteStatusBar = suitestatusbar;
            this.currentChartNumber = chartnumber;
        }


        /// <summary>
        /// The constuctor for the items info panel - no id
        /// </summary>
        public WebsiteInfoPanelController(SuiteStatusBar suitestatusbar
            , Form mdiparent)
        {
            this.suiteStatusBar = suitestatusbar;
            this.mdiParent = mdiparent;
        }

        /// <summary>
        /// The constuctor for the items info panel - id
        /// </summary>
        public WebsiteInfoPanelController(int currentid
            , SuiteStatusBar suitestatusbar, int chartnumber
                , easyModule currentmodule)
        {
            this.currentID = currentid;
            this.suiteStatusBar = suitestatusbar;
            this.currentChartNumber = chartnumber;
            this.currentModule = currentmodule;
        }

        /// <summary>
        /// Initializes the current ID to the ID in the current row
        /// </summary>
        public override void InitializeCurrentID()
        {
            if (currentDataRow != null)
            {
                Websites websites = new Websites();

                // get the id of the website
                this.currentID = Convert.ToInt32(currentDataRow[websites.FIELD_WEBSITEID].ToString());

                websites = null;
            }
        }

        /// <summary>
        /// Get the data row for the current Name
        /// </summary>
        /// <param name="name">The name of the Name</param>
        public override void SetCurrentDataRow(string name)
        {
            Websites _websites = new Websites();

            currentDataRow = _websites.Find(currentDataTable, name);

            if (currentDataRow != null)
            {
                // Reading a field of a deleted DataRow throws, so a found but deleted row is
                // treated as no selection.
                if (currentDataRow.RowState != DataRowState.Deleted)
                {
                    currentID = Convert.ToInt32(currentDataRow[_websites.FIELD_WEBSITEID].ToString());
                }
                else
                {
                    // Zero is the "no current website" value for both a missing and a deleted row.
                    currentID = 0;
                }
            }
            else
            {
                currentID = 0;
            }

            _websites = null;
        }

        /// <summary>
        /// Edit the picture for the website
        /// </summary>
        /// <param name="websiteName">Website name</param>
        /// <param name="imageFileName">The name of the image file</param>
        /// <param name="embeddedImage">A base 64 encoded image</param>
        /// <returns>the new drawing image</returns>
        public override Image EditPicture(string websiteName, string imageFileName
            , string embeddedImage)
        {
            Image newImage = null;
            Websites _websites = new Websites();
            CommonFormFunctions _commonFormFunctions =
                    new CommonFormFunctions();

            // Looks the website up by name first, so the picture fields are written to the row
            // just found, not a stale selection.
            SetCurrentDataRow(websiteName);

            // If no row matches the name, the picture is not stored but an image can still be
            // decoded and returned.
            if (currentDataRow != null)
            {
                currentDataRow[_websites.FIELD_WEBSITEIMAGEFILENAME] = imageFileName;
                currentDataRow[_websites.FIELD_WEBSITEEMBEDDEDIMAGE] = embeddedImage;
            }

            // An empty string means no picture, and null is returned so the caller can clear the
            // image.
            if (embeddedImage != "")
            {
                newImage = _commonFormFunctions.GetDecodedImage(embeddedImage);
            }

            _websites = null;
            _commonFormFunctions = null;

            return newImage;
        }
 
      
        /// <summary>
        /// Delete the current object
        /// </summary>
        /// <returns>true if object was deleted, false otherwise</returns>
        public override bool Delete()
        {
            bool successFlag = false;
            Websites _websites = new Websites();

            // Loads only the current website when no table is present, so Remove works on a table
            // containing that ID.
            if (currentDataTable == null)
            {
                currentDataTable = _websites.Load(currentID);
            }

            successFlag = _websites.Remove(currentDataTable, currentID);

            if (successFlag)
            {
                // Unlike the other edits, a delete is saved at once, and only when the removal
                // succeeded.
                successFlag = _websites.Save();
            }

            if (successFlag)
            {
                // Clears the selection after a successful delete; an empty name leaves currentID
                // at 0 unless a website with that name exists.
                SetCurrentDataRow("");
            }

            _websites = null;

            return successFlag;
        }
    }
}
