using System;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.DatagridView
{
    /// <summary>
    /// Grid of the quilt patterns of the catalogue (QUILTPATTERN), with their manufacturer and
    /// rating names. Its parent is the manufacturer, so ApplyFilter(id) shows one manufacturer's
    /// patterns. ShowQuiltPatterns narrows it to a given set of patterns (those of a category item
    /// or of a keyword).
    /// </summary>
    public class QuiltPatternDatagridView : IDatagridView
    {
        private const string MODULENAME = "QuiltPatternDatagridView.cs";

        /// <summary>
        /// When set, only these quilt pattern ids are shown, as "1,5,9".
        /// </summary>
        private string shownQuiltPatternIDs = null;

        public QuiltPatternDatagridView(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule, Form mdiparent, int chartTypeID)
            : base(tableName, suitestatusbar, currentmodule, mdiparent, chartTypeID)
        {
        }

        public override void InitializeVariables()
        {
            base.InitializeVariables();

            QuiltPatterns quiltPatterns = new QuiltPatterns();

            COLUMNNAME_ID = quiltPatterns.FIELD_QUILTPATTERNID;
            COLUMNNAME_ROWID = quiltPatterns.FIELD_QUILTPATTERNID;
            COLUMNNAME_NAME = quiltPatterns.FIELD_QUILTPATTERNNAME;
            COLUMNNAME_DESCRIPTION = quiltPatterns.FIELD_QUILTPATTERNDESCRIPTION;
            COLUMNNAME_WEBSITEURL = quiltPatterns.FIELD_QUILTPATTERNURL;
            COLUMNNAME_ISDELETED = quiltPatterns.FIELD_QUILTPATTERNISDELETED;
            COLUMNNAME_PARENTID = quiltPatterns.FIELD_QUILTPATTERNMANUFACTURERID;

            CurrentIDFieldName = quiltPatterns.FIELD_QUILTPATTERNID;
            // The grid shows every manufacturer's patterns or those of the one picked in its list: the row
            // picked leaves the manufacturer it is filtered by as it is, as the Manufacturers grid's does.
            CurrentParentIDFieldName = "";

            quiltPatterns = null;
        }

        /// <summary>
        /// Reads every quilt pattern, with the manufacturer and rating names resolved through
        /// the module's manufacturers and ratings.
        /// </summary>
        public override DataTable LoadTable()
        {
            QuiltPatterns quiltPatterns = new QuiltPatterns();
            DataTable table = quiltPatterns.Load();

            if (table != null)
            {
                if (table.DataSet == null)
                {
                    DataSet dataSet = new DataSet();
                    dataSet.Tables.Add(table);
                }
                if (!table.Columns.Contains(quiltPatterns.FIELD_MANUFACTURERNAME))
                {
                    table.Columns.Add(quiltPatterns.FIELD_MANUFACTURERNAME, typeof(string));
                }
                if (!table.Columns.Contains(quiltPatterns.FIELD_RATINGNAME))
                {
                    table.Columns.Add(quiltPatterns.FIELD_RATINGNAME, typeof(string));
                }

                int moduleID = 0;
                if (currentModule != null)
                {
                    moduleID = currentModule.currentModuleID;
                }
                quiltPatterns.SetForeignKeys(moduleID);
            }

            quiltPatterns = null;

            return table;
        }

        public override bool SaveTable(DataTable dataTable)
        {
            QuiltPatterns quiltPatterns = new QuiltPatterns();
            bool saved = quiltPatterns.Save(dataTable);
            quiltPatterns = null;

            return saved;
        }

        /// <summary>
        /// Shows only the given quilt patterns; null shows them all again.
        /// </summary>
        public void ShowQuiltPatterns(int[] quiltPatternIDs)
        {
            if (quiltPatternIDs == null)
            {
                shownQuiltPatternIDs = null;
            }
            else
            {
                shownQuiltPatternIDs = (quiltPatternIDs.Length == 0) ? "0" : string.Join(",", Array.ConvertAll(quiltPatternIDs, id => id.ToString()));
            }

            ApplyFilter(CurrentParentID, CurrentShowDeleted);
        }

        public override string GetRowFilter(int parentID, bool showDeleted)
        {
            CurrentShowDeleted = showDeleted;
            string filter = base.GetRowFilter(parentID, showDeleted);

            if (shownQuiltPatternIDs != null)
            {
                filter += ((filter != "") ? " and " : "") + "Convert(" + COLUMNNAME_ID + ", 'System.Int32') in (" + shownQuiltPatternIDs + ")";
            }

            return filter;
        }

        /// <summary>
        /// A pasted quilt pattern is added with the same manufacturer, name, website, description,
        /// rating and picture.
        /// </summary>
        public override bool AddCopy(DataRow dataRow)
        {
            QuiltPatterns quiltPatterns = new QuiltPatterns();
            int manufacturerID = 0;
            int ratingID = 0;
            int.TryParse(dataRow[quiltPatterns.FIELD_QUILTPATTERNMANUFACTURERID].ToString(), out manufacturerID);
            int.TryParse(dataRow[quiltPatterns.FIELD_QUILTPATTERNRATINGID].ToString(), out ratingID);

            bool added = quiltPatterns.Add(this.dataTable, manufacturerID,
                dataRow[quiltPatterns.FIELD_QUILTPATTERNNAME].ToString(), dataRow[quiltPatterns.FIELD_QUILTPATTERNURL].ToString(),
                dataRow[quiltPatterns.FIELD_QUILTPATTERNDESCRIPTION].ToString(), ratingID,
                dataRow[quiltPatterns.FIELD_QUILTPATTERNIMAGEFILENAME].ToString(), dataRow[quiltPatterns.FIELD_QUILTPATTERNEMBEDDEDIMAGE].ToString());
            quiltPatterns = null;

            return added;
        }

        public override void AddDefaultColumns()
        {
            QuiltPatterns quiltPatterns = new QuiltPatterns();

            AddColumn(Type.GetType("System.Int32"), false, quiltPatterns.FIELD_QUILTPATTERNID, "ID", "0", 5, true, false, 40, HorizontalAlignment.Right);
            AddColumn(Type.GetType("System.String"), false, quiltPatterns.FIELD_QUILTPATTERNNAME, "Name", "", 255, false, false, 180, HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.String"), true, quiltPatterns.FIELD_MANUFACTURERNAME, "Manufacturer", "", 255, true, false, 140, HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.String"), true, quiltPatterns.FIELD_RATINGNAME, "Rating", "", 255, true, false, 90, HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.String"), true, quiltPatterns.FIELD_QUILTPATTERNURL, "Website", "", 255, false, false, 160, HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.String"), true, quiltPatterns.FIELD_QUILTPATTERNDESCRIPTION, "Description", "", 2000, false, false, 240, HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.Boolean"), true, quiltPatterns.FIELD_QUILTPATTERNISDELETED, "", "false", 1, false, false, 0, HorizontalAlignment.Center);
            AddTableStyle();

            quiltPatterns = null;
        }

        /// <summary>
        /// Adds the quilt pattern to the table and moves it to rowIndex (-1 leaves it last), then
        /// selects it and records the add for undo.
        /// </summary>
        public override void AddRow(int rowIndex, int manufacturerid, string name, string url, string description, int ratingid, string imagefilename, string embeddedimage)
        {
            QuiltPatterns quiltPatterns = new QuiltPatterns();

            if (this.dataTable != null)
            {
                addToView(() => quiltPatterns.Add(this.dataTable, manufacturerid, name, url, description, ratingid, imagefilename, embeddedimage));
            }

            selectAddedRow(rowIndex);

            quiltPatterns = null;
        }
    }
}
