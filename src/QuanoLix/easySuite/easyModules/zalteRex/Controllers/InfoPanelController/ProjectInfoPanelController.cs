/*
 * Handles a single project in the panel. SetCurrentDataRow finds a project by name in the
 * inherited current table and sets currentDataRow and currentID from it, resetting the id to 0
 * when nothing usable is found. EditPicture and Delete both go through that lookup, so they change
 * the selection as a side effect. Delete works from currentID, loading a table for it when none is
 * set, then removes the project, saves, and clears the selection. The constructors only store the
 * status bar, chart number, id, parent form or module they receive.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;
using QuanoLix.easySuite.Controllers.Logger;

namespace QuanoLix.easySuite.easyModules.zalteRex.Controllers.InfoPanelController
{
    public class ProjectInfoPanelController : IInfoPanelController
    {
        // Variable
        private const string MODULENAME = "ProjectInfoPanelController.cs";

        ErrorLogger errorLogger = new ErrorLogger();
        
        #region Constructors

        /// <summary>
        /// ProjectInfoPanelController Constructor.
        /// </summary>
        public ProjectInfoPanelController(SuiteStatusBar suitestatusbar) 
            : base ()
        {
            suiteStatusBar = suitestatusbar;
        }
        
        /// <summary>
        /// ProjectInfoPanelController Constructor.
        /// </summary>
        public ProjectInfoPanelController(SuiteStatusBar suitestatusbar, int chartnumber)
            : base()
        {
            suiteStatusBar = suitestatusbar;
            currentChartNumber = chartnumber;
        }

        /// <summary>
        /// ProjectInfoPanelController Constructor.
        /// </summary>
        public ProjectInfoPanelController( int currentid, SuiteStatusBar suitestatusbar, int chartnumber )
            : base()
        {
            // This overload and the four-argument one set currentID up front, so Delete can run
            // without a row ever being selected.
            currentID = currentid;
            suiteStatusBar = suitestatusbar;
            currentChartNumber = chartnumber;
        }

        /// <summary>
        /// ProjectInfoPanelController Constructor.
        /// </summary>
        public ProjectInfoPanelController(SuiteStatusBar suitestatusbar, Form mdiparent)
            : base()
        {
            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;
        }

        /// <summary>
        /// ProjectInfoPanelController Constructor.
        /// </summary>
        public ProjectInfoPanelController(int currentid, SuiteStatusBar suitestatusbar, int chartnumber, easyModule currentmodule)
            : base()
        {
            currentID = currentid;
            suiteStatusBar = suitestatusbar;
            currentChartNumber = chartnumber;
            currentModule = currentmodule;
        }

        #endregion

        #region Methods

        #region Initialize

        /// <summary>
        /// Copies the project id from the current row; with no row, currentID keeps its old value,
        /// unlike SetCurrentDataRow, which resets it to 0.
        /// </summary>
        public override void InitializeCurrentID()
        {
            if (currentDataRow != null)
            {
                // Initialize objecs
                Projects projects = new Projects();

                currentID = Convert.ToInt32(currentDataRow[projects.FIELD_PROJECTID].ToString());

                projects = null;
            }
        }
        #endregion

        #region Edit

        /// <summary>
        /// Update the DataTable with a selected row.
        /// </summary>
        /// <param name="name"></param>
        public override void SetCurrentDataRow(string name)
        {
            // Initialize objecs
            Projects projects = new Projects();

            // The lookup result replaces currentDataRow even when it is null, so a miss also drops
            // the previous selection.
            currentDataRow = projects.Find(currentDataTable, name);
            if (currentDataRow != null)
            {
                // A row in Deleted state cannot have its current values read (DataRow throws
                // DeletedRowInaccessibleException), so such a match gives id 0.
                if (currentDataRow.RowState != DataRowState.Deleted)
                {
                    currentID = Convert.ToInt32(currentDataRow[projects.FIELD_PROJECTID].ToString());
                }
                else
                {
                    currentID = 0;
                }
            }
            else
            {
                currentID = 0;
            }

            projects = null;
        }

        /// <summary>
        /// Update the selected project row with a picture.
        /// </summary>
        /// <param name="projectName"></param>
        /// <param name="imageFileName"></param>
        /// <param name="embeddedImage"></param>
        /// <returns></returns>
        public override Image EditPicture(string projectName, string imageFileName, string embeddedImage)
        {
            Image val = null;

            // Initialize objecs
            Projects projects = new Projects();
            CommonFormFunctions commonformfunctions = new CommonFormFunctions();

            // Selecting the row by name here also moves currentDataRow and currentID to that
            // project.
            SetCurrentDataRow(projectName);
            if (currentDataRow != null)
            {
                currentDataRow[projects.FIELD_PROJECTIMAGEFILENAME] = imageFileName;
                currentDataRow[projects.FIELD_PROJECTEMBEDDEDIMAGE] = embeddedImage;
            }
            // The image is decoded from the argument, not from the row, so a picture is returned
            // even when no project matched; an empty string returns null.
            if (embeddedImage != "")
            {
                val = commonformfunctions.GetDecodedImage(embeddedImage);
            }

            projects = null;
            commonformfunctions = null;

            return val;
        }

        #region Delete

        /// <summary>
        /// Delete Project.
        /// </summary>
        /// <returns></returns>
        public override bool Delete()
        {
            // Initialize objecs
            Projects projects = new Projects();

            // Make sure data table has been loaded
            if (currentDataTable == null)
            {
                // Delete needs a table to remove from, so when none is set it loads one for the
                // current id.
                currentDataTable = projects.Load(currentID);
            }

            bool returnObj = projects.Remove(currentDataTable, currentID);

            // Save runs only after a successful Remove, and the selection is reset only after both
            // succeed; a failure at either step returns false with the selection unchanged.
            if (returnObj)
            {
                returnObj = projects.Save();                
            }

            if (returnObj)
            {
                // The lookup is repeated with an empty name so currentDataRow and currentID no
                // longer point at the removed project.
                SetCurrentDataRow("");
            }

            projects = null;

            return returnObj;
        }

        #endregion

        #endregion

        #endregion
    }
}
