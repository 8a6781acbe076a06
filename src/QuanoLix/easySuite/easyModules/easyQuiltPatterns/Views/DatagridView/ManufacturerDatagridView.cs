/*
 * Lets the module's manufacturers be edited in a grid and keeps the module-to-manufacturer link
 * table in step with it. InitializeVariables maps the base class's id, name, description, website
 * and deleted-flag roles onto manufacturer fields. LoadTable reads the current module's
 * manufacturers, while AddRow adds rows that carry no module id. SaveTable therefore writes the
 * manufacturers first and then adds a link row for each one the module's link table lacks, so a
 * new manufacturer appears under the module only after a successful save.
 */
using System;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.DatagridView
{
    /// <summary>
    /// Grid of the module's manufacturers (MANUFACTURER linked to the module through
    /// MODULEMANUFACTURER). A manufacturer added here is linked to the module when it is saved.
    /// </summary>
    public class ManufacturerDatagridView : IDatagridView
    {
        private const string MODULENAME = "ManufacturerDatagridView.cs";

        public ManufacturerDatagridView(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule, Form mdiparent, int chartTypeID)
            : base(tableName, suitestatusbar, currentmodule, mdiparent, chartTypeID)
        {
        }

        public override void InitializeVariables()
        {
            // Base setup comes first, so the manufacturer field names set below follow whatever it
            // assigns.
            base.InitializeVariables();

            Manufacturers manufacturers = new Manufacturers();

            COLUMNNAME_ID = manufacturers.FIELD_MANUFACTURERID;
            COLUMNNAME_ROWID = manufacturers.FIELD_MANUFACTURERID;
            COLUMNNAME_NAME = manufacturers.FIELD_MANUFACTURERNAME;
            // Unlike the keyword and rating grids, this one also fills the description and website
            // roles.
            COLUMNNAME_DESCRIPTION = manufacturers.FIELD_MANUFACTURERDESCRIPTION;
            COLUMNNAME_WEBSITEURL = manufacturers.FIELD_MANUFACTURERWEBSITEURL;
            COLUMNNAME_ISDELETED = manufacturers.FIELD_MANUFACTURERISDELETED;
            COLUMNNAME_PARENTID = "";

            CurrentIDFieldName = manufacturers.FIELD_MANUFACTURERID;
            CurrentParentIDFieldName = "";

            manufacturers = null;
        }

        public override DataTable LoadTable()
        {
            Manufacturers manufacturers = new Manufacturers();
            DataTable table = null;

            if (currentModule != null)
            {
                table = manufacturers.LoadByModule(currentModule.currentModuleID);
            }

            manufacturers = null;

            return table;
        }

        /// <summary>
        /// Saves the manufacturers, then links every manufacturer of the grid that is not yet
        /// linked to the module.
        /// </summary>
        public override bool SaveTable(DataTable dataTable)
        {
            Manufacturers manufacturers = new Manufacturers();
            bool saved = manufacturers.Save(dataTable);

            // Links are only touched once the manufacturers have saved and both a table and a
            // module exist; otherwise the manufacturers' save result is returned as it is.
            if (saved && (dataTable != null) && (currentModule != null))
            {
                int moduleID = currentModule.currentModuleID;
                ModuleManufacturers moduleManufacturers = new ModuleManufacturers();
                // The module's links are loaded once, then searched and extended in memory, so a
                // single Save call writes every new link.
                DataTable moduleManufacturersTable = moduleManufacturers.LoadByModule(moduleID);
                bool added = false;

                // If the link table cannot be loaded, no links are added and saved keeps the
                // manufacturers' result.
                if (moduleManufacturersTable != null)
                {
                    foreach (DataRow dataRow in dataTable.Rows)
                    {
                        // Reading the fields of a row marked Deleted throws in ADO.NET, so removed
                        // manufacturers are skipped and get no link.
                        if (dataRow.RowState == DataRowState.Deleted)
                        {
                            continue;
                        }

                        // The id is read as text and converted, so the column must hold an integer
                        // here.
                        int manufacturerID = Convert.ToInt32(dataRow[manufacturers.FIELD_MANUFACTURERID].ToString());
                        if (moduleManufacturers.Find(moduleManufacturersTable, moduleID, manufacturerID) == null)
                        {
                            moduleManufacturers.Add(moduleManufacturersTable, moduleID, manufacturerID);
                            added = true;
                        }
                    }

                    // The link table is saved only when a link was added, and that save's result
                    // becomes the return value. Example: with two manufacturers, one already
                    // linked, there is one Add and one Save, and if that Save fails the method
                    // reports false even though the manufacturers were written.
                    if (added)
                    {
                        saved = moduleManufacturers.Save(moduleManufacturersTable);
                    }
                }

                moduleManufacturers = null;
            }

            manufacturers = null;

            return saved;
        }

        public override void AddDefaultColumns()
        {
            Manufacturers manufacturers = new Manufacturers();

            AddColumn(Type.GetType("System.Int32"), false, manufacturers.FIELD_MANUFACTURERID, "ID", "0", 5, true, false, 40, HorizontalAlignment.Right);
            AddColumn(Type.GetType("System.String"), false, manufacturers.FIELD_MANUFACTURERNAME, "Name", "", 255, false, false, 160, HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.String"), true, manufacturers.FIELD_MANUFACTURERWEBSITEURL, "Website URL", "", 255, false, false, 160, HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.String"), true, manufacturers.FIELD_MANUFACTURERDESCRIPTION, "Description", "", 2000, false, false, 220, HorizontalAlignment.Left);
            // The deleted flag defaults to false and gets a width of 0.
            AddColumn(Type.GetType("System.Boolean"), true, manufacturers.FIELD_MANUFACTURERISDELETED, "", "false", 1, false, false, 0, HorizontalAlignment.Center);
            AddTableStyle();

            manufacturers = null;
        }

        /// <summary>
        /// Adds a new manufacturer, named "New Manufacturer", and selects it for editing.
        /// </summary>
        public override void AddRowToChart()
        {
            // Passes -1 as the row index, with an empty website and description.
            AddRow(-1, "New Manufacturer", "", "");
        }

        /// <summary>
        /// Adds a manufacturer and selects it; it is linked to the module when the grid is saved.
        /// </summary>
        public override void AddRow(int rowIndex, string name, string websiteurl, string description)
        {
            Manufacturers manufacturers = new Manufacturers();

            if (this.dataTable != null)
            {
                addToView(() => manufacturers.Add(this.dataTable, name, websiteurl, description));
                selectAddedRow(rowIndex);
            }

            manufacturers = null;
        }
    }
}
