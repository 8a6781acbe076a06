/*
 * Adds and changes manufacturers in the inherited currentDataTable for the module given at
 * construction; the constructor then calls the inherited InitializeVariables.
 */
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;

using QuanoLix.easySuite.Views.StatusBarView;

using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.InfoPanelController
{ 
    public class ManufacturerInfoPanelController : IInfoPanelController
    {
        const string MODULENAME = "ManufacturerInfoPanelController.cs";

        public ManufacturerInfoPanelController(SuiteStatusBar suitestatusbar, easyModule currentmodule)
        {
            suiteStatusBar = suitestatusbar;
            currentModule  = currentmodule;
            if (currentmodule != null) currentModuleID = currentmodule.currentModuleID;
            // InitializeVariables runs after currentModule and currentModuleID are assigned, so
            // anything it derives from them sees the new values.
            InitializeVariables();
        }

        public override bool Add(string manufacturerName, string websiteUrl, string manufacturerDescription)
        {
            bool ret = false;

            Manufacturers manufacturers = new Manufacturers();
            // The name, website URL and description are passed through as given; nothing is
            // checked before the data layer is called.
            ret = manufacturers.Add(currentDataTable, manufacturerName, websiteUrl, manufacturerDescription); 
            manufacturers = null;

            return ret;
        }

        public override bool Edit(int manufacturerID, string manufacturerName, string websiteUrl, string manufacturerDescription)
        {
            bool ret = false;

            Manufacturers manufacturers = new Manufacturers();
            // The row to change is chosen by manufacturerID, so changing the name does not change
            // which row is edited.
            ret = manufacturers.Change(currentDataTable, manufacturerID, manufacturerName, websiteUrl, manufacturerDescription);
            manufacturers = null;

            return ret;
        }

        public override bool Save()
        {
            return true;
        }
    }
}
