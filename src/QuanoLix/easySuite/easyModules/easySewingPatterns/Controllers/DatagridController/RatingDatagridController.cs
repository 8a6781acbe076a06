/*
 * Grid controller for ratings. It maps the shared grid column names onto the rating fields and
 * passes add, change and remove requests to a Ratings object, which works on the controller's
 * in-memory dataTable. After each edit the menu items are refreshed from CurrentDataView.
 */
namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.DatagridController
{
    using System.Windows.Forms;
    using System;
    using System.Data;
    using QuanoLix.easySuite.Views.StatusBarView;
    using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;

    /// <summary>
    /// Controller for the rating grid of a module. Every edit works on the in-memory dataTable,
    /// and nothing reaches storage until Save runs.
    /// </summary>
    public class RatingDatagridController : IDatagridController
    {
        private const string MODULENAME = "RatingDatagridController.cs";

        /// <summary>
        /// Stores the table name, status bar and module, marks the controller as a ratings chart,
        /// and only then calls SetChartTypeID.
        /// </summary>
        public RatingDatagridController(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule)
        {
            this.TableName = tableName;
            this.suiteStatusBar = suitestatusbar;
            this.currentModule = currentmodule;
            this.CurrentChartType = IDatagridController.ChartTypes.Ratings;
            this.SetChartTypeID();
        }

        public override void InitializeVariables()
        {
            Ratings ratings = new Ratings();
            this.COLUMNNAME_ID = ratings.FIELD_RATINGID;
            // Both the ID column and the row ID column are the rating ID field, so a row is
            // identified by the same value in either role.
            this.COLUMNNAME_ROWID = ratings.FIELD_RATINGID;
            this.COLUMNNAME_NAME = ratings.FIELD_RATINGNAME;
            this.COLUMNNAME_VALUE = ratings.FIELD_RATINGVALUE;
            this.COLUMNNAME_IMAGEFILENAME = ratings.FIELD_RATINGIMAGEFILENAME;
            this.COLUMNNAME_EMBEDDEDIMAGE = ratings.FIELD_RATINGEMBEDDEDIMAGE;
            this.COLUMNNAME_LASTUPDATED = ratings.FIELD_RATINGLASTUPDATED;
            this.COLUMNNAME_ISDELETED = ratings.FIELD_RATINGISDELETED;
            this.SetProgramDirectory();
            // Enum.Parse throws when CurrentEditionTypeName is null or not a member name of
            // EditionType, so that name must be set before this method runs.
            this.CurrentEditionType = (IDatagridController.EditionType)Enum.Parse(typeof(IDatagridController.EditionType), this.CurrentEditionTypeName);
            this.CurrentIDFieldName = ratings.FIELD_RATINGID;
            // Ratings belong to a module, so the module ID acts as the parent ID.
            this.CurrentParentIDFieldName = ratings.FIELD_RATINGMODULEID;
            // No grandparent field is named, so the rating hierarchy ends at the module.
            this.CurrentGrandparentIDFieldName = "";
            this.initializeColumnWidths();
            ratings = null;
        }

        /// <summary>
        /// Adds a rating of the module; the grid's table was loaded by module, so Save links it.
        /// </summary>
        public override void Add(int moduleid, string name, string value, string imagefilename, string embeddedimage)
        {
            Ratings ratings = new Ratings();
            // The menu items are refreshed from CurrentDataView whether or not Ratings.Add staged
            // a row.
            bool flag = ratings.Add(this.dataTable, moduleid, name, value, imagefilename, embeddedimage);
            this.EnableMenuItems(this.CurrentDataView);
            ratings = null;
        }

        /// <summary>
        /// Ratings.Change edits the row with this rating ID in place, and the method returns the
        /// same dataTable the controller holds, so the caller sees the edit without a reload.
        /// </summary>
        public override DataTable Update(int ratingid, int moduleid, string name, string value, int parentid, string imagefilename, string embeddedimage)
        {
            Ratings ratings = new Ratings();
            bool flag = ratings.Change(this.dataTable, ratingid, name, value, imagefilename, embeddedimage);
            this.EnableMenuItems(this.CurrentDataView);
            ratings = null;
            return this.dataTable;
        }

        public override void Delete(int ratingID)
        {
            Ratings ratings = new Ratings();
            // Rows are removed by rating ID, and the menu items are refreshed afterwards whether
            // or not a row of that ID was found.
            bool flag = ratings.Remove(this.dataTable, ratingID);
            this.EnableMenuItems(this.CurrentDataView);
            ratings = null;
        }

        /// <summary>
        /// Column data is saved only if the ratings were saved.
        /// </summary>
        public override bool Save()
        {
            bool retVal = false;
            Ratings ratings = new Ratings();

            retVal = ratings.Save(this.dataTable);
            if (retVal)
            {
                retVal = this.SaveColumnData();
            }

            ratings = null;
            return retVal;
        }
    }
}
