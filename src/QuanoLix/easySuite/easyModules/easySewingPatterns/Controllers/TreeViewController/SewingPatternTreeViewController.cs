using System;
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.TreeViewController
{
    /// <summary>
    /// This class is used to define the structure of the Tree View Listing for the available sewing patterns.
    /// </summary>
    public class SewingPatternTreeViewController : ITreeViewController
    {
        /// <summary>
        /// Holds the current module's name for Logger calls.
        /// </summary>
        private const string MODULENAME = "SewingPatternTreeViewController.cs";

        /// <summary>
        /// Creates the controller for the sewing pattern tree view.
        /// </summary>
        /// <param name="tableName">The SQL table name that the current object will find
        /// its records in.</param>
        /// <param name="suitestatusbar">The Main Program's status bar, supplied when initializing
        /// this object.</param>
        /// <param name="currentmodule">The module that owns this controller.</param>
        public SewingPatternTreeViewController(string tableName, SuiteStatusBar suitestatusbar, QuanoLix.easySuite.easyModules.easyModule currentmodule)
        {
            TableName = tableName;
            suiteStatusBar = suitestatusbar;
            currentModule = currentmodule;
            // The chart type is assigned before SetChartTypeID and InitializeImageList run, so
            // both calls see it already set.
            CurrentChartType = ChartTypes.AvailableSewingPatterns;
            SetChartTypeID();
            InitializeImageList();
        }

        /// <summary>
        /// Creates the controller for the sewing pattern tree view with its parent form.
        /// </summary>
        /// <param name="tableName">The SQL table name that the current object will find
        /// its records in.</param>
        /// <param name="suitestatusbar">The Main Program's status bar, supplied when initializing
        /// this object.</param>
        /// <param name="currentmodule">The module that owns this controller.</param>
        /// <param name="mdiParent">The parent form.</param>
        public SewingPatternTreeViewController(string tableName, SuiteStatusBar suitestatusbar, QuanoLix.easySuite.easyModules.easyModule currentmodule, Form mdiParent)
        {
            TableName = tableName;
            // With a parent form the parent table is the same table as the listing itself, whereas
            // the other constructor leaves ParentTableName and mdiParent unassigned.
            ParentTableName = tableName;
            suiteStatusBar = suitestatusbar;
            currentModule = currentmodule;
            this.mdiParent = mdiParent;
            // The chart type is assigned before SetChartTypeID and InitializeImageList run, so
            // both calls see it already set.
            CurrentChartType = ChartTypes.AvailableSewingPatterns;
            SetChartTypeID();
            InitializeImageList();
        }

        /// <summary>
        /// Saves the given datatable. This datatable should already be the active table.
        /// </summary>
        /// <param name="datatable">The datatable to save.</param>
        /// <returns>True if saved, false if not.</returns>
        public override Boolean Save(DataTable datatable)
        {
            Boolean rv = false;
            // A new data object is created on every save and no state is kept between calls.
            SystemUserDAO.SewingPatterns oSewingPatterns = new SystemUserDAO.SewingPatterns();
            // The result is exactly what the data layer reports, so the initial false is always
            // overwritten once Save returns.
            rv = oSewingPatterns.Save(datatable);
            // Only the local reference is released here; the datatable itself is left with the
            // caller.
            oSewingPatterns = null;
            return rv;
        }
    }
}
