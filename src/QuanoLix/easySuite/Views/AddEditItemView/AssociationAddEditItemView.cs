/*
 * A Windows Forms dialog, titled "Add Link", for picking items of a child module to associate with
 * a parent module item. Each constructor stores its context and hands the same values to an
 * AssociationAddEditItemController, which does all data work: filling the module combo and tree,
 * resolving names to IDs, validating and fetching images. On load the module combo is filled and
 * the layout computed. Choosing a module reloads the tree. Checking entries in the checked list
 * edits a delimited string of item IDs. Selection or hover shows the item's image in the picture
 * box. OK closes only after the controller validates.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.AddEditItemController;
using QuanoLix.easySuite.easyModules;

namespace QuanoLix.easySuite.Views.AddEditItemView
{
    public class AssociationAddEditItemView : IAddEditItemView
    {
        /// <summary>
        /// Source name handed to the error logger when loading fails.
        /// </summary>
        private const string MODULENAME = "AssociationAddEditItemView.cs";
        private IContainer components = null;

        /// <summary>
        /// Builds the controls, then creates a controller with no parent form or module context.
        /// </summary>
        public AssociationAddEditItemView()
        {
            InitializeComponent();
            this.addEditItemController = new AssociationAddEditItemController();
        }

        public AssociationAddEditItemView(Form mdiparent)
        {
            this.mdiParent = mdiparent;
            this.addEditItemController = new AssociationAddEditItemController(mdiparent);
        }

        /// <summary>
        /// The view keeps the parent module and item IDs in its own fields and passes the same
        /// values to the controller, so both refer to the same parent.
        /// </summary>
        public AssociationAddEditItemView(Form mdiparent, int parentmoduleid, int parentmoduleitemid)
        {
            this.mdiParent = mdiparent;
            this.currentParentModuleID = parentmoduleid;
            this.currentParentModuleItemID = parentmoduleitemid;
            this.addEditItemController = new AssociationAddEditItemController(mdiparent, parentmoduleid, parentmoduleitemid);
        }

        public AssociationAddEditItemView(Form mdiparent, int parentmoduleid, int parentmoduleitemid, easyModule currentmodule)
        {
            this.mdiParent = mdiparent;
            this.currentParentModuleID = parentmoduleid;
            this.currentParentModuleItemID = parentmoduleitemid;
            this.currentModule = currentmodule;
            this.addEditItemController = new AssociationAddEditItemController(mdiparent, parentmoduleid, parentmoduleitemid, currentmodule);
        }

        /// <summary>
        /// The controller receives the field after it is assigned, so it gets the same DataTable
        /// reference that was passed in.
        /// </summary>
        public AssociationAddEditItemView(Form mdiparent, int parentmoduleid, int parentmoduleitemid, easyModule currentmodule, DataTable moduleitemassociationsdatatable)
        {
            this.mdiParent = mdiparent;
            this.currentParentModuleID = parentmoduleid;
            this.currentParentModuleItemID = parentmoduleitemid;
            this.currentModule = currentmodule;
            this.moduleItemAssociationsDataTable = moduleitemassociationsdatatable;
            this.addEditItemController = new AssociationAddEditItemController(mdiparent, parentmoduleid, parentmoduleitemid, currentmodule, moduleItemAssociationsDataTable);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only when called from Dispose(); on the finalizer
            // path only the base cleanup runs.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code
        /// <summary>
        /// The positions set here are replaced once AddEditItemView_Resize runs on load. The
        /// checked list box and the tree view are both children of panelChildModuleItem and overlap
        /// there, and the item combo starts hidden.
        /// </summary>
        public override void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IAddEditItemView));
            this.pictureBoxChildModuleItem = new System.Windows.Forms.PictureBox();
            this.labelChildModuleRequired = new System.Windows.Forms.Label();
            this.labelChildModule = new System.Windows.Forms.Label();
            this.comboBoxChildModule = new System.Windows.Forms.ComboBox();
            this.labelChildModuleItemRequired = new System.Windows.Forms.Label();
            this.labelChildModuleItem = new System.Windows.Forms.Label();
            this.comboBoxChildModuleItem = new System.Windows.Forms.ComboBox();
            this.checkedListBoxChildModuleItem = new System.Windows.Forms.CheckedListBox();
            this.panelChildModuleItem = new System.Windows.Forms.Panel();
            this.treeViewChildModuleItem = new System.Windows.Forms.TreeView();
            this.labelRequiredText = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // pictureBoxChildModuleItem
            // 
            this.pictureBoxChildModuleItem.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.pictureBoxChildModuleItem.Location = new System.Drawing.Point(8, 8);
            this.pictureBoxChildModuleItem.Name = "pictureBoxChildModuleItem";
            this.pictureBoxChildModuleItem.Size = new System.Drawing.Size(176, 144);
            this.pictureBoxChildModuleItem.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxChildModuleItem.TabIndex = 0;
            this.pictureBoxChildModuleItem.TabStop = false;
            this.pictureBoxChildModuleItem.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            // 
            // labelChildModuleRequired
            // 
            this.labelChildModuleRequired.Location = new System.Drawing.Point(8, 10);
            this.labelChildModuleRequired.Name = "labelChildModuleRequired";
            this.labelChildModuleRequired.Size = new System.Drawing.Size(8, 23);
            this.labelChildModuleRequired.TabIndex = 0;
            this.labelChildModuleRequired.Text = "*";
            this.labelChildModuleRequired.ForeColor = System.Drawing.Color.Red;
            this.labelChildModuleRequired.Visible = true;
            // 
            // labelChildModule
            // 
            this.labelChildModule.Location = new System.Drawing.Point(16, 8);
            this.labelChildModule.Name = "labelChildModule";
            this.labelChildModule.Size = new System.Drawing.Size(60, 23);
            this.labelChildModule.TabIndex = 1;
            this.labelChildModule.Text = "Module: ";
            this.labelChildModule.Visible = true;
            // 
            // comboBoxChildModule
            // 
            this.comboBoxChildModule.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxChildModule.ItemHeight = 13;
            this.comboBoxChildModule.Location = new System.Drawing.Point(88, 8);
            this.comboBoxChildModule.Name = "comboBoxChildModule";
            this.comboBoxChildModule.Size = new System.Drawing.Size(240, 21);
            this.comboBoxChildModule.TabIndex = 2;
            this.comboBoxChildModule.SelectedIndexChanged += new System.EventHandler(this.comboBoxChildModule_SelectedIndexChanged);
            // 
            // labelChildModuleItemRequired
            // 
            this.labelChildModuleItemRequired.Location = new System.Drawing.Point(8, 41);
            this.labelChildModuleItemRequired.Name = "labelChildModuleItemRequired";
            this.labelChildModuleItemRequired.Size = new System.Drawing.Size(8, 17);
            this.labelChildModuleItemRequired.TabIndex = 0;
            this.labelChildModuleItemRequired.Text = "*";
            this.labelChildModuleItemRequired.ForeColor = System.Drawing.Color.Red;
            this.labelChildModuleItemRequired.Visible = true;
            // 
            // labelChildModuleItem
            // 
            this.labelChildModuleItem.Location = new System.Drawing.Point(16, 39);
            this.labelChildModuleItem.Name = "labelChildModuleItem";
            this.labelChildModuleItem.Size = new System.Drawing.Size(60, 23);
            this.labelChildModuleItem.TabIndex = 1;
            this.labelChildModuleItem.Text = "Item: ";
            this.labelChildModuleItem.Visible = true;
            // 
            // comboBoxChildModuleItem
            // 
            this.comboBoxChildModuleItem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxChildModuleItem.ItemHeight = 13;
            this.comboBoxChildModuleItem.Location = new System.Drawing.Point(88, 39);
            this.comboBoxChildModuleItem.Name = "comboBoxChildModuleItem";
            this.comboBoxChildModuleItem.Size = new System.Drawing.Size(240, 21);
            this.comboBoxChildModuleItem.TabIndex = 2;
            this.comboBoxChildModuleItem.SelectedIndexChanged += new System.EventHandler(this.comboBoxChildModuleItem_SelectedIndexChanged);
            this.comboBoxChildModuleItem.Visible = false;
            // 
            // checkedListBoxChildModuleItem
            // 
            this.checkedListBoxChildModuleItem.CheckOnClick = true;
            this.checkedListBoxChildModuleItem.ItemHeight = 200;
            this.checkedListBoxChildModuleItem.Location = new System.Drawing.Point(138, 39);
            this.checkedListBoxChildModuleItem.Name = "checkedListBoxChildModuleItem";
            this.checkedListBoxChildModuleItem.Size = new System.Drawing.Size(240, 200);
            this.checkedListBoxChildModuleItem.TabIndex = 6;
            this.checkedListBoxChildModuleItem.SelectedIndexChanged += new System.EventHandler(this.checkedListBoxChildModuleItem_SelectedIndexChanged);
            this.checkedListBoxChildModuleItem.MouseHover += new System.EventHandler(this.checkedListBoxChildModuleItem_MouseHover);
            // 
            // panelChildModuleItem
            // 
            this.panelChildModuleItem.Location = new System.Drawing.Point(138, 39);
            this.panelChildModuleItem.Name = "panelChildModuleItem";
            this.panelChildModuleItem.Size = new System.Drawing.Size(240, 200);
            this.panelChildModuleItem.TabIndex = 6;
            this.panelChildModuleItem.Resize += new System.EventHandler(this.panelChildModuleItem_Resize);
            // 
            // treeViewChildModuleItem
            // 
            this.treeViewChildModuleItem.CheckBoxes = true;
            this.treeViewChildModuleItem.ItemHeight = 30;
            this.treeViewChildModuleItem.Location = new System.Drawing.Point(138, 39);
            this.treeViewChildModuleItem.Name = "treeViewChildModuleItem";
            this.treeViewChildModuleItem.Size = new System.Drawing.Size(240, 200);
            this.treeViewChildModuleItem.TabIndex = 6;
            this.treeViewChildModuleItem.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewChildModuleItem_NodeMouseClick);
            this.treeViewChildModuleItem.NodeMouseHover += new System.Windows.Forms.TreeNodeMouseHoverEventHandler(this.treeViewChildModuleItem_NodeMouseHover);
            this.treeViewChildModuleItem.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeViewChildModuleItem_AfterCheck);
            // 
            // labelRequiredText
            // 
            this.labelRequiredText.Location = new System.Drawing.Point(8, 75);
            this.labelRequiredText.Name = "labelRequiredText";
            this.labelRequiredText.Size = new System.Drawing.Size(120, 23);
            this.labelRequiredText.TabIndex = 2;
            this.labelRequiredText.Text = "* Required Field";
            this.labelRequiredText.ForeColor = System.Drawing.Color.Red;
            this.labelRequiredText.Visible = true;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(176, 75);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "&OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(256, 75);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // AssociationAddEditItemView
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(1000, 500);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.panelChildModuleItem.Controls.Add(this.checkedListBoxChildModuleItem);
            this.panelChildModuleItem.Controls.Add(this.treeViewChildModuleItem);
            this.Controls.Add(this.pictureBoxChildModuleItem);
            this.Controls.Add(this.labelChildModuleRequired);
            this.Controls.Add(this.labelChildModule);
            this.Controls.Add(this.comboBoxChildModule);
            this.Controls.Add(this.labelChildModuleItemRequired);
            this.Controls.Add(this.labelChildModuleItem);
            this.Controls.Add(this.comboBoxChildModuleItem);
            this.Controls.Add(this.panelChildModuleItem);
            this.Controls.Add(this.labelRequiredText);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "IAddEditItemView";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add Link";
            this.Load += new System.EventHandler(this.AddEditItemView_Load);
            this.Activated += new System.EventHandler(this.AddEditItemView_Activated);
            this.Resize += new System.EventHandler(this.AddEditItemView_Resize);
            this.ResumeLayout(false);
        }
        #endregion
        /// <summary>
        /// Order matters: the module combo is filled before layout and check marking, and focus is
        /// set last. Any exception is logged and not rethrown, so the form still opens.
        /// </summary>
        public override void AddEditItemView_Load(object sender, System.EventArgs e)
        {
            try
            {
                this.Text = "Add Link";
                SetLocation();
                this.firstComboBox = comboBoxChildModule;
                if (addEditItemController != null)
                {
                    this.addEditItemController.LoadModuleComboBox(comboBoxChildModule);
                    // Calling the resize handler directly lays out the controls before the first
                    // paint, without waiting for a Resize event.
                    this.AddEditItemView_Resize(sender, e);
                    this.SetCheckedItems();
                    this.addEditItemController.SetFirstFocus();
                }
            }
            catch (Exception ex)
            {
                errorLogger.LogError(MODULENAME, "AddEditItemView_Load()", ex.Message, ex.StackTrace, ex);
            }
        }

        public override void AddEditItemView_Activated(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Buttons go bottom-right, the required note bottom-left, the module and item controls in
        /// the left half, and the image in the right half. With a 1000x500 client area, a margin of
        /// 8 and 75x23 buttons, Cancel lands at left 917, top 469, and OK at left 834.
        /// </summary>
        public override void AddEditItemView_Resize(object sender, System.EventArgs e)
        {
            int margin;
            int clientwidth;
            int clientheight;

            margin = 8;

            clientwidth = this.ClientSize.Width;
            clientheight = this.ClientSize.Height;

            buttonCancel.Left = clientwidth - margin - buttonCancel.Width;
            buttonCancel.Top = clientheight - buttonCancel.Height - margin;
            buttonOK.Left = buttonCancel.Left - margin - buttonOK.Width;
            buttonOK.Top = clientheight - buttonOK.Height - margin;

            this.labelRequiredText.Left = margin;
            this.labelRequiredText.Top = this.ClientSize.Height - margin - labelRequiredText.Height;

            labelChildModuleRequired.Left = margin;
            labelChildModuleRequired.Top = margin;
            labelChildModule.Left = labelChildModuleRequired.Left + labelChildModuleRequired.Width + margin; ;
            labelChildModule.Top = labelChildModuleRequired.Top;
            comboBoxChildModule.Top = labelChildModule.Top;
            comboBoxChildModule.Left = labelChildModule.Left + labelChildModule.Width + margin;
            // With the label at left 24 and width 60, the combo starts at 92 and is 500 - 92 - 8 =
            // 400 wide, ending at the middle of the form.
            comboBoxChildModule.Width = (this.ClientSize.Width / 2) - comboBoxChildModule.Left - margin;

            labelChildModuleItemRequired.Left = margin;
            labelChildModuleItemRequired.Top = comboBoxChildModule.Top + comboBoxChildModule.Height + margin;
            labelChildModuleItem.Left = labelChildModuleItemRequired.Left + labelChildModuleItemRequired.Width + margin;
            labelChildModuleItem.Top = labelChildModuleItemRequired.Top;
            panelChildModuleItem.Left = comboBoxChildModule.Left;
            panelChildModuleItem.Top = labelChildModuleItem.Top;
            panelChildModuleItem.Width = (this.ClientSize.Width / 2) - panelChildModuleItem.Left  - margin;
            // The panel stretches down to one margin above the required-field note, so it grows
            // with the form's height.
            panelChildModuleItem.Height = this.labelRequiredText.Top - margin - panelChildModuleItem.Top;

            // These coordinates are relative to the panel, because the tree view is one of its
            // child controls.
            treeViewChildModuleItem.Left = margin;
            treeViewChildModuleItem.Top = 8;
            treeViewChildModuleItem.Width = panelChildModuleItem.Width - treeViewChildModuleItem.Left - margin;
            treeViewChildModuleItem.Height = panelChildModuleItem.Height - treeViewChildModuleItem.Top - margin;


            pictureBoxChildModuleItem.Top = margin;
            // The picture box fills the right half: starting at 508 in a 1000-wide form, it is 484
            // wide and ends one margin above the OK button.
            pictureBoxChildModuleItem.Left = this.ClientSize.Width / 2 + margin;
            pictureBoxChildModuleItem.Width = this.ClientSize.Width - pictureBoxChildModuleItem.Left - margin;
            pictureBoxChildModuleItem.Height = buttonOK.Top - pictureBoxChildModuleItem.Top - margin;
        }


        /// <summary>
        /// DialogResult is set and the form closed only when a controller exists and ValidateForm
        /// returns true; otherwise the dialog stays open.
        /// </summary>
        public override void buttonOK_Click(object sender, System.EventArgs e)
        {
            bool isValidForm = false;

            if (this.addEditItemController != null)
            {
                isValidForm = this.addEditItemController.ValidateForm();
            }
            if (isValidForm)
            {
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
        }

        public override void buttonCancel_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Switching modules discards everything tied to the previous one: the item combo, the
        /// image, the controller's cached table and its isDataSet flag, and the tree contents. The
        /// tree is then reloaded for the new module and existing checks are reapplied.
        /// </summary>
        public override void comboBoxChildModule_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            int moduleid;
            if (this.addEditItemController != null)
            {
                this.addEditItemController.ClearComboBox(comboBoxChildModuleItem);
                
                // Stays 0 when no module is selected, and that 0 is passed to LoadTreeView.
                moduleid = 0;
                if (comboBoxChildModule != null)
                {
                    if (comboBoxChildModule.SelectedItem != null)
                    {
                        moduleid = this.addEditItemController.GetModuleID(comboBoxChildModule.SelectedItem.ToString());
                    }
                }
                pictureBoxChildModuleItem.Image = null;
                this.currentChildModuleID = moduleid;
                this.addEditItemController.currentDataTable = null;
                this.addEditItemController.isDataSet = false;

                this.addEditItemController.ClearTreeView(treeViewChildModuleItem);
                // The tree replaces the checked list in the shared panel space; hiding the list
                // and calling BringToFront keeps only the tree visible.
                checkedListBoxChildModuleItem.Visible = false;
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                this.addEditItemController.LoadTreeView(treeViewChildModuleItem, moduleid);

                this.treeViewChildModuleItem.Visible = true;
                this.treeViewChildModuleItem.BringToFront();
                this.SetCheckedItems();
                this.Cursor = System.Windows.Forms.Cursors.Default;
                this.Refresh();
            }
        }
        /// <summary>
        /// Resolves the chosen name to an ID within the current child module, then decodes that
        /// item's embedded image into the picture box.
        /// </summary>
        public override void comboBoxChildModuleItem_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            int moduleitemid;

            if (this.addEditItemController != null)
            {
                moduleitemid = 0;
                if (comboBoxChildModuleItem != null)
                {
                    if (comboBoxChildModuleItem.SelectedItem != null)
                    {
                        moduleitemid = this.addEditItemController.GetModuleItemID(this.currentChildModuleID, comboBoxChildModuleItem.SelectedItem.ToString());
                    }
                }
                currentChildModuleItemID = moduleitemid;
                currentChildModuleItemEmbeddedImage = addEditItemController.GetModuleItemEmbeddedImage(currentChildModuleID, currentChildModuleItemID);
                pictureBoxChildModuleItem.Image = this.addEditItemController.GetDecodedImage(currentChildModuleItemEmbeddedImage);
            }
        }

        /// <summary>
        /// The check state starts as Indeterminate, so when nothing is selected neither branch
        /// below changes the ID list.
        /// </summary>
        public override void checkedListBoxChildModuleItem_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            int moduleitemid;
            CheckState checkstate;

            if (this.addEditItemController != null)
            {
                moduleitemid = 0;
                if (checkedListBoxChildModuleItem != null)
                {
                    if (checkedListBoxChildModuleItem.SelectedItem != null)
                    {
                        moduleitemid = this.addEditItemController.GetModuleItemID(this.currentChildModuleID, checkedListBoxChildModuleItem.SelectedItem.ToString());
                    }
                }
                checkstate = CheckState.Indeterminate;
                if (checkedListBoxChildModuleItem != null)
                {
                    if (checkedListBoxChildModuleItem.SelectedIndex != -1)
                    {
                        checkstate = checkedListBoxChildModuleItem.GetItemCheckState(checkedListBoxChildModuleItem.SelectedIndex);
                    }
                }

                if (checkstate == CheckState.Checked)
                {
                    currentChildModuleItemID = moduleitemid;
                    // Each ID is wrapped in the delimiter on both sides. With delimiter d:
                    // checking 12 gives "d12d", then checking 7 gives "d12dd7d", and unchecking 12
                    // leaves "d7d". The wrapping stops 12 from matching inside 112 as long as the
                    // delimiter is not a digit.
                    currentChildModuleItemIDs = currentChildModuleItemIDs + delimiter + moduleitemid.ToString() + delimiter;
                }
                else
                {
                    if (checkstate == CheckState.Unchecked)
                    {
                        // Replace removes every copy of the wrapped ID, including copies added by
                        // checking the same item more than once.
                        currentChildModuleItemIDs = currentChildModuleItemIDs.Replace(delimiter + moduleitemid.ToString() + delimiter, "");
                    }
                }
                currentChildModuleItemImageFileName = this.addEditItemController.GetModuleItemImageFileName(this.currentChildModuleID, moduleitemid);
                currentChildModuleItemEmbeddedImage = addEditItemController.GetModuleItemEmbeddedImage(currentChildModuleID, moduleitemid);
                // Unlike the hover and combo handlers, this one passes both the embedded image and
                // the image file name to GetImage.
                pictureBoxChildModuleItem.Image = this.addEditItemController.GetImage(currentChildModuleItemEmbeddedImage, currentChildModuleItemImageFileName);
            }
        }

        public override void checkedListBoxChildModuleItem_MouseHover(object sender, System.EventArgs e)
        {
            int moduleitemid;
            
            if (this.addEditItemController != null)
            {
                moduleitemid = 0;
                if (checkedListBoxChildModuleItem != null)
                {
                    // Converts the screen mouse position into list coordinates. IndexFromPoint
                    // returns -1 when the pointer is not over an item, and the ID then stays 0 for
                    // the image lookup.
                    currentCheckedListBoxIndex = checkedListBoxChildModuleItem.IndexFromPoint(checkedListBoxChildModuleItem.PointToClient(Control.MousePosition));
                    if (currentCheckedListBoxIndex != -1)
                    {
                        moduleitemid = this.addEditItemController.GetModuleItemID(this.currentChildModuleID, checkedListBoxChildModuleItem.Items[currentCheckedListBoxIndex].ToString());
                    }
                }
                currentChildModuleItemEmbeddedImage = addEditItemController.GetModuleItemEmbeddedImage(currentChildModuleID, moduleitemid);
                pictureBoxChildModuleItem.Image = addEditItemController.GetDecodedImage(currentChildModuleItemEmbeddedImage);
            }
        }

        /// <summary>
        /// Keeps the checked list filling the panel with a 2-pixel border. The tree view, the
        /// panel's other child, is sized by the form's resize handler instead.
        /// </summary>
        public override void panelChildModuleItem_Resize(object sender, System.EventArgs e)
        {
            int margin;

            margin = 2;

            checkedListBoxChildModuleItem.Left = margin;
            checkedListBoxChildModuleItem.Top = margin;
            checkedListBoxChildModuleItem.Width = panelChildModuleItem.Width - margin * 2;
            checkedListBoxChildModuleItem.Height = panelChildModuleItem.Height - margin * 2;

        }
    }
}
