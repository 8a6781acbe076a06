/*
 * Embroidery design tree view controller that, in either constructor, stores the table name,
 * status bar and module, selects the AvailableDesigns chart type, then runs SetChartTypeID and
 * InitializeImageList in that order. Saving passes the given table to a new Designs object.
 */
using QuanoLix.easySuite.Views.StatusBarView;
using System.Windows.Forms;
using System.Data;

using QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.TreeViewController
{
    public class EmbroideryDesignTreeViewController:ITreeViewController
    {
        private const string MODULENAME = "EmbroideryDesignTreeViewController.cs"; 

        /// <summary>
        /// Short form leaves ParentTableName, mdiParent and both lookup tables unset.
        /// </summary>
        public EmbroideryDesignTreeViewController(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule)
        {
            this.TableName = tableName;
            this.suiteStatusBar = suitestatusbar;
            this.currentModule = currentmodule;
            // Set before SetChartTypeID runs, so that call sees AvailableDesigns as the current
            // chart type.
            this.CurrentChartType = ChartTypes.AvailableDesigns;
            this.SetChartTypeID();
            this.InitializeImageList();
        }


        public EmbroideryDesignTreeViewController(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule, Form mdiParent, DataTable categoriesdatatable, DataTable charttypesdatatable)
        {
            this.TableName = tableName;
            // The same name serves as table and parent table.
            this.ParentTableName = tableName;
            this.suiteStatusBar = suitestatusbar;
            this.currentModule = currentmodule;
            this.mdiParent = mdiParent;
            this.categoriesDataTable = categoriesdatatable;
            this.chartTypesDataTable = charttypesdatatable;
            this.CurrentChartType = ChartTypes.AvailableDesigns;
            this.SetChartTypeID();
            this.InitializeImageList();

        }

        
        /// <summary>
        /// Returns whatever Designs.Save reports for the table, using a fresh Designs instance per
        /// call.
        /// </summary>
        public override bool Save(DataTable datatable)
        {
 	        bool flag = false;
            Designs designs = new Designs();

            flag = designs.Save(datatable);

            designs = null;

            return flag;
        }
    }
}
