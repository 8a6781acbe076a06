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
    /// Info panel of the My Inventory chart. The combo box picks one of the user's inventory
    /// lists (or all of them) and the grid shows the quilt patterns on it; New List makes another
    /// list. Add and Edit open the inventory dialog, which saves the entry itself, and Delete
    /// marks the selected entry deleted in the grid until the chart is saved.
    /// </summary>
    public class MyInventoryQuiltPatternInfoPanelView : IInfoPanelView
    {
        private const string MODULENAME = "MyInventoryQuiltPatternInfoPanelView.cs";
        private const string ALLLISTS = "(All Lists)";

        public Button buttonNewList;
        private DataTable listsDataTable;

        public MyInventoryQuiltPatternInfoPanelView(SuiteStatusBar suitestatusbar, IDatagridView currentdatagrid, easyModule currentmodule)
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
        /// Lists the module's live inventory lists, after "(All Lists)".
        /// </summary>
        public override void LoadComboBox()
        {
            MyInventoryLists myInventoryLists = new MyInventoryLists();

            object selected = comboBox.SelectedItem;
            comboBox.Items.Clear();
            comboBox.Items.Add(ALLLISTS);

            listsDataTable = myInventoryLists.LoadByModule(currentModuleID);
            if (listsDataTable != null)
            {
                string rowFilter = "Convert(" + myInventoryLists.FIELD_MYINVENTORYLISTISDELETED + ", 'System.Boolean') = false";
                foreach (DataRow dataRow in listsDataTable.Select(rowFilter, myInventoryLists.FIELD_MYINVENTORYLISTNAME))
                {
                    comboBox.Items.Add(dataRow[myInventoryLists.FIELD_MYINVENTORYLISTNAME].ToString());
                }
            }

            comboBox.SelectedItem = ((selected != null) && comboBox.Items.Contains(selected)) ? selected : ALLLISTS;

            myInventoryLists = null;
        }

        /// <summary>
        /// The id of the list picked, 0 for all lists.
        /// </summary>
        public int GetSelectedListID()
        {
            int listID = 0;

            if ((comboBox.SelectedItem != null) && (comboBox.SelectedItem.ToString() != ALLLISTS) && (listsDataTable != null))
            {
                MyInventoryLists myInventoryLists = new MyInventoryLists();
                DataRow dataRow = myInventoryLists.Find(listsDataTable, comboBox.SelectedItem.ToString());
                if (dataRow != null)
                {
                    listID = Convert.ToInt32(dataRow[myInventoryLists.FIELD_MYINVENTORYLISTID].ToString());
                }
                myInventoryLists = null;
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
        /// Makes a new inventory list with a name no other list has, and picks it.
        /// </summary>
        public void buttonNewList_Click(object sender, EventArgs e)
        {
            using (CategoryItemAddEditItemView dialog = new CategoryItemAddEditItemView("Add", "List", "", "", mdiParent, currentModule))
            {
                dialog.addEditItemController = new MyInventoryListAddEditItemController(null, "Add", mdiParent, currentModule);

                if (dialog.ShowDialog(mdiParent) == DialogResult.OK)
                {
                    MyInventoryLists myInventoryLists = new MyInventoryLists();
                    DataTable table = myInventoryLists.Load();
                    string name = dialog.textBoxName.Text.Trim();

                    if (myInventoryLists.Add(table, name, currentModuleID, "", "", DateTime.Now, dialog.textBoxDescription.Text, (table.Rows.Count + 1).ToString()) && myInventoryLists.Save(table))
                    {
                        LoadComboBox();
                        comboBox.SelectedItem = name;
                    }

                    myInventoryLists = null;
                }
            }
        }

        /// <summary>
        /// Opens the inventory dialog for a new entry on the list picked.
        /// </summary>
        public override void buttonAdd_Click(object sender, EventArgs e)
        {
            using (MyInventoryQuiltPatternAddEditItemView dialog = new MyInventoryQuiltPatternAddEditItemView(0, GetSelectedListID(), mdiParent, currentModule, null))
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
        /// Opens the inventory dialog on the entry selected in the grid.
        /// </summary>
        public override void buttonEdit_Click(object sender, EventArgs e)
        {
            if ((currentDatagridView == null) || (currentDatagridView.CurrentDataRow == null))
            {
                return;
            }

            MyInventoryQuiltPatterns myInventoryQuiltPatterns = new MyInventoryQuiltPatterns();
            DataRow dataRow = currentDatagridView.CurrentDataRow;
            int id = Convert.ToInt32(dataRow[myInventoryQuiltPatterns.FIELD_MYINVENTORYQUILTPATTERNID].ToString());
            int listID = 0;
            int.TryParse(dataRow[myInventoryQuiltPatterns.FIELD_MYINVENTORYQUILTPATTERNMYINVENTORYLISTID].ToString(), out listID);

            using (MyInventoryQuiltPatternAddEditItemView dialog = new MyInventoryQuiltPatternAddEditItemView(id, listID, mdiParent, currentModule, dataRow))
            {
                if (dialog.ShowDialog(mdiParent) == DialogResult.OK)
                {
                    // The dialog only checks its fields; its Save writes the entry.
                    dialog.Save();
                    reloadGrid();
                }
            }

            myInventoryQuiltPatterns = null;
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
