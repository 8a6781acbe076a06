/*
 * Shows the inventory fabric links of one parent inventory list as a vertical stack of panels and
 * lets the user add, edit, delete and save them. LoadFabrics builds a DataView over a data table
 * that stays in memory, filtered by deleted flag and parent list ID and sorted by fabric name,
 * then creates one panel per row whose Tag carries the row ID. Changes go through
 * MyInventoryFabricLinksController, which receives the same data table. Each change is followed by
 * Reload, which rebuilds the panels and reselects one. OpenAddEditItem runs the modal add/edit
 * dialog, and SetHeaderInfo fills eight page header rows from the parent list's record.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.LinksController;
using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.AddEditItemView;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Views.LinksView
{
	/// <summary>
	/// Members in this class.
	/// </summary>
	public class MyInventoryFabricLinksView : ILinksView
	{
		private const string MODULENAME = "MyInventoryFabricLinksView.cs";

		/// <summary>
		/// Display name of the selected link panel, passed through FormatStringForDisplay; it is an
		/// empty string when no link panel is current. SetStatusBar shows this value.
		/// </summary>
		public string CurrentAssociationName
		{
			get
			{
				string currentName = "";

				if (this.CurrentLinkPanel != null)
				{
					QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions commonFormatFunctions = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions();
					currentName = commonFormatFunctions.FormatStringForDisplay(this.CurrentLinkPanel.Text);

					commonFormatFunctions = null;
				}

				return currentName;
			}
		}

		#region Initialization Functions

		/// <summary>
		/// .NET constructor.
		/// </summary>
		/// <param name="suitestatusbar"></param>
		/// <param name="currentmodule"></param>
		public MyInventoryFabricLinksView(SuiteStatusBar suitestatusbar, easyModule currentmodule)
		{
            this.InitializeComponent();
			this.suiteStatusBar = suitestatusbar;
			this.currentModule = currentmodule;
			// The view keeps its own controller built from the same status bar and module. The
			// controller holds its own CurrentParentID, CurrentID and ShowDeleted, which
			// ApplyFilter and OpenAddEditItem copy across from the view.
			this.linksController = new MyInventoryFabricLinksController(suitestatusbar, currentmodule);
			this.InitializeLinksView();
			this.InitializeToolTip();
			this.COLUMNNAME_ID = "MYINVENTORYFABRICID";
		}

        /// <summary>
        /// Same setup as the other constructor, but it also records the given fabric ID in
        /// currentFabricID.
        /// </summary>
        public MyInventoryFabricLinksView(SuiteStatusBar suitestatusbar, easyModule currentmodule, int fabricid)
		{
            this.InitializeComponent();
			this.suiteStatusBar = suitestatusbar;
			this.currentModule = currentmodule;
			this.currentFabricID = fabricid;
			this.linksController = new MyInventoryFabricLinksController(suitestatusbar, currentmodule);
			this.InitializeLinksView();
			this.InitializeToolTip();
			this.COLUMNNAME_ID = "MYINVENTORYFABRICID";
		}

		#endregion

		#region Misc Functions

		/// <summary>
		/// Only a sender whose exact type is Panel passes the check; a subclass of Panel fails the
		/// equality test and nothing happens. The click handler runs first to select the panel,
		/// then the numeric Tag becomes CurrentID. The edit dialog opens only when a module is
		/// attached.
		/// </summary>
		public override void linkPanel_DoubleClick(object sender, EventArgs e)
		{
            if (sender.GetType() == System.Type.GetType("System.Windows.Forms.Panel"))
            {
                Panel panel = (Panel)sender;
				this.linkPanel_Click(sender, e);
				string id = panel.Tag.ToString();
                if (this.isNumber(id))
                {
                    int currentID = System.Convert.ToInt32(id);
					this.CurrentID = currentID;
                    if (this.currentModule != null)
                    {
						this.currentModule.EnableEditButtons();
						this.OpenAddEditItem("Edit");
                    }
                }
            }
        }

		/// <summary>
		/// The sender is either the PictureBox, whose parent is the image panel, or the image panel
		/// itself; the link panel is the image panel's parent and its Tag holds the ID. For
		/// example, PictureBox → image panel → link panel tagged 42 leads to CurrentID 42 and the
		/// edit dialog. Any other sender type leaves panel null and does nothing.
		/// </summary>
		public override void panelDesignImage_DoubleClick(object sender, EventArgs e)
		{
			PictureBox pictureBox = null;
			Panel panel = null;
			Panel panelParent = null;

			if (sender.GetType() == System.Type.GetType("System.Windows.Forms.PictureBox"))
			{
				pictureBox = (PictureBox)sender;
				panel = (Panel)pictureBox.Parent;
			}
			else if (sender.GetType() == System.Type.GetType("System.Windows.Forms.Panel"))
			{
				panel = (Panel)sender;
			}

			if (panel != null)
			{
				this.panelDesignImage_Click(sender, e);
				panelParent = (Panel)panel.Parent;
			}

			if (panelParent != null)
			{
				string id = panelParent.Tag.ToString();
				if (this.isNumber(id))
				{
                    int currentID = System.Convert.ToInt32(id);
					this.CurrentID = currentID;
					if (this.currentModule != null)
					{
						this.currentModule.EnableEditButtons();
						this.OpenAddEditItem("Edit");
					}
				}
			}
		}

		public override void Load()
		{
			if (this.linksController != null)
			{
				// Controller variables are initialised before the first Reload, which depends on
				// them through LoadFabrics.
				this.linksController.InitializeVariables();
            }

            // Docked right until resizeLinksView switches docking off and positions the view
            // explicitly.
            this.Dock = DockStyle.Right;
			this.Reload();
		}

        public override void Reload()
        {

            this.setCursor(Cursors.WaitCursor, "Loading fabrics ... ");

            // The ID is read before the panels are rebuilt so that the same item can be reselected
            // afterwards. When it is 0, as after an Add-mode reset, the panel at index 1 is
            // selected instead.
            int id = this.CurrentID;

            this.ClearPanel();
            this.LoadFabrics();

            this.SetStatusBar();

            if (id == 0)
            {
                this.SelectPanelByIndex(1);
            }
            else
            {
                this.SelectPanel(id);
            }

            this.EnableMenuItems();

            this.setCursor(Cursors.Default, "");
        }

		/// <summary>
		/// Reads the data from the database only when dataTable is null or has no table name;
		/// ApplyFilter sets it to null to force this. Otherwise the in-memory table, which holds
		/// the controller's pending Add/Edit/Delete changes until Save, is filtered again.
		/// </summary>
		public void LoadFabrics()
		{
			MyInventoryFabrics myInventoryFabricItems = new MyInventoryFabrics();
			bool dtFlag = false;

			if (this.dataTable == null)
			{
				dtFlag = true;
			}
			else if (string.IsNullOrEmpty(this.dataTable.TableName))
			{
				dtFlag = true;
			}

			if (dtFlag)
			{
				this.dataTable = myInventoryFabricItems.Load();
                // currentModuleID is taken from the module only if it has not been set yet, and is
                // then passed to SetForeignKeys.
                if (this.currentModuleID == 0)
                {
                    if (this.currentModule != null)
                    {
                        this.currentModuleID = currentModule.currentModuleID;
                    }
                }
				myInventoryFabricItems.SetForeignKeys(this.currentModuleID);
			}

            // With ShowDeleted false and CurrentParentID 7, the final filter reads
            // "Convert(<deleted field>, System.Boolean) = False AND Convert(<list ID field>,
            // System.Int32) = 7", because a bool turns into True or False as text.
            this.RowFilter = "Convert(" + myInventoryFabricItems.FIELD_MYINVENTORYFABRICISDELETED + ", System.Boolean) = " + ShowDeleted;
			string rowFilter = this.RowFilter;
			this.RowFilter = rowFilter + " AND Convert(" + myInventoryFabricItems.FIELD_MYINVENTORYFABRICMYINVENTORYLISTID + ", System.Int32) = " + this.CurrentParentID;
			this.Sort = myInventoryFabricItems.FIELD_FABRICNAME + " ASC";
			// CurrentRows leaves out rows marked Deleted in the table, so links removed before a
			// save disappear from the view. The controller gets the same view so that its lookups
			// see the same rows.
			CurrentDataView = new DataView(dataTable, RowFilter, Sort, DataViewRowState.CurrentRows);
			if (this.linksController != null)
            {
				this.linksController.CurrentDataView = CurrentDataView;
			}

			// Panels are stacked top to bottom 2 px apart and centred after taking 32 px off the
			// width. For example, a view 300 wide and a panel 200 wide give x = (300 − 200 − 32) /
			// 2 = 34; a first panel 60 high at y 0 puts the next one at y 62.
			int nextPanelVerticalPosition = 0;
			int gap = 2;
			const int ADJUSTMENT = 32;
			if (this.CurrentDataView != null)
			{
				foreach (DataRowView viewItem in this.CurrentDataView)
				{
					DataRow row = viewItem.Row;
					// Only rows whose deleted flag reads as false get a panel; the flag's text
					// must parse as True or False.
					bool isDeleted = System.Convert.ToBoolean(row[myInventoryFabricItems.FIELD_MYINVENTORYFABRICISDELETED].ToString());
					if (!isDeleted)
					{
						string imageFileName = "";
						string embeddedImage = "";
						// The row is looked up again by ID in the full table. If that lookup finds
						// nothing, the panel is built with empty image file name and embedded
						// image strings.
						DataRow currentRow = myInventoryFabricItems.Find(dataTable, System.Convert.ToInt32(row[myInventoryFabricItems.FIELD_MYINVENTORYFABRICID].ToString()));
						if (currentRow != null)
						{
							imageFileName = row[myInventoryFabricItems.FIELD_FABRICIMAGEFILENAME].ToString();
							embeddedImage = row[myInventoryFabricItems.FIELD_FABRICEMBEDDEDIMAGE].ToString();
						}
						Panel panel = this.CreatePanel(System.Convert.ToInt32(row[myInventoryFabricItems.FIELD_MYINVENTORYFABRICID].ToString()),
							System.Convert.ToInt32(row[myInventoryFabricItems.FIELD_MYINVENTORYFABRICFABRICID].ToString()),
							imageFileName, embeddedImage, row[myInventoryFabricItems.FIELD_FABRICNAME].ToString());
						if (panel != null)
						{
							panel.Location = new Point((this.Width - panel.Width - ADJUSTMENT) / 2, nextPanelVerticalPosition);
                            this.Controls.Add(panel);
							panel.BringToFront();
							nextPanelVerticalPosition = panel.Top + panel.Height + gap;
							// This is set again after every panel, so the final state follows the
							// bottom edge of the last panel compared with the view height.
							if (this.Height < nextPanelVerticalPosition)
							{
								this.HorizontalScroll.Enabled = true;
							}
							else
							{
								this.HorizontalScroll.Enabled = false;
							}
						}
					}
				}
			}

			// All panels are resized once, after every one has been added.
			this.resizeLinkPanels();

			myInventoryFabricItems = null;
        }

        /// <summary>
        /// Undocks the view and places it at x 0, heightMargin below top. The size keeps 15 px
        /// clear on the right past the view's left edge and 30 px at the bottom; for example,
        /// container 800×600, top 50 and Left 0 give 785×520. Location and Size are assigned only
        /// when they change, so that no needless layout pass runs.
        /// </summary>
        public override void resizeLinksView(int containerWidth, int containerHeight, int top)
        {
            this.Dock = DockStyle.None;

            Point newLocation = new Point(0, top + heightMargin);

            if (this.Location != newLocation)
            {
                this.Location = newLocation;
            }

            Size newSize = new Size(containerWidth - 15 - this.Left, containerHeight - top - 30);
            if (this.Size != newSize)
            {
                this.Size = newSize;
            }

			this.resizeLinkPanels();
        }

		public override void SetStatusBar()
		{
			string associationName = this.CurrentAssociationName;

			if (this.suiteStatusBar != null)
			{
				this.suiteStatusBar.UpdateCurrentChildPanel(associationName);
			}
		}

        /// <summary>
        /// The same ID becomes both the parent filter and CurrentID in the view and in the
        /// controller. Setting dataTable to null makes the following Reload read fresh data instead
        /// of reusing the cached table.
        /// </summary>
        public override void ApplyFilter(int id, bool showDeleted)
        {
            this.CurrentParentID = id;
			this.CurrentID = id;
            this.ShowDeleted = showDeleted;

			if (this.linksController != null)
			{
				this.linksController.CurrentParentID = id;
				this.linksController.CurrentID = id;
				this.linksController.ShowDeleted = showDeleted;
			}

            this.dataTable = null;

            this.Reload();
        }
		#endregion

		#region Save Data Functions

		/// <summary>
		/// Save data.
		/// </summary>
		/// <returns></returns>
		public override bool Save()
		{
			bool returnFlag = false;

			if (this.linksController != null)
			{
				returnFlag = this.linksController.Save(this.dataTable);
				if (returnFlag)
				{
					this.SetIsDirtyFlags(false);
				}
			}

			return returnFlag;
        } //Save
        #endregion

        #region Row Functions

		/// <summary>
		/// Adds a link with only a fabric: amount 0, no measurement, pre-cut or rating, and an
		/// empty description.
		/// </summary>
		public override bool Add(int fabricID)
        {
			bool returnFlag = false;

			decimal amount = 0;
			int measurementid = 0;
			int precutid = 0;
			int ratingid = 0;
			string description = "";

			returnFlag = this.Add(fabricID, amount, measurementid, precutid, ratingid, description);

            return returnFlag;
        }

        /// <summary>
        /// On success, the controller's new row ID becomes CurrentID, so the rebuilt panels can
        /// find and select the new link. Reload and the panel lookup run even when the add fails,
        /// in which case CurrentID keeps its earlier value.
        /// </summary>
        public override bool Add(int fabricID, decimal amount, int measurementid, int precutid, int ratingid, string description)
		{
			bool returnFlag = false;

			if (this.linksController != null)
			{
				returnFlag = this.linksController.Add(this.dataTable, fabricID, amount, measurementid, precutid, ratingid, description);
				if (returnFlag)
				{
					this.CurrentID = this.linksController.CurrentID;
					this.SetIsDirtyFlags(true);
				}
			}

			this.Reload();
			Panel newPanel = this.FindPanel(this.CurrentID);
			this.SetCurrentPanel(newPanel);

			return returnFlag;
        } //Add

		/// <summary>
		/// The controller changes the row in the shared table; the panels are rebuilt whether or
		/// not it succeeds.
		/// </summary>
		public override bool Edit(int id, int fabricID, decimal amount, int measurementid, int precutid, int ratingid, string description)
		{
			bool returnFlag = false;

			if (this.linksController != null)
			{
				returnFlag = this.linksController.Edit(this.dataTable, id, fabricID, amount, measurementid, precutid, ratingid, description);
				if (returnFlag)
				{
					this.SetIsDirtyFlags(true);
				}
			}

			this.Reload();

			return returnFlag;
        } //Edit

		public override bool Delete(int myInventoryFabricID)
		{
			bool returnFlag = false;

            // The position to select is worked out before deleting, because the deleted panel is
            // gone after Reload. When the index equals the panel count it becomes count − 2; for
            // example, index 5 of 5 panels turns into 3.
            int newIndex = this.GetPanelIndex(myInventoryFabricID);
            int num = this.GetNumberOfPanels();
            if (newIndex == num)
            {
                newIndex = num - 2;
            }

			if (this.linksController != null)
			{
				returnFlag = this.linksController.Delete(this.dataTable, myInventoryFabricID);
				if (returnFlag)
				{
					this.SetIsDirtyFlags(true);
				}
			}

			this.Reload();

            this.SelectPanelByIndex(newIndex);

			return returnFlag;
        } //Delete
        #endregion

		#region Misc Functions

		/// <summary>
		/// Uses the raw text of the selected panel, without the display formatting that
		/// CurrentAssociationName applies.
		/// </summary>
		public override string GetDeleteMessage()
		{
			string deleteMessage = "Are you sure you want to delete this link?";
			if (this.currentSelectedLinkPanel != null)
			{
				deleteMessage = "Are you sure you want to delete the " + this.currentSelectedLinkPanel.Text + " link?";
			}
			return deleteMessage;
		}


        /// <summary>
        /// In "Add" mode CurrentID and currentDataRow are cleared, so the dialog opens empty and OK
        /// leads to Add. Any other mode keeps the current row, so OK leads to Edit. After OK, each
        /// combo selection's display text is turned into an ID through the controller, and an empty
        /// selection stays 0. The dialog is disposed in the finally block whether it returns OK, is
        /// cancelled or throws.
        /// </summary>
        public override void OpenAddEditItem(string modeName)
        {
			bool returnFlag = false;
			if (modeName == "Add")
			{
				this.CurrentID = 0;
				this.currentDataRow = null;
			}

            IAddEditItemView addEditItem = new MyInventoryFabricAddEditItemView(this.CurrentID, this.CurrentParentID, this.mdiParent, this.currentModule, this.currentDataRow);
            this.addEditItem = addEditItem;
            try
            {
				if (((Form)this.addEditItem).ShowDialog(this) == DialogResult.OK)
				{
					int fabricID = 0;
					if (this.addEditItem.comboBoxFabric.SelectedItem != null)
					{
						if (this.linksController != null)
						{
							fabricID = this.linksController.GetFabricID(this.addEditItem.comboBoxFabric.SelectedItem.ToString());
						}
					}

					decimal amount = this.addEditItem.numericUpDownAmount.Value;

					int measurementid = 0;
					if (this.addEditItem.comboBoxMeasurement.SelectedItem != null)
					{
						measurementid = this.linksController.GetMeasurementID(this.addEditItem.comboBoxMeasurement.SelectedItem.ToString());
					}
					int precutid = 0;
					if (this.addEditItem.comboBoxPreCut.SelectedItem != null)
					{
						precutid = this.linksController.GetPreCutID(this.addEditItem.comboBoxPreCut.SelectedItem.ToString());
					}
					int ratingid = 0;
					if (this.addEditItem.comboBoxFabricRating.SelectedItem != null)
					{
						ratingid = this.linksController.GetRatingID(this.addEditItem.comboBoxFabricRating.SelectedItem.ToString());
					}

					string description = this.addEditItem.textBoxNotes.Text;
					// The controller's parent ID is brought in line with the view's before the row
					// is written.
					if (this.linksController.CurrentParentID != this.CurrentParentID)
					{
						this.linksController.CurrentParentID = this.CurrentParentID;
					}

					// Add replaces CurrentID with the new row's ID, so the SelectPanel call below
					// selects the newly added link.
					if (this.CurrentID == 0)
					{
						returnFlag = this.Add(fabricID, amount, measurementid, precutid, ratingid, description);
					}
					else
					{
						returnFlag = this.Edit(this.CurrentID, fabricID, amount, measurementid, precutid, ratingid, description);
					}

					if (returnFlag)
					{
						this.SelectPanel(this.CurrentID);
					}
				}
            }
            finally
            {
                if (addEditItem != null)
                    ((IDisposable)addEditItem).Dispose();
            }
        } //OpenAddEditItemItem

        /// <summary>
        /// Same flow as the other overload, except that in Add mode the dialog's currentFabricID is
        /// preset to the given fabric before it is shown.
        /// </summary>
        public override void OpenAddEditItem(string modeName, int fabricid)
		{
			bool returnFlag = false;
			if (modeName == "Add")
			{
				this.CurrentID = 0;
				this.currentDataRow = null;
			}

			IAddEditItemView addEditItem = new MyInventoryFabricAddEditItemView(this.CurrentID, this.CurrentParentID, this.mdiParent, this.currentModule, this.currentDataRow);
			this.addEditItem = addEditItem;
			try
			{
				if (modeName == "Add")
				{
					this.addEditItem.currentFabricID = fabricid;
				}

				if (((Form)this.addEditItem).ShowDialog(this) == DialogResult.OK)
				{
					int fabricID = 0;
					if (this.addEditItem.comboBoxFabric.SelectedItem != null)
					{
						if (this.linksController != null)
						{
							fabricID = this.linksController.GetFabricID(this.addEditItem.comboBoxFabric.SelectedItem.ToString());
						}
					}

					decimal amount = this.addEditItem.numericUpDownAmount.Value;

					int measurementid = 0;
					if (this.addEditItem.comboBoxMeasurement.SelectedItem != null)
					{
						measurementid = this.linksController.GetMeasurementID(this.addEditItem.comboBoxMeasurement.SelectedItem.ToString());
					}
					int precutid = 0;
					if (this.addEditItem.comboBoxPreCut.SelectedItem != null)
					{
						precutid = this.linksController.GetPreCutID(this.addEditItem.comboBoxPreCut.SelectedItem.ToString());
					}
					int ratingid = 0;
					if (this.addEditItem.comboBoxFabricRating.SelectedItem != null)
					{
						ratingid = this.linksController.GetRatingID(this.addEditItem.comboBoxFabricRating.SelectedItem.ToString());
					}

					string description = this.addEditItem.textBoxNotes.Text;
					if (this.linksController.CurrentParentID != this.CurrentParentID)
					{
						this.linksController.CurrentParentID = this.CurrentParentID;
					}

					if (this.CurrentID == 0)
					{
						returnFlag = this.Add(fabricID, amount, measurementid, precutid, ratingid, description);
					}
					else
					{
						returnFlag = this.Edit(this.CurrentID, fabricID, amount, measurementid, precutid, ratingid, description);
					}

					if (returnFlag)
					{
						this.SelectPanel(this.CurrentID);
					}
				}
			}
			finally
			{
				if (addEditItem != null)
					((IDisposable)addEditItem).Dispose();
			}
		} //OpenAddEditItemItem

		/// <summary>
		/// Takes the selected panel's numeric Tag as CurrentID, then refreshes the matching data
		/// row and fabric ID in that order, because SetCurrentFabricID reads currentDataRow. The
		/// status bar updates whenever the Tag is non-null, even if it is not numeric.
		/// </summary>
		public override void setCurrentIDs()
		{
			if (this.CurrentSelectedLinkPanel != null)
			{
				if (this.CurrentSelectedLinkPanel.Tag != null)
				{
					string currentString = this.CurrentSelectedLinkPanel.Tag.ToString();
					if (!string.IsNullOrEmpty(currentString))
					{
						if (this.isNumber(currentString))
						{
							this.CurrentID = System.Convert.ToInt32(currentString);
							this.SetCurrentDataRow();
							this.SetCurrentFabricID();
						}
					}

					this.SetStatusBar();
				}
			}
		}

		/// <summary>
		/// Scans the current view in order and stops at the first row whose ID equals CurrentID;
		/// the row it ends on is also stored in currentDataRow.
		/// </summary>
		public virtual DataRow SetCurrentDataRow()
		{
			DataRow row = null;
			MyInventoryFabrics myInventoryFabricItems = new MyInventoryFabrics();

			if (this.CurrentDataView != null)
			{
				for (int i = 0; i < this.CurrentDataView.Count; i++)
				{
					row = this.CurrentDataView[i].Row;
					if (System.Convert.ToInt32(row[myInventoryFabricItems.FIELD_MYINVENTORYFABRICID].ToString()) == this.CurrentID)
					{
						break;
					}
				}
			}

			this.currentDataRow = row;

			return row;
		}

        /// <summary>
        /// Returns true in every case. currentFabricID changes only when a current row exists, has
        /// the fabric ID column and holds a numeric value; otherwise the earlier value stays.
        /// </summary>
        public override bool SetCurrentFabricID()
		{
			bool returnFlag = false;

			if (this.currentDataRow != null)
			{
				MyInventoryFabrics myInventoryFabricItems = new MyInventoryFabrics();

				if (this.currentDataRow.Table.Columns.Contains(myInventoryFabricItems.FIELD_MYINVENTORYFABRICFABRICID))
				{
					if (this.isNumber(this.currentDataRow[myInventoryFabricItems.FIELD_MYINVENTORYFABRICFABRICID].ToString()))
					{
						this.currentFabricID = System.Convert.ToInt32(this.currentDataRow[myInventoryFabricItems.FIELD_MYINVENTORYFABRICFABRICID].ToString());
					}
				}
				myInventoryFabricItems = null;
			}

			returnFlag = true;

			return returnFlag;
		}


		/// <summary>
		/// Checks every child control whose exact type is Panel and does not stop early, so when
		/// two tags match, the last one wins. The Tag is unboxed as an int, so this relies on tags
		/// stored as int values. Panels with a non-numeric tag count as ID 0 and match a search for
		/// 0.
		/// </summary>
		public override Panel FindPanel(int myInventoryFabricID)
		{
			Panel panel = null;
			MyInventoryFabrics myInventoryFabricItems = new MyInventoryFabrics();

			foreach (System.Windows.Forms.Control control in this.Controls)
			{
				if (control.GetType() == System.Type.GetType("System.Windows.Forms.Panel"))
				{
					Panel currentPanel = (Panel)control;
					if (currentPanel != null)
					{
						if (currentPanel.Tag != null)
						{
                            int itemid = 0;
							if (this.isNumber(currentPanel.Tag.ToString()))
							{
								itemid = (int)currentPanel.Tag;
							}
							if (itemid == myInventoryFabricID)
							{
								panel = currentPanel;
							}
						}
					}
				}
			}

			return panel;
		}
		#endregion

        #region Page Header Functions

        /// <summary>
        /// Builds the page header rows from the current inventory list.
        /// </summary>
        public override void SetHeaderInfo()
        {
			// Builds eight rows of four columns: text, font name, font size and font style. Every
			// row starts as empty text in the default font and size with Regular style, and then
			// rows 1 to 6 are filled in turn.
			string emptyString = "";
			string tabString = "\t";
			string underScoreString = "_";
			char underScoreCharacter = System.Convert.ToChar(underScoreString);

			int emptyNamePosition = 0;
			int valuePosition = 1;
			int fontSizePosition = 2;
			int fontStylePosition = 3;

			string fontName = this.GetDefaultFontName();
			decimal fontSizeForHeader = this.GetDefaultFontSize();

			this.pageHeaderRowsCount = 8;
			this.pageHeaderRows = new string[pageHeaderRowsCount, 4];

			for (int i = 0; i < this.pageHeaderRowsCount; i++)
			{
				this.pageHeaderRows[i, emptyNamePosition] = emptyString;
				this.pageHeaderRows[i, valuePosition] = fontName;
				this.pageHeaderRows[i, fontSizePosition] = System.Convert.ToString(fontSizeForHeader);
				this.pageHeaderRows[i, fontStylePosition] = System.Convert.ToString(FontStyle.Regular);
			}

			int nextRowPosition = 0;
			// Sizes are the default size scaled by largeMultiplier or mediumMultiplier; for
			// example, a default of 10 with a multiplier of 2 gives "20".
			string titleFontSize = System.Convert.ToString(fontSizeForHeader * (decimal)largeMultiplier);
			string inventoryFontSize = System.Convert.ToString(fontSizeForHeader * (decimal)mediumMultiplier);

			MyInventoryLists myInventoryLists = new MyInventoryLists();
			// The parent list is loaded by CurrentParentID and its first row is used; Find on the
			// same table is tried only when that table has no rows.
			DataTable myInventoryDataTable = myInventoryLists.Load(this.CurrentParentID);
			myInventoryLists.currentDataTable = myInventoryDataTable;

			DataRow myInventoryListsRow = null;
			if (myInventoryDataTable != null)
			{
				if (myInventoryDataTable.Rows.Count > 0)
				{
					myInventoryListsRow = myInventoryDataTable.Rows[0];
				}
				else
				{
					myInventoryListsRow = myInventoryLists.Find(
						myInventoryDataTable, this.CurrentParentID);
				}
			}

			string myInventoryListName = "";
			string myInventoryListNotes = "";
			string myInventoryListLastUpdated = "";
			string myInventoryListImageFileName = "";
			string myInventoryListEmbeddedImage = "";


			if (myInventoryListsRow != null)
			{
				myInventoryListName = myInventoryListsRow[myInventoryLists.FIELD_MYINVENTORYLISTNAME].ToString();
				myInventoryListNotes = myInventoryListsRow[myInventoryLists.FIELD_MYINVENTORYLISTNOTES].ToString();
				myInventoryListLastUpdated =
					myInventoryListsRow[myInventoryLists.FIELD_MYINVENTORYLISTLASTUPDATED].ToString();
				myInventoryListImageFileName =
					myInventoryListsRow[myInventoryLists.FIELD_MYINVENTORYLISTIMAGEFILENAME].ToString();
				myInventoryListEmbeddedImage =
					myInventoryListsRow[myInventoryLists.FIELD_MYINVENTORYLISTEMBEDDEDIMAGE].ToString();

				// When the record has no embedded image but does have a file name, the image is
				// loaded from the file and converted into embedded form before both values are
				// stored in currentImageFileName and currentEmbeddedImage.
				if (string.IsNullOrEmpty(myInventoryListEmbeddedImage))
				{
					if (!string.IsNullOrEmpty(myInventoryListImageFileName))
					{
						Image image = this.GetImage(myInventoryListImageFileName, myInventoryListEmbeddedImage);
						myInventoryListEmbeddedImage = this.getEmbeddedImage(image);
					}
				}

				this.currentImageFileName = myInventoryListImageFileName;
				this.currentEmbeddedImage = myInventoryListEmbeddedImage;
			}

			this.pageHeaderRows[nextRowPosition, emptyNamePosition] = emptyString;
			nextRowPosition++;

			this.pageHeaderRows[nextRowPosition, emptyNamePosition] = myInventoryListName;
			this.pageHeaderRows[nextRowPosition, fontSizePosition] = titleFontSize;
			this.pageHeaderRows[nextRowPosition, fontStylePosition] = System.Convert.ToString(FontStyle.Bold);
			nextRowPosition++;

			// Padding the one-character "_" to 100 gives a rule of 100 underscores; the later rule
			// is padded to 200 the same way.
			this.pageHeaderRows[nextRowPosition, emptyNamePosition] = underScoreString.PadRight(100, underScoreCharacter);
			nextRowPosition++;

			this.pageHeaderRows[nextRowPosition, emptyNamePosition] = emptyString;
			nextRowPosition++;

			// The "Last Updated" and "Notes" rows keep the default font but use the medium size.
			this.pageHeaderRows[nextRowPosition, emptyNamePosition] = "Last Updated:" + tabString + tabString +
			                                                          myInventoryListLastUpdated;
			this.pageHeaderRows[nextRowPosition, fontSizePosition] = inventoryFontSize;
			nextRowPosition++;

			this.pageHeaderRows[nextRowPosition, emptyNamePosition] = "Notes: " + tabString + tabString + tabString +
			                                                          myInventoryListNotes;
			this.pageHeaderRows[nextRowPosition, fontSizePosition] = inventoryFontSize;
			nextRowPosition++;

			this.pageHeaderRows[nextRowPosition, emptyNamePosition] = underScoreString.PadRight(200, underScoreCharacter);
			nextRowPosition++;

			this.pageHeaderRows[nextRowPosition, emptyNamePosition] = emptyString;
			nextRowPosition++;


			myInventoryLists = null;
        }
        #endregion
    }
}
