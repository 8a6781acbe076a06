/*
 * Shows a dialog that lists websites and previews the embedded image of the one selected, for
 * attaching a website to a category item. The constructor stores mode, parent and module on
 * inherited fields and creates a CategoryItemWebsiteAddEditItemController, which fills the list
 * when the form loads. Each selection change finds the website's row by its displayed name,
 * records its ID in currentID and decodes its stored image into the picture box. validateForm
 * rejects the dialog when nothing is selected.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyWebsites.Controllers.AddEditItemController;

namespace QuanoLix.easySuite.easyModules.easyWebsites.Views.AddEditItemView
{
    /// <summary>
    /// Dialog for picking a website for a category item. It previews the chart's
    /// stored image, and a chart must be selected before OK succeeds.
    /// </summary>
    public class CategoryItemWebsiteAddEditItemView : IAddEditItemView
    {
        #region Local Declarations
            /// <summary>
            /// Identifies this view in error-log entries written by the load handler.
            /// </summary>
            private const string MODULENAME = "CategoryItemWebsiteAddEditItemView.cs";
        #endregion Local Declarations

        #region Constructor
            public CategoryItemWebsiteAddEditItemView(DataRow datarow, string mode, int currentcategoryid, Form mdiparent, easyModule currentmodule)
            {
                InitializeComponent();

                // Variable assignments
                currentDataRow = datarow;
                parentID = currentcategoryid;
                mdiParent = mdiparent;

                // Only text equal to "add" in any casing gives Add mode; anything else gives Edit,
                // and a null mode throws.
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
                addEditItemController = new CategoryItemWebsiteAddEditItemController(datarow, mode, currentcategoryid, mdiparent, currentModule);
            }
        #endregion Constructor

        #region Initialization
            public override void InitializeComponent()
            {
                System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CategoryItemWebsiteAddEditItemView));

                labelWebsiteRequired = new System.Windows.Forms.Label();
                labelWebsite = new System.Windows.Forms.Label();
                listBoxWebsites = new System.Windows.Forms.ListBox();
                pictureBox = new System.Windows.Forms.PictureBox();
                labelRequiredText = new System.Windows.Forms.Label();
                buttonOK = new System.Windows.Forms.Button();
                buttonCancel = new System.Windows.Forms.Button();
                this.SuspendLayout();
                //
                // labelWebsiteRequired
                //
                this.labelWebsiteRequired.Location = new System.Drawing.Point(2, 10);
                this.labelWebsiteRequired.Name = "labelWebsiteRequired";
                this.labelWebsiteRequired.Size = new System.Drawing.Size(6, 17);
                this.labelWebsiteRequired.TabIndex = 0;
                this.labelWebsiteRequired.Text = "*";
                this.labelWebsiteRequired.ForeColor = System.Drawing.Color.Red;
                this.labelWebsiteRequired.Visible = true;
                // 
                // labelWebsite
                // 
                this.labelWebsite.Location = new System.Drawing.Point(8, 10);
                this.labelWebsite.Name = "labelWebsite";
                this.labelWebsite.Size = new System.Drawing.Size(200, 17);
                this.labelWebsite.TabIndex = 0;
                this.labelWebsite.Text = "Websites:";
                this.labelWebsite.Visible = true;
                //
                // listBoxWebsites
                //
                this.listBoxWebsites.ItemHeight = 13;
                this.listBoxWebsites.Location = new System.Drawing.Point(8, 39);
                this.listBoxWebsites.Name = "listBoxWebsites";
                this.listBoxWebsites.Size = new System.Drawing.Size(240, 130);
                this.listBoxWebsites.TabIndex = 3;
                this.listBoxWebsites.SelectedIndexChanged += new System.EventHandler(this.listBox_SelectedIndexChanged);
                this.listBoxWebsites.Visible = true;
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
                // CategoryItemWebsiteAddEditItemView
                // 
                this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
                this.AcceptButton = this.buttonOK;
                this.CancelButton = this.buttonCancel;
                this.ClientSize = new System.Drawing.Size(500, 500);
                this.Controls.Add(this.labelWebsiteRequired);
                this.Controls.Add(this.labelWebsite);
                this.Controls.Add(this.listBoxWebsites);
                this.Controls.Add(this.pictureBox);
                this.Controls.Add(this.labelRequiredText);
                this.Controls.Add(this.buttonOK);
                this.Controls.Add(this.buttonCancel);
                this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
                this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
                this.Name = "CategoryItemWebsiteAddEditItemView";
                this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                this.Text = "Add Website";
                this.Load += new EventHandler(AddEditItemView_Load);
                this.Activated += new EventHandler(AddEditItemView_Activated);
                this.Resize += new EventHandler(AddEditItemView_Resize);
                this.ResumeLayout(false);

            }

            /// <summary>
            /// Fills the list through the controller, selects its first entry, sets the caption
            /// from "Website" and positions the form, then lays it out; exceptions are logged
            /// rather than rethrown.
            /// </summary>
            public override void AddEditItemView_Load(Object sender, System.EventArgs e)
            {
                try
                {
                    bool itemFound = false;

                    if(addEditItemController != null)
                    {
                        this.addEditItemController.LoadWebsitesListBox(this.listBoxWebsites);

                        if(this.listBoxWebsites != null)
                        {
                            if(this.listBoxWebsites.Items.Count > 0)
                            {
                                // Setting SelectedIndex raises SelectedIndexChanged, so the first
                                // website's image is previewed before the form shows; an empty
                                // list leaves no selection, which validateForm rejects.
                                this.listBoxWebsites.SelectedIndex = 0;
                            }
                        }
                    }

                    itemFound = SetText("Website");
                    SetLocation();

                    if(this.listBoxWebsites != null)
                        this.listBoxWebsites.Focus();

                    // Applied directly so the designer positions, where the picture box and
                    // required label overlap, are replaced before the form is shown.
                    AddEditItemView_Resize(sender, e);
                    SetFirstFocus();
                }
                catch(Exception exc)
                {
                    errorLogger.LogError(MODULENAME, "AddEditItemView_Load()", exc.Message, exc.StackTrace, exc);
                }
            }

            /// <summary>
            /// Lays out bottom-up: Cancel and OK at the bottom right, the required note at the
            /// bottom left on their row, the list above the buttons keeping its height, the caption
            /// above the list, and the picture box filling the top. With a margin of 8 in a 500 by
            /// 500 client area, Cancel sits at left 417, top 469, and OK at left 334.
            /// </summary>
            public override void AddEditItemView_Resize(Object sender, EventArgs e)
            {
                this.buttonCancel.Left = this.ClientSize.Width - margin - this.buttonCancel.Width;
                this.buttonCancel.Top = this.ClientSize.Height - margin - this.buttonCancel.Height;

                this.buttonOK.Left = this.buttonCancel.Left - margin - this.buttonOK.Width;
                this.buttonOK.Top = this.buttonCancel.Top;

                this.labelRequiredText.Left = margin;
                this.labelRequiredText.Top = this.buttonOK.Top;

                this.listBoxWebsites.Left = margin;
                this.listBoxWebsites.Top = this.buttonOK.Top - margin - this.listBoxWebsites.Height;
                this.listBoxWebsites.Width = this.ClientSize.Width - margin - this.listBoxWebsites.Left;

                this.labelWebsiteRequired.Left = margin;
                this.labelWebsiteRequired.Top = this.listBoxWebsites.Top - margin - this.labelWebsiteRequired.Height;

                this.labelWebsite.Left = this.labelWebsiteRequired.Left + this.labelWebsiteRequired.Width + margin;
                this.labelWebsite.Top = this.labelWebsiteRequired.Top;

                this.pictureBox.Top = margin;
                this.pictureBox.Left = margin;
                this.pictureBox.Width = this.ClientSize.Width - margin - this.pictureBox.Left;
                // Computed from labelWebsite, which must be placed first; growing the form
                // enlarges only the preview.
                this.pictureBox.Height = this.labelWebsite.Top - margin - this.pictureBox.Top;

            }
        #endregion Initialization

        #region Event Handlers
            #region ListBox
                /// <summary>
                /// Replaces the preview for the newly selected website; with no selected item
                /// nothing changes, not even the current image.
                /// </summary>
                public override void listBox_SelectedIndexChanged(System.Object sender, System.EventArgs e)
                {
                    if(this.listBoxWebsites != null)
                    {
                        if(this.listBoxWebsites.SelectedItem != null)
                        {
                            // The old image is detached before it is disposed, so the box never
                            // paints a disposed image and its resources are released at once.
                            Image previousImage = pictureBox.Image;
                            pictureBox.Image = null;
                            if (previousImage != null)
                                previousImage.Dispose();

                            Websites _Websites        = new Websites();
                            string selectedName     = this.listBoxWebsites.SelectedItem.ToString();
                            // The row is found by the displayed name in websitesDataTable (by name
                            // from the store while there is none) among the websites not deleted, as
                            // the list shows them: a website deleted and added again under its name
                            // is the one added. If no row matches, currentID keeps its earlier value
                            // and the preview stays empty.
                            DataRow _dataRow        = _Websites.Find(new DataView(this.websitesDataTable ?? _Websites.Load(selectedName), "Convert(" + _Websites.FIELD_WEBSITEISDELETED + ", 'System.Boolean') = false", "", DataViewRowState.CurrentRows).ToTable(), selectedName);
                            string encodedImageString  = "";

                            if(_dataRow != null)
                            {
                                // Values are read through ToString, so a DBNull ID throws
                                // FormatException, while a DBNull image becomes empty and gives no
                                // preview.
                                currentID = Convert.ToInt32(_dataRow[_Websites.FIELD_WEBSITEID].ToString());
                                encodedImageString = _dataRow[_Websites.FIELD_WEBSITEEMBEDDEDIMAGE].ToString();
                            }

                            Image decodedImage = null;
                            if(!String.IsNullOrEmpty(encodedImageString))
                            {
                                CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
                                decodedImage = commonFormFunctions.GetDecodedImage(encodedImageString);
                                commonFormFunctions = null;
                            }

                            // A null decode result leaves the box blank, since the previous image
                            // was already cleared.
                            if(decodedImage != null)
                            {
                                this.pictureBox.Image = decodedImage;
                            }

                            _Websites = null;
                        }
                    }
                }
            #endregion ListBox
        #endregion Event Handlers

        #region Implementation Specific
            public override bool SetData()
            {
                bool success = true;
                Websites _websites = new Websites();

                // With no row passed in, the websites for the current category item are loaded and
                // the first one becomes the current row. The loaded table is also what the
                // selection handler searches by name.
                if(currentDataRow == null)
                {
                    websitesDataTable = _websites.Load(this.currentCategoryItemID);

                    if(websitesDataTable != null)
                    {
                        if(websitesDataTable.Rows.Count > 0)
                        {
                            currentDataRow = websitesDataTable.Rows[0];
                        }
                    }
                }
                else
                {
                    // These columns are read without checking they exist, so a row lacking them
                    // throws ArgumentException; selecting the name raises the selection handler
                    // when the selection changes, which loads that website's preview.
                    this.currentWebsiteID = Convert.ToInt32(currentDataRow[_websites.FIELD_WEBSITEID].ToString());
                    this.currentWebsiteName = currentDataRow[_websites.FIELD_WEBSITENAME].ToString();

                    this.listBoxWebsites.SelectedItem = this.currentWebsiteName;
                }

                _websites = null;

                return success;
            }

            public override bool validateForm()
            {
                // Starting at false means a missing list rejects the dialog with no message;
                // otherwise only index -1, nothing selected, fails.
                bool success = false;
                string returnMessage = "";
                CommonFormFunctions commonFormFunctions = new CommonFormFunctions();

                if(this.listBoxWebsites != null)
                {
                    if(this.listBoxWebsites.SelectedIndex == -1)
                    {
                        success = false;
                        returnMessage = "You must select a website.";
                        this.listBoxWebsites.Focus();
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
