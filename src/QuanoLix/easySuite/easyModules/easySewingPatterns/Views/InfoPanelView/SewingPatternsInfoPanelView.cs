/*
 * Builds the info panel above the sewing-patterns grid. It lays out a title, a pair of information
 * labels, a manufacturer filter combo box with a show-deleted check box, and Add, Edit and Delete
 * buttons, then repositions them when the panel is resized. InitializePanel must run first: it
 * loads the manufacturer and module-image tables, positions controls from top to bottom and gives
 * the controller the module before the combo box is filled. Choosing a manufacturer stores its ID
 * in currentID and refilters the shared grid. Add and Edit open a modal add/edit dialog and send
 * its values to the grid or to the controller, Delete removes the grid's current row, and Save
 * passes the work to the controller.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easySewingPatterns;
using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.InfoPanelController;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.AddEditItemView;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Views.InfoPanelView {
	/// <summary>
	/// Sewing-pattern version of the IInfoPanelView hooks; its controller holds the current data
	/// table, the parent table and the selected row that the handlers below read and fill.
	/// </summary>
	public class SewingPatternsInfoPanelView : IInfoPanelView {
		private const string MODULENAME = "SewingPatternsInfoPanelView.cs";

		/// <summary>
		/// The controller gets the same status bar as this view, so both write to one bar. The grid
		/// reference may be null, and the methods that use it check for that first.
		/// </summary>
		public SewingPatternsInfoPanelView(SuiteStatusBar suitestatusbar, IDatagridView currentdatagrid) : base() {
			InitializeComponent();
			suiteStatusBar = suitestatusbar;
			currentDatagridView = currentdatagrid;
			infoPanelController = new SewingPatternsInfoPanelController(suitestatusbar);
		}

		/// <summary>
		/// The manufacturer table is loaded only when no parent table is set yet, so an existing
		/// one is kept; the module's item images are reloaded on each call.
		/// InitializeCurrentDataRow runs after both tables are in place.
		/// </summary>
		public override void InitializeData() {
			Manufacturers manufacturers = null;

			if (parentDataTable == null) {
				manufacturers = new Manufacturers();
				parentDataTable = manufacturers.LoadByModule(currentModuleID);
				manufacturers = null;
			}

			ModuleItemImages moduleItemImages = new ModuleItemImages();
			moduleItemImagesDataTable = moduleItemImages.LoadByModule(currentModule.currentModuleID);
			moduleItemImages = null;

			InitializeCurrentDataRow();
		}

		/// <summary>
		/// Order matters, because each step places its panel relative to one placed earlier: chart
		/// information first, then the button and filter strips below it, then group headings under
		/// the filters. The combo box is filled only after the controller receives currentModule,
		/// and the status bar is refreshed last.
		/// </summary>
		public override void InitializePanel(int paneltoolbarheight) {
			panelToolBarHeight = paneltoolbarheight;
			InitializeData();
			InitializeChartInformation();
			InitializePicture();
			InitializeButtons();
			// Replaces the provisional position set by InitializeButtons and right-aligns the
			// button strip under the chart information panel.
			SetButtonsBounds(0);
			InitializeFilters();

			if (infoPanelController != null) {
				infoPanelController.currentModule = currentModule;
				infoPanelController.LoadComboBox(this.comboBox);
			}

			InitializeGroupHeadings();

			if (infoPanelController != null) {
				infoPanelController.SetStatusBar();
			}
		}

		/// <summary>
		/// Places the panel below the toolbar, at panelToolBarHeight plus heightMargin, with a
		/// margin on each side. Title, label and data are then set up in that order, because each
		/// child takes its position from the one above it.
		/// </summary>
		public override void InitializeChartInformation() {
			panelChartInformation.Location = new Point(2, panelToolBarHeight + heightMargin);
			panelChartInformation.Size = new Size(this.Width - (widthMargin * 2), this.Height);
			InitializeChartTitle();
			InitializeInformationLabel();
			InitializeInformationData();
			panelChartInformation.BringToFront();
		}

		/// <summary>
		/// Shows the selected row's sewing-pattern name when the controller has a row. During
		/// InitializePanel this text is soon overwritten, because InitializeInformationData calls
		/// SetChartInformationDataBounds, which sets the category name.
		/// </summary>
		public override void InitializeChartTitle() {
			SewingPatterns sewingpatterns = new SewingPatterns();
			labelChartTitle.Visible = true;
			labelChartTitle.Location = new Point(widthMargin, heightMargin);
			labelChartTitle.Size = new Size(this.Width - (labelChartTitle.Left + widthMargin), 23);

			if (infoPanelController != null) {
				if (infoPanelController.currentDataRow != null) {
					labelChartTitle.Text = infoPanelController.currentDataRow[sewingpatterns.FIELD_SEWINGPATTERNNAME].ToString();
				}
			}

			labelChartTitle.BringToFront();
			panelLine.Visible = true;
			// The line sits one margin under the title's bottom edge; for example, a margin of 5
			// puts the title at top 5, and 5 + 23 + 5 gives a line top of 33.
			panelLine.Location = new Point(widthMargin, labelChartTitle.Top + labelChartTitle.Height + heightMargin);
			panelLine.Size = new Size(this.Width - panelLine.Left - widthMargin, 4);
			panelLine.BringToFront();
			sewingpatterns = null;
		}

		/// <summary>
		/// Left-hand titles column, fixed at 140 pixels less one margin, running from under the
		/// line to the panel bottom less a margin; its text starts empty.
		/// </summary>
		public override void InitializeInformationLabel() {
			string labeltext;
			int width = 140;

			labeltext = "";
			labelChartInformationTitles.Visible = true;
			labelChartInformationTitles.Location = new Point(widthMargin, panelLine.Top + panelLine.Height + heightMargin);
			labelChartInformationTitles.Size = new Size(width - widthMargin, this.Height - labelChartInformationTitles.Top - heightMargin);
			labelChartInformationTitles.Text = labeltext;
			labelChartInformationTitles.BringToFront();
		}

		/// <summary>
		/// The data column starts one margin right of the titles column and uses the same top, so
		/// InitializeInformationLabel must run first.
		/// </summary>
		public override void InitializeInformationData() {
			labelChartInformationData.Visible = true;
			labelChartInformationData.Location = new System.Drawing.Point(labelChartInformationTitles.Left + labelChartInformationTitles.Width + widthMargin, panelLine.Top + panelLine.Height + heightMargin);
			labelChartInformationData.Size = new System.Drawing.Size(panelLine.Width - labelChartInformationData.Left - widthMargin, this.Height - labelChartInformationData.Top);
			SetChartInformationDataBounds();
		}

		/// <summary>
		/// No design image is used here; with panelDesignImage null, SetPictureBounds skips
		/// repositioning.
		/// </summary>
		public override void InitializePicture() {
			panelDesignImage = null;
		}

		/// <summary>
		/// Filter strip, 40 pixels high, one margin below the chart information panel. The combo
		/// box gets zero size here; SetFiltersBounds, called on resize, places it right of the
		/// label and widens it up to the check box.
		/// </summary>
		public override void InitializeFilters() {
			panelFilteringObjects.Location = new System.Drawing.Point(2, panelChartInformation.Top + panelChartInformation.Height + heightMargin);
			panelFilteringObjects.Size = new System.Drawing.Size(this.Width - widthMargin, 40);
			labelComboBox.Size = new System.Drawing.Size(100, 23);
			// Half the strip height minus a third of the label height, with integer division: 20 -
			// 7 = 13.
			labelComboBox.Location = new System.Drawing.Point(2, (panelFilteringObjects.Height / 2) - (labelComboBox.Height / 3));
			labelComboBox.Text = "Manufacturer:";
			labelComboBox.Visible = true;
			this.comboBox.Location = new System.Drawing.Point(0, 0);
			this.comboBox.Size = new System.Drawing.Size(0, 0);
			this.comboBox.Visible = true;
			panelFilteringObjects.Visible = true;
		}

		/// <summary>
		/// Provisional layout: the strip takes half the usable width right of the filter strip, and
		/// the buttons are placed right to left from Delete, one margin apart. EnableEditButtons
		/// then decides which buttons accept clicks.
		/// </summary>
		public override void InitializeButtons() {
			panelButtons.Location = new Point(panelFilteringObjects.Left + panelFilteringObjects.Width + widthMargin, panelChartInformation.Top + panelChartInformation.Height + heightMargin);
			panelButtons.Size = new Size((this.Width - (widthMargin * 2)) / 2, 40);
			buttonDelete.Location = new Point(panelButtons.Width - (widthMargin * 2) - buttonDelete.Width, heightMargin);
			buttonEdit.Location = new Point(buttonDelete.Left - widthMargin - buttonEdit.Width, heightMargin);
			buttonAdd.Location = new Point(buttonEdit.Left - widthMargin - buttonAdd.Width, heightMargin);

			buttonAdd.Visible = true;
			buttonEdit.Visible = true;
			buttonDelete.Visible = true;
			EnableEditButtons();
			panelButtons.BringToFront();
		}

		/// <summary>
		/// The group headings are collapsed to zero size. The spacer and match panels are chained
		/// so each starts where the previous one ends, all at zero width and height.
		/// SetGroupColumnsBounds later keeps the heading panel under the filters.
		/// </summary>
		public override void InitializeGroupHeadings() {
			int height = 0;
			int matchwidth = 0;
			int spacerwidth = 0;
			panelGroupColumnHeadings.Location = new System.Drawing.Point(2, panelFilteringObjects.Top + panelFilteringObjects.Height + heightMargin);
			panelGroupColumnHeadings.Size = new System.Drawing.Size(0, 0);
			panelSource.Size = new Size(0, 0);
			panelSource.Location = new Point(0, 0);
			panelSpacer.Size = new System.Drawing.Size(spacerwidth, height);
			panelSpacer.Location = new System.Drawing.Point(panelSource.Left + panelSource.Width, heightMargin);
			panelMatch.Size = new Size(matchwidth, height);
			panelMatch.Location = new Point(panelSpacer.Left + panelSpacer.Width, heightMargin);
			panelGroupColumnHeadings.BringToFront();
		}

		/// <summary>
		/// If the controller has no data or parent table, it takes this view's table, or the grid's
		/// when that is null too, so the first selection works before the controller has tables.
		/// The chosen name is looked up in the parent table, and a match becomes the controller's
		/// current row while its manufacturer ID becomes currentID. With no selection or no match,
		/// currentID keeps its previous value and the grid is still refiltered with it.
		/// </summary>
		public override void comboBox_SelectedIndexChanged(object sender, System.EventArgs e) {
			Manufacturers manufacturers = null;
			string searchtext;
			DataRow datarow = null;

			if (this.comboBox.SelectedItem != null) {
				manufacturers = new Manufacturers();
				searchtext = comboBox.SelectedItem.ToString().Replace("'", "''");

				if (infoPanelController != null) {
					datarow = null;

					if (infoPanelController.currentDataTable == null) {
						if (currentDataTable == null) {
							if (currentDatagridView != null) {
								currentDataTable = currentDatagridView.dataTable;
							}
						}
						infoPanelController.currentDataTable = currentDataTable;
					}

					if (infoPanelController.parentDataTable == null) {
						if (parentDataTable == null) {
							if (currentDatagridView != null) {
								parentDataTable = currentDatagridView.parentDataTable;
							}
						}
						infoPanelController.parentDataTable = parentDataTable;
					}

					if (infoPanelController.parentDataTable != null) {
						datarow = manufacturers.Find(infoPanelController.parentDataTable, this.comboBox.SelectedItem.ToString());
					}

					if (datarow != null) {
						infoPanelController.currentDataRow = datarow;

						if (infoPanelController.currentDataRow != null) {
							// The cell is read through ToString, so an empty or non-numeric ID
							// makes Convert.ToInt32 throw a FormatException.
							currentID = Convert.ToInt32(infoPanelController.currentDataRow[manufacturers.FIELD_MANUFACTURERID].ToString());
						}
					}
				}

				manufacturers = null;
			}

			// Resets the title and caption texts and refreshes the status bar before filtering.
			SetChartInformationDataBounds();

			if (currentDatagridView != null) {
				// Filters by the current manufacturer and by whether deleted rows should be shown.
				currentDatagridView.ApplyFilter(this.currentID, checkBoxShowDeleted.Checked);
				currentDatagridView.Refresh();
			}

			if (infoPanelController != null) {
				infoPanelController.SetStatusBar();
			}
		}

		/// <summary>
		/// Reapplies the same filter when the check box changes; unlike the combo box handler, it
		/// neither refreshes the grid nor updates the status bar.
		/// </summary>
		public override void checkBoxShowDeleted_CheckedChanged(System.Object sender, System.EventArgs e) {
			if (currentDatagridView != null) {
				currentDatagridView.ApplyFilter(currentID, checkBoxShowDeleted.Checked);
			}
		}

		/// <summary>
		/// Nothing happens on image paging here; both handlers are virtual, so a derived class can
		/// replace them.
		/// </summary>
		public virtual void buttonPrevImage_Click(System.Object sender, System.EventArgs e) {

		}

		public virtual void buttonNextImage_Click(System.Object sender, System.EventArgs e) {

		}

		/// <summary>
		/// Opens the dialog in Add mode with ID 0 and no row, giving it the shared image table and
		/// currentID as the default parent. On OK, the dialog's image table replaces this view's,
		/// and the controller maps manufacturer and rating names to IDs, using 0 when nothing is
		/// selected. The text fields go straight to the grid's AddRow with -1 in the ID position;
		/// unlike Edit, they are not passed through FormatStringForSave and the controller's Edit
		/// is not called.
		/// </summary>
		public override void buttonAdd_Click(System.Object sender, System.EventArgs e) {
			SewingPatterns sewingpatterns = null;
			int manufacturerid;
			int ratingid;
			string number;
			string name;
			string description;
			string imagefilename;
			string embeddedimagefilename;

			if (infoPanelController != null) {
				addEditItem = new SewingPatternAddEditItemView(null, "Add", 0, mdiParent, currentModule);

				// The using block disposes the dialog when the block ends, whether or not OK was
				// chosen.
				using (IAddEditItemView iaddedititem = addEditItem) {
					addEditItem.moduleItemImagesDataTable = moduleItemImagesDataTable;
					addEditItem.currentParentID = currentID;

					if (addEditItem.ShowDialog(this) == DialogResult.OK) {
						sewingpatterns = new SewingPatterns();
						moduleItemImagesDataTable = addEditItem.moduleItemImagesDataTable;
						manufacturerid = 0;

						if (addEditItem.comboBoxSewingPatternManufacturer.SelectedItem != null) {
							manufacturerid = infoPanelController.GetManufacturerID(addEditItem.comboBoxSewingPatternManufacturer.SelectedItem.ToString());
						}

						ratingid = 0;

						if (addEditItem.comboBoxSewingPatternRating.SelectedItem != null) {
							ratingid = infoPanelController.GetRatingID(addEditItem.comboBoxSewingPatternRating.SelectedItem.ToString());
						}

						if (currentDatagridView != null) {
							number = "";
							name = "";
							description = "";
							imagefilename = "";
							embeddedimagefilename = "";

							if (addEditItem != null) {
								if (addEditItem.textBoxNumber != null) {
									number = addEditItem.textBoxNumber.Text;
								}

								if (addEditItem.textBoxName != null) {
									name = addEditItem.textBoxName.Text;
								}

								if (addEditItem.textBoxDescription != null) {
									description = addEditItem.textBoxDescription.Text;
								}

								if (addEditItem.labelImageFileName != null) {
									imagefilename = addEditItem.labelImageFileName.Text;
								}

								if (addEditItem.labelEmbeddedImage != null) {
									embeddedimagefilename = addEditItem.labelEmbeddedImage.Text;
								}
							}

							currentDatagridView.AddRow(-1, manufacturerid, number, name, description, ratingid,
									imagefilename, embeddedimagefilename);

							currentDatagridView.EnableMenuItems();
						}

						// Dirty flags and button states change only after OK.
						SetDirtyFlags(true);
						EnableEditButtons();
						sewingpatterns = null;
					}
				}
			}

			addEditItem = null;
		}

		/// <summary>
		/// Opens the dialog in Edit mode on the grid's current row, keyed by its sewing-pattern ID,
		/// and does nothing when there is no grid or no current row. On OK, number, name and
		/// description go through FormatStringForSave, names are mapped to IDs, and the
		/// controller's Edit updates its data table; if the controller has no table, it first takes
		/// the grid's.
		/// </summary>
		public override void buttonEdit_Click(System.Object sender, System.EventArgs e) {
			SewingPatterns sewingpatterns = new SewingPatterns();
			CommonFormatFunctions commonformatfunctions = new CommonFormatFunctions();
			int sewingpatternid;
			string sewingpatternnumber;
			string sewingpatternname;
			int manufacturerid;
			int ratingid;
			string imagefilename;
			string embeddedimagefilename;
			string description;
			bool success;

			if (currentDatagridView != null) {
				if (currentDatagridView.CurrentDataRow != null) {
					addEditItem = new SewingPatternAddEditItemView(currentDatagridView.CurrentDataRow, "Edit",
						Convert.ToInt32(currentDatagridView.CurrentDataRow[sewingpatterns.FIELD_SEWINGPATTERNID].ToString()), mdiParent, currentModule);

					using (IAddEditItemView iaddedititem = addEditItem) {
						addEditItem.moduleItemImagesDataTable = moduleItemImagesDataTable;
						addEditItem.currentParentID = currentID;

						if (addEditItem.ShowDialog(this) == DialogResult.OK) {
							moduleItemImagesDataTable = addEditItem.moduleItemImagesDataTable;
							sewingpatternid = Convert.ToInt32(currentDatagridView.CurrentDataRow[sewingpatterns.FIELD_SEWINGPATTERNID].ToString());
							sewingpatternnumber = commonformatfunctions.FormatStringForSave(addEditItem.textBoxNumber.Text);
							sewingpatternname = commonformatfunctions.FormatStringForSave(addEditItem.textBoxName.Text);
							manufacturerid = 0;

							if (addEditItem.comboBoxSewingPatternManufacturer.SelectedItem != null) {
								manufacturerid = infoPanelController.GetManufacturerID(addEditItem.comboBoxSewingPatternManufacturer.SelectedItem.ToString());
							}

							ratingid = 0;

							if (addEditItem.comboBoxSewingPatternRating.SelectedItem != null) {
								ratingid = infoPanelController.GetRatingID(addEditItem.comboBoxSewingPatternRating.SelectedItem.ToString());
							}

							imagefilename = addEditItem.labelImageFileName.Text;
							embeddedimagefilename = addEditItem.labelEmbeddedImage.Text;
							description = commonformatfunctions.FormatStringForSave(addEditItem.textBoxDescription.Text);
							success = false;

							if (infoPanelController != null) {
								if (infoPanelController.currentDataTable == null) {
									infoPanelController.currentDataTable = currentDatagridView.dataTable;
								}

								success = infoPanelController.Edit(sewingpatternid, sewingpatternnumber, sewingpatternname, manufacturerid, ratingid, description);
							}

							if (success) {
								// Only after a successful edit does the grid take the controller's
								// table, so failed edits leave the grid and the dirty flags
								// unchanged.
								currentDatagridView.dataTable = infoPanelController.currentDataTable;
								SetChartInformationData();
								SetChartInformationDataBounds();
								SetDirtyFlags(true);

								if (currentDatagridView != null) {
									currentDatagridView.EnableMenuItems();
								}

								EnableEditButtons();
							}
						}
					}
				}
			}

			sewingpatterns = null;
			commonformatfunctions = null;
			addEditItem = null;
		}

		/// <summary>
		/// Asks Yes/No, using the grid's delete message when a grid exists and a fixed text
		/// otherwise. On Yes, when both the grid and the controller exist, the grid's current row
		/// is removed, then the info, dirty flags, menu items and button states are updated.
		/// </summary>
		public override void buttonDelete_Click(System.Object sender, System.EventArgs e) {
			SewingPatterns sewingpatterns = new SewingPatterns();
			CommonFormFunctions commonformfunctions = new CommonFormFunctions();
			string message = "Are you sure you want to delete this sewingPattern?";
			string caption;
			DialogResult dialogresults;
			int parentid;
			int sewingpatternid;

			if (currentDatagridView != null) {
				message = currentDatagridView.GetDeleteMessage();
			}

			caption = "Confirm Delete";

			dialogresults = commonformfunctions.MsgBox(null, message, caption, MessageBoxButtons.YesNo);

			if (dialogresults == DialogResult.Yes) {
				parentid = 0;
				sewingpatternid = 0;

				if (currentDatagridView != null) {
					parentid = currentDatagridView.CurrentParentID;

					if (currentDatagridView.CurrentDataRow != null) {
						sewingpatternid = Convert.ToInt32(currentDatagridView.CurrentDataRow[sewingpatterns.FIELD_SEWINGPATTERNID].ToString());
					}

					if (infoPanelController != null) {
						if (currentDatagridView != null) {
							currentDatagridView.DeleteRow();
							SetChartInformationData();
							SetDirtyFlags(true);
							currentDatagridView.EnableMenuItems();
							EnableEditButtons();
						}
					}
				}
			}

			sewingpatterns = null;
			commonformfunctions = null;
		}

		/// <summary>
		/// The panel moves when top changes, but the full relayout runs only when the width
		/// changes. Order matters: chart bounds come before buttons, and buttons before filters,
		/// since SetFiltersBounds sizes the filter strip up to panelButtons.Left.
		/// </summary>
		public override void ResizePanel(int chartWidth, int top) {
			if (this.Top != top) {
				this.Top = top;
			}

			if (this.Width != chartWidth) {
				this.Width = chartWidth;
				SetPictureBounds();
				SetChartInformationBounds();
				SetSwatchBounds();
				SetGroupColumnsBounds();
				SetButtonsBounds(0);
				SetFiltersBounds();
				// Height ends two margins below the filter strip; for example, top 100, height 40
				// and margin 5 give 150.
				this.Height = panelFilteringObjects.Top + panelFilteringObjects.Height + heightMargin + heightMargin;
				panelChartInformation.BringToFront();
				panelButtons.BringToFront();
			}
		}

		/// <summary>
		/// Runs the two-argument relayout first, then the SetGroupColumnsBounds overload that takes
		/// the spacer's left edge.
		/// </summary>
		public override void ResizePanel(int chartWidth, int top, int spacerLeft) {
			ResizePanel(chartWidth, top);
			SetGroupColumnsBounds(spacerLeft);
		}

		/// <summary>
		/// Works only when the picture box is visible and the image panel exists; the panel is
		/// right-aligned and the picture centred in it, so panel width 200 and picture width 160
		/// give a picture left of 20.
		/// </summary>
		public override void SetPictureBounds() {
			if (pictureBoxDesignImage != null) {
				if (pictureBoxDesignImage.Visible) {
					if (panelDesignImage != null) {
						panelDesignImage.Left = this.Width - panelDesignImage.Width - (widthMargin * 2);
						pictureBoxDesignImage.Left = (panelDesignImage.Width - pictureBoxDesignImage.Width) / 2;
						panelDesignImage.Refresh();
					}
				}
			}
		}

		/// <summary>
		/// Pins the chart panel to top 0 and stretches the title, the data label and the line to
		/// the new width; the data label keeps its left edge.
		/// </summary>
		public override void SetChartInformationBounds() {
			panelChartInformation.Top = 0;
			panelChartInformation.Width = this.Width - widthMargin;
			labelChartTitle.Size = new Size(this.Width - (labelChartTitle.Left + widthMargin), 23);
			labelChartTitle.BringToFront();
			labelChartInformationData.Width = (panelChartInformation.Width - labelChartInformationData.Left - (widthMargin * 2));
			panelLine.Width = panelChartInformation.Width - (widthMargin * 2);
			panelLine.BringToFront();
			panelChartInformation.BringToFront();
		}

		/// <summary>
		/// Sets texts, not sizes: the title, this panel's Text and any parent's Text become
		/// CATEGORYNAME_SEWINGPATTERNS, the data label is cleared, and the status bar is refreshed.
		/// </summary>
		public override void SetChartInformationDataBounds() {
			string labeltext;

			labeltext = "";
			labelChartTitle.Text = CATEGORYNAME_SEWINGPATTERNS;
			this.Text = CATEGORYNAME_SEWINGPATTERNS;

			if (this.Parent != null) {
				this.Parent.Text = CATEGORYNAME_SEWINGPATTERNS;
			}

			labelChartInformationData.Text = labeltext;
			labelChartTitle.BringToFront();
			labelChartInformationData.BringToFront();

			if (infoPanelController != null) {
				infoPanelController.SetStatusBar();
			}
		}

		/// <summary>
		/// Empty, so the calls from Edit and Delete change no labels here.
		/// </summary>
		public override void SetChartInformationData() {

		}

		/// <summary>
		/// Fills the width left of the button strip, so SetButtonsBounds must run first. For
		/// example, with the label at 2 and 100 wide, the check box at left 400 and a margin of 5,
		/// the combo box gets left 102 and width 293.
		/// </summary>
		public override void SetFiltersBounds() {
			panelFilteringObjects.Top = panelChartInformation.Top + panelChartInformation.Height + heightMargin;
			panelFilteringObjects.Size = new Size(panelButtons.Left - widthMargin, 40);
			panelFilteringObjects.BringToFront();
			panelFilteringObjects.Visible = true;
			checkBoxShowDeleted.Size = new Size(100, 40);
			checkBoxShowDeleted.Location = new Point(panelFilteringObjects.Width - checkBoxShowDeleted.Width - widthMargin, heightMargin);
			checkBoxShowDeleted.Visible = true;
			checkBoxShowDeleted.BringToFront();
			// The combo box top is 20 - 23/2 = 9, slightly above the label's 13, which uses a
			// third of the label height instead of a half.
			comboBox.Location = new Point(labelComboBox.Left + labelComboBox.Width, (panelFilteringObjects.Height / 2) - (labelComboBox.Height / 2));
			comboBox.Size = new Size(checkBoxShowDeleted.Left - widthMargin - comboBox.Left, 23);
		}

		/// <summary>
		/// Keeps the heading panel just below the filter strip and as wide as the panel, setting
		/// Top and Width only when they differ.
		/// </summary>
		public override void SetGroupColumnsBounds() {
			if (panelGroupColumnHeadings.Top != panelFilteringObjects.Top + panelFilteringObjects.Height + heightMargin) {
				panelGroupColumnHeadings.Top = panelFilteringObjects.Top + panelFilteringObjects.Height + heightMargin;
			}

			if (panelGroupColumnHeadings.Width != this.Width) {
				panelGroupColumnHeadings.Width = this.Width;
			}

			panelGroupColumnHeadings.BringToFront();
		}

		/// <summary>
		/// The strip holds the three buttons plus four margins and is right-aligned one margin in.
		/// intLeft chooses the layout: 0 right-aligns with one margin, 1 with two margins, and any
		/// other value is Add's left edge, with buttons laid out rightwards. With margin 5 and
		/// 75-wide buttons, the strip is 245 wide and 0 puts Delete at 165, Edit at 85 and Add at
		/// 5. Buttons move only when Delete is visible.
		/// </summary>
		public override void SetButtonsBounds(int intLeft) {
			panelButtons.Size = new Size(widthMargin + buttonAdd.Width + widthMargin + buttonEdit.Width + widthMargin + buttonDelete.Width + widthMargin, 40);
			panelButtons.Location = new Point((this.Width - panelButtons.Width) - widthMargin, panelChartInformation.Top + panelChartInformation.Height + heightMargin);

			if (buttonDelete != null) {
				if (buttonDelete.Visible) {
					if (intLeft == 0) {
						intLeft = panelButtons.Width - widthMargin - buttonDelete.Width;
						buttonDelete.Location = new Point(intLeft, 8);
						intLeft = intLeft - widthMargin - buttonEdit.Width;
						buttonEdit.Location = new Point(intLeft, 8);
						intLeft = intLeft - widthMargin - buttonAdd.Width;
						buttonAdd.Location = new Point(intLeft, 8);
					} else {
						if (intLeft == 1) {
							intLeft = panelButtons.Width - widthMargin * 2 - buttonDelete.Width;
							buttonDelete.Location = new Point(intLeft, 8);
							intLeft = intLeft - widthMargin - buttonEdit.Width;
							buttonEdit.Location = new Point(intLeft, 8);
							intLeft = intLeft - widthMargin - buttonAdd.Width;
							buttonAdd.Location = new Point(intLeft, 8);
						} else {
							buttonAdd.Location = new Point(intLeft, 8);
							intLeft = intLeft + buttonAdd.Width + widthMargin;
							buttonEdit.Location = new Point(intLeft, 8);
							intLeft = intLeft + buttonEdit.Width + widthMargin;
							buttonDelete.Location = new Point(intLeft, 8);
						}
					}
				}
			}
			panelButtons.BringToFront();
		}

		/// <summary>
		/// Add is always enabled; Edit and Delete are enabled only when the grid's current view has
		/// rows. With a grid but no view, their state is left as it was; with no grid, they are
		/// disabled.
		/// </summary>
		public override void EnableEditButtons() {
			buttonAdd.Enabled = true;

			if (currentDatagridView != null) {
				if (currentDatagridView.CurrentDataView != null) {
					if (currentDatagridView.CurrentDataView.Count == 0) {
						buttonEdit.Enabled = false;
						buttonDelete.Enabled = false;
					} else {
						buttonEdit.Enabled = true;
						buttonDelete.Enabled = true;
					}
				}
			} else {
				buttonEdit.Enabled = false;
				buttonDelete.Enabled = false;
			}
		}

		/// <summary>
		/// Returns false when there is no controller, otherwise the controller's result.
		/// </summary>
		public override bool Save() {
			bool success = false;

			if (infoPanelController != null) {
				success = infoPanelController.Save();
			}

			return success;
		}

		/// <summary>
		/// Writes the item name, the row count of the grid's current view (0 without one) and the
		/// word SewingPatterns, for example "Misc - 12 SewingPatterns"; nothing is written when
		/// currentForm is null.
		/// </summary>
		public override void SetStatusBar(string categoryItemName) {
			string statusText;

			if (currentForm != null) {
				statusText = categoryItemName + " - " + (currentDatagridView != null && currentDatagridView.CurrentDataView != null ? currentDatagridView.CurrentDataView.Count : 0) + " SewingPatterns";
				suiteStatusBar.UpdateCurrentParentPanel(statusText);
			}
		}

		/// <summary>
		/// Sets IsDirty to true on this panel and, when a grid exists, on the grid; Add, Edit and
		/// Delete call it after a change.
		/// </summary>
		public override void SetDirtyFlags(bool isdirty) {
			this.IsDirty = true;
			if (currentDatagridView != null) {
				currentDatagridView.IsDirty = true;
			}
		}
	}
}
