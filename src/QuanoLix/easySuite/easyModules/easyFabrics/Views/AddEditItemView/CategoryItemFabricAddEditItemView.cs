/*
 * Shows a list of fabrics that the controller fills, with a preview of the selected fabric's
 * embedded image above it. A selection is required before the form validates. Constructors build
 * the controls, record mode, parent and module where given, and create a
 * CategoryItemFabricAddEditItemController. On load the list is filled and its first item selected,
 * which raises the selection handler: it finds the fabric's row by name, sets currentID and
 * decodes the image into the picture box. SetData either loads the item's fabrics into
 * fabricsDataTable, which that handler searches, or selects the passed row's fabric by name.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.AddEditItemController;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Views.AddEditItemView
{
    /// <summary>
    /// Dialog for picking a fabric chart for a category item. It previews the chart's
    /// stored image, and a chart must be selected before OK succeeds.
    /// </summary>
    public class CategoryItemFabricAddEditItemView : IAddEditItemView
    {
        #region Local Declarations
            /// <summary>
            /// Named in error-log entries written by AddEditItemView_Load.
            /// </summary>
            private const string MODULENAME = "CategoryItemFabricAddEditItemView.cs";
        #endregion Local Declarations

        #region Constructor
            /// <summary>
            /// Only a case-insensitive "add" gives Add mode; other strings give Edit, and a null
            /// mode throws on ToLower. The current category is stored as the parent ID.
            /// </summary>
            public CategoryItemFabricAddEditItemView(DataRow datarow, string mode, int currentcategoryid, Form mdiparent, easyModule currentmodule)
            {
                InitializeComponent();

                // Variable assignments
                currentDataRow = datarow;
                parentID = currentcategoryid;
                mdiParent = mdiparent;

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
                addEditItemController = new CategoryItemFabricAddEditItemController(datarow, mode, currentcategoryid, mdiparent, currentModule);
            }

            /// <summary>
            /// Same as the overload above, except that the explicit parent ID is stored instead of
            /// the current category.
            /// </summary>
            public CategoryItemFabricAddEditItemView(DataRow datarow, string mode, int currentcategoryid, int parentid, Form mdiparent, easyModule currentmodule)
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
                addEditItemController = new CategoryItemFabricAddEditItemController(datarow, mode, currentcategoryid, parentid, mdiparent, currentModule);
            }

            /// <summary>
            /// No data row is stored, so SetData takes its load branch while currentDataRow is
            /// null.
            /// </summary>
            public CategoryItemFabricAddEditItemView(string mode, int currentcategoryid, Form mdiparent, easyModule currentmodule)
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
                addEditItemController = new CategoryItemFabricAddEditItemController(mode, currentcategoryid, mdiparent, currentModule);
            }

            public CategoryItemFabricAddEditItemView(string mode, int currentcategoryid, int parentid, Form mdiparent, easyModule currentmodule)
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
                addEditItemController = new CategoryItemFabricAddEditItemController(mode, currentcategoryid, parentid, mdiparent, currentModule);
            }

            /// <summary>
            /// The controller has to be created before the name lookup at the end, which calls it.
            /// </summary>
            public CategoryItemFabricAddEditItemView(string mode, int currentcategoryid, string name, Form mdiparent, easyModule currentmodule)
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
                addEditItemController = new CategoryItemFabricAddEditItemController(mode, currentcategoryid, name, mdiparent, currentModule);
                // The category item id is resolved from the name through the controller. SetData
                // later loads the fabrics for this id when no row was passed.
                currentCategoryItemID = this.addEditItemController.GetCategoryItemID(name);
            }

            /// <summary>
            /// Sets only the module and controller; parent ID, MDI parent and mode are not assigned
            /// in this overload.
            /// </summary>
            public CategoryItemFabricAddEditItemView(string mode, int currentcategoryid, int parentid, string name, Form mdiparent, easyModule currentmodule)
            {
                InitializeComponent();

                currentModule = currentmodule;

                // Setup Controller
                addEditItemController = new CategoryItemFabricAddEditItemController(mode, currentcategoryid, parentid, name, mdiparent, currentModule);
            }

            /// <summary>
            /// This form's InitializeComponent creates no name or description box. The null checks
            /// keep the assignments from throwing when those fields are null.
            /// </summary>
            public CategoryItemFabricAddEditItemView(string mode, int currentcategoryid, int parentid, string name, string description, Form mdiparent, easyModule currentmodule)
            {
                InitializeComponent();

                currentModule = currentmodule;

                // Setup Controller
                addEditItemController = new CategoryItemFabricAddEditItemController(mode, currentcategoryid, parentid, name, description, mdiparent, currentModule);

                if(textBoxName != null)
                    this.textBoxName.Text = name;

                if(textBoxDescription != null)
                    this.textBoxDescription.Text = description;
            }
        #endregion Constructor

        #region Initialization
            /// <summary>
            /// Creates every control before SuspendLayout and then configures them. The positions
            /// given here are replaced by AddEditItemView_Resize, which places everything relative
            /// to the 500 × 500 client area. Selection changes on the list are routed to
            /// listBox_SelectedIndexChanged.
            /// </summary>
            public override void InitializeComponent()
            {
                System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CategoryItemFabricAddEditItemView));

                labelFabricRequired = new System.Windows.Forms.Label();
                labelFabric = new System.Windows.Forms.Label();
                listBoxFabrics = new System.Windows.Forms.ListBox();
                pictureBox = new System.Windows.Forms.PictureBox();
                labelRequiredText = new System.Windows.Forms.Label();
                buttonOK = new System.Windows.Forms.Button();
                buttonCancel = new System.Windows.Forms.Button();
                this.SuspendLayout();
                //
                // labelFabricRequired
                //
                this.labelFabricRequired.Location = new System.Drawing.Point(2, 10);
                this.labelFabricRequired.Name = "labelFabricRequired";
                this.labelFabricRequired.Size = new System.Drawing.Size(6, 17);
                this.labelFabricRequired.TabIndex = 0;
                this.labelFabricRequired.Text = "*";
                this.labelFabricRequired.ForeColor = System.Drawing.Color.Red;
                this.labelFabricRequired.Visible = true;
                // 
                // labelFabric
                // 
                this.labelFabric.Location = new System.Drawing.Point(8, 10);
                this.labelFabric.Name = "labelFabric";
                this.labelFabric.Size = new System.Drawing.Size(200, 17);
                this.labelFabric.TabIndex = 0;
                this.labelFabric.Text = "Fabrics:";
                this.labelFabric.Visible = true;
                //
                // listBoxFabrics
                //
                this.listBoxFabrics.ItemHeight = 13;
                this.listBoxFabrics.Location = new System.Drawing.Point(8, 39);
                this.listBoxFabrics.Name = "listBoxFabrics";
                this.listBoxFabrics.Size = new System.Drawing.Size(240, 130);
                this.listBoxFabrics.TabIndex = 3;
                this.listBoxFabrics.SelectedIndexChanged += new System.EventHandler(this.listBox_SelectedIndexChanged);
                this.listBoxFabrics.Visible = true;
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
                // CategoryItemFabricAddEditItemView
                // 
                this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
                this.AcceptButton = this.buttonOK;
                this.CancelButton = this.buttonCancel;
                this.ClientSize = new System.Drawing.Size(500, 500);
                this.Controls.Add(this.labelFabricRequired);
                this.Controls.Add(this.labelFabric);
                this.Controls.Add(this.listBoxFabrics);
                this.Controls.Add(this.pictureBox);
                this.Controls.Add(this.labelRequiredText);
                this.Controls.Add(this.buttonOK);
                this.Controls.Add(this.buttonCancel);
                this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
                this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
                this.Name = "CategoryItemFabricAddEditItemView";
                this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                this.Text = "Add Fabric";
                this.Load += new EventHandler(AddEditItemView_Load);
                this.Activated += new EventHandler(AddEditItemView_Activated);
                this.Resize += new EventHandler(AddEditItemView_Resize);
                this.ResumeLayout(false);

            }

            /// <summary>
            /// Fills the list through the controller and selects its first entry. Setting
            /// SelectedIndex raises SelectedIndexChanged, so the first fabric's preview is loaded
            /// here. An empty list keeps SelectedIndex at -1, and validateForm then fails.
            /// </summary>
            public override void AddEditItemView_Load(Object sender, System.EventArgs e)
            {
                try
                {
                    bool itemFound = false;

                    if(addEditItemController != null)
                    {
                        this.addEditItemController.LoadFabricsListBox(this.listBoxFabrics);

                        if(this.listBoxFabrics != null)
                        {
                            if(this.listBoxFabrics.Items.Count > 0)
                            {
                                this.listBoxFabrics.SelectedIndex = 0;
                            }
                        }
                    }

                    itemFound = SetText("Fabric");
                    SetLocation();

                    if(this.listBoxFabrics != null)
                        this.listBoxFabrics.Focus();

                    AddEditItemView_Resize(sender, e);
                    SetFirstFocus();
                }
                catch(Exception exc)
                {
                    // Exceptions are logged and not rethrown, so a failed load still leaves the
                    // form open.
                    errorLogger.LogError(MODULENAME, "AddEditItemView_Load()", exc.Message, exc.StackTrace, exc);
                }
            }

            /// <summary>
            /// Lays out controls bottom-up. Cancel goes in the bottom-right corner with OK beside
            /// it, and the required-field note sits on the same row at the left. The list box goes
            /// directly above with its height kept, the fabric label above the list, and the
            /// picture fills what remains at the top. With the 500 × 500 start size, 23-pixel
            /// buttons, a 130-pixel list and a 17-pixel label, the buttons sit at 477 − margin, the
            /// list at 347 − 2 × margin and the label at 330 − 3 × margin. The picture is then 330
            /// − 5 × margin high.
            /// </summary>
            public override void AddEditItemView_Resize(Object sender, EventArgs e)
            {
                this.buttonCancel.Left = this.ClientSize.Width - margin - this.buttonCancel.Width;
                this.buttonCancel.Top = this.ClientSize.Height - margin - this.buttonCancel.Height;

                this.buttonOK.Left = this.buttonCancel.Left - margin - this.buttonOK.Width;
                this.buttonOK.Top = this.buttonCancel.Top;

                this.labelRequiredText.Left = margin;
                this.labelRequiredText.Top = this.buttonOK.Top;

                this.listBoxFabrics.Left = margin;
                this.listBoxFabrics.Top = this.buttonOK.Top - margin - this.listBoxFabrics.Height;
                this.listBoxFabrics.Width = this.ClientSize.Width - margin - this.listBoxFabrics.Left;

                this.labelFabricRequired.Left = margin;
                this.labelFabricRequired.Top = this.listBoxFabrics.Top - margin - this.labelFabricRequired.Height;

                this.labelFabric.Left = this.labelFabricRequired.Left + this.labelFabricRequired.Width + margin;
                this.labelFabric.Top = this.labelFabricRequired.Top;

                this.pictureBox.Top = margin;
                this.pictureBox.Left = margin;
                this.pictureBox.Width = this.ClientSize.Width - margin - this.pictureBox.Left;
                // The picture height depends on the fabric label's top, so it must be computed
                // after the list and labels are placed.
                this.pictureBox.Height = this.labelFabric.Top - margin - this.pictureBox.Top;

            }
        #endregion Initialization

        #region Event Handlers
            #region ListBox
                /// <summary>
                /// Runs on every selection change, including those made in code by Load and
                /// SetData. Nothing happens when the list or its selection is null, so clearing the
                /// selection leaves the previous preview in place.
                /// </summary>
                public override void listBox_SelectedIndexChanged(System.Object sender, System.EventArgs e)
                {
                    if(this.listBoxFabrics != null)
                    {
                        if(this.listBoxFabrics.SelectedItem != null)
                        {
                            // The old image is detached before it is disposed, so the picture box
                            // never paints a disposed image. Disposing frees its GDI resources at
                            // once instead of waiting for collection.
                            Image previousImage = pictureBox.Image;
                            pictureBox.Image = null;
                            if (previousImage != null)
                                previousImage.Dispose();

                            Fabrics _Fabrics        = new Fabrics();
                            string selectedName     = this.listBoxFabrics.SelectedItem.ToString();
                            // The row is found by the displayed name in fabricsDataTable (by name
                            // from the store while there is none) among the fabrics not deleted, as
                            // the list shows them: a fabric deleted and added again under its name
                            // is the one added. If no row matches, currentID keeps its earlier value
                            // and the preview stays empty.
                            DataRow _dataRow        = _Fabrics.Find(new DataView(this.fabricsDataTable ?? _Fabrics.Load(selectedName), "Convert(" + _Fabrics.FIELD_FABRICISDELETED + ", 'System.Boolean') = false", "", DataViewRowState.CurrentRows).ToTable(), selectedName);
                            string encodedImageString  = "";

                            if(_dataRow != null)
                            {
                                // The ID column must hold a number; an empty value makes
                                // Convert.ToInt32 throw FormatException.
                                currentID = Convert.ToInt32(_dataRow[_Fabrics.FIELD_FABRICID].ToString());
                                encodedImageString = _dataRow[_Fabrics.FIELD_FABRICEMBEDDEDIMAGE].ToString();
                            }

                            Image decodedImage = null;
                            // Decoding is skipped when no row matched or the row has no embedded
                            // image, which leaves the picture box cleared.
                            if(!String.IsNullOrEmpty(encodedImageString))
                            {
                                CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
                                decodedImage = commonFormFunctions.GetDecodedImage(encodedImageString);
                                commonFormFunctions = null;
                            }

                            // If GetDecodedImage returns null, the box also stays empty.
                            if(decodedImage != null)
                            {
                                this.pictureBox.Image = decodedImage;
                            }

                            _Fabrics = null;
                        }
                    }
                }
            #endregion ListBox
        #endregion Event Handlers

        #region Implementation Specific
            /// <summary>
            /// Returns true on both paths. The load branch fills no control itself.
            /// </summary>
            public override bool SetData()
            {
                bool success = true;
                Fabrics _fabrics = new Fabrics();

                // With no row passed in, the fabrics for the current category item are loaded and
                // the first one becomes the current row. The loaded table is also what the
                // selection handler searches by name.
                if(currentDataRow == null)
                {
                    fabricsDataTable = _fabrics.Load(this.currentCategoryItemID);

                    if(fabricsDataTable != null)
                    {
                        if(fabricsDataTable.Rows.Count > 0)
                        {
                            currentDataRow = fabricsDataTable.Rows[0];
                        }
                    }
                }
                else
                {
                    // The row's ID and name are read without checking that the columns exist, so a
                    // row lacking either field makes the indexer throw.
                    this.currentFabricID = Convert.ToInt32(currentDataRow[_fabrics.FIELD_FABRICID].ToString());
                    this.currentFabricName = currentDataRow[_fabrics.FIELD_FABRICNAME].ToString();

                    // Selecting by name works only if the list holds that exact string. When the
                    // selection changes, the preview handler runs.
                    this.listBoxFabrics.SelectedItem = this.currentFabricName;
                }

                _fabrics = null;

                return success;
            }

            /// <summary>
            /// Starts from failure, so a null list box fails validation without any message.
            /// Otherwise an empty selection fails, moves focus to the list and shows one message.
            /// </summary>
            public override bool validateForm()
            {
                bool success = false;
                string returnMessage = "";
                CommonFormFunctions commonFormFunctions = new CommonFormFunctions();

                if(this.listBoxFabrics != null)
                {
                    if(this.listBoxFabrics.SelectedIndex == -1)
                    {
                        success = false;
                        returnMessage = "You must select a fabric.";
                        this.listBoxFabrics.Focus();
                    }
                    else
                    {
                        success = true;
                    }
                }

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
