/*
 * Sets up the website module's tree view controller: it binds the controller to a table, the suite
 * status bar and the current module, starts it on the available-websites chart with its image list
 * ready, and passes saving of edited rows to a Websites data object.
 */
using System.Windows.Forms;                                     //TreeView, DataGrid
using System.Drawing;                                           //Image
using System.Threading;                                         //Thread
using System.Diagnostics;                                       //Stopwatch
using System.Data;                                              //DataTable
using QuanoLix.easySuite.Views.StatusBarView;                    //SuiteStatusBar
using QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO; //Websites

namespace QuanoLix.easySuite.easyModules.easyWebsites.Controllers.TreeViewController
{
    public class WebsiteTreeViewController : ITreeViewController
    {
        private const string MODULENAME = "WebsiteTreeViewController.cs";

        /// <summary>
        /// Leaves ParentTableName and mdiParent unassigned, unlike the overload below.
        /// </summary>
        public WebsiteTreeViewController(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule)
        {
            this.TableName = tableName;
            this.suiteStatusBar = suitestatusbar; //import status bar
            this.currentModule = currentmodule;

            this.CurrentChartType = ITreeViewController.ChartTypes.AvailableWebsites;
            this.SetChartTypeID();

            this.InitializeImageList();
        }

        public WebsiteTreeViewController(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule, Form mdiParent)
        {
            this.TableName = tableName;
            // In this overload the parent table is the same table that the controller shows.
            this.ParentTableName = tableName;
            this.suiteStatusBar = suitestatusbar; //import status bar
            this.currentModule = currentmodule;

            this.mdiParent = mdiParent;

            this.CurrentChartType = ITreeViewController.ChartTypes.AvailableWebsites;
            this.SetChartTypeID();

            this.InitializeImageList();
        }

        /// <summary>
        /// Returns whatever Websites.Save reports for the given table, using a new Websites
        /// instance on each call and clearing the local reference afterwards.
        /// </summary>
        public override bool Save(DataTable datatable)
        {
            bool result = false;
            Websites currentSet = new Websites();
            result = currentSet.Save(datatable);

            currentSet = null;
            return result;
        }        
    }
}
