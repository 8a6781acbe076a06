/*
 * Shows one inventory list at a time in an info panel: its title, last-updated date, shortened
 * notes and embedded picture, plus a combo box for picking the list and buttons for adding,
 * editing and deleting lists. InitializeData loads the lists for the current module into
 * parentDataTable and hands the same table and the chosen row to a
 * MyInventoryProjectInfoPanelController, which does the add, edit, delete and status-bar work.
 * Picking a list in the combo box sets currentDataRow and currentID, redraws the text and picture,
 * and filters the linked projects view by that ID. Layout methods place each panel relative to
 * ones placed earlier, so InitializePanel and ResizePanel must keep their call order.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.zalteRex;
using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;
using QuanoLix.easySuite.easyModules.zalteRex.Views;
using QuanoLix.easySuite.easyModules.zalteRex.Views.LinksView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.AddEditItemView;
using QuanoLix.easySuite.easyModules.zalteRex.Controllers.InfoPanelController;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.zalteRex.Views.InfoPanelView
{
	/// <summary>
	/// The fields used here, such as the panels, buttons, data tables, margins and
	/// currentLinksView, and InitializeComponent come from the IInfoPanelView base class, since
	/// every method here is an override.
	/// </summary>
	public class MyInventoryProjectInfoPanelView : IInfoPanelView
	{
		private const string MODULENAME = "MyInventoryProjectInfoPanelView.cs";
		#region Constructors and Initializers
		public MyInventoryProjectInfoPanelView (SuiteStatusBar suitestatusbar, ILinksView currentlinksview, easyModule currentmodule, Panel paneltoolbarpanel)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			suiteStatusBar = suitestatusbar;
			currentLinksView = currentlinksview;
			currentModule = currentmodule;
			panelToolBarPanel = paneltoolbarpanel;
			// The controller gets the same status bar and module as the view, so both report to
			// one status bar; most methods still check it for null before use.
			infoPanelController = new QuanoLix.easySuite.easyModules.zalteRex.Controllers.InfoPanelController.MyInventoryProjectInfoPanelController(suitestatusbar, currentmodule);
		}

		/// <summary>
		/// Loads the table only on the first call; later calls keep the loaded table and only pick
		/// the current row again.
		/// </summary>
		public override void InitializeData()
		{
			if (parentDataTable == null)
			{
				MyInventoryLists objMyInventoryProject = new MyInventoryLists();
				parentDataTable = objMyInventoryProject.LoadByModule(currentModuleID);
				// Both fields point to the same DataTable object at first, so a change made
				// through either one shows in the other.
				currentDataTable = parentDataTable;

				// Set data tables for the controller
				if(infoPanelController != null)
				{
					// The controller is given the same table references rather than its own query,
					// so rows it adds or edits appear in the view's tables.
					infoPanelController.parentDataTable = parentDataTable;
					infoPanelController.currentDataTable = currentDataTable;
				}
				objMyInventoryProject = null;
			}
			this.InitializeCurrentDataRow();
		}
		
		/// <summary>
		/// Starts with the first row of the table, then switches to the row whose name matches the
		/// combo box selection, if there is one. If the table is empty, currentDataRow keeps
		/// whatever value it had before, which may be null.
		/// </summary>
		public override void InitializeCurrentDataRow()
		{
			if (parentDataTable != null)
			{
				if (parentDataTable.Rows.Count > 0)
				{
					currentDataRow = parentDataTable.Rows[0];
				}

				if(currentDataRow != null)
				{
					// Single quotes are doubled for the DataTable.Select filter syntax, so a
					// selected name O'Neil becomes the filter text 'O''Neil'. When names repeat,
					// the first match is used.
					DataRow[] dataRows = null;
					if (comboBox != null)
					{
						if (comboBox.SelectedItem != null)
						{
							// Use the Select method to find the desired Data Row in the DataTable.
							dataRows = parentDataTable.Select(new MyInventoryLists().FIELD_MYINVENTORYLISTNAME + " = '" + comboBox.SelectedItem.ToString().Replace("'", "''") + "'");
						}
					}
					if (dataRows != null)
					{
						if (dataRows.Length > 0)
						{
							currentDataRow = dataRows[0];
						}
					}
				}
			}
			// Passes the result to the controller even when it is null, so the view and the
			// controller agree on the row.
			if(infoPanelController != null)
			{
				infoPanelController.currentDataRow = currentDataRow;
			}
		}

		/// <summary>
		/// The order matters. InitializeChartInformation places panelChartInformation, whose bottom
		/// sets the Top of the buttons and filters. SetButtonsBounds(0) then replaces the button
		/// position set by InitializeButtons. InitializeGroupHeadings sits below the filter panel
		/// that InitializeFilters places. The status bar is set last, after the combo box has
		/// chosen a row.
		/// </summary>
		public override void InitializePanel(int paneltoolbarheight)
		{
			panelToolBarHeight = paneltoolbarheight;

			this.InitializeData();
			this.InitializeChartInformation();
			this.InitializePicture();
			this.InitializeButtons();
			this.SetButtonsBounds(0);
			this.InitializeFilters();
			if (infoPanelController != null)
			{
				infoPanelController.LoadComboBox(this.comboBox);
			}
			this.InitializeGroupHeadings();
			if(infoPanelController != null)
			{
				infoPanelController.SetStatusBar();
			}
		}

		public override void InitializeChartInformation()
		{
			// The information panel starts just below the toolbar and, at first, is as tall as the
			// whole panel; SetChartInformationBounds shrinks it later.
			panelChartInformation.Location = new Point (2,panelToolBarHeight + heightMargin);
			panelChartInformation.Size = new Size (this.Width - widthMargin * 2, this.Height);
			this.InitializeChartTitle();
			this.InitializeInformationLabel();
			this.InitializeInformationData();
			panelChartInformation.BringToFront();
		}

		/// <summary>
		/// The title text is read from the controller's current row, not from the view's own
		/// currentDataRow field.
		/// </summary>
		public override void InitializeChartTitle()
		{
			MyInventoryLists objMyInventoryProject = new MyInventoryLists();

			labelChartTitle.Visible = true;
			labelChartTitle.Location = new Point (widthMargin, heightMargin);
			labelChartTitle.Size = new Size (this.Width - labelChartTitle.Left - widthMargin, 23);
			if (infoPanelController != null)
			{
				if (infoPanelController.currentDataRow != null)
				{
					labelChartTitle.Text = infoPanelController.currentDataRow[objMyInventoryProject.FIELD_MYINVENTORYLISTNAME].ToString();
				}
			}
			labelChartTitle.BringToFront();

			panelLine.Visible = true;
			// A 4-pixel divider line is placed one margin below the title.
			panelLine.Location = new Point (widthMargin, labelChartTitle.Top + labelChartTitle.Height + heightMargin);
			panelLine.Size = new Size (this.Width - panelLine.Left - widthMargin , 4);
			panelLine.BringToFront();
			objMyInventoryProject = null;
		}

		public override void InitializeInformationLabel()
		{
			string strInformationTitles = "";

			labelChartInformationTitles.Visible = true;
			labelChartInformationTitles.Location = new Point (widthMargin, (panelLine.Top + panelLine.Height + heightMargin));
			// The height reaches down to the bottom of linkLabelEnlargePicture at its position at
			// call time. InitializePanel calls this before InitializePicture moves that link.
			labelChartInformationTitles.Size = new Size (140 - widthMargin, linkLabelEnlargePicture.Top + linkLabelEnlargePicture.Height - labelChartInformationTitles.Top - heightMargin);
			// The two captions line up line by line with the text built in
			// SetChartInformationDataBounds: the last-updated value first, then the notes.
			strInformationTitles = strInformationTitles + "Last Updated:  " + Environment.NewLine;
			strInformationTitles += "Notes:  ";			
			labelChartInformationTitles.Text = strInformationTitles;
			labelChartInformationTitles.BringToFront();
		}

		public override void InitializeInformationData()
		{
			labelChartInformationData.Visible = true;
			// The data label is placed one margin to the right of the caption column, at the same
			// Top, so each value sits beside its caption.
			labelChartInformationData.Location = new Point ((labelChartInformationTitles.Left + labelChartInformationTitles.Width + widthMargin), (panelLine.Top + panelLine.Height + heightMargin));
			labelChartInformationData.Size = new Size (panelLine.Width - labelChartInformationData.Left - widthMargin, this.Height - labelChartInformationData.Top);
			this.SetChartInformationDataBounds();
		}
	
		public override void InitializePicture()
		{
			MyInventoryLists objMyInventoryProject = new MyInventoryLists();
		
			if (panelDesignImage != null)
			{
				panelDesignImage.Visible = true;
				// This first position is temporary; the panel is moved to the right edge further
				// down in this method.
				panelDesignImage.Location = new Point (633, panelToolBarHeight);
				panelDesignImage.Size = new Size (144,113);
			}
			pictureBoxDesignImage.Visible = true;

			if(currentDataRow != null)
			{
				// A DBNull column value gives an empty string from ToString, so an empty image
				// column falls to the else branch and clears the picture.
				if (currentDataRow[objMyInventoryProject.FIELD_MYINVENTORYLISTEMBEDDEDIMAGE].ToString() != null)
				{
					if (currentDataRow[objMyInventoryProject.FIELD_MYINVENTORYLISTEMBEDDEDIMAGE].ToString() != "")
					{
						CommonFormFunctions objCommonForm = new CommonFormFunctions();
						pictureBoxDesignImage.Image = objCommonForm.GetDecodedImage(currentDataRow[objMyInventoryProject.FIELD_MYINVENTORYLISTEMBEDDEDIMAGE].ToString());
						objCommonForm = null;
					}
					else
					{
						pictureBoxDesignImage.Image = null;
					}
				}
			}
			if (pictureBoxDesignImage.Image != null)
			{
				// Only the picture box is resized, and only when the image is taller than the box.
				// Example: a 100x80 box with a 300x160 image gives a ratio of 0.5 and a width of
				// 150. Because 150 is more than 100, the box height becomes 160*100/300 = 53 and
				// the width stays 100. A 120x160 image would instead keep the height and set the
				// width to 60.
				if (pictureBoxDesignImage.Image.Height > pictureBoxDesignImage.Height)
				{
					//PROCESS:  image is too tall...resize accordingly
					decimal decBoxHeight = (decimal)pictureBoxDesignImage.Height;
					decimal decImageHeight = (decimal)pictureBoxDesignImage.Image.Height;
					decimal decRatio = decBoxHeight / decImageHeight;
					int intWidth = Convert.ToInt32((decimal)pictureBoxDesignImage.Image.Width * decRatio);

					if (intWidth > pictureBoxDesignImage.Width)
					{
						//PROCESS:  image is still too long...resize accordingly
						decimal decBoxWidth = (decimal)pictureBoxDesignImage.Width;
						decimal decImageWidth = (decimal)pictureBoxDesignImage.Image.Width;
						decimal decWidthRatio = decBoxWidth / decImageWidth;
						pictureBoxDesignImage.Height = Convert.ToInt32((decimal)pictureBoxDesignImage.Image.Height * decWidthRatio);
					}
					else
					{
						pictureBoxDesignImage.Width = Convert.ToInt32((decimal)pictureBoxDesignImage.Image.Width * decRatio);
					}
				}
			}
			if (panelDesignImage != null)
			{
				// The picture panel is anchored to the right edge, two margins in, and the picture
				// box is centered inside it on both axes.
				panelDesignImage.Location = new Point (this.Width - panelDesignImage.Width - widthMargin * 2 , heightMargin);
				pictureBoxDesignImage.Left = (panelDesignImage.Width - pictureBoxDesignImage.Width)/2;
				pictureBoxDesignImage.Top = (panelDesignImage.Height - pictureBoxDesignImage.Height)/2;

				panelDesignImage.BringToFront();
				pictureBoxDesignImage.BringToFront();

				panelDesignImage.Refresh();
			}
			// Puts the enlarge link under the picture panel. InitializeInformationLabel later uses
			// that link's position.
			this.SetPictureBounds();
			objMyInventoryProject = null;
		}

		public override void InitializeFilters()
		{
			panelFilteringObjects.Location = new Point (2, panelChartInformation.Top + panelChartInformation.Height + heightMargin);
			// The filter panel takes about half the width; SetFiltersBounds later widens it up to
			// the left edge of the buttons panel.
			panelFilteringObjects.Size = new Size ((this.Width - widthMargin)/2, 40);

			labelComboBox.Size = new Size (100, 23);
			// This centers the label roughly in the 40-pixel panel: 40/2 - 23/3 = 13.
			labelComboBox.Location = new Point (2, panelFilteringObjects.Height / 2 - labelComboBox.Height/3);
			labelComboBox.Text = "Inventory List:";
			labelComboBox.Visible = true;
			comboBox.Location = new Point(labelComboBox.Left + labelComboBox.Width, heightMargin);
			comboBox.Size = new Size(panelFilteringObjects.Width - comboBox.Left, 23);
			comboBox.Visible = true;
			comboBox.BringToFront();			
			panelFilteringObjects.Visible = true;
		}

		public override void InitializeButtons()
		{
			panelButtons.Location = new Point (panelFilteringObjects.Left + panelFilteringObjects.Width + widthMargin, panelChartInformation.Top + panelChartInformation.Height + heightMargin);
			panelButtons.Size = new Size ((this.Width - widthMargin * 2)/2, 40);

			// Buttons are placed right to left: Delete against the right edge, then Edit and Add
			// each one margin further left.
			buttonDelete.Location = new Point (panelButtons.Width - widthMargin * 2 - buttonDelete.Width, heightMargin);
			buttonEdit.Location = new Point(buttonDelete.Left - widthMargin - buttonEdit.Width, heightMargin);
			buttonAdd.Location = new Point(buttonEdit.Left - widthMargin - buttonAdd.Width, heightMargin);

			buttonAdd.Visible = true;
			buttonEdit.Visible = true;
			buttonDelete.Visible = true;
			this.EnableEditButtons();
			panelButtons.BringToFront();
		}

		/// <summary>
		/// Every size here is zero, so the heading panels take no space; the spacer and match
		/// panels are still chained left to right after panelSource.
		/// </summary>
		public override void InitializeGroupHeadings()
		{
			int intHeight = 0;
			int intMatchWidth = 0;
			int intNotesWidth = 0;

			panelGroupColumnHeadings.Location = new Point (2, panelFilteringObjects.Top + panelFilteringObjects.Height + heightMargin);
			panelGroupColumnHeadings.Size = new Size (0, 0);

			panelSource.Size = new Size (0, 0);
			panelSource.Location = new Point (0, 0);

			panelSpacer.Size = new Size(intNotesWidth, intHeight);
			panelSpacer.Location = new Point (panelSource.Left + panelSource.Width, heightMargin);
			panelMatch.Size = new Size(intMatchWidth, intHeight);
			panelMatch.Location = new Point (panelSpacer.Left + panelSpacer.Width, heightMargin);

			panelGroupColumnHeadings.BringToFront();
		}

		#endregion

		#region FormEvents
		public override void LoadComboBox()
		{
			MyInventoryLists objMyInventoryProject = new MyInventoryLists();
			CommonFormatFunctions objCommonFormat = new CommonFormatFunctions();
			ClearComboBox(comboBox);
			if (parentDataTable != null)
			{
				// An empty filter string returns every row, so every list in the table gets a
				// combo box entry.
				DataRow[] dataRows = parentDataTable.Select("");
				foreach(DataRow dtrRow in dataRows)
				{
					// Entries are added after FormatStringForDisplay, and later code selects
					// entries by the same formatted text.
					comboBox.Items.Add(objCommonFormat.FormatStringForDisplay(dtrRow[objMyInventoryProject.FIELD_MYINVENTORYLISTNAME].ToString()));
				}

				// The controller is pointed at the first list by name, or at an empty name when
				// the table has no rows.
				string strName = "";
				if (dataRows.Length > 0)
				{
					strName = dataRows[0][objMyInventoryProject.FIELD_MYINVENTORYLISTNAME].ToString();
				}
				if (infoPanelController != null)
				{
					infoPanelController.SetCurrentDataRow(strName);
				}
			}

			if (currentDataRow != null)
			{
				if (comboBox != null)
				{
					comboBox.SelectedItem = objCommonFormat.FormatStringForDisplay(currentDataRow[objMyInventoryProject.FIELD_MYINVENTORYLISTNAME].ToString());
					// The selection handler is called directly, so the current row, picture text
					// and links filter are set up again here.
					comboBox_SelectedIndexChanged(new object (), new EventArgs());
				}
			}
			else
			{
				// With no current row, the first entry is selected and the first table row becomes
				// current.
				if (comboBox.Items.Count > 0)
				{
					comboBox.SelectedIndex = 0;
					comboBox_SelectedIndexChanged(new object (), new EventArgs());
					if (parentDataTable != null)
					{
						currentDataRow = parentDataTable.Rows[0];
					}
				}
			}
			comboBox.Visible = true;
			objCommonFormat = null;
			objMyInventoryProject = null;
		}

		/// <summary>
		/// Finds the table row whose name matches the selected text and makes it current in both
		/// the controller and the view; currentID is parsed from that row's ID column. If no row
		/// matches, the current row and currentID stay as they were, but the links view is still
		/// filtered again with that ID.
		/// </summary>
		public override void comboBox_SelectedIndexChanged (object sender, EventArgs e)
		{
			if (comboBox.SelectedItem != null)
			{
				MyInventoryLists objMyInventoryProject = new MyInventoryLists();
				string strName = comboBox.SelectedItem.ToString().Replace("'", "''");
				DataRow dataRowFound = objMyInventoryProject.Find(currentDataTable, strName);
				DataRow[] dataRows = objMyInventoryProject.currentDataTable.Select(objMyInventoryProject.FIELD_MYINVENTORYLISTNAME + " = '" + strName + "'");
				if (dataRows.Length > 0)
				{
					if (infoPanelController != null)
					{
						infoPanelController.currentDataRow = dataRows[0];
						this.currentID = Convert.ToInt32(infoPanelController.currentDataRow[objMyInventoryProject.FIELD_MYINVENTORYLISTID].ToString());
						currentDataRow = infoPanelController.currentDataRow;
					}
				}
				objMyInventoryProject = null;
			}
			this.SetChartInformationDataBounds();
			
			if (currentLinksView != null)
			{
				// The linked projects view shows only the projects of currentID, including deleted
				// ones only when the checkbox is ticked.
				currentLinksView.ApplyFilter(currentID, checkBoxShowDeleted.Checked);
				((Control)currentLinksView).Refresh();
			}

			if (infoPanelController != null)
			{
				infoPanelController.SetStatusBar();
			}
		}

		public override void checkBoxShowDeleted_CheckedChanged (object sender, EventArgs e)
		{
			if (currentLinksView != null)
			{
				// Filters again with the same list ID, so only the show-deleted setting changes.
				currentLinksView.ApplyFilter(currentID, checkBoxShowDeleted.Checked);
			}
		}

		public override void buttonAdd_Click(object sender, EventArgs e)
		{
			if(infoPanelController != null)
			{
				// A null row with the "Add" mode opens an empty dialog; the using block disposes
				// it when the block ends, and the field is cleared at the end of the method.
				using (addEditItem = new MyInventoryListAddEditItemView(null, "Add",mdiParent, currentModule))
				{
					if (((Form)addEditItem).ShowDialog(this) == DialogResult.OK)
					{
						MyInventoryLists objMyProject = new MyInventoryLists();
						int intMyInventoryListID = 0;
						if (currentDataRow != null)
						{
							intMyInventoryListID = Convert.ToInt32(currentDataRow[objMyProject.FIELD_MYINVENTORYLISTID].ToString());
						}
						string strName = addEditItem.textBoxName.Text;						
						string strImageFileNameURL = addEditItem.labelImageFileName.Text;
						string strImageFileName = addEditItem.labelEmbeddedImage.Text;
						string strNotes = addEditItem.textBoxNotes.Text;
						// The ethical-level value is always passed as an empty string for
						// inventory lists.
						string strEthicalLevel = "";

						bool blnAddSuccessful = infoPanelController.Add(strName, strImageFileNameURL, strImageFileName, strNotes, strEthicalLevel);
						if (blnAddSuccessful)
						{
							if (currentDataTable != null)
							{
								if (currentDataTable.Rows.Count > 0)
								{
									// Takes the last row of currentDataTable as the new list,
									// relying on Add appending its row there.
									currentDataRow = currentDataTable.Rows[currentDataTable.Rows.Count - 1];
								}
							}
							if (comboBox != null)
							{
								// The dialog's raw name text is added and selected, then the
								// selection handler runs to load that row and filter the links
								// view.
								comboBox.Items.Add(addEditItem.textBoxName.Text);
								comboBox.SelectedItem = addEditItem.textBoxName.Text;
								comboBox_SelectedIndexChanged(sender, e);
							}

							// After a successful add, the view redraws the information, marks
							// itself and the links view dirty, and updates menu items and buttons.
							SetChartInformationData();
							SetChartInformationDataBounds();
							this.SetDirtyFlags(true);
							this.EnableMenuItems();
							this.EnableEditButtons();
						}
						objMyProject = null;
					}
				}
			}
			addEditItem = null;
		}

		public override void buttonEdit_Click(object sender, EventArgs e)
		{
			int intIndexCount = 0;
			if (infoPanelController != null)
			{
				// The dialog is filled from the controller's current row, while the ID passed to
				// Edit below comes from the view's currentDataRow.
				using (addEditItem = new MyInventoryListAddEditItemView(infoPanelController.currentDataRow, "Edit",mdiParent, currentModule))
				{
					if (((Form)addEditItem).ShowDialog(this) == DialogResult.OK)
					{
						intIndexCount = comboBox.SelectedIndex;

						MyInventoryLists objMyProject = new MyInventoryLists();
						int intMyInventoryListID = 0;
						if (currentDataRow != null)
						{
							intMyInventoryListID = Convert.ToInt32(currentDataRow[objMyProject.FIELD_MYINVENTORYLISTID].ToString());
						}
						string strName = addEditItem.textBoxName.Text;
						string strImageFileNameURL = addEditItem.labelImageFileName.Text;
						string strImageFileName = addEditItem.labelEmbeddedImage.Text;
						string strNotes = addEditItem.textBoxNotes.Text;
						string strEthicalLevel = "";

						bool blnEditSuccessful = infoPanelController.Edit(intMyInventoryListID, strName, strImageFileNameURL, strImageFileName, strNotes, strEthicalLevel);
						if (blnEditSuccessful)
						{	
							// The two checks make sure a combo box entry is selected before its
							// text is replaced with the edited name; with no selection the index
							// is -1 and no entry changes.
							if (comboBox.SelectedIndex < comboBox.Items.Count)
							{
								if (comboBox.SelectedIndex != -1)
								{
									comboBox.Items[comboBox.SelectedIndex] = addEditItem.textBoxName.Text;
								}
							}

							SetChartInformationData();
							SetChartInformationDataBounds();
							this.SetDirtyFlags(true);
							this.EnableMenuItems();
							this.EnableEditButtons();
						}
						objMyProject = null;
					}
				}
			}
			addEditItem = null;
		}

		public override void buttonDelete_Click(object sender, EventArgs e)
		{	
			MyInventoryLists objMyInventoryProject = new MyInventoryLists();
			string comboBoxValue = "";
			if (comboBox != null)
			{
				if (comboBox.SelectedItem != null)
				{
					comboBoxValue = comboBox.SelectedItem.ToString();
				}
			}
			// The confirmation names the selected list; with no selection, the user only gets a
			// notice and nothing is deleted.
			string strMessage = "Are you sure you want to delete the " + comboBoxValue + " list and all of its projects?";
			string strMessageTitle = "Confirm Delete";
			if (comboBox != null && comboBox.SelectedItem == null)
			{
				strMessage = "Please select a list to delete.";
				strMessageTitle = "No List Selected";
				DisplayMessage(strMessage, strMessageTitle, MessageBoxButtons.OK);
			}
			else
			{
				DialogResult dlgResult = DisplayMessage(strMessage, strMessageTitle, MessageBoxButtons.YesNo);
				if (dlgResult == DialogResult.Yes)
				{	
					int intMyInventoryListID = 0;
					if (currentDataRow != null)
					{
						intMyInventoryListID = Convert.ToInt32(currentDataRow[objMyInventoryProject.FIELD_MYINVENTORYLISTID].ToString());
					}
					// The controller is given the row to delete before Delete runs.
					infoPanelController.currentDataRow = currentDataRow;
					bool blnDeleteSuccessful = false;
					if(infoPanelController != null)
					{
						blnDeleteSuccessful = infoPanelController.Delete(intMyInventoryListID);
						if (blnDeleteSuccessful)
						{
							// After removal the previous entry is selected: deleting entry 2
							// selects entry 1. Deleting entry 0 selects entry 0, which is now the
							// former second entry.
							int intIndexCount = comboBox.SelectedIndex;
							comboBox.Items.Remove(comboBox.SelectedItem.ToString());
							
							if (intIndexCount - 1 < 0)
							{
								intIndexCount = 0;
							}
							else
							{
								intIndexCount --;
							}
							
							bool blnShowDeleted = false;
							if (checkBoxShowDeleted != null)
							{
								blnShowDeleted = checkBoxShowDeleted.Checked;
							}
							if (comboBox.Items.Count > 0)
							{
								comboBox.SelectedIndex = intIndexCount;
								comboBox_SelectedIndexChanged(sender, e);
							}
							else
							{
								if (currentLinksView != null)
								{
									// When no lists remain, the links view is filtered with ID 0.
									currentLinksView.ApplyFilter(0, blnShowDeleted);
								}
							}

							SetChartInformationData();
							SetChartInformationDataBounds();
							this.SetDirtyFlags(true);
							this.EnableMenuItems();
							this.EnableEditButtons();
						}
					}
				}
			}
			objMyInventoryProject = null;
		}
		#endregion

		#region Form Control Bounds - resizing, setting, etc
		/// <summary>
		/// A change of Top alone only moves the panel; the full layout runs only when the width
		/// changes. The order is needed: SetChartInformationBounds reads the picture panel and link
		/// positions set by SetPictureBounds, and SetFiltersBounds sizes the filter panel to
		/// panelButtons.Left, which SetButtonsBounds sets.
		/// </summary>
		public override void ResizePanel(int chartWidth, int top)
		{	
			if (this.Top != top)
			{
				this.Top = top;
			}
			if (this.Width != chartWidth)
			{
				this.Width = chartWidth;
				this.SetPictureBounds();
				this.SetChartInformationBounds();
				this.SetSwatchBounds();
				this.SetGroupColumnsBounds();
				this.SetButtonsBounds(0);
				this.SetFiltersBounds();
	
				// The panel's height ends two margins below the filter panel, so the heading
				// panels start beyond it.
				this.Height = panelFilteringObjects.Top + panelFilteringObjects.Height + heightMargin + heightMargin;
				panelChartInformation.BringToFront();
				panelDesignImage.BringToFront();
				panelButtons.BringToFront();
				panelGroupColumnHeadings.BringToFront();

			}
		}

		public override void ResizePanel(int chartWidth, int top, int spacerLeft)
		{
			this.ResizePanel(chartWidth, top);
			// After the normal resize, the heading columns are placed again using the given spacer
			// offset.
			this.SetGroupColumnsBounds(spacerLeft);
		}

		public override void SetPictureBounds()
		{
			if (pictureBoxDesignImage != null)
			{
				if (pictureBoxDesignImage.Visible)
				{
					if (panelDesignImage != null)
					{
						panelDesignImage.Left = this.Width - panelDesignImage.Width - widthMargin * 2 ;
						pictureBoxDesignImage.Left = (panelDesignImage.Width - pictureBoxDesignImage.Width)/2;
						
						this.linkLabelEnlargePicture.Top = panelDesignImage.Top + panelDesignImage.Height + heightMargin;
						// Centers the link under the picture panel. Example: a 144-wide panel at
						// Left 600 and an 80-wide link give 600 + (144-80)/2 = 632.
						this.linkLabelEnlargePicture.Left = (panelDesignImage.Width - linkLabelEnlargePicture.Width)/2 + panelDesignImage.Left;
						this.linkLabelEnlargePicture.BringToFront();
						panelDesignImage.Refresh();
					}
				}
			}
		}

		public override void SetChartInformationBounds()
		{
			panelChartInformation.Top = panelDesignImage.Top;
			panelChartInformation.Width = panelDesignImage.Left - widthMargin;
			// The information panel fills the space left of the picture panel and reaches down to
			// the bottom of the enlarge link.
			panelChartInformation.Size = new Size (panelDesignImage.Left - widthMargin * 2 , linkLabelEnlargePicture.Top + linkLabelEnlargePicture.Height);
			
			labelChartTitle.Size = new Size (panelDesignImage.Left - labelChartTitle.Left - widthMargin , 23);
			labelChartTitle.BringToFront();
			
			// The data label fills what is left of the information panel to its right and below
			// it.
			labelChartInformationData.Width = panelChartInformation.Width - labelChartInformationData.Left - widthMargin * 2;
			labelChartInformationData.Height = panelChartInformation.Height - labelChartInformationData.Top - heightMargin;

			panelLine.Width = panelChartInformation.Width - widthMargin * 2 ;
			panelLine.BringToFront();
			panelChartInformation.BringToFront();
		}

		/// <summary>
		/// Builds the displayed text from currentDataRow: the last-updated value on one line, then
		/// the notes. Rows removed from the table, or rows whose deleted flag is set, show an empty
		/// title, empty text and an empty image string.
		/// </summary>
		public override void SetChartInformationDataBounds()
		{
			string strInformation = "";
			string strName = "";
			string strImage = "";
			if (currentDataRow != null)
			{
				if (currentDataRow.RowState != System.Data.DataRowState.Deleted)
				{
					MyInventoryLists objMyInventoryProject = new MyInventoryLists();
					bool blnIsDeleted = ConvertStringToBoolean(currentDataRow[objMyInventoryProject.FIELD_MYINVENTORYLISTISDELETED].ToString());
					if (!(blnIsDeleted))
					{
						CommonFormatFunctions objCommonFormat = new CommonFormatFunctions();
						strInformation = objCommonFormat.FormatStringForDisplay(currentDataRow[objMyInventoryProject.FIELD_MYINVENTORYLISTLASTUPDATED].ToString()) + Environment.NewLine;
						int intNotesLength = 140;
						string strNotes = objCommonFormat.FormatStringForDisplay(currentDataRow[objMyInventoryProject.FIELD_MYINVENTORYLISTNOTES].ToString());
						if (strNotes != null)
						{
							if(strNotes.Length > intNotesLength)
							{
								// Notes longer than 140 characters are cut at the last space at or
								// before index 140, then " ... " is added. Example: 200 characters
								// with the last such space at index 133 keep 133 characters. With
								// no space at all, the cut is at 140.
								int intLastSpace = strNotes.LastIndexOf(" ",intNotesLength);
								if(intLastSpace == -1)
								{
									intLastSpace = intNotesLength;
								}
								strNotes = strNotes.Substring(0,intLastSpace) + " ... ";
							}
							strInformation += strNotes;
						}
						strName = objCommonFormat.FormatStringForDisplay(currentDataRow[objMyInventoryProject.FIELD_MYINVENTORYLISTNAME].ToString());			
						if (currentDataRow[objMyInventoryProject.FIELD_MYINVENTORYLISTEMBEDDEDIMAGE] != null)
						{
							if (currentDataRow[objMyInventoryProject.FIELD_MYINVENTORYLISTEMBEDDEDIMAGE].ToString() != "")
							{
								strImage = currentDataRow[objMyInventoryProject.FIELD_MYINVENTORYLISTEMBEDDEDIMAGE].ToString();
							}
						}
						objCommonFormat = null;
					}
					objMyInventoryProject = null;
				}
			}
			labelChartTitle.Text = strName;
			// The name is also written to the panel's Text and its parent's Text, so the window
			// holding the panel shows the list name.
			this.Text = strName;
			if (this.Parent != null)
			{
				this.Parent.Text = strName;
			}
			labelChartInformationData.Text = strInformation;
			
			this.SetImage(strImage);
			labelChartTitle.BringToFront();
			labelChartInformationData.BringToFront();
			this.SetPictureBounds();
			this.SetStatusBar();
		}
		
	
		
		/// <summary>
		/// Only when the table holds exactly one row that is not deleted are the name, notes, date,
		/// image, file name and sort fields copied from currentDataRow into that row. In every case
		/// currentDataTable is pointed back at parentDataTable.
		/// </summary>
		public override void SetChartInformationData()
		{
			if (currentDataRow != null)
			{
				if ((currentDataRow.RowState != System.Data.DataRowState.Deleted))
				{
					MyInventoryLists objMyInventoryProject = new MyInventoryLists();
					

					if (parentDataTable != null)
					{
						if (parentDataTable.Rows.Count == 1)
						{
							if (parentDataTable.Rows[0].RowState != System.Data.DataRowState.Deleted)
							{
								DataRow currentDataRowLocal = parentDataTable.Rows[0];
								if (currentDataRow != null)
								{
									currentDataRowLocal[objMyInventoryProject.FIELD_MYINVENTORYLISTNAME] = currentDataRow[objMyInventoryProject.FIELD_MYINVENTORYLISTNAME].ToString();
									currentDataRowLocal[objMyInventoryProject.FIELD_MYINVENTORYLISTNOTES] = currentDataRow[objMyInventoryProject.FIELD_MYINVENTORYLISTNOTES];
									currentDataRowLocal[objMyInventoryProject.FIELD_MYINVENTORYLISTLASTUPDATED] = currentDataRow[objMyInventoryProject.FIELD_MYINVENTORYLISTLASTUPDATED];
									currentDataRowLocal[objMyInventoryProject.FIELD_MYINVENTORYLISTIMAGEFILENAME] = currentDataRow[objMyInventoryProject.FIELD_MYINVENTORYLISTIMAGEFILENAME];
									currentDataRowLocal[objMyInventoryProject.FIELD_MYINVENTORYLISTEMBEDDEDIMAGE] = currentDataRow[objMyInventoryProject.FIELD_MYINVENTORYLISTEMBEDDEDIMAGE].ToString();
									currentDataRowLocal[objMyInventoryProject.FIELD_MYINVENTORYLISTSORT] = currentDataRow[objMyInventoryProject.FIELD_MYINVENTORYLISTSORT].ToString();
								}
							}
						}
					}
					this.currentDataTable = parentDataTable;
					objMyInventoryProject = null;
				}
			}
		}

		public override void SetFiltersBounds()
		{
			panelFilteringObjects.Top = panelChartInformation.Top + panelChartInformation.Height + heightMargin;
			// The filter panel's width equals the buttons panel's Left, so it ends where the
			// buttons begin; SetButtonsBounds must run first.
			panelFilteringObjects.Size = new Size (panelButtons.Left, 40);
			panelFilteringObjects.BringToFront();
			panelFilteringObjects.Visible = true;

			checkBoxShowDeleted.Size = new Size (100, 40);
			checkBoxShowDeleted.Location = new Point (panelFilteringObjects.Width - checkBoxShowDeleted.Width - widthMargin , heightMargin);
			checkBoxShowDeleted.Visible = true;
			checkBoxShowDeleted.BringToFront();
			comboBox.Location = new Point(labelComboBox.Left + labelComboBox.Width, panelFilteringObjects.Height / 2 - labelComboBox.Height / 2);
			// The combo box fills the gap between its label and the show-deleted checkbox at the
			// right.
			comboBox.Size = new Size(checkBoxShowDeleted.Left - widthMargin - comboBox.Left, 23);

		}
		public override void SetGroupColumnsBounds()
		{
			// Places the headings one margin below the filter panel at full width, and assigns
			// each value only when it differs.
			if(panelGroupColumnHeadings.Top != panelFilteringObjects.Top + panelFilteringObjects.Height + heightMargin)
			{
				panelGroupColumnHeadings.Top = panelFilteringObjects.Top + panelFilteringObjects.Height + heightMargin;
			}
			if(panelGroupColumnHeadings.Width != this.Width)
			{
				panelGroupColumnHeadings.Width = this.Width;
			}
			panelGroupColumnHeadings.BringToFront();
		}
		
		public override void SetButtonsBounds(int intLeft)
		{
			// The width fits the three buttons with one margin between and around them. Example: a
			// margin of 4 and three 75-pixel buttons give 4*4 + 225 = 241. The panel is anchored
			// to the right edge.
			panelButtons.Size = new Size (widthMargin + buttonAdd.Width + widthMargin + buttonEdit.Width + widthMargin + buttonDelete.Width + widthMargin, 40);
			panelButtons.Location = new Point (this.Width - panelButtons.Width - widthMargin , panelChartInformation.Top + panelChartInformation.Height + heightMargin);

			if (buttonDelete != null)
			{
				if (buttonDelete.Visible)
				{
					// An intLeft of 0 right-aligns the buttons with one margin, and 1 does so with
					// two margins. Any other value is the x position of Add, with Edit and Delete
					// laid out to its right.
					if (intLeft == 0)
					{
						intLeft = panelButtons.Width - widthMargin - buttonDelete.Width;
						buttonDelete.Location = new Point (intLeft, 8);
						intLeft= intLeft -widthMargin - buttonEdit.Width;
						buttonEdit.Location = new Point(intLeft, 8);
						intLeft = intLeft - widthMargin - buttonAdd.Width;
						buttonAdd.Location = new Point(intLeft, 8);
					}
					else if (intLeft == 1)
					{
						intLeft = panelButtons.Width - widthMargin * 2 - buttonDelete.Width;
						buttonDelete.Location = new Point (intLeft, 8);
						intLeft= intLeft - widthMargin - buttonEdit.Width;
						buttonEdit.Location = new Point(intLeft, 8);
						intLeft = intLeft - widthMargin - buttonAdd.Width;
						buttonAdd.Location = new Point(intLeft, 8);
					}
					else
					{
						buttonAdd.Location = new Point(intLeft, 8);
						intLeft = intLeft + buttonAdd.Width + widthMargin;
						buttonEdit.Location = new Point(intLeft, 8);
						intLeft = intLeft + buttonEdit.Width + widthMargin;
						buttonDelete.Location = new Point (intLeft, 8);
					}
				}
			}
			panelButtons.BringToFront();
		}

		/// <summary>
		/// Add is always available; Edit and Delete need a current row.
		/// </summary>
		public override void EnableEditButtons()
		{
			buttonAdd.Enabled = true;
			if (currentDataRow != null)
			{
				buttonEdit.Enabled = true;
				buttonDelete.Enabled = true;
			}
			else
			{
				buttonEdit.Enabled = false;
				buttonDelete.Enabled = false;
			}
		}

		public override void ResetLastUpdated()
		{
			if (infoPanelController != null)
			{
				// The controller resets the timestamp; redrawing then shows the new last-updated
				// value.
				infoPanelController.ResetLastUpdated();
			}
			this.SetChartInformationDataBounds();
			this.Refresh();
		}
		public override void SetStatusBar(string myInventoryListName)
		{	
			if(currentForm != null)
			{
				// The count is the number of child controls in the links view. Example: "Tools - 3
				// Projects". Nothing is shown unless currentForm is set.
				string strStatusBarMessage = myInventoryListName + " - " + ((Control)currentLinksView).Controls.Count + " Projects";
				suiteStatusBar.UpdateCurrentParentPanel(strStatusBarMessage);
			}
		}
		
		public override void SetDirtyFlags(bool isdirty)
		{
			// Marks both this panel and the links view as having unsaved changes.
			this.IsDirty = true;
			if(currentLinksView != null)
			{
				currentLinksView.IsDirty = true;
			}
		}
		#endregion
	}
}
