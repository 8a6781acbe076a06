using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Controllers.AddEditItemController;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.AddEditItemView;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.DatagridView;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.InfoPanelView
{
    /// <summary>
    /// Info panel of the My Wish List chart. The combo box picks one of the user's wish
    /// lists (or all of them) and the grid shows the quilt patterns on it; New List makes another
    /// list. Add and Edit open the wish list dialog, which saves the entry itself, and Delete
    /// marks the selected entry deleted in the grid until the chart is saved.
    /// </summary>
    public class MyWishListQuiltPatternInfoPanelView : IInfoPanelView
    {
        private const string MODULENAME = "MyWishListQuiltPatternInfoPanelView.cs";
        private const string ALLLISTS = "(All Lists)";

        public Button buttonNewList;
        private DataTable listsDataTable;

        public MyWishListQuiltPatternInfoPanelView(SuiteStatusBar suitestatusbar, IDatagridView currentdatagrid, easyModule currentmodule)
            : base(suitestatusbar, currentdatagrid, currentmodule)
        {
            buttonNewList = new Button();
            buttonNewList.Size = new Size(80, 23);
            buttonNewList.Text = "&New List...";
            buttonNewList.Click += new EventHandler(this.buttonNewList_Click);
            panelFilteringObjects.Controls.Add(buttonNewList);
        }

        public override void InitializeFilters()
        {
            base.InitializeFilters();
            labelComboBox.Text = "List:";
            labelComboBox.Visible = true;
            comboBox.Visible = true;
            LoadComboBox();
        }

        public override void SetFiltersBounds()
        {
            base.SetFiltersBounds();
            buttonNewList.Location = new Point(checkBoxShowDeleted.Left - widthMargin - buttonNewList.Width, 8);
            comboBox.Width = Math.Max(buttonNewList.Left - widthMargin - comboBox.Left, 40);
        }

        /// <summary>
        /// Lists the module's live wish lists, after "(All Lists)".
        /// </summary>
        public override void LoadComboBox()
        {
            MyWishListLists myWishListLists = new MyWishListLists();

            object selected = comboBox.SelectedItem;
            comboBox.Items.Clear();
            comboBox.Items.Add(ALLLISTS);

            listsDataTable = myWishListLists.LoadByModule(currentModuleID);
            if (listsDataTable != null)
            {
                string rowFilter = "Convert(" + myWishListLists.FIELD_MYWISHLISTLISTISDELETED + ", 'System.Boolean') = false";
                foreach (DataRow dataRow in listsDataTable.Select(rowFilter, myWishListLists.FIELD_MYWISHLISTLISTNAME))
                {
                    comboBox.Items.Add(dataRow[myWishListLists.FIELD_MYWISHLISTLISTNAME].ToString());
                }
            }

            comboBox.SelectedItem = ((selected != null) && comboBox.Items.Contains(selected)) ? selected : ALLLISTS;

            myWishListLists = null;
        }

        /// <summary>
        /// The id of the list picked, 0 for all lists.
        /// </summary>
        public int GetSelectedListID()
        {
            int listID = 0;

            if ((comboBox.SelectedItem != null) && (comboBox.SelectedItem.ToString() != ALLLISTS) && (listsDataTable != null))
            {
                MyWishListLists myWishListLists = new MyWishListLists();
                DataRow dataRow = myWishListLists.Find(listsDataTable, comboBox.SelectedItem.ToString());
                if (dataRow != null)
                {
                    listID = Convert.ToInt32(dataRow[myWishListLists.FIELD_MYWISHLISTLISTID].ToString());
                }
                myWishListLists = null;
            }

            return listID;
        }

        public override void comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            currentID = GetSelectedListID();

            if (currentDatagridView != null)
            {
                currentDatagridView.ApplyFilter(currentID, checkBoxShowDeleted.Checked);
            }

            EnableEditButtons();
            SetStatusBar();
        }

        public override void checkBoxShowDeleted_CheckedChanged(object sender, EventArgs e)
        {
            currentID = GetSelectedListID();

            if (currentDatagridView != null)
            {
                currentDatagridView.ApplyFilter(currentID, checkBoxShowDeleted.Checked);
            }
        }

        /// <summary>
        /// Makes a new wish list with a name no other list has, and picks it.
        /// </summary>
        public void buttonNewList_Click(object sender, EventArgs e)
        {
            using (CategoryItemAddEditItemView dialog = new CategoryItemAddEditItemView("Add", "List", "", "", mdiParent, currentModule))
            {
                dialog.addEditItemController = new MyWishListListAddEditItemController(null, "Add", mdiParent, currentModule);

                if (dialog.ShowDialog(mdiParent) == DialogResult.OK)
                {
                    MyWishListLists myWishListLists = new MyWishListLists();
                    DataTable table = myWishListLists.Load();
                    string name = dialog.textBoxName.Text.Trim();

                    if (myWishListLists.Add(table, name, currentModuleID, "", "", DateTime.Now, dialog.textBoxDescription.Text, (table.Rows.Count + 1).ToString()) && myWishListLists.Save(table))
                    {
                        LoadComboBox();
                        comboBox.SelectedItem = name;
                    }

                    myWishListLists = null;
                }
            }
        }

        /// <summary>
        /// Opens the wish list dialog for a new entry on the list picked.
        /// </summary>
        public override void buttonAdd_Click(object sender, EventArgs e)
        {
            using (MyWishListQuiltPatternAddEditItemView dialog = new MyWishListQuiltPatternAddEditItemView(0, GetSelectedListID(), mdiParent, currentModule, null))
            {
                if (dialog.ShowDialog(mdiParent) == DialogResult.OK)
                {
                    // The dialog only checks its fields; its Save writes the entry.
                    dialog.Save();
                    reloadGrid();
                }
            }
        }

        /// <summary>
        /// Opens the wish list dialog on the entry selected in the grid.
        /// </summary>
        public override void buttonEdit_Click(object sender, EventArgs e)
        {
            if ((currentDatagridView == null) || (currentDatagridView.CurrentDataRow == null))
            {
                return;
            }

            MyWishListQuiltPatterns myWishListQuiltPatterns = new MyWishListQuiltPatterns();
            DataRow dataRow = currentDatagridView.CurrentDataRow;
            int id = Convert.ToInt32(dataRow[myWishListQuiltPatterns.FIELD_MYWISHLISTQUILTPATTERNID].ToString());
            int listID = 0;
            int.TryParse(dataRow[myWishListQuiltPatterns.FIELD_MYWISHLISTQUILTPATTERNMYWISHLISTLISTID].ToString(), out listID);

            using (MyWishListQuiltPatternAddEditItemView dialog = new MyWishListQuiltPatternAddEditItemView(id, listID, mdiParent, currentModule, dataRow))
            {
                if (dialog.ShowDialog(mdiParent) == DialogResult.OK)
                {
                    // The dialog only checks its fields; its Save writes the entry.
                    dialog.Save();
                    reloadGrid();
                }
            }

            myWishListQuiltPatterns = null;
        }

        /// <summary>
        /// Reads the grid again after the dialog has saved, keeping the list shown.
        /// </summary>
        private void reloadGrid()
        {
            if (currentDatagridView != null)
            {
                currentDatagridView.Load();
                currentDatagridView.ApplyFilter(currentID, checkBoxShowDeleted.Checked);
            }
            EnableEditButtons();
        }

        /// <summary>
        /// The entries are written by the grid.
        /// </summary>
        public override bool Save()
        {
            return true;
        }
    }
}
