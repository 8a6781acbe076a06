/*
 * Controller for the info panel of a single sewing pattern, built on the base panel controller's
 * shared fields. The constructors fill the pattern id, chart number, status bar, parent form or
 * module on the base fields, which the other methods then read. SetStatusBar shows the name from
 * currentDataRow, and Delete removes the pattern with id currentID from currentDataTable, loading
 * that table first if needed. After a successful delete the current row and id are cleared, so a
 * following SetStatusBar call shows an empty name.
 */
using System;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.InfoPanelController
{
    /// <summary>
    /// Controller of the info panel of one sewing pattern (the pattern's own chart).
    /// </summary>
    public class SewingPatternInfoPanelController : IInfoPanelController
    {
        private const string MODULENAME = "SewingPatternInfoPanelController.cs";

        #region Constructors

        public SewingPatternInfoPanelController(SuiteStatusBar suitestatusbar)
            : base()
        {
            suiteStatusBar = suitestatusbar;
        }

        public SewingPatternInfoPanelController(SuiteStatusBar suitestatusbar, int chartnumber)
            : base()
        {
            suiteStatusBar = suitestatusbar;
            currentChartNumber = chartnumber;
        }

        public SewingPatternInfoPanelController(int currentid, SuiteStatusBar suitestatusbar, int chartnumber)
            : base()
        {
            currentID = currentid;
            suiteStatusBar = suitestatusbar;
            currentChartNumber = chartnumber;
        }

        public SewingPatternInfoPanelController(SuiteStatusBar suitestatusbar, Form mdiparent)
            : base()
        {
            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;
        }

        /// <summary>
        /// Only this constructor sets currentModule. With the other constructors, GetModuleID falls
        /// back to currentModuleID, which starts at 0.
        /// </summary>
        public SewingPatternInfoPanelController(int currentid, SuiteStatusBar suitestatusbar, int chartnumber, easyModule currentmodule)
            : base()
        {
            currentID = currentid;
            suiteStatusBar = suitestatusbar;
            currentChartNumber = chartnumber;
            currentModule = currentmodule;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Shows the current pattern's name in the status bar's parent panel.
        /// </summary>
        public override void SetStatusBar()
        {
            if (suiteStatusBar != null)
            {
                string name = "";
                if (currentDataRow != null)
                {
                    // In ADO.NET, reading a field of a Deleted row throws. After a delete, rows in
                    // the Deleted or Detached state therefore leave the name empty.
                    if (currentDataRow.RowState != DataRowState.Deleted && currentDataRow.RowState != DataRowState.Detached)
                    {
                        SewingPatterns sewingPatterns = new SewingPatterns();
                        CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
                        name = commonFormatFunctions.FormatStringForDisplay(currentDataRow[sewingPatterns.FIELD_SEWINGPATTERNNAME].ToString());
                        commonFormatFunctions = null;
                        sewingPatterns = null;
                    }
                }
                // The panel is updated even when the name is empty, which clears the previously
                // shown pattern name.
                suiteStatusBar.UpdateCurrentParentPanel(name);
            }
        }

        /// <summary>
        /// Deletes the current pattern (marks it deleted) and saves at once.
        /// </summary>
        public override bool Delete()
        {
            SewingPatterns sewingPatterns = new SewingPatterns();

            // Make sure data table has been loaded
            if (currentDataTable == null)
            {
                // The loaded table is kept in currentDataTable, so later calls reuse it instead of
                // loading it again.
                currentDataTable = sewingPatterns.Load(currentID);
            }

            bool returnObj = sewingPatterns.Remove(currentDataTable, currentID);

            if (returnObj)
            {
                // Save runs only after a successful Remove, so a failed removal writes nothing.
                returnObj = sewingPatterns.Save();
            }

            // Clearing currentDataRow and currentID happens only when both Remove and Save
            // succeeded. After a failure they still point at the pattern.
            if (returnObj)
            {
                currentDataRow = null;
                currentID = 0;
            }

            sewingPatterns = null;

            return returnObj;
        }

        #endregion
    }
}
