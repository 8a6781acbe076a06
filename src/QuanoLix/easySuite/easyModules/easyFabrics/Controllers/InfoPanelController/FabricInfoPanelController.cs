/*
 * Tracks one selected fabric through the inherited currentDataRow and currentID, and edits or
 * deletes it. SetCurrentDataRow is the hub: it finds a row by name in currentDataTable and derives
 * currentID from it, falling back to 0. EditPicture and Delete both call it, so their effect
 * depends on what currentDataTable holds at that moment. Delete loads the single fabric by
 * currentID when no table is loaded, removes it, saves, and then clears the selection.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.Logger;

using QuanoLix.easySuite.Views.StatusBarView;

using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.InfoPanelController
{
    public class FabricInfoPanelController : IInfoPanelController
    {
        const string MODULENAME = "FabricInfoPanelController.cs";

        private ErrorLogger errorLogger = new ErrorLogger();

        public FabricInfoPanelController(SuiteStatusBar suitestatusbar)
        {
            suiteStatusBar = suitestatusbar;
        }

        public FabricInfoPanelController(SuiteStatusBar suitestatusbar, int chartnumber)
        {
            suiteStatusBar    = suitestatusbar;
            currentChartNumber = chartnumber;
        }

        public FabricInfoPanelController(int currentid, SuiteStatusBar suitestatusbar, int chartnumber)
        {
            currentID         = currentid;
            suiteStatusBar    = suitestatusbar;
            currentChartNumber = chartnumber;
        }

        public FabricInfoPanelController(SuiteStatusBar suitestatusbar, Form mdiparent)
        {
            suiteStatusBar    = suitestatusbar;
            mdiParent         = mdiparent;
        }

        public FabricInfoPanelController(int currentid, SuiteStatusBar suitestatusbar, int chartnumber, easyModule currentmodule)
        {
            currentID         = currentid;
            suiteStatusBar    = suitestatusbar;
            currentChartNumber    = chartnumber;
            currentModule     = currentmodule;
            if (currentmodule != null) currentModuleID = currentmodule.currentModuleID;
        }

        /// <summary>
        /// Unlike SetCurrentDataRow, this reads the ID from currentDataRow as it is and leaves
        /// currentID unchanged when no row is selected.
        /// </summary>
        public override void InitializeCurrentID()
        {
            if (currentDataRow != null)
            {
                Fabrics fabrics = new Fabrics();
                currentID = Convert.ToInt32(currentDataRow[fabrics.FIELD_FABRICID].ToString());
                fabrics = null;
            }
        }

        public override void SetCurrentDataRow(string name)
        {
            Fabrics fabrics = new Fabrics();
            currentDataRow = fabrics.Find(currentDataTable, name);
            if (currentDataRow != null)
            {
                // Reading a field of a row in the Deleted state throws
                // DeletedRowInaccessibleException, so a row that is found but deleted counts as no
                // selection and yields 0.
                if (currentDataRow.RowState != DataRowState.Deleted)
                {
                    currentID = Convert.ToInt32(currentDataRow[fabrics.FIELD_FABRICID].ToString());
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
            fabrics = null;
        }

        public override System.Drawing.Image EditPicture(string fabricName, string imageFileName, string embeddedImage)
        {
            Image outputimage = null;

            Fabrics fabrics = new Fabrics();
            CommonFormFunctions commonformfunctions = new CommonFormFunctions();

            // The picture fields are written only when the name resolves to a row, but the image
            // is decoded either way, so a preview comes back even for an unknown name.
            SetCurrentDataRow(fabricName);
            if (currentDataRow != null)
            {
                currentDataRow[fabrics.FIELD_FABRICIMAGEFILENAME] = imageFileName;
                currentDataRow[fabrics.FIELD_FABRICEMBEDDEDIMAGE] = embeddedImage;
            }
           // An empty embedded image returns null rather than being decoded.
           if (embeddedImage != "")
           {
               outputimage = commonformfunctions.GetDecodedImage(embeddedImage);
           }
           fabrics = null;
           commonformfunctions = null;

            return outputimage;
        }

        public override bool Delete()
        {
            bool ret = false;

            Fabrics fabrics = new Fabrics();
            if (currentDataTable == null)
            {
                currentDataTable = fabrics.Load(currentID);
            }
            ret = fabrics.Remove(currentDataTable, currentID);
            // Each step runs only if the one before it succeeded, so a failed Remove skips the
            // save, and a failed save keeps the current selection.
            if (ret)
            {
                ret = fabrics.Save();
            }
            if (ret)
            {
                // Looking up an empty name clears the selection: currentID becomes 0 unless a live
                // row has an empty name.
                SetCurrentDataRow("");
            }
            fabrics = null;

            return ret;
        }
    }
}
