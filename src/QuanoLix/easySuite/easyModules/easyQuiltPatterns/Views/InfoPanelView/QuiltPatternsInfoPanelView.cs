/*
 * Shows a quilt-pattern info panel above a data grid: a title area, a manufacturer filter, a
 * show-deleted checkbox and Add/Edit/Delete buttons that open a dialog and push the results into
 * the grid. The constructor wires in the grid and a controller that shares the status bar.
 * InitializePanel must run first, because it lays out the sub-panels in order and loads the
 * manufacturer list. Choosing a manufacturer sets currentID. The grid filter and new or edited
 * items then use that value as their parent. Edits go through the controller's table, which is
 * handed back to the grid. Adds and deletes go straight to the grid. Both mark the panel and grid
 * dirty until Save runs.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Controllers.InfoPanelController;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.AddEditItemView;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.DatagridView;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.InfoPanelView {
	public class QuiltPatternsInfoPanelView : IInfoPanelView {
		private const string MODULENAME = "QuiltPatternsInfoPanelView.cs";
	    /// <summary>
	    /// The controller is built with the same status bar passed to this view, so status updates
	    /// from the view and from the controller go to one bar.
	    /// </summary>
	    public QuiltPatternsInfoPanelView(SuiteStatusBar suitestatusbar, IDatagridView currentdatagrid) {
			InitializeComponent();
			suiteStatusBar = suitestatusbar;
			currentDatagridView = currentdatagrid;
			infoPanelController = new QuiltPatternsInfoPanelController(suitestatusbar);
		}
	    public override void InitializeData() {
			// Manufacturers are loaded for currentModuleID only on the first call. Later calls
			// reuse the cached table and only refresh the current row.
			if (parentDataTable == null) {
			    Manufacturers dataObj = new Manufacturers();
				parentDataTable = dataObj.LoadByModule(currentModuleID);
				dataObj = null;
			}
			InitializeCurrentDataRow();
		}
	    public override void InitializePanel(int paneltoolbarheight) {
			panelToolBarHeight = paneltoolbarheight;
			InitializeData();
			// Chart information is laid out first because the buttons and filters place themselves
			// below the bottom of panelChartInformation. SetButtonsBounds(0) then recomputes the
			// button panel that InitializeButtons just placed.
			InitializeChartInformation();
			InitializePicture();
			InitializeButtons();
			SetButtonsBounds(0);
			InitializeFilters();
			if (infoPanelController != null) {
				// The controller needs currentModule before LoadComboBox fills the manufacturer
				// list.
				infoPanelController.currentModule = currentModule;
				infoPanelController.LoadComboBox(comboBox);
			}
			InitializeGroupHeadings();
			if (infoPanelController != null) {
				infoPanelController.SetStatusBar();
			}
		}
	    public override void InitializeChartInformation() {
			panelChartInformation.Location = new Point(2, panelToolBarHeight + heightMargin);
			// The panel's height is the whole view's Height, so anything placed below it starts
			// past the view's current height until ResizePanel recomputes Height.
			panelChartInformation.Size = new Size(Width - widthMargin * 2, Height);
			InitializeChartTitle();
			InitializeInformationLabel();
	        InitializeInformationData();
			panelChartInformation.BringToFront();
	    }
	    public override void InitializeChartTitle() {
	        QuiltPatterns dataObject = new QuiltPatterns();
			labelChartTitle.Visible = true;
			labelChartTitle.Location = new Point(widthMargin, heightMargin);
			labelChartTitle.Size = new Size(Width - labelChartTitle.Left - widthMargin, 23);
			if (infoPanelController != null) {
			    // The title comes from the controller's current row only when there is one.
			    // Otherwise the label keeps its previous text. Within InitializeChartInformation,
			    // SetChartInformationDataBounds later overwrites the title with the category name.
			    if (infoPanelController.currentDataRow != null) {
			        labelChartTitle.Text = infoPanelController.currentDataRow[dataObject.FIELD_QUILTPATTERNNAME].ToString();
			    }
			}
			labelChartTitle.BringToFront();
			panelLine.Visible = true;
			panelLine.Location = new Point(widthMargin, labelChartTitle.Top + labelChartTitle.Height + heightMargin);
			// panelLine is a 4-pixel-high rule drawn just below the title, across the panel width
			// minus the margins.
			panelLine.Size = new Size(Width - panelLine.Left - widthMargin, 4);
			panelLine.BringToFront();
            dataObject = null;
		}
	    public override void InitializeInformationLabel() {
	        string strInformationTitles = "";
			labelChartInformationTitles.Visible = true;
			labelChartInformationTitles.Location = new Point(widthMargin, panelLine.Top + panelLine.Height + heightMargin);
			// The titles column is a fixed 140 pixels minus one margin wide. With widthMargin 5 it
			// is 135 wide. Its height runs to the view's bottom minus one margin.
			labelChartInformationTitles.Size = new Size(140 - widthMargin, Height - labelChartInformationTitles.Top - heightMargin);
			labelChartInformationTitles.Text = strInformationTitles;
			labelChartInformationTitles.BringToFront();
		}
	    public override void InitializeInformationData() {
			labelChartInformationData.Visible = true;
			// The data label starts one margin right of the titles column, at the same top, below
			// the rule.
			labelChartInformationData.Location = new Point(labelChartInformationTitles.Left + labelChartInformationTitles.Width + widthMargin,
                panelLine.Top + panelLine.Height + heightMargin);
			labelChartInformationData.Size = new Size(panelLine.Width - labelChartInformationData.Left - widthMargin,
                Height - labelChartInformationData.Top);
			SetChartInformationDataBounds();
		}
	    public override void InitializePicture() {
			// With panelDesignImage null, SetPictureBounds skips its repositioning.
			panelDesignImage = null;
		}
	    public override void InitializeFilters() {
	        panelFilteringObjects.Location = new Point(2, panelChartInformation.Top + panelChartInformation.Height + heightMargin);
			panelFilteringObjects.Size = new Size(Width - widthMargin, 40);
			labelComboBox.Size = new Size(100, 23);
			// Centers the label roughly in the 40-pixel filter bar. With height 23 it gives 40/2 -
			// 23/3 = 20 - 7 = 13.
			labelComboBox.Location = new Point(2, panelFilteringObjects.Height / 2 - labelComboBox.Height / 3);
			labelComboBox.Text = "Manufacturer:";
			labelComboBox.Visible = true;
			// The combo box stays at zero size here. SetFiltersBounds later gives it its real
			// location and width.
			comboBox.Location = new Point(0, 0);
			comboBox.Size = new Size(0, 0);
			comboBox.Visible = true;
			panelFilteringObjects.Visible = true;
		}
	    public override void InitializeButtons() {
			// Buttons are laid out right to left from the panel's right edge, Delete first, then
			// Edit, then Add, each one margin apart.
			panelButtons.Location = new Point(panelFilteringObjects.Left + panelFilteringObjects.Width + widthMargin, panelChartInformation.Top + panelChartInformation.Height + heightMargin);
			panelButtons.Size = new Size((Width - widthMargin * 2) / 2, 40);
			buttonDelete.Location = new Point(panelButtons.Width - widthMargin * 2 - buttonDelete.Width, heightMargin);
			buttonEdit.Location = new Point(buttonDelete.Left - widthMargin - buttonEdit.Width, heightMargin);
			buttonAdd.Location = new Point(buttonEdit.Left - widthMargin - buttonAdd.Width, heightMargin);
			buttonAdd.Visible = true;
			buttonEdit.Visible = true;
			buttonDelete.Visible = true;
	        EnableEditButtons();
	        panelButtons.BringToFront();
		}
	    public override void InitializeGroupHeadings() {
			// All heading sizes are zero, so panelSpacer and panelMatch stack at the left with no
			// width or height until SetGroupColumnsBounds resizes the headings panel.
			int intPanelHeight = 0;
			int intMatchWidth = 0;
			int intSpacerWidth = 0;
			panelGroupColumnHeadings.Location = new Point(2, panelFilteringObjects.Top + panelFilteringObjects.Height + heightMargin);
			panelGroupColumnHeadings.Size = new Size(0, 0);
			panelSource.Size = new Size(0, 0);
			panelSource.Location = new Point(0, 0);
			panelSpacer.Size = new Size(intSpacerWidth, intPanelHeight);
			panelSpacer.Location = new Point(panelSource.Left + panelSource.Width, heightMargin);
			panelMatch.Size = new Size(intMatchWidth, intPanelHeight);
			panelMatch.Location = new Point(panelSpacer.Left + panelSpacer.Width, heightMargin);
			panelGroupColumnHeadings.BringToFront();
		}
	    public override void comboBox_SelectedIndexChanged(object sender, EventArgs e) {
	        if (comboBox.SelectedItem != null) {
	            Manufacturers dataObject = new Manufacturers();

	            // Single quotes are doubled for the DataTable.Select expression. "Kids' Quilts"
	            // becomes "Kids'' Quilts", which matches the literal name instead of ending the
	            // string early.
	            var whereClauseFilter = comboBox.SelectedItem.ToString().Replace("'", "''");

		        if (infoPanelController != null) {
	                DataRow[] dataRows = null;
					// The controller's tables are filled lazily. Its own table comes first, then
					// this view's field, then the grid's table. Once set, they are not replaced
					// here.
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
                        // Only the first matching manufacturer row is used. If nothing matches,
                        // currentID keeps its previous value, and the grid filter below still
                        // applies that value.
                        dataRows = infoPanelController.parentDataTable.Select(dataObject.FIELD_MANUFACTURERNAME + " = '" + whereClauseFilter + "'");
				    }
					if (dataRows != null) {
						if (dataRows.Length > 0) {
							infoPanelController.currentDataRow = dataRows[0];
							if (infoPanelController.currentDataRow != null) {
								currentID = Convert.ToInt32(infoPanelController.currentDataRow[dataObject.FIELD_MANUFACTURERID].ToString());
							}
						}
					}
				}
                dataObject = null;
			}
			// After a selection, the title and status are refreshed and the grid filter is
			// reapplied for currentID with the show-deleted state, even when no item was selected.
			SetChartInformationDataBounds();
			if (currentDatagridView != null) {
				currentDatagridView.ApplyFilter(currentID,checkBoxShowDeleted.Checked);
				currentDatagridView.Refresh();
			}
			if (infoPanelController != null) {
				infoPanelController.SetStatusBar();
			}
		}
	    public override void checkBoxShowDeleted_CheckedChanged(object sender, EventArgs e) {
			if (currentDatagridView != null) {
				// Reapplies the same manufacturer filter with the new show-deleted state. Unlike
				// the combo handler, it does not refresh the grid or the status bar.
				currentDatagridView.ApplyFilter(currentID,checkBoxShowDeleted.Checked);
			}
	    }
	    public override void buttonAdd_Click(object sender, EventArgs e) {
            if (infoPanelController != null) {
                // The dialog opens with no row and ID 0. currentParentID gives it the manufacturer
                // selected in the filter.
                addEditItem = new QuiltPatternAddEditItemView(null, "Add", 0, mdiParent, currentModule);
                using (addEditItem) {

                    addEditItem.currentParentID = currentID;

					if (addEditItem.ShowDialog(this) == DialogResult.OK) {
                        QuiltPatterns dataObject = new QuiltPatterns();
						if (infoPanelController != null) {
							int manufacturerID = 0;
							// Manufacturer and rating names are turned into IDs by the controller.
							// The ID stays 0 when the dialog has nothing selected.
							if (addEditItem.comboBoxQuiltPatternManufacturer.SelectedItem != null) {
								manufacturerID = infoPanelController.GetManufacturerID(addEditItem.comboBoxQuiltPatternManufacturer.SelectedItem.ToString());
							}
							int ratingID = 0;
							if (addEditItem.comboBoxQuiltPatternRating.SelectedItem != null) {
								ratingID = infoPanelController.GetRatingID(addEditItem.comboBoxQuiltPatternRating.SelectedItem.ToString());
							}
							if (currentDatagridView != null) {
				                string name = "";
				                string url = "";
				                string description = "";
				                string imageLink = "";
				                string imageEmbedded = "";
				                // Each text falls back to an empty string when its dialog control
				                // is null.
				                if (addEditItem != null) {
				                    if (addEditItem.textBoxName != null) {
				                        name = addEditItem.textBoxName.Text;
				                    }
				                    if (addEditItem.textBoxUrl != null) {
				                        url = addEditItem.textBoxUrl.Text;
				                    }
				                    if (addEditItem.textBoxDescription != null) {
				                        description = addEditItem.textBoxDescription.Text;
				                    }
				                    if (addEditItem.labelImageFileName != null) {
				                        imageLink = addEditItem.labelImageFileName.Text;
				                    }
				                    if (addEditItem.labelEmbeddedImage != null) {
				                        imageEmbedded = addEditItem.labelEmbeddedImage.Text;
				                    }
				                }
								// The new row gets ID -1, and its texts are passed without
								// FormatStringForSave, unlike in Edit.
								currentDatagridView.AddRow(-1,manufacturerID, name,url,description,ratingID, imageLink,imageEmbedded);

								currentDatagridView.EnableMenuItems();
							}
							// The panel and grid are marked dirty. The data is written only when
							// Save is called.
							SetDirtyFlags(true);
							EnableEditButtons();
						}
                        dataObject = null;
					}
				}
			}
            // The using block has already disposed the dialog, so the field is cleared to drop the
            // reference.
            addEditItem = null;
		}
	    public override void buttonEdit_Click(object sender, EventArgs e) {
            QuiltPatterns dataObject = new QuiltPatterns();
		    CommonFormatFunctions objCommonFormat = new CommonFormatFunctions();
			if (currentDatagridView != null) {
				if (currentDatagridView.CurrentDataRow != null) {
                    // Edit needs a current grid row. The pattern ID is read from that row both to
                    // open the dialog and again after OK.
                    addEditItem = new QuiltPatternAddEditItemView(currentDatagridView.CurrentDataRow, "Edit",
                    Convert.ToInt32(currentDatagridView.CurrentDataRow[dataObject.FIELD_QUILTPATTERNID].ToString()),
					    mdiParent, currentModule);
					    using (addEditItem) {
						    addEditItem.currentParentID = currentID;
						    if (addEditItem.ShowDialog(this) == DialogResult.OK) {
						        int id = Convert.ToInt32(currentDatagridView.CurrentDataRow[dataObject.FIELD_QUILTPATTERNID].ToString());
						        // Name, URL and description go through FormatStringForSave. Both
						        // image fields are taken exactly as the dialog's labels show them.
						        string strQuiltPatternName = objCommonFormat.FormatStringForSave(addEditItem.textBoxName.Text);
                                string url = objCommonFormat.FormatStringForSave(addEditItem.textBoxUrl.Text);
								int manufacturerID = 0;
								if (addEditItem.comboBoxQuiltPatternManufacturer.SelectedItem != null) {
									manufacturerID = infoPanelController.GetManufacturerID(addEditItem.comboBoxQuiltPatternManufacturer.SelectedItem.ToString());
								}
								int ratingID = 0;
								if (addEditItem.comboBoxQuiltPatternRating.SelectedItem != null) {
									ratingID = infoPanelController.GetRatingID(addEditItem.comboBoxQuiltPatternRating.SelectedItem.ToString());
								}
						        string imageLink = addEditItem.labelImageFileName.Text;
						        string imageEmbedded = addEditItem.labelEmbeddedImage.Text;
						        string description = objCommonFormat.FormatStringForSave(addEditItem.textBoxDescription.Text);
						        bool isUpdated = false;
								if (infoPanelController != null) {
								    // If the controller has no table yet, it is given the grid's
								    // table, so the edit changes the same rows the grid displays.
								    if (infoPanelController.currentDataTable == null) {
								        infoPanelController.currentDataTable = currentDatagridView.dataTable;
								    }
									isUpdated = infoPanelController.Edit(id,strQuiltPatternName, url,manufacturerID,
												ratingID,imageLink,imageEmbedded,description);
				                }
                                if (isUpdated) {
                                    // On success, the grid is given the controller's table so it
                                    // shows the edited values.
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
            dataObject = null;
		    objCommonFormat = null;
            addEditItem = null;
        }
	    public override void buttonDelete_Click(object sender, EventArgs e) {
            QuiltPatterns dataObject = new QuiltPatterns();
		    CommonFormFunctions objCommonFormFunctions = new CommonFormFunctions();

		    var strQuiltPatternCountName = "quiltPattern";

            string strMessage = "Are you sure you want to delete this " + strQuiltPatternCountName + "?";
            if (currentDatagridView != null) {
                // The generic prompt is used only when there is no grid. Otherwise the grid
                // supplies its own delete message.
                strMessage = currentDatagridView.GetDeleteMessage();
            }
            const string strCaption = "Confirm Delete";
            var returnResult = objCommonFormFunctions.MsgBox(
                null,
                strMessage,strCaption,MessageBoxButtons.YesNo);
            if (returnResult == DialogResult.Yes) {
                int id = 0;
                int parentId = 0;
                if (currentDatagridView != null) {
                    parentId = currentDatagridView.CurrentParentID;
                    if (currentDatagridView.CurrentDataRow != null) {
                        id = Convert.ToInt32(currentDatagridView.CurrentDataRow[dataObject.FIELD_QUILTPATTERNID].ToString());
			        }
			        if (infoPanelController != null) {
			            if (currentDatagridView != null) {
			                // The row is removed only when both the controller and the grid exist.
			                // DeleteRow works on the grid's current row.
			                currentDatagridView.DeleteRow();
			                SetChartInformationData();
			                SetDirtyFlags(true);

			                currentDatagridView.EnableMenuItems();
			                EnableEditButtons();
			            }
			        }
                }                
            }
            dataObject = null;
            objCommonFormFunctions = null;
    	}
	    public override void ResizePanel(int chartWidth, int top)
        {
            // A change in top alone only moves the panel. The full relayout runs only when the
            // width changes.
            if (Top != top) {
				Top = top;
			}
			if (Width != chartWidth) {
				Width = chartWidth;

				// Order matters. Chart information is placed first because buttons and filters sit
				// below it. Buttons come before filters because the filter width is taken from
				// panelButtons.Left.
				SetPictureBounds();
				SetChartInformationBounds();
				SetSwatchBounds();
				SetGroupColumnsBounds();
				SetButtonsBounds(0);
				SetFiltersBounds();

			    // The height ends two margins below the filter bar, so the headings panel placed
			    // below it can fall outside the view.
			    Height = panelFilteringObjects.Top + panelFilteringObjects.Height + heightMargin + heightMargin;
				panelChartInformation.BringToFront();
                panelButtons.BringToFront();
			}
	    }
	    public override void ResizePanel(int chartWidth, int top, int spacerLeft) {
			ResizePanel(chartWidth, top);
			// Runs the normal resize, then positions the group columns using the given spacer
			// position.
			SetGroupColumnsBounds(spacerLeft);
	    }
	    public override void SetPictureBounds() {
            if (pictureBoxDesignImage != null) {
                if (pictureBoxDesignImage.Visible) {
                    if (panelDesignImage != null) {
				        // The image panel is right-aligned with two margins, and the picture is
				        // centered inside it. A 200-wide panel with a 150-wide picture puts the
				        // picture's left at 25.
				        panelDesignImage.Left = Width - panelDesignImage.Width - widthMargin * 2;
						pictureBoxDesignImage.Left = (panelDesignImage.Width - pictureBoxDesignImage.Width) / 2;
						panelDesignImage.Refresh();
					}
				}
			}
		}
	    public override void SetChartInformationBounds() {
			panelChartInformation.Top = 0;
			panelChartInformation.Width = Width - widthMargin;
			labelChartTitle.Size = new Size(Width - labelChartTitle.Left - widthMargin, 23);
			labelChartTitle.BringToFront();
			// Only widths are updated here. Tops and heights keep the values set during
			// initialization, apart from the panel's top, which is reset to 0.
			labelChartInformationData.Width = panelChartInformation.Width - labelChartInformationData.Left - widthMargin * 2;
			panelLine.Width = panelChartInformation.Width - widthMargin * 2;
			panelLine.BringToFront();
			panelChartInformation.BringToFront();
		}
	    public override void SetChartInformationDataBounds() {
			string strInformationData = "";
			// The title, the view's Text and the parent's Text all show the category name. The
			// data label is cleared each time.
			labelChartTitle.Text = CATEGORYNAME_QUILTPATTERNS;
			Text = CATEGORYNAME_QUILTPATTERNS;
			if (Parent != null) {
				Parent.Text = CATEGORYNAME_QUILTPATTERNS;
			}
			labelChartInformationData.Text = strInformationData;
			labelChartTitle.BringToFront();
			labelChartInformationData.BringToFront();
			if (infoPanelController != null) {
				infoPanelController.SetStatusBar();
			}
		}
	    public override void SetChartInformationData() {
		}
	    public override void SetFiltersBounds() {
			panelFilteringObjects.Top = panelChartInformation.Top + panelChartInformation.Height + heightMargin;
			// The filter bar ends one margin before the button panel. The checkbox is
			// right-aligned inside it, and the combo box fills the space between the label and the
			// checkbox.
			panelFilteringObjects.Size = new Size(panelButtons.Left - widthMargin, 40);
			panelFilteringObjects.BringToFront();
			panelFilteringObjects.Visible = true;
			checkBoxShowDeleted.Size = new Size(100,40);
			checkBoxShowDeleted.Location = new Point(panelFilteringObjects.Width - checkBoxShowDeleted.Width - widthMargin, heightMargin);
			checkBoxShowDeleted.Visible = true;
			checkBoxShowDeleted.BringToFront();

			// With a filter bar 400 wide, margin 5 and checkbox 100, the checkbox's left is 295.
			// The combo box starts at 2 + 100 = 102, is 295 - 5 - 102 = 188 wide, and its top is
			// 40/2 - 23/2 = 9.
			comboBox.Location = new Point(labelComboBox.Left + labelComboBox.Width,panelFilteringObjects.Height / 2 - labelComboBox.Height / 2);
			comboBox.Size = new Size(checkBoxShowDeleted.Left - widthMargin - comboBox.Left, 23);
		}
	    public override void SetGroupColumnsBounds() {
	        // The headings panel is moved or resized only when its top or width differs from the
	        // target.
	        if (panelGroupColumnHeadings.Top != panelFilteringObjects.Top + panelFilteringObjects.Height + heightMargin) {
				panelGroupColumnHeadings.Top = panelFilteringObjects.Top + panelFilteringObjects.Height + heightMargin;
			}
	        if (panelGroupColumnHeadings.Width != Width) {
				panelGroupColumnHeadings.Width = Width;
			}
			panelGroupColumnHeadings.BringToFront();
		}
	    public override void SetButtonsBounds(int intLeft) {
			// The button panel is three buttons plus four margins wide and is right-aligned in the
			// view. With 75-wide buttons and margin 5, it is 245 wide.
			panelButtons.Size = new Size(widthMargin + buttonAdd.Width + widthMargin 
                + buttonEdit.Width + widthMargin + buttonDelete.Width + widthMargin,40);
			panelButtons.Location = new Point(Width - panelButtons.Width - widthMargin, panelChartInformation.Top + panelChartInformation.Height + heightMargin);
			if (buttonDelete != null) {
				if (buttonDelete.Visible) {
					// intLeft selects the mode. 0 right-aligns the buttons with one margin, so
					// Delete is at 165, Edit at 85 and Add at 5 in the 245 example. 1 uses two
					// margins. Any other value is the Add button's left edge, and the buttons are
					// laid left to right.
					if (intLeft == 0) {
						intLeft = panelButtons.Width - widthMargin - buttonDelete.Width;
						buttonDelete.Location = new Point(intLeft,8);
						intLeft = intLeft - widthMargin - buttonEdit.Width;
						buttonEdit.Location = new Point(intLeft,8);
						intLeft = intLeft - widthMargin - buttonAdd.Width;
						buttonAdd.Location = new Point(intLeft,8);
					} else if (intLeft == 1) {
						intLeft = panelButtons.Width - widthMargin * 2 - buttonDelete.Width;
						buttonDelete.Location = new Point(intLeft,8);
						intLeft = intLeft - widthMargin - buttonEdit.Width;
						buttonEdit.Location = new Point(intLeft,8);
						intLeft = intLeft - widthMargin - buttonAdd.Width;
						buttonAdd.Location = new Point(intLeft,8);
					} else {
						buttonAdd.Location = new Point(intLeft, 8);
						intLeft = intLeft + buttonAdd.Width + widthMargin;
						buttonEdit.Location = new Point(intLeft, 8);
						intLeft = intLeft + buttonEdit.Width + widthMargin;
						buttonDelete.Location = new Point(intLeft, 8);
					}
				}
			}
            panelButtons.BringToFront();
		}
	    public override void EnableEditButtons() {
			// Add is always enabled. Edit and Delete follow whether the grid's view has rows. If
			// the grid exists but has no view, they keep their previous state.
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
	    public override bool Save() {
	        bool bolFunctionReturn = false;
			if (infoPanelController != null) {
				// Without a controller nothing is saved and false is returned.
				bolFunctionReturn = infoPanelController.Save();
			}
	        return bolFunctionReturn;
		}
	    public override void SetStatusBar(string categoryItemName) {
			if (currentForm != null) {
			    // The status text joins the item name with the number of controls on currentForm.
			    // "Blocks" with 3 controls gives "Blocks - 3 QuiltPatterns". Nothing is shown when
			    // there is no form.
			    string strProductionStatus = categoryItemName + " - " + currentForm.Controls.Count +  " QuiltPatterns";
				suiteStatusBar.UpdateCurrentParentPanel(strProductionStatus);
			}
		}
	    public override void SetDirtyFlags(bool isdirty) {
			// The grid gets the same dirty flag, so the view and the grid report the same unsaved
			// state.
			IsDirty = isdirty;
			if (currentDatagridView != null) {
				currentDatagridView.IsDirty = isdirty;
			}
		}
	}
}
