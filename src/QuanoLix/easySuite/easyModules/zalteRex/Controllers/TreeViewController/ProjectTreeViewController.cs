/*
 * Binds a tree view controller to the project table. Each constructor records the table, status
 * bar and module, starts in the AvailableProjects chart type, then sets the chart type ID and
 * image list in that order. Saving hands the whole DataTable to a Projects object.
 */
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using QuanoLix.easySuite;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.Views.ThreadedProgressView;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.zalteRex;
using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;
using QuanoLix.easySuite.easyModules.zalteRex.Controllers.TreeViewController;

namespace QuanoLix.easySuite.easyModules.zalteRex.Controllers.TreeViewController {
  public class ProjectTreeViewController : ITreeViewController {
    private const string MODULENAME = "ProjectTreeViewController.cs";

    public ProjectTreeViewController(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule) {
      TableName = tableName;
      suiteStatusBar = suitestatusbar;
      currentModule = currentmodule;
      CurrentChartType = ChartTypes.AvailableProjects;
      SetChartTypeID();
      InitializeImageList();
    }

    /// <summary>
    /// Also keeps the MDI parent form and sets ParentTableName to the same table, which the first
    /// constructor does not assign.
    /// </summary>
    public ProjectTreeViewController(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule, Form mdiParent) {
      TableName = tableName;
      ParentTableName = tableName;
      suiteStatusBar = suitestatusbar;
      currentModule = currentmodule;
      this.mdiParent = mdiParent;
      CurrentChartType = ChartTypes.AvailableProjects;
      SetChartTypeID();
      InitializeImageList();
    }

      /// <summary>
      /// Returns whatever Projects.Save reports for the table, using a new Projects object on each
      /// call.
      /// </summary>
      public override bool Save(DataTable datatable) {
          bool retValue = false;
          Projects oProject = new Projects();
          retValue = oProject.Save(datatable);
          oProject = null;
          return retValue;
      }
  }
}
