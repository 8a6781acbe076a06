/*
 * Shows an add/edit dialog for picking one embroidery design for a category item: a list of design
 * names sits above the buttons, and a preview picture fills the space above the list. Each
 * constructor records the mode, module and, in most cases, the parent, then builds a matching
 * CategoryItemEmbroideryDesignAddEditItemController, which fills the list when the form loads.
 * Selecting an entry finds the design row by its displayed name, stores its ID in currentID and
 * decodes its embedded image into the preview. SetData either loads the item's design rows or
 * selects the name from a given row, and validateForm accepts only when an entry is selected.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.AddEditItemController;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.AddEditItemView
{
    public class CategoryItemEmbroideryDesignAddEditItemView : IAddEditItemView
    {
        #region Local Declarations
            /// <summary>
            /// Passed to the error logger as the source name when the Load handler catches an
            /// exception.
            /// </summary>
            private const string MODULENAME = "CategoryItemEmbroideryDesignAddEditItemView.cs";
        #endregion Local Declarations

        #region Constructor
            /// <summary>
            /// In this overload the category ID also serves as parentID; the same ID goes to the
            /// controller with the row, so the controller and the view agree on the parent.
            /// </summary>
            public CategoryItemEmbroideryDesignAddEditItemView(DataRow datarow, string mode, int currentcategoryid, Form mdiparent, easyModule currentmodule)
            {
                InitializeComponent();

                // Variable assignments
                currentDataRow = datarow;
                parentID = currentcategoryid;
                mdiParent = mdiparent;

                // The mode is compared case-insensitively, and any value other than "add",
                // including "edit" or an empty string, gives Edit; a null mode throws on ToLower
                // before the controller is built.
                if(mode.ToLower() == "add")
                {
                    currentMode = Mode.Add;
                }
                else
                {
                    currentMode = Mode.Edit;
                }

                currentModule = currentmodule;

                // Setup Controller
                addEditItemController = new CategoryItemEmbroideryDesignAddEditItemController(datarow, mode, currentcategoryid, mdiparent, currentModule);
            }

            /// <summary>
            /// Unlike the first overload, parentid is kept separately from currentcategoryid:
            /// parentID takes parentid, and the controller receives both.
            /// </summary>
            public CategoryItemEmbroideryDesignAddEditItemView(DataRow datarow, string mode, int currentcategoryid, int parentid, Form mdiparent, easyModule currentmodule)
            {
                InitializeComponent();

                // Variable assignments
                currentDataRow = datarow;
                this.parentID = parentid;
                this.mdiParent = mdiparent;

                if(mode.ToLower() == "add")
                {
                    currentMode = Mode.Add;
                }
                else
                {
                    currentMode = Mode.Edit;
                }

                currentModule = currentmodule;

                // Setup Controller
                addEditItemController = new CategoryItemEmbroideryDesignAddEditItemController(datarow, mode, currentcategoryid, parentid, mdiparent, currentModule);
            }

            /// <summary>
            /// There is no row here, so currentDataRow stays unset and SetData later loads the
            /// item's designs from the store.
            /// </summary>
            public CategoryItemEmbroideryDesignAddEditItemView(string mode, int currentcategoryid, Form mdiparent, easyModule currentmodule)
            {
                InitializeComponent();

                // Variable assignments
                this.parentID = currentcategoryid;
                this.mdiParent = mdiparent;

                if(mode.ToLower() == "add")
                {
                    currentMode = Mode.Add;
                }
                else
                {
                    currentMode = Mode.Edit;
                }

                currentModule = currentmodule;

                // Setup Controller
                addEditItemController = new CategoryItemEmbroideryDesignAddEditItemController(mode, currentcategoryid, mdiparent, currentModule);
            }

            /// <summary>
            /// This overload has no row; parentID takes parentid, and the category ID reaches only
            /// the controller.
            /// </summary>
            public CategoryItemEmbroideryDesignAddEditItemView(string mode, int currentcategoryid, int parentid, Form mdiparent, easyModule currentmodule)
            {
                InitializeComponent();

                // Variable assignments
                this.parentID = parentid;
                this.mdiParent = mdiparent;

                if(mode.ToLower() == "add")
                {
                    currentMode = Mode.Add;
                }
                else
                {
                    currentMode = Mode.Edit;
                }

                currentModule = currentmodule;

                // Setup Controller
                addEditItemController = new CategoryItemEmbroideryDesignAddEditItemController(mode, currentcategoryid, parentid, mdiparent, currentModule);
            }

            public CategoryItemEmbroideryDesignAddEditItemView(string mode, int currentcategoryid, string name, Form mdiparent, easyModule currentmodule)
            {
                InitializeComponent();

                // Variable assignments
                this.parentID = currentcategoryid;
                this.mdiParent = mdiparent;

                if (mode.ToLower() == "add")
                {
                    currentMode = Mode.Add;
                }
                else
                {
                    currentMode = Mode.Edit;
                }

                currentModule = currentmodule;

                // Setup Controller
                addEditItemController = new CategoryItemEmbroideryDesignAddEditItemController(mode, currentcategoryid, name, mdiparent, currentModule);
                // The item ID is resolved by name through the controller after it is built;
                // SetData later uses this ID to load the design rows.
                currentCategoryItemID = this.addEditItemController.GetCategoryItemID(name);
            }

            /// <summary>
            /// Only the module and controller are set here; parentID, mdiParent, currentMode and
            /// currentDataRow keep whatever values they had before this constructor ran.
            /// </summary>
            public CategoryItemEmbroideryDesignAddEditItemView(string mode, int currentcategoryid, int parentid, string name, Form mdiparent, easyModule currentmodule)
            {
                InitializeComponent();

                currentModule = currentmodule;

                // Setup Controller
                addEditItemController = new CategoryItemEmbroideryDesignAddEditItemController(mode, currentcategoryid, parentid, name, mdiparent, currentModule);
            }

            public CategoryItemEmbroideryDesignAddEditItemView(string mode, int currentcategoryid, int parentid, string name, string description, Form mdiparent, easyModule currentmodule)
            {
                InitializeComponent();

                currentModule = currentmodule;

                // Setup Controller
                addEditItemController = new CategoryItemEmbroideryDesignAddEditItemController(mode, currentcategoryid, parentid, name, description, mdiparent, currentModule);

                // InitializeComponent in this class creates neither text box, so these checks skip
                // the prefill unless the controls exist by the time this constructor reaches them.
                if(textBoxName != null)
                    this.textBoxName.Text = name;

                if(textBoxDescription != null)
                    this.textBoxDescription.Text = description;
            }
        #endregion Constructor

        #region Initialization
            /// <summary>
            /// Builds the controls with fixed starting positions; AddEditItemView_Resize later
            /// repositions all of them. The resource manager is used only to load the form icon.
            /// </summary>
            public override void InitializeComponent()
            {
                System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CategoryItemEmbroideryDesignAddEditItemView));

                labelEmbroideryDesignRequired = new System.Windows.Forms.Label();
                labelEmbroideryDesign = new System.Windows.Forms.Label();
                listBoxDesigns = new System.Windows.Forms.ListBox();
                pictureBox = new System.Windows.Forms.PictureBox();
                labelRequiredText = new System.Windows.Forms.Label();
                buttonOK = new System.Windows.Forms.Button();
                buttonCancel = new System.Windows.Forms.Button();
                this.SuspendLayout();
                //
                // labelEmbroideryDesignRequired
                //
                this.labelEmbroideryDesignRequired.Location = new System.Drawing.Point(2, 10);
                this.labelEmbroideryDesignRequired.Name = "labelEmbroideryDesignRequired";
                this.labelEmbroideryDesignRequired.Size = new System.Drawing.Size(6, 17);
                this.labelEmbroideryDesignRequired.TabIndex = 0;
                this.labelEmbroideryDesignRequired.Text = "*";
                this.labelEmbroideryDesignRequired.ForeColor = System.Drawing.Color.Red;
                this.labelEmbroideryDesignRequired.Visible = true;
                // 
                // labelEmbroideryDesign
                // 
                this.labelEmbroideryDesign.Location = new System.Drawing.Point(8, 10);
                this.labelEmbroideryDesign.Name = "labelEmbroideryDesign";
                this.labelEmbroideryDesign.Size = new System.Drawing.Size(200, 17);
                this.labelEmbroideryDesign.TabIndex = 0;
                this.labelEmbroideryDesign.Text = "Embroidery File Charts:";
                this.labelEmbroideryDesign.Visible = true;
                //
                // listBoxDesigns
                //
                this.listBoxDesigns.ItemHeight = 13;
                this.listBoxDesigns.Location = new System.Drawing.Point(8, 39);
                this.listBoxDesigns.Name = "listBoxDesigns";
                this.listBoxDesigns.Size = new System.Drawing.Size(240, 130);
                this.listBoxDesigns.TabIndex = 3;
                this.listBoxDesigns.SelectedIndexChanged += new System.EventHandler(this.listBox_SelectedIndexChanged);
                this.listBoxDesigns.Visible = true;
                //
                // pictureBox
                //
                this.pictureBox.BorderStyle = BorderStyle.Fixed3D;
                this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
                this.pictureBox.Location = new System.Drawing.Point(340, 10);
                this.pictureBox.Name = "pictureBox";
                this.pictureBox.Size = new System.Drawing.Size(130, 130);
                this.pictureBox.TabIndex = 3;
                this.pictureBox.Visible = true;
                // 
                // labelRequiredText
                // 
                this.labelRequiredText.Location = new System.Drawing.Point(340, 10);
                this.labelRequiredText.Name = "labelRequiredText";
                this.labelRequiredText.Size = new System.Drawing.Size(130, 130);
                this.labelRequiredText.TabIndex = 6;
                this.labelRequiredText.Text = "* Required Field";
                this.labelRequiredText.ForeColor = System.Drawing.Color.Red;
                this.labelRequiredText.Visible = true;
                //
                // buttonOK
                //
                this.buttonOK.Location = new System.Drawing.Point(176, 141);
                this.buttonOK.Name = "buttonOK";
                this.buttonOK.TabIndex = 6;
                this.buttonOK.Text = "&OK";
                this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
                // 
                // buttonCancel
                // 
                this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                this.buttonCancel.Location = new System.Drawing.Point(256, 141);
                this.buttonCancel.Name = "buttonCancel";
                this.buttonCancel.TabIndex = 7;
                this.buttonCancel.Text = "&Cancel";
                this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
                // 
                // CategoryItemEmbroideryDesignAddEditItemView
                // 
                this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
                this.AcceptButton = this.buttonOK;
                this.CancelButton = this.buttonCancel;
                this.ClientSize = new System.Drawing.Size(500, 500);
                this.Controls.Add(this.labelEmbroideryDesignRequired);
                this.Controls.Add(this.labelEmbroideryDesign);
                this.Controls.Add(this.listBoxDesigns);
                this.Controls.Add(this.pictureBox);
                this.Controls.Add(this.labelRequiredText);
                this.Controls.Add(this.buttonOK);
                this.Controls.Add(this.buttonCancel);
                this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
                this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
                this.Name = "CategoryItemEmbroideryDesignAddEditItemView";
                this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                this.Text = "Add Embroidery File Chart";
                this.Load += new EventHandler(AddEditItemView_Load);
                this.Activated += new EventHandler(AddEditItemView_Activated);
                this.Resize += new EventHandler(AddEditItemView_Resize);
                this.ResumeLayout(false);

            }

            /// <summary>
            /// Runs once when the form loads. The controller fills the list first, so that
            /// selecting index 0 raises SelectedIndexChanged and the first design's preview appears
            /// straight away.
            /// </summary>
            public override void AddEditItemView_Load(Object sender, System.EventArgs e)
            {
                try
                {
                    bool itemFound = false;

                    if(addEditItemController != null)
                    {
                        this.addEditItemController.LoadDesignsListBox(this.listBoxDesigns);

                        if(this.listBoxDesigns != null)
                        {
                            // With an empty list nothing is selected, so the preview stays blank
                            // and validateForm later refuses the dialog.
                            if(this.listBoxDesigns.Items.Count > 0)
                            {
                                this.listBoxDesigns.SelectedIndex = 0;
                            }
                        }
                    }

                    // The returned flag is stored in itemFound, which nothing in this method reads
                    // afterwards.
                    itemFound = SetText("Embroidery File Chart");
                    SetLocation();

                    if(this.listBoxDesigns != null)
                        this.listBoxDesigns.Focus();

                    // Calling the resize handler directly lays the controls out for the current
                    // client size before the form is shown, instead of leaving them at their
                    // InitializeComponent positions.
                    AddEditItemView_Resize(sender, e);
                    SetFirstFocus();
                }
                catch(Exception exc)
                {
                    // Any failure during loading is logged and not rethrown, so the form still
                    // opens, possibly with an empty list.
                    errorLogger.LogError(MODULENAME, "AddEditItemView_Load()", exc.Message, exc.StackTrace, exc);
                }
            }

            /// <summary>
            /// Lays the form out from the bottom up, and each control's position depends on the one
            /// placed before it. For example, with a 500x500 client area, a margin of 8 and 75x23
            /// buttons, Cancel sits at 417,469, OK at 334,469, the list at top 331 and width 484,
            /// the star label at top 306, and the picture fills 484x290 from 8,8.
            /// </summary>
            public override void AddEditItemView_Resize(Object sender, EventArgs e)
            {
                this.buttonCancel.Left = this.ClientSize.Width - margin - this.buttonCancel.Width;
                this.buttonCancel.Top = this.ClientSize.Height - margin - this.buttonCancel.Height;

                this.buttonOK.Left = this.buttonCancel.Left - margin - this.buttonOK.Width;
                this.buttonOK.Top = this.buttonCancel.Top;

                this.labelRequiredText.Left = margin;
                this.labelRequiredText.Top = this.buttonOK.Top;

                this.listBoxDesigns.Left = margin;
                // The list keeps its height and moves up to sit one margin above the buttons, so
                // any extra height from resizing goes to the picture.
                this.listBoxDesigns.Top = this.buttonOK.Top - margin - this.listBoxDesigns.Height;
                this.listBoxDesigns.Width = this.ClientSize.Width - margin - this.listBoxDesigns.Left;

                this.labelEmbroideryDesignRequired.Left = margin;
                this.labelEmbroideryDesignRequired.Top = this.listBoxDesigns.Top - margin - this.labelEmbroideryDesignRequired.Height;

                this.labelEmbroideryDesign.Left = this.labelEmbroideryDesignRequired.Left + this.labelEmbroideryDesignRequired.Width + margin;
                this.labelEmbroideryDesign.Top = this.labelEmbroideryDesignRequired.Top;

                this.pictureBox.Top = margin;
                this.pictureBox.Left = margin;
                this.pictureBox.Width = this.ClientSize.Width - margin - this.pictureBox.Left;
                // If the client area is too small, this height can become zero or negative.
                this.pictureBox.Height = this.labelEmbroideryDesign.Top - margin - this.pictureBox.Top;

            }
        #endregion Initialization

        #region Event Handlers
            #region ListBox
                /// <summary>
                /// Updates the preview and currentID for the newly selected design name; when
                /// nothing is selected, both are left as they were.
                /// </summary>
                public override void listBox_SelectedIndexChanged(System.Object sender, System.EventArgs e)
                {
                    if(this.listBoxDesigns != null)
                    {
                        if(this.listBoxDesigns.SelectedItem != null)
                        {
                            // The old image is detached before it is disposed, so the PictureBox
                            // never paints a disposed image. Disposing it releases the image's
                            // resources instead of waiting for garbage collection.
                            Image previousImage = pictureBox.Image;
                            pictureBox.Image = null;
                            if(previousImage != null)
                                previousImage.Dispose();

                            Designs _Designs        = new Designs();
                            string selectedName     = this.listBoxDesigns.SelectedItem.ToString();
                            // The row is found by the displayed name in designsDataTable (by name
                            // from the store while there is none) among the designs not deleted, as
                            // the list shows them: a design deleted and added again under its name
                            // is the one added. If no row matches, currentID keeps its earlier value
                            // and the preview stays empty.
                            DataRow _dataRow        = _Designs.Find(new DataView(this.designsDataTable ?? _Designs.Load(selectedName), "Convert(" + _Designs.FIELD_DESIGNISDELETED + ", 'System.Boolean') = false", "", DataViewRowState.CurrentRows).ToTable(), selectedName);
                            string encodedImageString  = "";

                            if(_dataRow != null)
                            {
                                // The ID is parsed from the row's text form, so a non-numeric
                                // value throws here.
                                currentID = Convert.ToInt32(_dataRow[_Designs.FIELD_DESIGNID].ToString());
                                encodedImageString = _dataRow[_Designs.FIELD_DESIGNEMBEDDEDIMAGE].ToString();
                            }

                            Image decodedImage = null;
                            // An empty image field skips decoding, and the preview stays blank
                            // because it was cleared above.
                            if(!String.IsNullOrEmpty(encodedImageString))
                            {
                                CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
                                decodedImage = commonFormFunctions.GetDecodedImage(encodedImageString);
                                commonFormFunctions = null;
                            }

                            if(decodedImage != null)
                            {
                                this.pictureBox.Image = decodedImage;
                            }

                            _Designs = null;
                        }
                    }
                }
            #endregion ListBox
        #endregion Event Handlers

        #region Implementation Specific
            /// <summary>
            /// Returns true in every path. Without a row, it loads the rows for
            /// currentCategoryItemID and takes the first one as current; with a row, it records
            /// that row's ID and name and selects the name in the list.
            /// </summary>
            public override bool SetData()
            {
                bool success = true;
                Designs _designs = new Designs();

                if(currentDataRow == null)
                {
                    // The loaded table is also kept in designsDataTable, which the selection
                    // handler then searches in place of a lookup by name.
                    designsDataTable = _designs.Load(this.currentCategoryItemID);

                    if(designsDataTable != null)
                    {
                        if(designsDataTable.Rows.Count > 0)
                        {
                            // When no rows are returned, currentDataRow stays null and the next
                            // call to SetData tries the load again.
                            currentDataRow = designsDataTable.Rows[0];
                        }
                    }
                }
                else
                {
                    this.currentEmbroideryDesignID = Convert.ToInt32(currentDataRow[_designs.FIELD_DESIGNID].ToString());
                    this.currentEmbroideryDesignName = currentDataRow[_designs.FIELD_DESIGNNAME].ToString();

                    // Selecting the name raises SelectedIndexChanged when the selection changes,
                    // which refreshes the preview and currentID for that design.
                    this.listBoxDesigns.SelectedItem = this.currentEmbroideryDesignName;
                }

                _designs = null;

                return success;
            }

            /// <summary>
            /// Returns true only when the list exists and has a selection. If the list is null, the
            /// result is false and no message is shown.
            /// </summary>
            public override bool validateForm()
            {
                bool success = false;
                string returnMessage = "";
                CommonFormFunctions commonFormFunctions = new CommonFormFunctions();

                if(this.listBoxDesigns != null)
                {
                    if(this.listBoxDesigns.SelectedIndex == -1)
                    {
                        success = false;
                        returnMessage = "You must select a embroideryDesign.";
                        this.listBoxDesigns.Focus();
                    }
                    else
                    {
                        success = true;
                    }
                }

                // A message is set only in the no-selection branch, so the box appears just when
                // the user must still pick a design.
                if(returnMessage != "")
                {
                    commonFormFunctions.MsgBox(this, returnMessage, "", MessageBoxButtons.OK);
                }

                commonFormFunctions = null;

                return success;
            }
        #endregion Implementation Specific
    }
}
