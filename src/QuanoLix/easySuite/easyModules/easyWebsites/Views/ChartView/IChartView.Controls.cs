/*
 * Event handlers of the chart window base class, wired up in InitializeComponent. Activation, and
 * focus on any nested control, is passed on to the module and the info panel. Move keeps the
 * window inside the MDI area below the toolbar, and Resize lays out the info panel, then the grid,
 * form or links view beneath it. Closing asks whether to save and then tells the module the chart
 * is gone. Layout values come through chartController: toolbar height, status bar, MDI parent and
 * module. Most handlers catch and log exceptions rather than rethrowing.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Printing;


namespace QuanoLix.easySuite.easyModules.easyWebsites.Views.ChartView
{
	public partial class IChartView
	{
		/// <summary>
		/// Virtual default: ColumnChartView overrides it without calling this version.
		/// </summary>
		public virtual void Form_Load(System.Object sender, System.EventArgs e)
		{
			try {
				this.HScroll = true;
				this.VScroll = true;
				this.AutoScroll =true;
			} catch (Exception ex) {
				errorLogger.LogError("IChartView.cs", "Form_Load()", ex.Message, ex.StackTrace, ex);
			}
		}
		
		/// <summary>
		/// Reached both from the form's Activated event and from GotFocus on every nested control.
		/// The module is told first, then the info panel, and the form is brought to the front
		/// last.
		/// </summary>
		public virtual void Form_Activated(object sender, System.EventArgs e)
		{
			try {
				if (chartController != null) {
				    if (chartController.currentModule != null) {
				    	chartController.currentModule.Form_Activate(sender, e);
				    }
				}
				
				if (currentInfoPanelView != null) {
					currentInfoPanelView.Form_Activated(sender, e);
				}
				
				this.BringToFront();
			} catch (Exception ex) {
				errorLogger.LogError("IChartView.cs", "Form_Activated()", ex.Message, ex.StackTrace, ex);
			}
		}
		
		
		/// <summary>
		/// Each control the chart holds, nested ones too, routes its GotFocus through Form_Activated.
		/// </summary>
		public virtual void Form_ControlAdded(object sender, ControlEventArgs e)
		{
			// Subscribing to the child's ControlAdded covers controls added to it later, and the
			// loop below covers the ones it already holds, so the whole control tree is reached
			// recursively.
			e.Control.GotFocus += new System.EventHandler(this.Form_Activated);
			e.Control.ControlAdded += new ControlEventHandler(this.Form_ControlAdded);
			foreach (Control control in e.Control.Controls) {
				Form_ControlAdded(sender, new ControlEventArgs(control));
			}
		}
		
		public virtual void Form_GotFocus(object sender, System.EventArgs e)
		{
			try {
				// hasReset only records whether the form has had focus since it last lost it;
				// Form_LostFocus clears it.
				if (!hasReset) {
					hasReset = true;
				}
			} catch (Exception ex) {
				errorLogger.LogError("IChartView.cs", "Form_GotFocus()", ex.Message, ex.StackTrace, ex);
			}
		}
		
		public virtual void Form_LostFocus(object sender, System.EventArgs e)
		{
			try {
				hasReset = false;
			} catch (Exception ex) {
				errorLogger.LogError("IChartView.cs", "Form_LostFocus()", ex.Message, ex.StackTrace, ex);
			}
		}
		
		
		public virtual void Form_Move(object sender, System.EventArgs e)
		{
			try {
				int top;
				int panelToolBarHeight;
				
				// Clamping applies only to a normal window; any other state just takes the MDI
				// parent's client height.
				if (WindowState == FormWindowState.Normal) {
					top = 0;
					panelToolBarHeight = 0;

					if (chartController != null) {
						panelToolBarHeight = chartController.panelToolBarHeight;
					}

					// Keeps the left edge at 0 or more and the top edge at or below the toolbar.
					// With a toolbar height of 30 and Top 10, Top becomes 30.
					if (this.Left < top) {
						this.Left = top;
					}
					
                    if (this.Top < panelToolBarHeight) {
                        this.Top = panelToolBarHeight;
                    }
                    
                    if (chartController != null) {
                        // A window already below the toolbar is shifted down by the toolbar height
                        // and shortened by the toolbar plus status bar. For example, with toolbar
                        // 30, status bar 20, Top 50 and Height 400, the result is Top 80 and
                        // Height 350.
                        if (this.Top > chartController.panelToolBarHeight) {
                            this.Top = this.Top + chartController.panelToolBarHeight;

                            if (chartController.suiteStatusBar != null) {
                                this.Height = this.Height - chartController.panelToolBarHeight - chartController.suiteStatusBar.Height;
                            }
                        }
                    }
				} else {
					if (chartController != null) {
					    if (chartController.mdiParent != null) {
					    	this.Height = chartController.mdiParent.ClientSize.Height;
					    }
					}
				}
				
			} catch (Exception ex) {
				errorLogger.LogError("IChartView.cs", "Form_Move()", ex.Message, ex.StackTrace, ex);
			}
		}
		
		public virtual void Form_Resize(object sender, System.EventArgs e)
		{
            int panelToolBarHeight;
		    int height;
		    int id;
			try {
			    int leftMargin;
			    
			    if (currentInfoPanelView != null) {
			        panelToolBarHeight = 0;
			        // The toolbar offset applies only when maximized. It is the toolbar panel's
			        // height when that panel exists and the stored height otherwise. In any other
			        // state the panel sits at 0.
			        if (WindowState == FormWindowState.Maximized) {
    			        if (panelToolBarPanel != null) panelToolBarHeight = panelToolBarPanel.Height;
    			        else panelToolBarHeight = this.panelToolBarHeight;
            		} else {
            			panelToolBarHeight = 0;
            		}
            
            		leftMargin = 0;
            		if (currentGrid != null) {
            			leftMargin = currentGrid.spacerLeft + currentGrid.RowHeaderWidth;
            		}
            		// A form view overrides the grid-based margin with a fixed 10.
            		if (currentForm != null) {
            			leftMargin = 10;
            		}
					currentInfoPanelView.ResizePanel(this.ClientSize.Width - 8, panelToolBarHeight, leftMargin);
				}

        		if (currentGrid != null) {
        			height = this.ClientSize.Height;

			        if (WindowState == FormWindowState.Maximized) {
				        if (chartController != null) {
				            if (chartController.suiteStatusBar != null) {
			            		// When maximized, the status bar's height is taken off and 4 added
			            		// back. A client height of 600 with a 22-high status bar gives
			            		// 582. The same rule is repeated for the form and links view
			            		// below.
			            		height = this.ClientSize.Height - chartController.suiteStatusBar.Height + 4;
				            }
			            }
				    }
									            		
            		if (currentInfoPanelView != null) {
						// The grid, form and links view are each placed starting at the info
						// panel's bottom edge, so none of them is resized when there is no panel.
						currentGrid.resizeGrid(this.ClientSize.Width - 8, height, currentInfoPanelView.Top + currentInfoPanelView.Height);
					}
				}
		
        		if (currentForm != null) {
        			height = this.ClientSize.Height;

			        if (WindowState == FormWindowState.Maximized) {
				        if (chartController != null) {
				            if (chartController.suiteStatusBar != null) {
			            		height = this.ClientSize.Height - chartController.suiteStatusBar.Height + 4;
				            }
			            }
				    }
									            		
            		if (currentInfoPanelView != null) {
						currentForm.ResizePanel(this.ClientSize.Width - 8, height, currentInfoPanelView.Top + currentInfoPanelView.Height);
					}
				}

        		if (currentInfoPanelView != null) {
			        currentInfoPanelView.SetGroupColumnsBounds();
			    }


        		if (currentLinksView != null) {
        			height = this.ClientSize.Height;

			        if (WindowState == FormWindowState.Maximized) {
				        if (chartController != null) {
				            if (chartController.suiteStatusBar != null) {
			            		height = this.ClientSize.Height - chartController.suiteStatusBar.Height + 4;
				            }
			            }
				    }
									            		
            		if (currentInfoPanelView != null) {
						currentLinksView.resizeLinksView(this.ClientSize.Width - 8, height, currentInfoPanelView.Top + currentInfoPanelView.Height);
					}
				}

				
				if (chartController != null) {
				    if (chartController.currentModule != null) {
	        			// Keeps the MDI parent's toolbar above this window. The index comes from
	        			// the module and is used only when the parent has more controls than that
	        			// index.
	        			id = chartController.currentModule.getControlIndex("panelToolBar");
	        			if (chartController.mdiParent != null) {
					    	if (chartController.mdiParent.Controls.Count > id) {
	        					chartController.mdiParent.Controls[id].BringToFront();
	        				}
	        			}
				    }
        			
        			// A normal window that has slid above the toolbar is pushed back by Form_Move
        			// and then re-sized by SetHeight.
        			if ((this.Top < chartController.panelToolBarHeight) && WindowState == FormWindowState.Normal) {
        				Form_Move(sender, e);
        				SetHeight();
        			}

                    if (this.Top < 0) { this.Top = 0; }
	        	}

			} catch (Exception ex) {
				errorLogger.LogError("IChartView.cs", "Form_Resize()", ex.Message, ex.StackTrace, ex);
			}
		}
		
		public virtual void Form_Closing(System.Object sender, System.ComponentModel.CancelEventArgs e)
		{
			bool isSaved =false;
			string message;
			DialogResult response;
			
			// The prompt is skipped while the chart is being deleted. It also needs both a
			// controller and an info panel.
			if (!isDeleting) {
				bool savedNeeded = isSaveNeeded();
				if (savedNeeded) {
					//get response
					if (chartController != null) {
						if (currentInfoPanelView != null) {
							message = "Do you want to save changes?";
							if (this.currentInfoPanelView.labelChartTitle != null) {
								message = "Do you want to save changes to " + 
									this.currentInfoPanelView.labelChartTitle.Text + "?";
							}
							response = chartController.MsgBox(message
							                                  , "Save", 
							                                  MessageBoxButtons.YesNo );
							// e.Cancel is never set, so the window closes whatever the answer or
							// the save result.
							if (response == DialogResult.Yes) {
								isSaved = SaveChart();
							} else {
								//no - set all dirty flags to false
								setAllDirtyFlag(false);
								
								// After discarding edits, keyword, rating and category item charts
								// ask the module to reload that data in the open charts. Category
								// items also reload the available panel. Other chart types do
								// nothing here.
								switch (this.currentChartType) {
									case ChartTypes.Keywords :
										currentModule.ReloadKeywordsInOpenCharts();
										break;
									case ChartTypes.Ratings :
										currentModule.ReloadRatingsInOpenCharts();
										break;
									case ChartTypes.CategoryItems :
										currentModule.ReloadCategoryItemsInOpenCharts();
									    currentModule.ReloadAvailablePanel();
										break;
								}
							}
						}
					}
				}
			}
			
			
			#region update statusbar and panes
			// This runs whether or not a prompt was shown. The module drops this chart by its
			// index, resets the associations panel with 0 and unchecks the "&I" view menu item.
			if (chartController != null) {
				if (chartController.currentModule != null) {
					chartController.currentModule.CloseCurrentMdiChild(currentChartIndex);
					chartController.currentModule.UpdateAssociationsPanel(0);
					
					if (chartController.currentModule.viewMenuUtility != null) {
						chartController.currentModule.viewMenuUtility.SetCheckedStatus("&I", false);
					}
				}
			}
			#endregion
			
		}


		public virtual void IChartView_TextChanged(object sender, System.EventArgs e)
		{
			if (chartController != null) {
				// Keeps the controller's title in step with the window text;
				// ColumnChartView.LoadChart reads it back from there.
				chartController.currentChartTitle = this.Text;
			}
		}


		
		/// <summary>
		/// Empty virtual handlers, wired to the designer buttons, for subclasses to override.
		/// </summary>
		public virtual void buttonFilterOptions_Click(object sender, System.EventArgs e) {}
		
		public virtual void buttonAcceptMatch_Click(object sender, System.EventArgs e) {}
		
		public virtual void buttonOK_Click(object sender, System.EventArgs e) {}
		
		public virtual void buttonCancel_Click(object sender, System.EventArgs e)
		{
			// Cancel closes the window through Form_Closing, so unsaved changes still trigger the
			// save prompt.
			Close();
		}
		
	}
	
}
