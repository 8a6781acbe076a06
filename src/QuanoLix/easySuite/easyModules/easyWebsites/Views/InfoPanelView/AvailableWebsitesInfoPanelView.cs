/*
 * Builds and maintains the side panel beside the available-websites tree: a title block, a find
 * box and a row of Add, Edit and Delete buttons, stacked so that each block's Top comes from the
 * bottom of the block above plus heightMargin. The constructor stores the tree view, status bar,
 * module and MDI parent and creates the controller before loading data; InitializePanel then lays
 * out the blocks in order. Typing in the find box moves the tree selection through the tree view's
 * controller, and the buttons open add/edit forms or remove rows through the Websites and
 * CategoryItems objects. The EnableMenuItems_ methods work out flags from the module mode, the
 * current data view and the current chart type and pass them to the module's File, Edit and Tools
 * menu utilities.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.TreeViewView;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.AddEditFormView;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.PictureView;
using QuanoLix.easySuite.easyModules.easyWebsites.Controllers.InfoPanelController;
using QuanoLix.easySuite.easyModules.easyWebsites.Controllers.TreeViewController;
using QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyWebsites.ConfigDAO;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.AddEditItemView;

namespace QuanoLix.easySuite.easyModules.easyWebsites.Views.InfoPanelView {
	/// <summary>
	/// Side panel for the available-websites tree. It lays out its own sub-panels top to bottom,
	/// handles search and add/edit/delete, and sets File, Edit and Tools menu states from the
	/// current chart.
	/// </summary>
	public class AvailableWebsitesInfoPanelView : IInfoPanelView {
		#region Variables...
		private const string MODULENAME = "AvailableWebsitesInfoPanelView.cs";

		/// <summary>
		/// Prefix of the status text built in SetStatusBar; while it holds its initial empty value,
		/// the message starts with " - ".
		/// </summary>
		private string CurrentCategoryItemDisplayName = "";
		#endregion

		#region Constructor...
		/// <summary>
		/// The collaborators and the controller must be set before InitializeData runs, because it
		/// reads infoPanelController and currentModule; if they were null there, no category ID
		/// would be looked up and items would load for category 0.
		/// </summary>
		public AvailableWebsitesInfoPanelView(ITreeViewView currenttreeview, SuiteStatusBar suitestatusbar, easyModule currentmodule, Form mdiparent) {
			currentTreeViewView = currenttreeview;
			suiteStatusBar = suitestatusbar;
			currentModule = currentmodule;
			mdiParent = mdiparent;

			infoPanelController = new AvailableWebsitesInfoPanelController(suitestatusbar, currentmodule, mdiparent);

			InitializeData();
		}
		#endregion

		#region Initialize methods...
		/// <summary>
		/// The calls run in a fixed order because each block is placed below the one before it:
		/// InitializeFilters reads panelChartInformation's final size and InitializeButtons reads
		/// panelFilteringObjects'. InitializeData runs again here but only fills tables that are
		/// still null.
		/// </summary>
		public override void InitializePanel(int paneltoolbarheight) {
			this.Top = 0;
			panelToolBarHeight = paneltoolbarheight;

			InitializeData();

			InitializeChartInformation();
			InitializePicture();
			InitializeFilters();
			InitializeButtons();
			SetButtonsBounds(0);
			InitializeExpandCollapse();
			InitializeGroupHeadings();

			if (infoPanelController != null) {
				infoPanelController.SetStatusBar();
			}
		}

		/// <summary>
		/// The title label must be sized first, since this panel's height comes from it. With the
		/// title at Top 2 and 23 high, the panel becomes 25 + heightMargin tall.
		/// </summary>
		public override void InitializeChartInformation() {
			InitializeChartTitle();

			panelChartInformation.Visible = true;
			panelChartInformation.Location = new Point(2, 2);
			panelChartInformation.Size = new Size(this.Width,
										labelChartTitle.Top + labelChartTitle.Height + heightMargin);
			panelChartInformation.BringToFront();
			panelChartInformation.Refresh();
		}

		/// <summary>
		/// Fixed at 23 pixels high and the full panel width. InitializeChartInformation reads this
		/// Top and Height right after the call.
		/// </summary>
		public override void InitializeChartTitle() {
			labelChartTitle.Visible = true;
			labelChartTitle.Location = new Point(2, 2);
			labelChartTitle.Size = new Size(this.Width, 23);
			labelChartTitle.Text = "Available Websites";
			labelChartTitle.BringToFront();
			this.Refresh();
		}

		/// <summary>
		/// This panel shows no website picture, so the image panel is only hidden.
		/// </summary>
		public override void InitializePicture() {
			panelWebsiteImage.Visible = false;
		}

		public override void InitializeFilters() {
			// Sits heightMargin below the chart information panel, so InitializeChartInformation
			// must already have set that panel's Top and Height.
			panelFilteringObjects.Location = new Point(2, panelChartInformation.Top + panelChartInformation.Height + heightMargin);

			// Only the find box is shown in the filter block; the combo label stays hidden.
			labelComboBox.Visible = false;

			labelFindBox.Location = new Point(2, heightMargin);
			labelFindBox.Text = "Find:";
			labelFindBox.Visible = true;

			// The box starts at x = 40, to the right of the "Find:" label, and stretches to
			// widthMargin short of the right edge. For example, with Width 250 and widthMargin 5
			// it is 205 wide.
			findBox.Location = new Point(40, heightMargin * 2);
			findBox.Size = new Size(this.Width - findBox.Left - widthMargin, 23);
			findBox.Visible = true;

			// The block height leaves two margins under the find box, so the button panel below
			// starts clear of it.
			panelFilteringObjects.Size = new Size(this.Width,
													findBox.Top + findBox.Height + heightMargin * 2);
			panelFilteringObjects.Visible = true;
		}

		/// <summary>
		/// Fills comboBox through the controller. InitializePanel does not call this, and it does
		/// nothing when no controller exists.
		/// </summary>
		public override void InitializeComboBox() {
			if (infoPanelController != null) {
				infoPanelController.LoadComboBox(comboBox);
			}
		}

		public override void InitializeButtons() {

			buttonAdd.Visible = true;
			buttonEdit.Visible = true;
			buttonDelete.Visible = true;

			// The buttons run left to right, each one widthMargin past the previous button's right
			// edge, so a change to one button's width shifts those after it.
			buttonAdd.Location = new Point(widthMargin, heightMargin);
			buttonEdit.Location = new Point(buttonAdd.Left + buttonAdd.Width + widthMargin, heightMargin);
			buttonDelete.Location = new Point(buttonEdit.Left + buttonEdit.Width + widthMargin, heightMargin);

			enableAddThreadButtons(true, true);

			// The button row is placed heightMargin below the filter block and sized to the
			// buttons' bottom plus two margins.
			panelButtons.Location = new Point(2,
											  panelFilteringObjects.Top + panelFilteringObjects.Height + heightMargin);
			panelButtons.Size = new Size(this.Width,
										 buttonAdd.Top + buttonAdd.Height + heightMargin * 2);
			panelButtons.BringToFront();
		}

		/// <summary>
		/// This panel shows no column headings, so that panel is kept hidden.
		/// </summary>
		public override void InitializeGroupHeadings() {
			panelGroupColumnHeadings.Visible = false;
		}

		/// <summary>
		/// Each table is loaded only while it is still null, so repeat calls from the constructor
		/// and from InitializePanel keep the first tables. When categoriesDataTable is already set
		/// or there is no controller, currentid stays 0, and an items table that is still null is
		/// then loaded for category 0.
		/// </summary>
		public override void InitializeData() {
			int currentid = 0;

			if (categoriesDataTable == null) {
				if (infoPanelController != null) {
					if (currentModule != null) {
						// The controller and this view hold the same categories table taken from
						// the module.
						infoPanelController.categoriesDataTable = currentModule.categoriesDataTable;

						categoriesDataTable = currentModule.categoriesDataTable;
					}

					// Items are always loaded for the category named "Websites", whatever combo
					// selection exists.
					currentid = infoPanelController.GetCategoryID("Websites");
				}
			}

			if (categoryItemsDataTable == null) {
				CategoryItems dCategoryItems = new CategoryItems();

				categoryItemsDataTable = dCategoryItems.LoadByCategory(currentid);
				dCategoryItems = null;
			}

			// Runs on every call, even when both tables were already loaded.
			InitializeCurrentDataRow();
		}
		#endregion

		#region Action Methods...
		/// <summary>
		/// Runs on each change of the text. Non-empty text asks the controller for the next
		/// matching node, searching from the current one. If none is found, the current node is
		/// selected again so the selection is never cleared. Empty text resets the tree view's
		/// search state so the next search starts over. Nothing happens unless the module and its
		/// modulePreference are set.
		/// </summary>
		public override void FindBox_TextChanged(object sender, EventArgs e) {
			TreeNode treenode;

			if (currentModule != null) {
				if (currentModule.modulePreference != null) {
					if (findBox.Text != "") {
						if (currentTreeViewView != null) {
							if (currentTreeViewView.treeViewController != null) {
								treenode = currentTreeViewView.treeViewController.FindNextTreeNode(currentTreeViewView.Nodes, currentTreeViewView.CurrentTreeNode, findBox.Text);
								if (treenode == null) {
									treenode = currentTreeViewView.CurrentTreeNode;
								}

								currentTreeViewView.SetCurrentTreeNode(treenode);
							}
						}
						// Focus returns to the box so later keystrokes keep building the search
						// text after the tree selection changes.
						findBox.Focus();

					} else {
						if (currentTreeViewView != null) {
							currentTreeViewView.foundTreeNodeNames = "";
							currentTreeViewView.searchLoopCount = 0;
						}
					}
				}
			}
		}

		/// <summary>
		/// Enter does an exact lookup of the typed name. Ctrl+Y and Ctrl+Z are handled by hand to
		/// repeat or remove characters in the box.
		/// </summary>
		public override void FindBox_KeyUp(object sender, KeyEventArgs e) {
			DataRow dr;
			string strMsg, strMsg1;
			string strLast, strLetter;

			if (e.KeyCode == Keys.Return) {
				if (currentTreeViewView != null) {
					if (currentTreeViewView.currentChartsTreeViewView != null) {
						// An exact row lookup by the full text. On a miss a message box reports
						// it; on a hit the tree view moves to that row.
						dr = currentTreeViewView.FindDataRow(findBox.Text);
						if (dr == null) {
							strMsg = "Not Found";
							strMsg1 = "That website does not exist.";
							infoPanelController.DisplayMessage(strMsg1, strMsg);

						} else {
							currentTreeViewView.SetCurrentRow(findBox.Text);
						}
					}
				}
				// The box is cleared after every Enter, found or not. Setting it to empty also
				// raises TextChanged, which resets the tree view's search state.
				findBox.Text = "";
				findBox.Focus();
			}

			// True when Ctrl is held at the moment of the check or was part of this key event.
			if (Control.ModifierKeys == Keys.Control || e.Control == true) {
				if (e.KeyCode == Keys.Y) { // Must only allow one character key combination.
					if (findBox.Text != "") {
						// Ctrl+Y repeats the last character, so "abc" becomes "abcc". Empty text
						// is left alone.
						strLetter = findBox.Text.Substring(findBox.Text.Length - 1, 1);
						findBox.Text = findBox.Text + strLetter;
					}
				}
				if (e.KeyCode == Keys.Z) { // Must only allow one character key combination.
					// Undo is tried first. If the text is unchanged after it, one character is cut
					// from the end, so "abc" becomes "ab".
					strLast = findBox.Text;
					findBox.Undo();
					if (findBox.Text == strLast) { // Deletes the last letter. 
						if (findBox.Text != "") {
							findBox.Text = findBox.Text.Substring(0, findBox.Text.Length - 1);
						}
					}
				}
			}
		}

		/// <summary>
		/// Acts only while the button is both enabled and visible. The form opens in Add mode with
		/// no source row.
		/// </summary>
		public override void buttonAdd_Click(object sender, EventArgs e) {
			if (buttonAdd.Enabled && buttonAdd.Visible) {
				bool bRefresh = OpenCategoryItemAddEditItemViewForm("Add", null);
			}
		}

		public override void buttonEdit_Click(object sender, EventArgs e) {
			bool bRefresh = false;

			if (buttonEdit.Enabled && buttonEdit.Visible) {
				if (currentTreeViewView != null) {
					if (currentTreeViewView.CurrentTreeNode != null) {
						// The tree node's Tag holds the DataRow being edited: a website opens in its
						// chart, as Tools > Edit Website does, whatever chart is in front and greys it.
						DataRow dataRow = (DataRow)(currentTreeViewView.CurrentTreeNode.Tag);
						// Compared in upper case, so any casing of the table name counts as a
						// website.
						if (dataRow.Table.TableName.ToUpper() == "WEBSITE" && currentModule is easyWebsite) {
							((easyWebsite)currentModule).moduleToolsMenuUtility.menuItemToolsEditWebsite.Enabled = true;
							((easyWebsite)currentModule).moduleToolsMenuUtility.menuItemToolsEditWebsite_Click(sender, e);
						} else {
							// Only this path can set bRefresh; the website path leaves it false,
							// so the menu and button refresh below is skipped there.
							bRefresh = OpenCategoryItemAddEditItemViewForm("Edit", dataRow);
						}
					}
				}
			}

			// Menus and buttons are refreshed only when the form reports a change and a datagrid
			// view exists.
			if (bRefresh) {
				if (currentDatagridView != null) {
					currentDatagridView.EnableMenuItems();

					enableEditButtons();
				}
			}
		}

		/// <summary>
		/// Asks for confirmation, deletes the row held in the selected node's Tag as a website or a
		/// category item, and on success resets the title, menus and buttons, closes the matching
		/// chart and reloads the available panel.
		/// </summary>
		public override void buttonDelete_Click(object sender, EventArgs e) {
			bool bSuccess = false;
			int currentcategoryitemid = 0;
			string currentcategoryitemdisplayname = "";
			CommonFormFunctions dc = new CommonFormFunctions();
			string strMsg = "Are you sure you want to delete this Category or Website?";
			string strTitle;
			DialogResult dMsg;
			DataRow dr = null;
			int currentid = 0;
			CategoryItems dCategoryItems;
			Websites dWebsites;
			DataTable dtCategoryItems;

			if (currentTreeViewView != null) {
				// The tree view's message replaces the default text when a tree view exists.
				strMsg = currentTreeViewView.GetDeleteMessage();
			}

			strTitle = "Confirm Delete";
			dMsg = dc.MsgBox(null, strMsg, strTitle, MessageBoxButtons.YesNo);
			if (dMsg == DialogResult.Yes) {
				setCursor(Cursors.WaitCursor, "Deleting Category or Website ... ");

				if (currentTreeViewView != null) {
					if (currentTreeViewView.CurrentTreeNode != null) {
						dr = (DataRow)(currentTreeViewView.CurrentTreeNode.Tag);
					}
				}
				if (dr != null) {
					currentid = 0;
					// The row's table name decides whether a website or a category item is deleted.
					// The name is compared in lower case, so the match ignores case.
					if (dr.Table.TableName.ToLower() == "website") {
						dWebsites = new Websites();
						// The website ID is read from the row and removed from currentDataTable.
						// Save runs whether or not Remove succeeded.
						currentid = Convert.ToInt32(dr[dWebsites.FIELD_WEBSITEID].ToString());
						bSuccess = dWebsites.Remove(currentDataTable, currentid);
						dWebsites.Save();

						// currentcategoryitemid stays 0 in both branches; that 0 and the trimmed
						// name are what CloseChart receives later.
						currentcategoryitemid = 0;
						currentcategoryitemdisplayname = dr[dWebsites.FIELD_WEBSITENAME].ToString().Trim();

						if (currentModule != null) {
							// The deleted website's form closes, as with Tools > Delete Website.
							currentModule.CloseDeletedCharts(currentid);
						}

						dWebsites = null;

					} else {
						dCategoryItems = new CategoryItems();
						// Without the ID column nothing is removed and bSuccess stays false, so
						// none of the success steps run. Removal works on a freshly loaded table,
						// not on the row's own table.
						if (dr.Table.Columns.Contains(dCategoryItems.FIELD_CATEGORYITEMID)) {
							currentid = Convert.ToInt32(dr[dCategoryItems.FIELD_CATEGORYITEMID].ToString());

							dtCategoryItems = dCategoryItems.Load();

							bSuccess = dCategoryItems.Remove(dtCategoryItems, currentid);
							dCategoryItems.Save();
						}

						currentcategoryitemid = 0;
						if (dr.Table.Columns.Contains(dCategoryItems.FIELD_CATEGORYITEMNAME)) {
							currentcategoryitemdisplayname = dr[dCategoryItems.FIELD_CATEGORYITEMNAME].ToString().Trim();
						}

						if (currentModule != null) {
							// Open charts reload their category items even when no removal took
							// place.
							currentModule.ReloadCategoryItemsInOpenCharts();
						}

						dCategoryItems = null;
					}

					setCursor(Cursors.Default, "");
				}

				if (bSuccess) {
					if (infoPanelController != null) {
						// An empty key clears the controller's current data row.
						infoPanelController.SetCurrentDataRow("");
					}

					// SetChartInformationDataBounds resets the title and calls the controller's
					// SetStatusBar.
					SetChartInformationData();
					SetChartInformationDataBounds();
					// Overwrites the caption that SetChartInformationDataBounds just set. Unlike
					// that method, this line needs Parent to be non-null.
					this.Parent.Text = "";

					if (currentTreeViewView != null) {
						currentTreeViewView.EnableMenuItems();
					}

					enableEditButtons();

					if (currentModule != null) {
						bool filter_websitechart = true;
						bool refreshbelow = true;

						// Both flags are passed as true along with ID 0 and the deleted name. The
						// available panel is reloaded only after the chart is closed.
						currentModule.CloseChart(currentcategoryitemid, currentcategoryitemdisplayname, filter_websitechart, refreshbelow);

						currentModule.ReloadAvailablePanel();
					}
				}
			}
			dc = null;
		}

		#endregion

		#region Resize Methods...
		/// <summary>
		/// Width is set first because every Set*Bounds method reads this.Width. The height is the
		/// bottom of the expand/collapse panel plus two margins; for example, Top 120, Height 30
		/// and heightMargin 4 give 158.
		/// </summary>
		public override void ResizePanel(int width, int paneltoolbarheight) {
			this.Width = width;

			SetChartInformationBounds();
			SetButtonsBounds(0);
			SetExpandCollapseBounds();
			SetFiltersBounds();

			this.Height = panelExpandCollapse.Top + panelExpandCollapse.Height + heightMargin + heightMargin;

			// Each BringToFront puts its panel above the ones before it, so panelExpandCollapse
			// ends up on top.
			panelChartInformation.BringToFront();
			panelFilteringObjects.BringToFront();
			panelButtons.BringToFront();
			panelExpandCollapse.BringToFront();
		}

		/// <summary>
		/// Same layout as the overload above, but keeps the current width and sizes the filters
		/// before the expand/collapse panel.
		/// </summary>
		public override void ResizePanel(int paneltoolbarheight) {
			SetChartInformationBounds();
			SetButtonsBounds(0);
			SetFiltersBounds();
			SetExpandCollapseBounds();

			this.Height = panelExpandCollapse.Top + panelExpandCollapse.Height + heightMargin + heightMargin;

			panelChartInformation.BringToFront();
			panelFilteringObjects.BringToFront();
			panelButtons.BringToFront();
			panelExpandCollapse.BringToFront();
		}

		/// <summary>
		/// Each property is written only when it differs from the target, so a resize that changes
		/// nothing does not reassign any bounds. The panel keeps widthMargin clear on its right.
		/// </summary>
		public override void SetChartInformationBounds() {
			int intHeight;

			if (panelChartInformation.Top != heightMargin) panelChartInformation.Top = heightMargin;
			if (panelChartInformation.Left != heightMargin) panelChartInformation.Left = heightMargin;
			if (panelChartInformation.Width != (this.Width - panelChartInformation.Left - widthMargin)) panelChartInformation.Width = this.Width - panelChartInformation.Left - widthMargin;

			if (labelChartTitle.Width != (panelChartInformation.Width - labelChartTitle.Left - widthMargin * 2)) labelChartTitle.Width = panelChartInformation.Width - labelChartTitle.Left - widthMargin * 2;
			labelChartTitle.BringToFront();

			// The divider line sits heightMargin below the title and is two widthMargins narrower
			// than the panel.
			if (panelLine.Top != (labelChartTitle.Top + labelChartTitle.Height + heightMargin)) panelLine.Top = labelChartTitle.Top + labelChartTitle.Height + heightMargin;
			if (panelLine.Width != (panelChartInformation.Width - widthMargin * 2)) panelLine.Width = panelChartInformation.Width - widthMargin * 2;
			panelLine.BringToFront();

			intHeight = GetHeightOfPanelControls(panelChartInformation);
			// The height is the total content height from GetHeightOfPanelControls plus one margin
			// above and one below.
			if (panelChartInformation.Height != heightMargin + intHeight + heightMargin) panelChartInformation.Height = heightMargin + intHeight + heightMargin;
			panelChartInformation.BringToFront();
		}

		/// <summary>
		/// Clears the information text and restores the title and captions. infoPanelController
		/// must be non-null here, since it is called without a check.
		/// </summary>
		public override void SetChartInformationDataBounds() {
			string strResult = "";

			// After a delete the title reads "Available Websites" again.
			labelChartTitle.Text = "Available Websites";
			this.Text = "Available Websites";
			if (this.Parent != null) {
				this.Parent.Text = "Available Websites";
			}

			labelChartInformationData.Text = strResult;

			labelChartTitle.BringToFront();
			labelChartInformationData.BringToFront();

			infoPanelController.SetStatusBar();
		}

		public override void SetFiltersBounds() {
			int intHeight;

			if (panelFilteringObjects.Width != (this.Width - panelFilteringObjects.Left - widthMargin)) panelFilteringObjects.Width = this.Width - panelFilteringObjects.Left - widthMargin;
			panelFilteringObjects.BringToFront();

			// The find box starts widthMargin to the right of the "Find:" label and takes
			// comboBox's current width, even though the combo label is hidden.
			if (findBox.Left != labelFindBox.Left + labelFindBox.Width + widthMargin) findBox.Left = labelFindBox.Left + labelFindBox.Width + widthMargin;
			if (findBox.Width != comboBox.Width) findBox.Width = comboBox.Width;

			intHeight = GetHeightOfPanelControls(panelFilteringObjects);
			// Same rule as the chart panel: content height plus one margin above and one below.
			if (panelFilteringObjects.Height != heightMargin + intHeight + heightMargin) panelFilteringObjects.Height = heightMargin + intHeight + heightMargin;
			findBox.BringToFront();
		}

		public override void SetButtonsBounds(int intLeft) {
			// The button row follows the filter block's current bottom plus heightMargin, so it
			// moves whenever that block changes height.
			if (panelButtons.Top != (panelFilteringObjects.Top + panelFilteringObjects.Height + heightMargin)) panelButtons.Top = panelFilteringObjects.Top + panelFilteringObjects.Height + heightMargin;
			if (panelButtons.Width != (this.Width - panelButtons.Left - widthMargin)) panelButtons.Width = this.Width - panelButtons.Left - widthMargin;

			buttonAdd.Location = new Point(heightMargin, heightMargin);
			buttonEdit.Location = new Point(buttonAdd.Left + buttonAdd.Width + widthMargin, heightMargin);
			buttonDelete.Location = new Point(buttonEdit.Left + buttonEdit.Width + widthMargin, heightMargin);

			enableAddThreadButtons(true, true);

			panelButtons.BringToFront();
		}
		#endregion

		#region Helper Methods...
		/// <summary>
		/// Add and Delete are always enabled. Edit needs a tree view with a current node, because
		/// buttonEdit_Click edits that node's row.
		/// </summary>
		public override void enableEditButtons() {
			buttonAdd.Enabled = true;
			if (currentTreeViewView == null) {
				buttonEdit.Enabled = false;

			} else if (currentTreeViewView.CurrentTreeNode == null) {
				buttonEdit.Enabled = false;

			} else {
				buttonEdit.Enabled = true;
			}
			buttonDelete.Enabled = true;
			this.Refresh();
		}

		/// <summary>
		/// Writes nothing when there is no tree view or data view, so the previous status text
		/// stays. The count comes from the data view, that is, the rows it currently shows.
		/// </summary>
		public override void SetStatusBar() {
			string strMsg;

			if (currentTreeViewView != null) {
				if (currentTreeViewView.CurrentDataView != null) {
					// For example: "Threads - 12 Websites". The name is the last combo selection
					// and is empty until one is made.
					strMsg = CurrentCategoryItemDisplayName + " - " + currentTreeViewView.CurrentDataView.Count + " Websites";
					if (suiteStatusBar != null) {
						suiteStatusBar.UpdateCurrentParentPanel(strMsg);
					}
				}
			}
		}

		/// <summary>
		/// Open follows isDirty. Print needs Pro mode, and Print All also needs a non-null Nodes
		/// collection. All other File items are always on.
		/// </summary>
		public override void EnableMenuItems_File(bool isDirty) {
			bool bAdd = true;
			bool bOpen = isDirty;
			bool bTriggerList = true;
			bool bCharts = true;
			bool bRefresh = true;
			bool bClose = true;
			bool bExit = true;
			bool bPrint = false;
			bool bPrintAll = false;

			if (currentTreeViewView != null) {
				if (currentTreeViewView.currentModule != null) {
					if (currentTreeViewView.currentModule.currentModeNumber == currentTreeViewView.mode_Pro) {
						bPrint = true;

						if (currentTreeViewView.Nodes != null) {
							bPrintAll = true;
						}
					}

					if (currentTreeViewView.currentModule.fileMenuUtility != null) {
						currentTreeViewView.currentModule.fileMenuUtility.EnableMenuItems(bAdd, bOpen, bTriggerList, bCharts, bRefresh, bClose, bExit, bPrint, bPrintAll);
					}
				}
			}
		}

		/// <summary>
		/// The findBox parameter hides the field of the same name, so the selection checks use
		/// whichever box the caller passes. Undo and Options are always off.
		/// </summary>
		public override void EnableMenuItems_Edit(TextBox findBox) {
			bool bCut = true;
			bool bCopy = true;
			bool bFind = true;
			bool bDelete = false;
			bool bSelectAll = false;
			bool bPaste = false;
			bool bUndo = false;

			bool bChartSetup = true;
			bool bSizeChart = true;
			bool bSizeAllCharts = true;
			bool bAutoSize = true;
			bool bReplaceAllThreads = true;
			bool bFindAndReplace = true;

			bool bOptions = false;

			if (findBox != null) {
				// Delete and Select All are enabled only while some text in the box is selected.
				if (findBox.SelectionLength > 0) {
					bDelete = true;
					bSelectAll = true;
				}
			}

			// Clipboard text enables Paste at once; the module's copied data rows are checked only
			// when the clipboard has no text.
			if (Clipboard.ContainsText()) {
				bPaste = true;
			} else if (currentTreeViewView != null) {
				if (currentTreeViewView.currentModule != null) {
					if (currentTreeViewView.currentModule.editMenuUtility != null) {
						if (currentTreeViewView.currentModule.editMenuUtility.clipboardDataRows != null) {
							if (currentTreeViewView.currentModule.editMenuUtility.clipboardDataRows.Length > 0) {
								bPaste = true;
							}
						}
					}
				}
			}

			if (currentTreeViewView != null) {
				if (currentTreeViewView.currentModule != null) {

					// Replace All and Find and Replace stay on only while the module reports an
					// open chart eligible for find and replace.
					if (currentTreeViewView.currentModule.findReplaceEligibleOpenCharts() == false) {
						bReplaceAllThreads = false;
						bFindAndReplace = false;
					}

					if (currentTreeViewView.currentModule.editMenuUtility != null) {
						currentTreeViewView.currentModule.editMenuUtility.EnableMenuItems(bCut, bCopy, bFind, bDelete, bSelectAll, bPaste, bUndo, bChartSetup, bSizeChart, bSizeAllCharts, bAutoSize, bReplaceAllThreads, bFindAndReplace, bOptions);
					}
				}
			}
		}

		/// <summary>
		/// The system-table items are set first. The other items start enabled and are then cut
		/// down in two passes; Stopwatch and Stitch Wizard stay on in every case.
		/// </summary>
		public override void EnableMenuItems_Tools() {
			EnableMenuItems_Tools_SystemTables();

			bool bMatchToFavorite = true;
			bool bMatchToInventory = true;
			bool bAddSelectedToInventory = true;
			bool bGetWebsiteInformation = true;
			bool bShowFavoriteThreads = true;
			bool bSearchWeb = true;
			bool bAddThreadSetToChart = true;
			bool bShowExtractedThreadSetPalette = true;
			bool bStartaStopwatch = true;
			bool bOpenInStitchWizard = true;
			bool bLookupDSTFile = true;

			if (currentTreeViewView != null) {
				if (currentTreeViewView.CurrentDataView != null) {
					// Counts the rows of the underlying table, not of the view, so rows hidden by
					// a filter still keep these items on.
					if (currentTreeViewView.CurrentDataView.Table.Rows.Count == 0) {
						bMatchToFavorite = false;
						bMatchToInventory = false;
						bAddSelectedToInventory = false;
						bGetWebsiteInformation = false;
						bShowFavoriteThreads = false;
						bSearchWeb = false;
						bAddThreadSetToChart = false;
						bShowExtractedThreadSetPalette = false;
						bLookupDSTFile = false;
					}
				}
			}

			// Without a tree view and a controller this pass is skipped and the Tools items are
			// not sent. Otherwise the chart-type rules override the empty-table result for every
			// flag except Lookup DST File. For a MatchingThread chart, for example, only Add
			// Selected To Inventory and Get Website Information come out on among these.
			if (currentTreeViewView != null && infoPanelController != null) {
				if (currentTreeViewView.CurrentChartTypeID == infoPanelController.GetChartTypeID("WebsiteChart") ||
					currentTreeViewView.CurrentChartTypeID == infoPanelController.GetChartTypeID("Favorites")) {
					bMatchToFavorite = true;
					bShowFavoriteThreads = true;

				} else {
					bMatchToFavorite = false;
					bShowFavoriteThreads = false;
				}

				// Match To Inventory also needs one of these four types. Add Selected To Inventory
				// is on for these four and for MatchingThread.
				if (currentTreeViewView.CurrentChartTypeID == infoPanelController.GetChartTypeID("AvailableThreads") ||
					currentTreeViewView.CurrentChartTypeID == infoPanelController.GetChartTypeID("Favorites") ||
					currentTreeViewView.CurrentChartTypeID == infoPanelController.GetChartTypeID("Inventory") ||
					currentTreeViewView.CurrentChartTypeID == infoPanelController.GetChartTypeID("WebsiteChart")) {
					bMatchToInventory = true;
					bAddSelectedToInventory = true;
				} else {
					bMatchToInventory = false;
					if (currentTreeViewView.CurrentChartTypeID == infoPanelController.GetChartTypeID("MatchingThread")) {
						bAddSelectedToInventory = true;
					} else {
						bAddSelectedToInventory = false;
					}
				}

				if (currentTreeViewView.CurrentChartTypeID == infoPanelController.GetChartTypeID("MatchingThread")) {
					bGetWebsiteInformation = true;
				} else {
					bGetWebsiteInformation = false;
				}

				// Search Web is off only for AvailableThreads and MatchingThread, so it comes back
				// on for an empty table of any other type.
				if (currentTreeViewView.CurrentChartTypeID == infoPanelController.GetChartTypeID("AvailableThreads") ||
					currentTreeViewView.CurrentChartTypeID == infoPanelController.GetChartTypeID("MatchingThread")) {
					bSearchWeb = false;
				} else {
					bSearchWeb = true;
				}

				// Add Thread Set and the palette share one rule: on only for Favorites, Inventory
				// and WebsiteChart.
				if (currentTreeViewView.CurrentChartTypeID == infoPanelController.GetChartTypeID("Favorites") ||
					currentTreeViewView.CurrentChartTypeID == infoPanelController.GetChartTypeID("Inventory") ||
					currentTreeViewView.CurrentChartTypeID == infoPanelController.GetChartTypeID("WebsiteChart")) {
					bAddThreadSetToChart = true;
					bShowExtractedThreadSetPalette = true;
				} else {
					bAddThreadSetToChart = false;
					bShowExtractedThreadSetPalette = false;
				}

				if (currentTreeViewView.currentModule != null) {
					if (currentTreeViewView.currentModule.toolsMenuUtility != null) {
						currentTreeViewView.currentModule.toolsMenuUtility.EnableMenuItems(bMatchToFavorite, bMatchToInventory, bAddSelectedToInventory, bGetWebsiteInformation, bShowFavoriteThreads, bSearchWeb, bAddThreadSetToChart, bShowExtractedThreadSetPalette, bStartaStopwatch, bOpenInStitchWizard, bLookupDSTFile);
					}
				}
			}
		}

		/// <summary>
		/// All four system-table items are on only in Pro mode and are passed through the
		/// four-argument EnableMenuItems overload. Nothing is sent without a tree view, its module
		/// and a tools menu utility.
		/// </summary>
		public override void EnableMenuItems_Tools_SystemTables() {
			bool bRearrangeThreadCharts = false;
			bool bUpgradeThreadsData = false;
			bool bReorganizeWebsiteChart = false;
			bool bUpgradeWebsiteChart = false;

			if (currentTreeViewView != null) {
				if (currentTreeViewView.currentModule != null) {
					if (currentTreeViewView.currentModule.currentModeNumber == currentTreeViewView.mode_Pro) {
						bRearrangeThreadCharts = true;
						bUpgradeThreadsData = true;
						bReorganizeWebsiteChart = true;
						bUpgradeWebsiteChart = true;
					}

					if (currentTreeViewView.currentModule.toolsMenuUtility != null) {
						currentTreeViewView.currentModule.toolsMenuUtility.EnableMenuItems(bRearrangeThreadCharts, bUpgradeThreadsData, bReorganizeWebsiteChart, bUpgradeWebsiteChart);
					}
				}
			}
		}
		#endregion
	}
}
