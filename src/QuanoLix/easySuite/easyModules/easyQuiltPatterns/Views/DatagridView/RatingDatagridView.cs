/*
 * Lets the module's ratings be edited in a grid sorted by rating value and keeps the
 * module-to-rating link table in step with it. LoadTable reads the current module's ratings, and
 * GetSort orders them by value when that column is present. AddRowToChart proposes a value one
 * above the highest in the grid. Rows are added without a module id, so SaveTable writes the
 * ratings and then adds a link row for each rating the module's link table lacks.
 */
using System;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.DatagridView
{
    /// <summary>
    /// Grid of the module's ratings (RATING linked to the module through MODULERATING). A rating
    /// added here is linked to the module when it is saved.
    /// </summary>
    public class RatingDatagridView : IDatagridView
    {
        private const string MODULENAME = "RatingDatagridView.cs";

        public RatingDatagridView(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule, Form mdiparent, int chartTypeID)
            : base(tableName, suitestatusbar, currentmodule, mdiparent, chartTypeID)
        {
        }

        public override void InitializeVariables()
        {
            // Base setup runs first, so the rating field names below follow whatever it sets.
            base.InitializeVariables();

            Ratings ratings = new Ratings();

            COLUMNNAME_ID = ratings.FIELD_RATINGID;
            COLUMNNAME_ROWID = ratings.FIELD_RATINGID;
            COLUMNNAME_NAME = ratings.FIELD_RATINGNAME;
            COLUMNNAME_ISDELETED = ratings.FIELD_RATINGISDELETED;
            COLUMNNAME_PARENTID = "";

            CurrentIDFieldName = ratings.FIELD_RATINGID;
            CurrentParentIDFieldName = "";

            ratings = null;
        }

        public override DataTable LoadTable()
        {
            Ratings ratings = new Ratings();
            DataTable table = null;

            if (currentModule != null)
            {
                // With no current module, nothing is loaded and null is returned.
                table = ratings.LoadByModule(currentModule.currentModuleID);
            }

            ratings = null;

            return table;
        }

        public override string GetSort()
        {
            Ratings ratings = new Ratings();
            string sortText = "";

            // The value column is used for sorting only when the loaded table has it.
            if ((this.dataTable != null) && this.dataTable.Columns.Contains(ratings.FIELD_RATINGVALUE))
            {
                sortText = ratings.FIELD_RATINGVALUE;
            }

            ratings = null;

            return sortText;
        }

        /// <summary>
        /// Saves the ratings, then links every rating of the grid that is not yet linked to the
        /// module.
        /// </summary>
        public override bool SaveTable(DataTable dataTable)
        {
            Ratings ratings = new Ratings();
            bool saved = ratings.Save(dataTable);

            // Links are handled only after a successful rating save with both a table and a
            // module; otherwise the ratings' save result is returned.
            if (saved && (dataTable != null) && (currentModule != null))
            {
                int moduleID = currentModule.currentModuleID;
                ModuleRatings moduleRatings = new ModuleRatings();
                // The module's links are loaded once, then searched and extended in memory, so one
                // Save covers every new link.
                DataTable moduleRatingsTable = moduleRatings.LoadByModule(moduleID);
                bool added = false;

                if (moduleRatingsTable != null)
                {
                    foreach (DataRow dataRow in dataTable.Rows)
                    {
                        // A row marked Deleted cannot have its fields read in ADO.NET, so removed
                        // ratings are skipped and get no link.
                        if (dataRow.RowState == DataRowState.Deleted)
                        {
                            continue;
                        }

                        int ratingID = Convert.ToInt32(dataRow[ratings.FIELD_RATINGID].ToString());
                        if (moduleRatings.Find(moduleRatingsTable, moduleID, ratingID) == null)
                        {
                            moduleRatings.Add(moduleRatingsTable, moduleID, ratingID);
                            added = true;
                        }
                    }

                    // Links are saved only if one was added, and that save's result replaces
                    // saved. Example: with ratings 1 and 2 linked and a new rating 3, one link is
                    // added and its save decides the result.
                    if (added)
                    {
                        saved = moduleRatings.Save(moduleRatingsTable);
                    }
                }

                moduleRatings = null;
            }

            ratings = null;

            return saved;
        }

        public override void AddDefaultColumns()
        {
            Ratings ratings = new Ratings();

            AddColumn(Type.GetType("System.Int32"), false, ratings.FIELD_RATINGID, "ID", "0", 5, true, false, 40, HorizontalAlignment.Right);
            AddColumn(Type.GetType("System.String"), false, ratings.FIELD_RATINGNAME, "Rating", "", 255, false, false, 180, HorizontalAlignment.Left);
            // The value column is an Int32 with a default of 0, and it is the column that GetSort
            // and AddRowToChart read.
            AddColumn(Type.GetType("System.Int32"), true, ratings.FIELD_RATINGVALUE, "Value", "0", 5, false, false, 60, HorizontalAlignment.Right);
            AddColumn(Type.GetType("System.Boolean"), true, ratings.FIELD_RATINGISDELETED, "", "false", 1, false, false, 0, HorizontalAlignment.Center);
            AddTableStyle();

            ratings = null;
        }

        /// <summary>
        /// Adds a new rating, named "New Rating" and valued one above the highest, and selects it
        /// for editing.
        /// </summary>
        public override void AddRowToChart()
        {
            Ratings ratings = new Ratings();
            // Starting at 0 means an empty grid, or one whose values are all below 1, proposes 1.
            int highestValue = 0;

            if (this.dataTable != null)
            {
                foreach (DataRow dataRow in this.dataTable.Rows)
                {
                    int value;
                    // Deleted rows and values that do not parse as integers are passed over.
                    // Example: values 1, 3 and 2 give highestValue 3 and a new value of 4.
                    if ((dataRow.RowState != DataRowState.Deleted) && int.TryParse(dataRow[ratings.FIELD_RATINGVALUE].ToString(), out value) && (value > highestValue))
                    {
                        highestValue = value;
                    }
                }
            }

            // The value is passed as text, and with no module the module id falls back to 0.
            AddRow(-1, (currentModule != null) ? currentModule.currentModuleID : 0, "New Rating", (highestValue + 1).ToString(), "", "");
            ratings = null;
        }

        /// <summary>
        /// Adds a rating and selects it; it is linked to the module when the grid is saved.
        /// </summary>
        public override void AddRow(int rowIndex, int moduleid, string name, string value, string imagefilename, string embeddedimage)
        {
            Ratings ratings = new Ratings();

            if (this.dataTable != null)
            {
                // The current local time is passed to Add along with the name, value and image
                // fields; the module id is not passed, so linking is left to SaveTable.
                addToView(() => ratings.Add(this.dataTable, name, value, imagefilename, embeddedimage, DateTime.Now));
                selectAddedRow(rowIndex);
            }

            ratings = null;
        }
    }
}
