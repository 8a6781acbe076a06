/*
 * Sets up the fabrics tree view controller and hands saving to the Fabrics data class. Both
 * constructors store the table name, status bar and module, set the chart type to
 * AvailableFabrics, then call SetChartTypeID and InitializeImageList. Save makes a new Fabrics
 * object on each call and returns its result.
 */
using System;
using System.Windows.Forms;
using System.Data;
using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.TreeViewController
{
    public class FabricTreeViewController : ITreeViewController
    {
        private const String MODULENAME = "FabricTreeViewController.cs";

        public FabricTreeViewController(String tableName, QuanoLix.easySuite.Views.StatusBarView.SuiteStatusBar suitestatusbar, easyModule currentmodule)
        {
            base.TableName = tableName;
            this.suiteStatusBar = suitestatusbar;
            this.currentModule = currentmodule;
            CurrentChartType = ChartTypes.AvailableFabrics;
            SetChartTypeID();
            //Create the imagelist
            InitializeImageList();
        }

        /// <summary>
        /// Unlike the first constructor, this one also sets ParentTableName to the same table and
        /// keeps the form as mdiParent.
        /// </summary>
        public FabricTreeViewController(String tableName, QuanoLix.easySuite.Views.StatusBarView.SuiteStatusBar suitestatusbar, easyModule currentmodule,
            Form mdiParent)
        {
            base.TableName = tableName;
            base.ParentTableName = tableName;
            this.suiteStatusBar = suitestatusbar;
            this.currentModule = currentmodule;
            this.mdiParent = mdiParent;
            CurrentChartType = ChartTypes.AvailableFabrics;
            SetChartTypeID();
            InitializeImageList();
        }
        public override bool Save(DataTable datatable)
        {
            bool recordState = false;
            //Handle the main table save process
            Fabrics fabricDB = new Fabrics();
            // The false start value is always overwritten, so callers get exactly what
            // Fabrics.Save reports for the table.
            recordState = fabricDB.Save(datatable);
            fabricDB = null;
            return recordState;
        }
    }
}
