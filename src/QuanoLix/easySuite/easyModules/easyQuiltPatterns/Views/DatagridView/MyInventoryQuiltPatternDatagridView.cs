/*
 * Lets the entries of the user's inventory lists be edited in a grid, one row per quilt pattern on
 * a list with its amount, size, rating and notes. InitializeVariables maps the base class's id,
 * name, description, deleted and parent roles onto entry fields, with the list id as parent.
 * LoadTable makes sure the pattern, size and rating name columns exist before AddDefaultColumns
 * binds to them. SaveTable writes the table back, and AddCopy rebuilds a pasted row field by
 * field.
 */
using System;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.DatagridView
{
    /// <summary>
    /// Grid of the quilt patterns in the user's inventory lists (MYINVENTORYQUILTPATTERN), with
    /// the pattern, size and rating names. Its parent is the inventory list, so ApplyFilter(id)
    /// shows one list.
    /// </summary>
    public class MyInventoryQuiltPatternDatagridView : IDatagridView
    {
        private const string MODULENAME = "MyInventoryQuiltPatternDatagridView.cs";

        public MyInventoryQuiltPatternDatagridView(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule, Form mdiparent, int chartTypeID)
            : base(tableName, suitestatusbar, currentmodule, mdiparent, chartTypeID)
        {
        }

        public override void InitializeVariables()
        {
            base.InitializeVariables();

            MyInventoryQuiltPatterns myInventoryQuiltPatterns = new MyInventoryQuiltPatterns();

            COLUMNNAME_ID = myInventoryQuiltPatterns.FIELD_MYINVENTORYQUILTPATTERNID;
            COLUMNNAME_ROWID = myInventoryQuiltPatterns.FIELD_MYINVENTORYQUILTPATTERNID;
            // The name role points at the joined quilt pattern name, not at a field of the entry
            // itself.
            COLUMNNAME_NAME = myInventoryQuiltPatterns.FIELD_QUILTPATTERNNAME;
            COLUMNNAME_DESCRIPTION = myInventoryQuiltPatterns.FIELD_MYINVENTORYQUILTPATTERNDESCRIPTION;
            COLUMNNAME_ISDELETED = myInventoryQuiltPatterns.FIELD_MYINVENTORYQUILTPATTERNISDELETED;
            // Both the parent column and the current parent field are the list id, which is the
            // value the parent filter matches on.
            COLUMNNAME_PARENTID = myInventoryQuiltPatterns.FIELD_MYINVENTORYQUILTPATTERNMYINVENTORYLISTID;

            CurrentIDFieldName = myInventoryQuiltPatterns.FIELD_MYINVENTORYQUILTPATTERNID;
            CurrentParentIDFieldName = myInventoryQuiltPatterns.FIELD_MYINVENTORYQUILTPATTERNMYINVENTORYLISTID;

            myInventoryQuiltPatterns = null;
        }

        public override DataTable LoadTable()
        {
            MyInventoryQuiltPatterns myInventoryQuiltPatterns = new MyInventoryQuiltPatterns();
            // Load is called without a module id; the module id is only passed to SetForeignKeys
            // below.
            DataTable table = myInventoryQuiltPatterns.Load();

            if (table != null)
            {
                // The table is renamed to the DAO's table name, whatever name Load gave it.
                table.TableName = myInventoryQuiltPatterns.TABLE_NAME;
                // A DataTable can belong to only one DataSet, and Tables.Add throws if it already
                // has one, so a new set is made only for a table that has none.
                if (table.DataSet == null)
                {
                    DataSet dataSet = new DataSet();
                    dataSet.Tables.Add(table);
                }
                // Name and image columns are added as strings when Load did not return them, so
                // the columns AddDefaultColumns binds exist; a column that is already present
                // keeps its own type.
                foreach (string columnName in new string[] { myInventoryQuiltPatterns.FIELD_QUILTPATTERNNAME, myInventoryQuiltPatterns.FIELD_QUILTPATTERNIMAGEFILENAME,
                    myInventoryQuiltPatterns.FIELD_QUILTPATTERNEMBEDDEDIMAGE, myInventoryQuiltPatterns.FIELD_QUILTSIZENAME, myInventoryQuiltPatterns.FIELD_RATINGNAME })
                {
                    if (!table.Columns.Contains(columnName))
                    {
                        table.Columns.Add(columnName, typeof(string));
                    }
                }

                // With no current module, 0 is passed as the module id.
                int moduleID = 0;
                if (currentModule != null)
                {
                    moduleID = currentModule.currentModuleID;
                }
                myInventoryQuiltPatterns.SetForeignKeys(moduleID);
            }

            myInventoryQuiltPatterns = null;

            return table;
        }

        public override bool SaveTable(DataTable dataTable)
        {
            MyInventoryQuiltPatterns myInventoryQuiltPatterns = new MyInventoryQuiltPatterns();
            bool saved = myInventoryQuiltPatterns.Save(dataTable);
            myInventoryQuiltPatterns = null;

            return saved;
        }

        /// <summary>
        /// A pasted entry goes on the same list with the same pattern, amount, size, rating and notes.
        /// </summary>
        public override bool AddCopy(DataRow dataRow)
        {
            MyInventoryQuiltPatterns myInventoryQuiltPatterns = new MyInventoryQuiltPatterns();
            // Each field is read as text and converted, so the copied row needs integer ids and a
            // decimal amount, while the notes are copied as text. The copy goes into this grid's
            // table, on the list id the source row holds.
            bool added = myInventoryQuiltPatterns.Add(this.dataTable,
                Convert.ToInt32(dataRow[myInventoryQuiltPatterns.FIELD_MYINVENTORYQUILTPATTERNQUILTPATTERNID].ToString()),
                Convert.ToDecimal(dataRow[myInventoryQuiltPatterns.FIELD_MYINVENTORYQUILTPATTERNAMOUNT].ToString()),
                Convert.ToInt32(dataRow[myInventoryQuiltPatterns.FIELD_MYINVENTORYQUILTPATTERNQUILTSIZEID].ToString()),
                Convert.ToInt32(dataRow[myInventoryQuiltPatterns.FIELD_MYINVENTORYQUILTPATTERNRATINGID].ToString()),
                Convert.ToInt32(dataRow[myInventoryQuiltPatterns.FIELD_MYINVENTORYQUILTPATTERNMYINVENTORYLISTID].ToString()),
                dataRow[myInventoryQuiltPatterns.FIELD_MYINVENTORYQUILTPATTERNDESCRIPTION].ToString());
            myInventoryQuiltPatterns = null;

            return added;
        }

        public override void AddDefaultColumns()
        {
            MyInventoryQuiltPatterns myInventoryQuiltPatterns = new MyInventoryQuiltPatterns();

            AddColumn(Type.GetType("System.Int32"), false, myInventoryQuiltPatterns.FIELD_MYINVENTORYQUILTPATTERNID, "ID", "0", 5, true, false, 40, HorizontalAlignment.Right);
            AddColumn(Type.GetType("System.String"), true, myInventoryQuiltPatterns.FIELD_QUILTPATTERNNAME, "Quilt Pattern", "", 255, true, false, 180, HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.Decimal"), true, myInventoryQuiltPatterns.FIELD_MYINVENTORYQUILTPATTERNAMOUNT, "Amount", "0", 10, false, false, 60, HorizontalAlignment.Right);
            AddColumn(Type.GetType("System.String"), true, myInventoryQuiltPatterns.FIELD_QUILTSIZENAME, "Size", "", 255, true, false, 100, HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.String"), true, myInventoryQuiltPatterns.FIELD_RATINGNAME, "Rating", "", 255, true, false, 90, HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.String"), true, myInventoryQuiltPatterns.FIELD_MYINVENTORYQUILTPATTERNDESCRIPTION, "Notes", "", 2000, false, false, 240, HorizontalAlignment.Left);
            // The deleted flag defaults to false and gets a width of 0.
            AddColumn(Type.GetType("System.Boolean"), true, myInventoryQuiltPatterns.FIELD_MYINVENTORYQUILTPATTERNISDELETED, "", "false", 1, false, false, 0, HorizontalAlignment.Center);
            AddTableStyle();

            myInventoryQuiltPatterns = null;
        }
    }
}
