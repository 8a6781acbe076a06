/*
 * Lets the entries of the user's wish lists be edited in a grid, each row a quilt pattern on a
 * list with its amount, size, rating and notes. InitializeVariables points the base class's id,
 * name, description, deleted and parent roles at entry fields, using the wish list id as parent.
 * LoadTable adds any missing pattern, size and rating name columns so AddDefaultColumns can bind
 * to them. SaveTable writes the table back, and AddCopy builds a pasted row again from its fields.
 */
using System;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.DatagridView
{
    /// <summary>
    /// Grid of the quilt patterns in the user's wish lists (MYWISHLISTQUILTPATTERN), with
    /// the pattern, size and rating names. Its parent is the wish list, so ApplyFilter(id)
    /// shows one list.
    /// </summary>
    public class MyWishListQuiltPatternDatagridView : IDatagridView
    {
        private const string MODULENAME = "MyWishListQuiltPatternDatagridView.cs";

        public MyWishListQuiltPatternDatagridView(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule, Form mdiparent, int chartTypeID)
            : base(tableName, suitestatusbar, currentmodule, mdiparent, chartTypeID)
        {
        }

        public override void InitializeVariables()
        {
            // The base setup runs first, so the field names assigned below come after whatever it
            // sets.
            base.InitializeVariables();

            MyWishListQuiltPatterns myWishListQuiltPatterns = new MyWishListQuiltPatterns();

            COLUMNNAME_ID = myWishListQuiltPatterns.FIELD_MYWISHLISTQUILTPATTERNID;
            COLUMNNAME_ROWID = myWishListQuiltPatterns.FIELD_MYWISHLISTQUILTPATTERNID;
            // The name role is the joined quilt pattern name rather than a field of the wish-list
            // entry.
            COLUMNNAME_NAME = myWishListQuiltPatterns.FIELD_QUILTPATTERNNAME;
            COLUMNNAME_DESCRIPTION = myWishListQuiltPatterns.FIELD_MYWISHLISTQUILTPATTERNDESCRIPTION;
            COLUMNNAME_ISDELETED = myWishListQuiltPatterns.FIELD_MYWISHLISTQUILTPATTERNISDELETED;
            // The parent column and the current parent field are both the wish list id, the value
            // the parent filter compares against.
            COLUMNNAME_PARENTID = myWishListQuiltPatterns.FIELD_MYWISHLISTQUILTPATTERNMYWISHLISTLISTID;

            CurrentIDFieldName = myWishListQuiltPatterns.FIELD_MYWISHLISTQUILTPATTERNID;
            CurrentParentIDFieldName = myWishListQuiltPatterns.FIELD_MYWISHLISTQUILTPATTERNMYWISHLISTLISTID;

            myWishListQuiltPatterns = null;
        }

        public override DataTable LoadTable()
        {
            MyWishListQuiltPatterns myWishListQuiltPatterns = new MyWishListQuiltPatterns();
            // No module id is given to Load; the module id only reaches SetForeignKeys below.
            DataTable table = myWishListQuiltPatterns.Load();

            if (table != null)
            {
                // The table takes the DAO's table name regardless of the name Load gave it.
                table.TableName = myWishListQuiltPatterns.TABLE_NAME;
                // Tables.Add throws for a table already in a DataSet, since a DataTable belongs to
                // at most one, so a set is created only when the table has none.
                if (table.DataSet == null)
                {
                    DataSet dataSet = new DataSet();
                    dataSet.Tables.Add(table);
                }
                // Missing name and image columns are added as strings so the columns bound in
                // AddDefaultColumns exist; columns Load already returned keep their types.
                foreach (string columnName in new string[] { myWishListQuiltPatterns.FIELD_QUILTPATTERNNAME, myWishListQuiltPatterns.FIELD_QUILTPATTERNIMAGEFILENAME,
                    myWishListQuiltPatterns.FIELD_QUILTPATTERNEMBEDDEDIMAGE, myWishListQuiltPatterns.FIELD_QUILTSIZENAME, myWishListQuiltPatterns.FIELD_RATINGNAME })
                {
                    if (!table.Columns.Contains(columnName))
                    {
                        table.Columns.Add(columnName, typeof(string));
                    }
                }

                // The module id stays 0 when no module is current.
                int moduleID = 0;
                if (currentModule != null)
                {
                    moduleID = currentModule.currentModuleID;
                }
                myWishListQuiltPatterns.SetForeignKeys(moduleID);
            }

            myWishListQuiltPatterns = null;

            return table;
        }

        public override bool SaveTable(DataTable dataTable)
        {
            MyWishListQuiltPatterns myWishListQuiltPatterns = new MyWishListQuiltPatterns();
            bool saved = myWishListQuiltPatterns.Save(dataTable);
            myWishListQuiltPatterns = null;

            return saved;
        }

        /// <summary>
        /// A pasted entry goes on the same list with the same pattern, amount, size, rating and notes.
        /// </summary>
        public override bool AddCopy(DataRow dataRow)
        {
            MyWishListQuiltPatterns myWishListQuiltPatterns = new MyWishListQuiltPatterns();
            // The source row's fields are turned to text and converted back, so the ids must parse
            // as integers and the amount as a decimal; notes are copied as text. The new row lands
            // in this grid's table on the source row's wish list.
            bool added = myWishListQuiltPatterns.Add(this.dataTable,
                Convert.ToInt32(dataRow[myWishListQuiltPatterns.FIELD_MYWISHLISTQUILTPATTERNQUILTPATTERNID].ToString()),
                Convert.ToDecimal(dataRow[myWishListQuiltPatterns.FIELD_MYWISHLISTQUILTPATTERNAMOUNT].ToString()),
                Convert.ToInt32(dataRow[myWishListQuiltPatterns.FIELD_MYWISHLISTQUILTPATTERNQUILTSIZEID].ToString()),
                Convert.ToInt32(dataRow[myWishListQuiltPatterns.FIELD_MYWISHLISTQUILTPATTERNRATINGID].ToString()),
                Convert.ToInt32(dataRow[myWishListQuiltPatterns.FIELD_MYWISHLISTQUILTPATTERNMYWISHLISTLISTID].ToString()),
                dataRow[myWishListQuiltPatterns.FIELD_MYWISHLISTQUILTPATTERNDESCRIPTION].ToString());
            myWishListQuiltPatterns = null;

            return added;
        }

        public override void AddDefaultColumns()
        {
            MyWishListQuiltPatterns myWishListQuiltPatterns = new MyWishListQuiltPatterns();

            AddColumn(Type.GetType("System.Int32"), false, myWishListQuiltPatterns.FIELD_MYWISHLISTQUILTPATTERNID, "ID", "0", 5, true, false, 40, HorizontalAlignment.Right);
            AddColumn(Type.GetType("System.String"), true, myWishListQuiltPatterns.FIELD_QUILTPATTERNNAME, "Quilt Pattern", "", 255, true, false, 180, HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.Decimal"), true, myWishListQuiltPatterns.FIELD_MYWISHLISTQUILTPATTERNAMOUNT, "Amount", "0", 10, false, false, 60, HorizontalAlignment.Right);
            AddColumn(Type.GetType("System.String"), true, myWishListQuiltPatterns.FIELD_QUILTSIZENAME, "Size", "", 255, true, false, 100, HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.String"), true, myWishListQuiltPatterns.FIELD_RATINGNAME, "Rating", "", 255, true, false, 90, HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.String"), true, myWishListQuiltPatterns.FIELD_MYWISHLISTQUILTPATTERNDESCRIPTION, "Notes", "", 2000, false, false, 240, HorizontalAlignment.Left);
            // The deleted flag column defaults to false and has a width of 0.
            AddColumn(Type.GetType("System.Boolean"), true, myWishListQuiltPatterns.FIELD_MYWISHLISTQUILTPATTERNISDELETED, "", "false", 1, false, false, 0, HorizontalAlignment.Center);
            AddTableStyle();

            myWishListQuiltPatterns = null;
        }
    }
}
