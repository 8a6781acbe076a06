/*
 * Wires a tree view to quilt pattern data. Both constructors store the table name, status bar and
 * module, fix the chart type to AvailableQuiltPatterns, and then call SetChartTypeID and
 * InitializeImageList after the chart type is set. Save passes a DataTable to a QuiltPatterns
 * data-access object and reports whether it succeeded.
 */
using System.Data;
using System.Collections.Generic;//List<>
using System.Collections;//ArrayList
using System.Windows.Forms;

using QuanoLix.easySuite;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO;
using QuanoLix.easySuite.Views.ThreadedProgressView;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.Controllers.TreeViewController
{
  public class QuiltPatternTreeViewController:ITreeViewController
	{
    private const string MODULENAME = "QuiltPatternTreeViewController.cs";

    #region Initialization

    public QuiltPatternTreeViewController(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule )
		{
			TableName = tableName;
      suiteStatusBar = suitestatusbar;

			currentModule = currentmodule;

			CurrentChartType = ITreeViewController.ChartTypes.AvailableQuiltPatterns;
			SetChartTypeID();

			InitializeImageList();

		}


    /// <summary>
    /// Does the same setup as the first constructor, but also uses tableName as ParentTableName and
    /// keeps the MDI parent form. The first constructor leaves both unset.
    /// </summary>
    public QuiltPatternTreeViewController(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule, Form mdiParent  )
		{
			TableName = tableName;
			ParentTableName = tableName;
			suiteStatusBar = suitestatusbar;

			currentModule = currentmodule;
			this.mdiParent = mdiParent;

			CurrentChartType = ITreeViewController.ChartTypes.AvailableQuiltPatterns;
			SetChartTypeID();

			InitializeImageList();
		}
		#endregion //Initialization

    #region public Methods

    /// <summary>
    /// Builds a new QuiltPatterns data-access object on every call and returns its Save result
    /// unchanged.
    /// </summary>
    public override bool Save(DataTable datatable)
    {
        bool Done = false;

        QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO.QuiltPatterns clsupdate = new QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO.QuiltPatterns();

        Done = clsupdate.Save(datatable);

        clsupdate = null;
        return Done;
    }

    #endregion //public Methods
	}
}
