/*
 * Drives a dialog for linking the current record to items of another module. Picking a module in
 * comboBoxChildModule makes the controller reload the item controls. SetCheckedItems then ticks
 * every item already associated with this record, using moduleItemAssociationsDataTable. Ticking
 * or unticking tree nodes adds or removes "moduleID-itemID" tokens in currentChildModuleItemIDs,
 * and clicking, hovering or ticking a node shows that item's picture through SetImage. Callers set
 * the parent IDs and the association table through public fields before the user picks a module.
 * OK closes the dialog only when the controller's ValidateForm returns true.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using SD = System.Drawing;
using System.Diagnostics;

using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.AddEditItemController;

namespace QuanoLix.easySuite.Views.AddEditItemView
{
	/// <summary>
	/// Base dialog for linking the current record to items of another module. Handlers are virtual
	/// so derived views can replace them. Most handlers check the controller for null before use.
	/// </summary>
	public class IAddEditItemView: Form
	{
		/// <summary>
		/// Passed to the error logger as the source name of every exception logged here.
		/// </summary>
		private const string MODULENAME = "IAddEditItemView.cs";

		public ErrorLogger errorLogger = new ErrorLogger();

		/// <summary>
		/// Has no initializer and is assigned in the constructor after InitializeComponent, so it
		/// is still null while any InitializeComponent override runs.
		/// </summary>
		public IAddEditItemController addEditItemController;

		/// <summary>
		/// Set to comboBoxChildModule during Load.
		/// </summary>
		public ComboBox firstComboBox;
		/// <summary>
		/// When null, SetLocation puts the dialog at (50, 50). Otherwise SetLocation centres the
		/// dialog within this form's client area.
		/// </summary>
		public Form mdiParent = null;

		/// <summary>
		/// These two identify the record being linked from. SetCheckedItems compares them with the
		/// parent end of each association row, and both default to 0.
		/// </summary>
		public int currentParentModuleID = 0;
		public int currentParentModuleItemID = 0;
		/// <summary>
		/// Set by the module combo handler. Every name-to-ID lookup and every token added from the
		/// tree uses this module.
		/// </summary>
		public int currentChildModuleID = 0;
		public int currentChildModuleItemID = 0;
		/// <summary>
		/// This field is not read or written anywhere in this class.
		/// </summary>
		public string selectedChildModuleItemIDs = "";
		public int currentCheckedListBoxIndex = -1;
		/// <summary>
		/// Wraps every token in currentChildModuleItemIDs on both sides. Both the stored format and
		/// the Contains and Replace matching depend on it.
		/// </summary>
		public string delimiter = ",";
		public easyModule currentModule;
		public DataTable moduleItemAssociationsDataTable;
		/// <summary>
		/// Holds links as delimiter-wrapped "moduleID-itemID" tokens, e.g. module 3, items 12 and
		/// 15 gives ",3-12,,3-15,". The wrapping lets Contains and Replace match whole tokens only,
		/// so ",3-1," never matches inside ",3-12,".
		/// </summary>
		public string currentChildModuleItemIDs = "";
		/// <summary>
		/// SetImage overwrites these for each item shown. When an embedded image is found, the file
		/// name keeps its previous value, because it is only looked up when the embedded string is
		/// empty.
		/// </summary>
		public string currentChildModuleItemImageFileName = "";
		public string currentChildModuleItemEmbeddedImage = "";
		public bool setFocus = false;

		public PictureBox pictureBoxChildModuleItem;
		public Label labelChildModuleRequired;
		public Label labelChildModule;
		public ComboBox comboBoxChildModule;
		public Label labelChildModuleItemRequired;
		public Label labelChildModuleItem;
		public ComboBox comboBoxChildModuleItem;
		public CheckedListBox checkedListBoxChildModuleItem;
		public Panel panelChildModuleItem;
		public TreeView treeViewChildModuleItem;
		public Label labelRequiredText;
		public Button buttonOK;
		public Button buttonCancel;

		/// <summary>
		/// InitializeComponent here never creates this container, so Dispose finds it null unless a
		/// derived view fills it.
		/// </summary>
		private IContainer components = null;

		public IAddEditItemView() : base()
		{
			// Runs before the controller exists, so handlers wired here depend on their null
			// checks if events fire during setup.
			InitializeComponent();

			addEditItemController = new IAddEditItemController();
		}

		protected override void Dispose(bool disposing)
		{
			// Owned components are released only on an explicit Dispose, not on the finalizer
			// path.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Virtual and called from the base constructor, so an override runs before a derived
		/// constructor body. The item combo, checked list and panel share location (138, 39). Only
		/// the panel, which holds the tree, is visible by default.
		/// </summary>
		public virtual void InitializeComponent() {
           
            //New instance of the Windows Forms Components to be used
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
            //End of New instance of the Windows Forms Components

            //Suspend Layout
            this.SuspendLayout();
            //EndSuspend Layout

            // 
            // pictureBoxChildModuleItem
            // 
            this.pictureBoxChildModuleItem.BorderStyle = BorderStyle.None;            
			this.pictureBoxChildModuleItem.Location = new Point(8, 8);
			this.pictureBoxChildModuleItem.Name = "pictureBoxChildModuleItem";
			this.pictureBoxChildModuleItem.Size = new Size(176, 144);
			this.pictureBoxChildModuleItem.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBoxChildModuleItem.TabIndex = 0;
            this.pictureBoxChildModuleItem.TabStop = false;
            this.pictureBoxChildModuleItem.BorderStyle = BorderStyle.Fixed3D;
            // 
            // labelChildModuleRequired
            // 
			this.labelChildModuleRequired.Location = new Point(8, 10);
			this.labelChildModuleRequired.Name = "labelChildModuleRequired";
			this.labelChildModuleRequired.Size = new Size(8, 23);
			this.labelChildModuleRequired.TabIndex = 1;
            this.labelChildModuleRequired.Text = "*";
            this.labelChildModuleRequired.Visible = false;
			// 
			// labelChildModule
			// 
			this.labelChildModule.Location = new Point(16, 8);
			this.labelChildModule.Name = "labelChildModule";
			this.labelChildModule.Size = new Size(120, 23);
			this.labelChildModule.TabIndex = 2;
			this.labelChildModule.Text = "Module: ";
            this.labelChildModule.Visible = false;
			// 
			// comboBoxChildModule
			// 
			this.comboBoxChildModule.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxChildModule.ItemHeight = 13;
			this.comboBoxChildModule.Location = new Point(138, 8);
			this.comboBoxChildModule.Name = "comboBoxChildModule";
			this.comboBoxChildModule.Size = new Size(240, 21);
			this.comboBoxChildModule.TabIndex = 3;
            this.comboBoxChildModule.SelectedIndexChanged += new System.EventHandler(comboBoxChildModule_SelectedIndexChanged);
			// 
			// labelChildModuleItemRequired
			// 
			this.labelChildModuleItemRequired.Location = new Point(8, 41);
			this.labelChildModuleItemRequired.Name = "labelChildModuleItemRequired";
			this.labelChildModuleItemRequired.Size = new Size(8, 17);
			this.labelChildModuleItemRequired.TabIndex = 4;
			this.labelChildModuleItemRequired.Text = "*";
            this.labelChildModuleItemRequired.Visible = false;
			// 
			// labelChildModuleItem
			// 
			this.labelChildModuleItem.Location = new Point(16, 39);
			this.labelChildModuleItem.Name = "labelChildModuleItem";
			this.labelChildModuleItem.Size = new Size(120, 23);
			this.labelChildModuleItem.TabIndex = 5;
			this.labelChildModuleItem.Text = "Item: ";
            this.labelChildModuleItem.Visible = false;
			// 
			// comboBoxChildModuleItem
			// 
			this.comboBoxChildModuleItem.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxChildModuleItem.ItemHeight = 13;
			this.comboBoxChildModuleItem.Location = new Point(138, 39);
			this.comboBoxChildModuleItem.Name = "comboBoxChildModuleItem";
			this.comboBoxChildModuleItem.Size = new Size(240, 21);
			this.comboBoxChildModuleItem.TabIndex = 6;
            this.comboBoxChildModuleItem.SelectedIndexChanged += new System.EventHandler(comboBoxChildModuleItem_SelectedIndexChanged);
            this.comboBoxChildModuleItem.Visible = false;
            // 
            // checkedListBoxChildModuleItem
            // 
            this.checkedListBoxChildModuleItem.CheckOnClick = true;			
			this.checkedListBoxChildModuleItem.ItemHeight = 200;
			this.checkedListBoxChildModuleItem.Location = new Point(138, 39);
			this.checkedListBoxChildModuleItem.Name = "checkedListBoxChildModuleItem";
			this.checkedListBoxChildModuleItem.Size = new Size(240, 200);
			this.checkedListBoxChildModuleItem.TabIndex = 6;
            this.checkedListBoxChildModuleItem.SelectedIndexChanged += new System.EventHandler(checkedListBoxChildModuleItem_SelectedIndexChanged);
			this.checkedListBoxChildModuleItem.Visible = false;
            // 
            // panelChildModuleItem
            // 
            this.panelChildModuleItem.Location = new Point(138, 39);
            this.panelChildModuleItem.Name = "panelChildModuleItem";
            this.panelChildModuleItem.Size = new Size(240, 200);
            this.panelChildModuleItem.TabIndex = 6;
            this.panelChildModuleItem.Resize += new System.EventHandler(panelChildModuleItem_Resize);            
            // 
            // treeViewChildModuleItem
            // 
            this.treeViewChildModuleItem.CheckBoxes = true;            
			this.treeViewChildModuleItem.ItemHeight = 30;
			this.treeViewChildModuleItem.Location = new Point(138, 39);
			this.treeViewChildModuleItem.Name = "treeViewChildModuleItem";
			this.treeViewChildModuleItem.Size = new Size(240, 200);
			this.treeViewChildModuleItem.TabIndex = 6;
            this.treeViewChildModuleItem.NodeMouseClick += new TreeNodeMouseClickEventHandler(treeViewChildModuleItem_NodeMouseClick);
            this.treeViewChildModuleItem.NodeMouseHover += new TreeNodeMouseHoverEventHandler(treeViewChildModuleItem_NodeMouseHover);
            this.treeViewChildModuleItem.AfterCheck += new TreeViewEventHandler(treeViewChildModuleItem_AfterCheck);
            // 
            // labelRequiredText
            // 
			this.labelRequiredText.Location = new Point(8, 75);
			this.labelRequiredText.Name = "labelRequiredText";
			this.labelRequiredText.Size = new Size(80, 23);
			this.labelRequiredText.TabIndex = 7;
			this.labelRequiredText.Text = "* Required Field";
			this.labelRequiredText.ForeColor = Color.Red;
			this.labelRequiredText.Visible = true;
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new Point(176, 75);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new Size(75, 23);
			this.buttonOK.TabIndex = 8;
			this.buttonOK.Text = "&OK";
            this.buttonOK.Click += new System.EventHandler(buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.Location = new Point(256, 75);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new Size(75, 23);
			this.buttonCancel.TabIndex = 9;
			this.buttonCancel.Text = "&Cancel";			
            this.buttonCancel.Click += new System.EventHandler(buttonCancel_Click);
			// 
			// IAddEditItemView
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new Size(500, 500);
			this.FormBorderStyle = FormBorderStyle.Sizable;
            this.panelChildModuleItem.Controls.Add(this.treeViewChildModuleItem);
            this.Controls.Add(pictureBoxChildModuleItem);
			this.Controls.Add(labelChildModuleRequired);
			this.Controls.Add(labelChildModule);
			this.Controls.Add(comboBoxChildModule);
			this.Controls.Add(labelChildModuleItemRequired);
			this.Controls.Add(labelChildModuleItem);
			this.Controls.Add(comboBoxChildModuleItem);
            this.Controls.Add(checkedListBoxChildModuleItem);
            this.Controls.Add(panelChildModuleItem);			
			this.Controls.Add(labelRequiredText);
			this.Controls.Add(buttonOK);
            this.Controls.Add(buttonCancel);
            this.Icon = ((System.Drawing.Icon)(new System.ComponentModel.ComponentResourceManager(typeof(IAddEditItemView)).GetObject("$this.Icon")));
            this.Name = "IAddEditItemView";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Add Link";
			this.Load += new System.EventHandler(this.AddEditItemView_Load);
			this.Activated += new System.EventHandler(this.AddEditItemView_Activated);
			this.Resize += new System.EventHandler(this.AddEditItemView_Resize);			
			this.ResumeLayout(false);
		}

		public virtual void AddEditItemView_Load(System.Object sender, EventArgs e)
		{
			try
			{
				this.Text = "Add Link"; //Regardless of whether the form is used for adding or editing, it will always be called Add Link

                // Location is computed from ClientSize and mdiParent at Load time, so both must be
                // set before the form is shown.
                SetLocation();

                // Any override of AddEditItemView_Resize sees firstComboBox already set, because
                // this assignment comes before the Resize call.
                firstComboBox = comboBoxChildModule;

                // Applies the resize layout once before the user first resizes.
                AddEditItemView_Resize(sender, e);

                if (addEditItemController != null)
				{
					addEditItemController.SetFirstFocus();
				}
			}
			catch (Exception exception)
			{
				// Any exception in these steps is logged rather than shown, and the dialog still
				// opens.
				errorLogger.LogError(MODULENAME, "AddEditItemView_Load()", exception.Message, exception.StackTrace, exception);
			}
		}

		public virtual void AddEditItemView_Activated(System.Object sender, EventArgs e)
		{
			
		}

		/// <summary>
		/// This is left empty here. Load calls it directly, so an override also runs once with the
		/// Load event's sender and arguments.
		/// </summary>
		public virtual void AddEditItemView_Resize(System.Object sender, EventArgs e)
		{
			
		}

		public virtual void buttonOK_Click(System.Object sender, EventArgs e)
		{
			// With no controller, validation stays false and OK never closes the dialog.
			bool validateFormResult = false;

			if (addEditItemController != null)
			{
				validateFormResult = addEditItemController.ValidateForm();
			}

			if (validateFormResult)
			{
				// Setting DialogResult before Close lets a caller of ShowDialog read OK as the
				// outcome.
				DialogResult = DialogResult.OK;
				this.Close();
			}		   
		}

		public virtual void buttonCancel_Click(System.Object sender, EventArgs e)
		{
			// The button already carries DialogResult.Cancel and is the form's CancelButton, so
			// Esc ends here too.
			DialogResult = DialogResult.Cancel;
			this.Close();
		}

		public virtual void comboBoxChildModule_SelectedIndexChanged(System.Object sender, EventArgs e)
		{
			if (addEditItemController != null)
			{
                // Clears both lists first, so items of the previously chosen module do not remain.
                addEditItemController.ClearComboBox(comboBoxChildModuleItem);
                addEditItemController.ClearCheckedListBox(checkedListBoxChildModuleItem);

                // An empty selection leaves 0, and all three loaders are still called with module
                // 0.
                int childModuleID = 0;
				if (comboBoxChildModule != null)
				{
					if (comboBoxChildModule.SelectedItem != null)
					{
						childModuleID = addEditItemController.GetModuleID(comboBoxChildModule.SelectedItem.ToString());
					}
				}

                addEditItemController.LoadComboBox(comboBoxChildModuleItem, childModuleID);
                addEditItemController.LoadCheckedListBox(checkedListBoxChildModuleItem, childModuleID);
                addEditItemController.LoadTreeView(treeViewChildModuleItem, childModuleID);
                
                // Set after the loaders, which take the ID as an argument. It must be set before
                // SetCheckedItems, which compares it with each association's module and scopes
                // node lookups by it.
                currentChildModuleID = childModuleID;

                // Walks the nodes LoadTreeView just built, so it must come after it.
                this.SetCheckedItems();
            }
        }

		public virtual void comboBoxChildModuleItem_SelectedIndexChanged(System.Object sender, EventArgs e)
		{
			if (addEditItemController != null)
			{
				int childModuleItemID = 0;
				if (comboBoxChildModuleItem != null)
				{
					if (comboBoxChildModuleItem.SelectedItem != null)
					{
						// The ID is found from the display text within currentChildModuleID, and
						// an empty selection records 0.
						childModuleItemID = addEditItemController.GetModuleItemID(currentChildModuleID, comboBoxChildModuleItem.SelectedItem.ToString());
					}
				}
				currentChildModuleItemID = childModuleItemID;
			}
        }

        public virtual void checkedListBoxChildModuleItem_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (addEditItemController != null)
            {
                // This local hides the field of the same name, so the field
                // currentChildModuleItemID stays unchanged. Only the list string grows.
                int currentChildModuleItemID = 0;
                if (checkedListBoxChildModuleItem != null)
                {
                    if (checkedListBoxChildModuleItem.SelectedItem != null)
                    {
                        currentChildModuleItemID = addEditItemController.GetModuleItemID(currentChildModuleID, checkedListBoxChildModuleItem.SelectedItem.ToString());
                    }
                }

                // Appends an item-only token such as ",7,", or ",0," when nothing is selected.
                // This differs from the "moduleID-itemID" form.
                this.currentChildModuleItemIDs += delimiter + currentChildModuleItemID + delimiter;
            }
        }

        /// <summary>
        /// Builds the same item-only token as the selection handler and appends it on every call,
        /// with no duplicate check.
        /// </summary>
        public virtual void checkedListBoxChildModuleItem_MouseHover(object sender, EventArgs e)
        {
            if (addEditItemController != null)
            {
                int currentChildModuleItemID = 0;
                if (checkedListBoxChildModuleItem != null)
                {
                    if (checkedListBoxChildModuleItem.SelectedItem != null)
                    {
                        currentChildModuleItemID = addEditItemController.GetModuleItemID(currentChildModuleID, checkedListBoxChildModuleItem.SelectedItem.ToString());
                    }
                }

                this.currentChildModuleItemIDs += delimiter + currentChildModuleItemID + delimiter;
            }
        }

        public virtual void treeViewChildModuleItem_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (sender != null)
            {
                // The item ID comes from the node's text within the current module, so clicking
                // any node shows that item's picture.
                int moduleItemID = GetModuleItemID(e.Node);
                SetImage(moduleItemID);
            }
        }

        public virtual void treeViewChildModuleItem_NodeMouseHover(object sender, TreeNodeMouseHoverEventArgs e)
        {
            if (sender != null)
            {
                // Hovering shows the same picture a click would, so the picture box follows the
                // pointer across nodes.
                int moduleItemID = GetModuleItemID(e.Node);
                SetImage(moduleItemID);
            }
        }

        public virtual void treeViewChildModuleItem_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (sender != null)
            {
                string tableName = GetTableName(e.Node);
                // Node kind comes from its table name. Nodes of any other table only update the
                // picture.
                if (tableName == addEditItemController.categoryItem_TableName)
                {
                    // Each child's Checked change raises AfterCheck again. That way item nodes
                    // under a category add or remove themselves from the list.
                    SetChildTreeNodesChecked(e.Node, e.Node.Checked);
                }
                else if (tableName == addEditItemController.moduleItem_TableName)
                {
                    // The node's new Checked state decides whether to add or remove, so ticking
                    // and unticking keep the list in step.
                    this.AddToOrRemoveFromModuleItemIDList(e.Node, e.Node.Checked);
                }
                // The picture follows a tick, not an untick.
                if (e.Node.Checked == true)
                {
                    int moduleItemID = GetModuleItemID(e.Node);
                    SetImage(moduleItemID);             
                }
            }
        }

        /// <summary>
        /// Left empty here, and raised whenever the panel holding the tree changes size.
        /// </summary>
        public virtual void panelChildModuleItem_Resize(object sender, EventArgs e)
        {
        }
          

		public void SetLocation()
		{
			if (mdiParent == null)
			{
				 // The position is fixed when no parent is set.
				 Location = new Point(50, 50);
			}
			else
			{
				// Centres in the parent's client area. E.g. a 1000×800 parent and a 500×500 dialog
				// give (250, 150). The result goes negative if the dialog is larger.
				int childWidth = (mdiParent.ClientSize.Width - ClientSize.Width) / 2;
				int childHeight = (mdiParent.ClientSize.Height - ClientSize.Height) / 2;	            
					
				Location = new Point(childWidth, childHeight);
				
			}
		}

		/// <summary>
		/// Returns 0 when there is no controller; otherwise it returns whatever the controller's
		/// lookup gives.
		/// </summary>
		public int GetModuleID(string moduleName)
		{
			int retVal = 0;

			if (addEditItemController != null)
			{
				retVal = addEditItemController.GetModuleID(moduleName);
			}
			return retVal;
		}

        /// <summary>
        /// Returns 0 without a controller, and the item name is looked up within the given module
        /// only.
        /// </summary>
        public int GetModuleItemID(int moduleID, string moduleItemName)
		{
			int retVal = 0;

			if (addEditItemController != null)
			{
				retVal = addEditItemController.GetModuleItemID(moduleID, moduleItemName);
			}	
			return retVal;
		}

        /// <summary>
        /// Virtual, so a derived view can change how an embedded image string is turned into an
        /// Image. Returns null without a controller.
        /// </summary>
        public virtual Image GetDecodedImage(string embeddedImage)
        {
            Image retVal = null;

            if (addEditItemController != null)
            {
                retVal = addEditItemController.GetDecodedImage(embeddedImage);
            }
            return retVal;
        }

        /// <summary>
        /// Without a controller this returns "", which matches neither table name tested in
        /// AfterCheck, so a tick only updates the picture.
        /// </summary>
        private string GetTableName(TreeNode treeNode)
        {
            string retVal = "";

            if (addEditItemController != null)
            {
                retVal = addEditItemController.GetTableName(treeNode);
            }
            return retVal;
        }

        /// <summary>
        /// Walks depth-first, so every descendant at any depth gets the state before the walk
        /// returns, and it returns true in every case.
        /// </summary>
        private bool SetChildTreeNodesChecked(TreeNode treeNode, bool isChecked)
        {
            if (treeNode != null)
            {
                foreach (TreeNode childNode in treeNode.Nodes)
                {
                    this.SetTreeNodeChecked(childNode, isChecked);
                    // An empty child collection makes the recursive call's foreach do nothing,
                    // which ends the recursion at leaf nodes.
                    if (childNode.Nodes != null)
                    {
                        this.SetChildTreeNodesChecked(childNode, isChecked);
                    }
                }
            }
            
            return true;
        }

        private bool SetTreeNodeChecked(TreeNode treeNode, bool isChecked)
        {
            if (treeNode != null)
            {
                treeNode.Checked = isChecked;
            }
            return true;
        }

        private bool AddToOrRemoveFromModuleItemIDList(TreeNode treeNode, bool addToList)
        {
            bool retVal = false;
            if (addEditItemController != null)
            {                
                // The ID comes from the node text. It returns false only when there is no
                // controller, and otherwise returns the add or remove result.
                int currentChildModuleItemID = GetModuleItemID(treeNode);
                if (addToList == true)
                {
                    retVal = this.AddToModuleItemIDList(currentChildModuleItemID);
                }
                else
                {
                    retVal = this.RemoveFromModuleItemIDList(currentChildModuleItemID);
                }
            }         
            return retVal;
        }

       
        private bool AddToModuleItemIDList(int moduleItemID)
        {
            bool retVal = false;
            // Records the item under the module shown now. For example, module 3 and item 12 store
            // ",3-12,".
            retVal = this.AddToModuleItemIDList(this.currentChildModuleID, moduleItemID);
            return retVal;
        }

        private bool AddToModuleItemIDList(int moduleID, int moduleItemID)
        {
            bool retVal = false;
            // Skips a token that is already present, so repeated checks, including programmatic
            // ones from SetCheckedItems, add it once.
            if (this.currentChildModuleItemIDs.Contains(delimiter + moduleID + "-" + moduleItemID + delimiter) == false)
            {
                this.currentChildModuleItemIDs += delimiter + moduleID + "-" + moduleItemID + delimiter;                
            }            
            retVal = true;
            return retVal;
        }

        private bool RemoveFromModuleItemIDList(int moduleItemID)
        {
            bool retVal = false;
            // Removes the token under the module shown now. For example, module 3 and item 12
            // delete ",3-12," wherever it occurs.
            retVal = this.RemoveFromModuleItemIDList(this.currentChildModuleID, moduleItemID);
            // Always reports true, whatever the inner call returned.
            retVal = true;
            return retVal;
        }


        private bool RemoveFromModuleItemIDList(int moduleID, int moduleItemID)
        {
            bool retVal = false;
            // Replace drops every copy of the token; an absent token leaves the list unchanged.
            this.currentChildModuleItemIDs = this.currentChildModuleItemIDs.Replace(delimiter + moduleID + "-" + moduleItemID + delimiter, "");
            retVal = true;
            return retVal;
        }


        /// <summary>
        /// Looks the item up by node text within the current child module. Returns 0 for a null
        /// node or no controller.
        /// </summary>
        public int GetModuleItemID(TreeNode treeNode)
        {
            int retVal = 0;
            if (treeNode != null)
            {
                if (addEditItemController != null)
                {
                    retVal = addEditItemController.GetModuleItemID(currentChildModuleID, treeNode.Text);
                }
            }
            return retVal;
        }

        public void SetImage(int moduleItemID)
        {
            Image myImage = null;

            //If Module Item has an image embedded into the Database Table, Display that Image
            currentChildModuleItemEmbeddedImage = addEditItemController.GetModuleItemEmbeddedImage(currentChildModuleID, moduleItemID);
            // An embedded image takes precedence, and the file name is fetched only when the
            // embedded string is null or empty.
            if (!string.IsNullOrEmpty(currentChildModuleItemEmbeddedImage))
            {
                myImage = addEditItemController.GetDecodedImage(currentChildModuleItemEmbeddedImage);
            }
            else  //Else, If Module Item has a filepath to an image in the Database Table, Display that Image Instead
            {
                currentChildModuleItemImageFileName = addEditItemController.GetModuleItemImageFileName(currentChildModuleID, moduleItemID);
                if (!string.IsNullOrEmpty(currentChildModuleItemImageFileName))
                {
                    string appPath = "";
                    // The program directory is prefixed with no separator added, e.g. "/img/a.png"
                    // becomes programDirectory + "/img/a.png". Other names are used as given.
                    if (currentChildModuleItemImageFileName.StartsWith("/") == true) //If the filepath starts with "/" it is specifying that the image is in the application directory
                    {
                        appPath = addEditItemController.programDirectory;
                    }
                    try
                    {
                        // A name without a leading "/" is passed unchanged, so a relative name
                        // resolves against the process's current directory.
                        myImage = Image.FromFile(appPath + currentChildModuleItemImageFileName);
                    }
                    catch (ArgumentException)
                    {
                        // When FromFile throws ArgumentException or NotSupportedException, the
                        // bare file name goes to the controller's GetEncodedImage instead.
                        myImage = addEditItemController.GetEncodedImage(currentChildModuleItemImageFileName);
                    }
                    catch (NotSupportedException)
                    {
                        myImage = addEditItemController.GetEncodedImage(currentChildModuleItemImageFileName);
                    }
                    catch (Exception exception)
                    {
                        // Any other failure, such as a missing file, is logged and leaves myImage
                        // null, so the picture box is cleared.
                        errorLogger.LogError(MODULENAME, "SetImage(int moduleItemID)", exception.Message, exception.StackTrace, exception);
                    }
                }
            }
            // A null image clears the picture box.
            Image previousImage = this.pictureBoxChildModuleItem.Image;
            this.pictureBoxChildModuleItem.Image = myImage;
            // Disposes the replaced image so repeated hovers do not keep old bitmaps alive. The
            // identity check avoids disposing the image just assigned.
            if (previousImage != null && previousImage != myImage)
            {
                previousImage.Dispose();
            }
            // Repaints the picture box at once instead of waiting for the next paint message.
            this.pictureBoxChildModuleItem.Refresh();
        }

        /// <summary>
        /// Needs moduleItemAssociationsDataTable set before the module combo changes. Column 6 must
        /// parse as a boolean and columns 1–4 as integers: parent module, parent item, child
        /// module, child item. Only rows with column 6 false are used.
        /// </summary>
        public void SetCheckedItems()
        {
            foreach (DataRow moduleItemAssociationRow in this.moduleItemAssociationsDataTable.Rows)
            {
                // Convert.ToBoolean accepts "True" or "False" in any letter case. Any other text
                // throws a FormatException, which nothing here catches.
                Boolean noParentChildOrder = Convert.ToBoolean(moduleItemAssociationRow[6].ToString());
                if (noParentChildOrder == false)
                {
                    int parentModuleID = Convert.ToInt32(moduleItemAssociationRow[1].ToString());
                    int parentModuleItemID = Convert.ToInt32(moduleItemAssociationRow[2].ToString());
                    int childModuleID = Convert.ToInt32(moduleItemAssociationRow[3].ToString());
                    int childModuleItemID = Convert.ToInt32(moduleItemAssociationRow[4].ToString());

                    // For example, with this record as module 2, item 5, a row (2, 5, 3, 12) ticks
                    // module 3, item 12. A row (3, 12, 2, 5) does not match the parent end, so it
                    // also ticks module 3, item 12.
                    int moduleIDToCheck = parentModuleID;
                    int moduleItemIDToCheck = parentModuleItemID;
                    // When this record is the parent end of the association, the child end is the
                    // item to tick. Otherwise the parent end is.
                    if (this.currentParentModuleID == parentModuleID && this.currentParentModuleItemID == parentModuleItemID)
                    {
                        moduleIDToCheck = childModuleID;
                        moduleItemIDToCheck = childModuleItemID;
                    }
                    if (this.currentChildModuleID == moduleIDToCheck)
                    {
                        // A null node is ignored by SetTreeNodeChecked. Setting Checked raises
                        // AfterCheck, which also records the item.
                        TreeNode tn = this.addEditItemController.FindTreeNode(this.treeViewChildModuleItem.Nodes, this.addEditItemController.moduleItem_TableName, moduleItemIDToCheck);
                        // Ticking here also raises AfterCheck, so an item shown in the tree may be
                        // passed to AddToModuleItemIDList twice. The Contains check keeps it to
                        // one token.
                        this.SetTreeNodeChecked(tn, true);
                    }
                    // Runs whether or not the module matches the one shown, so the list keeps
                    // links for every module.
                    AddToModuleItemIDList(moduleIDToCheck, moduleItemIDToCheck);
                }
            }
        }
	}
}
