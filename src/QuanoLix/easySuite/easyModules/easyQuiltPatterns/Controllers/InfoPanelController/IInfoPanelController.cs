using System;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.Controllers.InfoPanelController
{
    /// <summary>
    /// Base of the controllers behind the chart info panels: the panel's tables and current row,
    /// and the status bar it reports to. The members that depend on what the panel shows do
    /// nothing here and are overridden by each panel's controller.
    /// </summary>
    public class IInfoPanelController
    {
        private const string MODULENAME = "IInfoPanelController.cs";

        public SuiteStatusBar suiteStatusBar;
        public easyModule currentModule;
        public DataTable currentDataTable;
        public DataTable parentDataTable;
        public DataRow currentDataRow;
        public CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

        public IInfoPanelController()
        {
        }

        public IInfoPanelController(SuiteStatusBar suitestatusbar)
        {
            suiteStatusBar = suitestatusbar;
        }

        public virtual void LoadComboBox(ComboBox comboBox)
        {
        }

        public virtual int GetManufacturerID(string manufacturerName)
        {
            return 0;
        }

        public virtual int GetRatingID(string ratingName)
        {
            return 0;
        }

        public virtual bool Edit(int id, string name, string url, int manufacturerID, int ratingID, string imageFileName, string embeddedImage, string description)
        {
            return false;
        }

        public virtual bool Save()
        {
            return true;
        }

        /// <summary>
        /// Shows the name of the panel's current row in the status bar.
        /// </summary>
        public virtual void SetStatusBar()
        {
        }

        /// <summary>
        /// The module id of the controller's module, 0 when there is none.
        /// </summary>
        public int GetModuleID()
        {
            int moduleID = 0;

            if (currentModule != null)
            {
                moduleID = currentModule.currentModuleID;
            }

            return moduleID;
        }
    }
}
