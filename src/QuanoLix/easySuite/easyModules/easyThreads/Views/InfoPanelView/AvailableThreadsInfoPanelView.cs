/*
 * Shows a brand picker and a find box above a thread grid, with buttons that copy the current
 * thread into a chart grid. Each constructor builds an AvailableThreadsInfoPanelController, which
 * supplies the brand lookups, the brand table and the status and cursor helpers. InitializePanel
 * lays out three panels top to bottom, placing each one below the bottom of the one before, and
 * then fills the combo box. Choosing a brand turns its display name into an ID, filters the grid
 * by that ID and rewrites the status bar with the brand name and the row count. The resize methods
 * recompute bounds and set the panel's height so it ends just below the buttons.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.InfoPanelController;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easyThreads.Views.InfoPanelView
{
    public class AvailableThreadsInfoPanelView : IInfoPanelView
	{
		private const string MODULENAME = "AvailableThreadsInfoPanelView.cs";
		/// <summary>
		/// Last brand text taken from the combo box. It is used for the status bar and for the
		/// brand ID lookup, and it keeps its old value when no item is selected.
		/// </summary>
		private string CurrentBrandDisplayName = "";
			
		/// <summary>
		/// With no grid supplied, currentDatagridView stays null, so a brand change updates only
		/// the status bar and the Enter key and button handlers add nothing.
		/// </summary>
		public AvailableThreadsInfoPanelView(easyModule currentmodule)
		{
			InitializeComponent();
			
			currentModule = currentmodule;
			infoPanelController = new AvailableThreadsInfoPanelController(currentModule);
			infoPanelController.InitializeData();
		}

		public AvailableThreadsInfoPanelView(IDatagridView currentdatagrid, SuiteStatusBar suitestatusbar, easyModule currentmodule)
		{
			InitializeComponent();
			
			currentDatagridView = currentdatagrid;
			suiteStatusBar = suitestatusbar;
			currentModule = currentmodule;
			infoPanelController = new AvailableThreadsInfoPanelController(currentdatagrid, suitestatusbar, currentModule);
			infoPanelController.InitializeData();
		}

		public AvailableThreadsInfoPanelView(IDatagridView currentdatagrid, SuiteStatusBar suitestatusbar,  Form mdiparent, easyModule currentmodule)
		{
			InitializeComponent();
			
			// This constructor calls InitializeComponent, like the other two. The brand
			// table is copied from the controller before InitializeData runs.
			currentDatagridView = currentdatagrid;
			suiteStatusBar = suitestatusbar;
			mdiParent = mdiparent;
			currentModule = currentmodule;
			
			infoPanelController = new AvailableThreadsInfoPanelController(currentdatagrid, suitestatusbar, mdiparent, currentModule);
			// Because brandsDataTable is already set here, LoadComboBox reuses this table and does
			// not load brands again, unless it is called with reload set to true.
			brandsDataTable = infoPanelController.brandsDataTable;
			infoPanelController.InitializeData();
		}
		
		/// <summary>
		/// The order matters: each Initialize step places its panel from the Top and Height of the
		/// panel set up before it. SetStatusBar runs last so it picks up the brand chosen by
		/// InitializeComboBox.
		/// </summary>
		public override void InitializePanel(int paneltoolbarheight)
		{
		     Top = 0;
			
		     panelToolBarHeight = paneltoolbarheight;
		     InitializeChartInformation();
		     InitializePicture();
		     InitializeFilters();
		     InitializeComboBox();
		     InitializeButtons();
			SetButtonsBounds(0);
		     InitializeGroupHeadings();
			     
			SetStatusBar();
		}

		public override void InitializeChartInformation()
		{	     
		     InitializeChartTitle();
		    
		     panelChartInformation.Visible = true;
			panelChartInformation.Location = new Point(2, 2);
		     // Height runs from the panel top to the title's bottom plus a margin. With the title
		     // at y 2 and 23 high, that is 25 + heightMargin.
		     panelChartInformation.Size = new Size(Width, (labelChartTitle.Top + labelChartTitle.Height + heightMargin));		  
		     panelChartInformation.BringToFront();
		}
		
		public override void InitializeChartTitle()
		{
			labelChartTitle.Visible = true;
			labelChartTitle.Location = new Point(2, 2);
			labelChartTitle.Size = new Size(Width, 23);
			labelChartTitle.Text = "Available Threads";
			labelChartTitle.BringToFront();
            }
		
		public override void InitializePicture()
		{
			panelDesignImage.Visible = false;
		}

		public override void InitializeFilters()
		{      		     
			panelFilteringObjects.Location = new Point(2, (panelChartInformation.Top + panelChartInformation.Height + heightMargin));

			labelComboBox.Location = new Point(2, heightMargin*2);
		    	labelComboBox.Text = "Brand:";
		     labelComboBox.Visible = true;

			comboBox.Location = new Point(40, heightMargin * 2);
			// The combo box fills the rest of the width. For example, with Width 200 and a
			// widthMargin of 5, it is 200 - 40 - 5 = 155 wide.
			comboBox.Size = new Size(Width - comboBox.Left - widthMargin, 23);
			comboBox.Visible = true;

			// The find box sits under the combo box with two margins between them, and shares its
			// left edge so the two line up.
			findBox.Location = new Point(comboBox.Left, comboBox.Top + comboBox.Height + heightMargin + heightMargin);
			findBox.Size = new Size(Width - findBox.Left - widthMargin, 23);
			findBox.Visible = true;

			labelFindBox.Location = new Point(2, findBox.Top + heightMargin + heightMargin);
			labelFindBox.Size = new Size(Width, 23);
			labelFindBox.Text = "Find:";
			labelFindBox.Visible = true;

			// The panel's height ends two margins below the find box, and InitializeButtons places
			// the button panel from this value.
			panelFilteringObjects.Size = new Size(Width, findBox.Top + findBox.Height + heightMargin*2);
		     panelFilteringObjects.Visible = true;
		}
		public override void InitializeComboBox()
		{
		     	// LoadComboBox may already select an item, but the preference default chosen below
		     	// takes priority.
		     	LoadComboBox();	     
		     
			CommonFormatFunctions CommonFunctions = new CommonFormatFunctions();
			// These nested ifs act as one && chain. The default brand ID from the module
			// preferences is turned into a display name and formatted the same way as the combo
			// items, so that it can match one of them.
			if (infoPanelController != null)
			if (currentModule != null)
			if (currentModule.modulePreference != null)
			{
				string item = infoPanelController.GetBrandDisplayNameFromBrandID(currentModule.modulePreference.DefaultBrandID);
			     comboBox.SelectedItem = CommonFunctions.FormatStringForDisplay(item);
	     		comboBox_SelectedIndexChanged(new object(), new EventArgs());
		     }
			
			// When no item ended up selected, for example when the default brand is not in the
			// list, the first item is used, provided the list has items.
			if (comboBox.SelectedItem == null)
			if (comboBox.Items.Count > 0)
			{
				comboBox.SelectedIndex = 0;
	     		comboBox_SelectedIndexChanged(new object(), new EventArgs());
		     }

			CommonFunctions = null;
		}

		public override void InitializeButtons()
		{
			buttonAddThreadToChart.Visible = true;
			buttonAddMatchToChart.Visible = true;
			
		     buttonAddThreadToChart.Location = new Point(widthMargin, heightMargin);
		     buttonAddMatchToChart.Location = new Point(buttonAddThreadToChart.Left + buttonAddThreadToChart.Width + widthMargin, heightMargin);

			enableAddThreadButtons(true, true);
			
			panelButtons.Location = new Point(2, (panelFilteringObjects.Top + panelFilteringObjects.Height + heightMargin));
			panelButtons.Size = new Size(Width, (buttonAddThreadToChart.Top + buttonAddThreadToChart.Height + heightMargin*2));
			panelButtons.BringToFront();
		}

		public override void InitializeGroupHeadings()
		{
		     panelGroupColumnHeadings.Visible = false;
		}
		public override void LoadComboBox()
		{
		     LoadComboBox(false);
		}

		public override void LoadComboBox(bool reload)
		{
			// Remembers the current selection so it can be restored after the list is rebuilt. If
			// the controller reports that this brand is no longer included, the next item is taken
			// instead, wrapping to the start: with 3 items and index 2 selected, i becomes 3 and
			// then 0.
			string thisitem = "";
			if (comboBox.SelectedIndex != -1)
			{
		     	thisitem = comboBox.SelectedItem.ToString();

			bool brandfound = false;
			if (infoPanelController != null)
			{
				brandfound = infoPanelController.IsBrandIncluded(thisitem);
			}

				if (!brandfound)
			{
				     int i = comboBox.SelectedIndex + 1;

				if (i >= comboBox.Items.Count)
			 	{
					i = 0;
				}
				
				thisitem = comboBox.Items[i].ToString();
			}
		}
			comboBox.Items.Clear();

			CommonFormatFunctions CommonFunctions = new CommonFormatFunctions();
			Manufacturers pManufacturers = new Manufacturers();
			// The manufacturer table is kept between calls and is loaded only on first use or when
			// reload is true.
			if (manufacturersDataTable == null || reload)
			{
				manufacturersDataTable = pManufacturers.Load();
		     }
			
		     Brands pBrands = new Brands();
		     // The controller's brand table is preferred. When the controller or its table is
		     // missing, reload is forced true. When reload was already true, the table is fetched
		     // again with Brands.Load(true) even after the controller's table has been assigned.
		     if (brandsDataTable == null || reload)
			{
				if (infoPanelController != null)
				{
				     if (infoPanelController.brandsDataTable != null)
				     {
					     brandsDataTable = infoPanelController.brandsDataTable;
					}
					else
				     {
				          reload = true;
             				}
				}
				else
				{
					reload = true;
				}
				
				if (reload)
				{					
					brandsDataTable = pBrands.Load(true);
				}
			}
					
			// Only brands with a manufacturer ID are listed, and only if the controller does not
			// mark that manufacturer as deleted and the brand row is not deleted and is included.
			// Convert.ToInt32 and Convert.ToBoolean throw a FormatException on text they cannot
			// parse.
			foreach (DataRow row in brandsDataTable.Rows)
			{
				if (row[pBrands.FIELD_BRANDMANUFACTURERID].ToString() != "")
				{
					bool manufacturerdeleted = false;
					if (infoPanelController != null)
					{
						manufacturerdeleted = infoPanelController.IsManufacturerDeleted(Convert.ToInt32(row[pBrands.FIELD_BRANDMANUFACTURERID].ToString()));
					}

					if (!manufacturerdeleted)
				     if (Convert.ToBoolean(row[pBrands.FIELD_BRANDISDELETED].ToString()) == false)
				     if (Convert.ToBoolean(row[pBrands.FIELD_BRANDISINCLUDED].ToString()) == true)
				     {
					     string item = CommonFunctions.FormatStringForDisplay(row[pBrands.FIELD_BRANDDISPLAYNAME].ToString());
						
						comboBox.Items.Add(item);
				     }
     				}
			}

			// Sorting makes the list alphabetical, so an item's index does not follow the order of
			// the table rows.
			comboBox.Sorted = true;
			
			// Restores the remembered brand and applies it to the grid. If that brand is no longer
			// in the rebuilt list, the first item is selected and applied instead.
			if (thisitem != "")
			if (comboBox != null)
			{
				comboBox.SelectedItem = thisitem;
		     	comboBox_SelectedIndexChanged(new object(), new EventArgs());

				if (comboBox.SelectedIndex == -1)
				if (comboBox.Items.Count > 0)
				{
					comboBox.SelectedIndex = 0;
		     		comboBox_SelectedIndexChanged(new object(), new EventArgs());
				}
			}

		     CommonFunctions = null;
		     pManufacturers = null;
		     pBrands = null;
		}

		/// <summary>
		/// Runs for user changes and is also called directly after code changes the selection. It
		/// resets the cursor and repaints first, and it filters only when a grid is attached.
		/// </summary>
		public override void comboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			SetCursor(Cursors.Default, "");
			
			Refresh();
			
			if (currentDatagridView != null)
			{
				currentDatagridView.Refresh();
				
				if (comboBox.SelectedItem != null)
				{
			     	CurrentBrandDisplayName = comboBox.SelectedItem.ToString();
				}

				SetCursor(Cursors.WaitCursor, "Changing to " + CurrentBrandDisplayName + " ... ");

				int id = 0;
				if (infoPanelController != null)
				{
				     // Single quotes are doubled before the lookup, so "Brand's" becomes
				     // "Brand''s". The ID stays 0 when there is no controller.
				     id = infoPanelController.GetBrandIDFromBrandDisplayName(CurrentBrandDisplayName.Replace("'", "''"));
				}

				// The grid is filtered to the brand, remembers it as the parent ID that the add
				// button uses, and moves to its first row.
				currentDatagridView.ApplyFilter(id);
				currentDatagridView.CurrentParentID = id;
				currentDatagridView.SetCurrentRow(0);
			}
			
			SetStatusBar();
			SetCursor(Cursors.Default, "");
		}

		/// <summary>
		/// When find-as-you-type is enabled in the preferences, each change to the text moves the
		/// grid to the matching row. Focus goes back to the find box so typing can continue.
		/// </summary>
		public override void FindBox_TextChanged(object sender, EventArgs e)
		{
			if (currentModule != null)
			if (currentModule.modulePreference != null)
			if (currentModule.modulePreference.FindThreadsEnabled == true)
			{
				if (findBox.Text != "")
				{				
					if (currentDatagridView != null)
			          {
					     currentDatagridView.SetCurrentRow(findBox.Text);
					}

				     findBox.Focus();
				}
			}
		}
		
		/// <summary>
		/// On Enter, the typed text is looked up in the grid. A matching row is added to the chart
		/// grid using that row's own brand and thread IDs, and a message is shown when nothing
		/// matches. The find box is cleared whenever a grid is attached.
		/// </summary>
		public override void FindBox_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
			     if (currentDatagridView != null)
			     {
			     if (currentDatagridView.currentChartsDatagridView != null)
		          {
						DataRow drow = currentDatagridView.FindDataRow(findBox.Text);
					
						if (drow != null)
				          {
						     bool findenabled = false;
						     if (infoPanelController != null)
						     {
							     findenabled = infoPanelController.GetFindEnabled();
							}

							// The grid's current row moves to the found thread only when the
							// controller reports that find is enabled. The chart row is added
							// either way.
							if (findenabled)
						     {
						          currentDatagridView.SetCurrentRow(findBox.Text);
							}

							Threads pThreads = new Threads();
							currentDatagridView.currentChartsDatagridView.AddRow(Convert.ToInt32(drow[pThreads.FIELD_THREADBRANDID].ToString()), Convert.ToInt32(drow[pThreads.FIELD_THREADID].ToString()));
							pThreads = null;
						}
						else
						{
						     string dialogtitle = "Not Found";
						     string dialogmessage = "That thread does not exist.";
						     DisplayMessage(dialogmessage, dialogtitle);
				     		}
					}
				
					findBox.Text = "";
					findBox.Focus();
			     }
				}			
			
			// ModifierKeys reads the Control key state at the time of the event, and e.Control
			// comes from the event itself; either one is enough.
			if (ModifierKeys == Keys.Control || e.Control)
			{
				if (e.KeyCode == Keys.Y)
				{
				     if (findBox.Text != "")
				     {
						if (findBox.Text != "")
					     {
						     // Ctrl+Y repeats the last character, so "ab" becomes "abb".
						     string currentletter = findBox.Text.Substring(findBox.Text.Length-1, 1);
						     findBox.Text = findBox.Text + currentletter;
					     }
				     }
				}
				if (e.KeyCode == Keys.Z)
				{
				     string tempstring = findBox.Text;
				     // Ctrl+Z first tries the text box's own undo. If the text did not change, the
				     // last character is removed instead, so "abc" becomes "ab".
				     findBox.Undo();
				     if (findBox.Text == tempstring)
				     {
						if (findBox.Text != "")
					     {
						     findBox.Text = findBox.Text.Substring(0, findBox.Text.Length-1);
					     }
				     }
				}
			}
		}

		/// <summary>
		/// Adds the grid's current thread to the chart grid, with a status message and wait cursor
		/// shown around the work.
		/// </summary>
		public override void buttonAddThreadToChart_Click(object sender, EventArgs e)
		{
			if (infoPanelController != null)
			{
				infoPanelController.SetStatusBar_Process("Adding thread to thread chart ... ");
				infoPanelController.SetCursor(Cursors.WaitCursor);
			}

			if (currentDatagridView != null)
			if (currentDatagridView.currentChartsDatagridView != null)
			{
				// A CurrentID of 0 means no row is current, so the first row is selected to give
				// AddRow a thread.
				if (currentDatagridView.CurrentID == 0)
				{
				     currentDatagridView.SetCurrentRow(0);
				}

				// When find-as-you-type is off, the typed text is applied here instead, so the
				// thread named in the find box is the one that gets added.
				if (currentModule != null)
				if (currentModule.modulePreference != null)
				if (currentModule.modulePreference.FindThreadsEnabled == false)
				if (findBox.Text != "")
				{
				     currentDatagridView.SetCurrentRow(findBox.Text);
				}

				// CurrentParentID is the brand ID set by the last brand change, and CurrentID is
				// the selected thread.
				currentDatagridView.currentChartsDatagridView.AddRow(currentDatagridView.CurrentParentID, currentDatagridView.CurrentID);
			}

			if (infoPanelController != null)
			{
				infoPanelController.SetStatusBar_Process("");
				infoPanelController.SetCursor(Cursors.Default);
			}
		}

		public override void buttonAddMatchToChart_Click(object sender, EventArgs e)
		{
			if (infoPanelController != null)
			{
				infoPanelController.SetStatusBar_Process("Adding match to thread chart ... ");
				infoPanelController.SetCursor(Cursors.WaitCursor);
			}

			if (currentDatagridView != null)
			if (currentDatagridView.currentChartsDatagridView != null)
			{
				if (currentDatagridView.CurrentID == 0)
				{
				     currentDatagridView.SetCurrentRow(0);
				}

				if (currentModule != null)
				if (currentModule.modulePreference != null)
				if (currentModule.modulePreference.FindThreadsEnabled == false)
				if (findBox.Text != "")
				{
				     currentDatagridView.SetCurrentRow(findBox.Text);
				}

				// The chart grid's selected row list is refreshed first. Each selected chart row
				// then gets the current thread as a match, so if no chart rows are selected,
				// nothing is added.
				currentDatagridView.currentChartsDatagridView.SetCurrentSelectedRows();

				foreach (int thisrowindex in currentDatagridView.currentChartsDatagridView.currentSelectedRowIndexes)
				{
					currentDatagridView.currentChartsDatagridView.AddMatch(thisrowindex, currentDatagridView.CurrentID);
				}
			}
			
			if (infoPanelController != null)
			{
				infoPanelController.SetStatusBar_Process("");
				infoPanelController.SetCursor(Cursors.Default);
			}	
		}

		public override void buttonAdd_Click(object sender, EventArgs e)
		{
		}
		public override void buttonEdit_Click(object sender, EventArgs e)
		{
		}
		public override void buttonDelete_Click(object sender, EventArgs e)
		{
		}

		public override void buttonShowThreads_Click(object sender, EventArgs e)
		{
		}
		public override void buttonShowVariegated_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Width is set first because every bounds method below measures from it.
		/// </summary>
		public override void ResizePanel(int width, int paneltoolbarheight)
		{
			Width = width;
			
			SetChartInformationBounds();
			SetButtonsBounds(0);
			SetFiltersBounds();
			
			// The panel's height is set to end two margins below the button panel's bottom.
			if (Height != panelButtons.Top + panelButtons.Height + heightMargin + heightMargin)
		     Height = panelButtons.Top + panelButtons.Height + heightMargin + heightMargin;
			
			panelChartInformation.BringToFront();
			panelFilteringObjects.BringToFront();
			panelButtons.BringToFront();
		}
		public override void ResizePanel(int paneltoolbarheight)
		{
			SetChartInformationBounds();
			SetButtonsBounds(0);
			SetFiltersBounds();
			
			if (Height != panelButtons.Top + panelButtons.Height + heightMargin + heightMargin)
		     Height = panelButtons.Top + panelButtons.Height + heightMargin + heightMargin;
			
			panelChartInformation.BringToFront();
			panelFilteringObjects.BringToFront();
			panelButtons.BringToFront();
		}

		/// <summary>
		/// Each property is written only when it differs from the value computed here. The panel's
		/// height is a margin, plus whatever GetHeightOfPanelControls reports for its child
		/// controls, plus another margin.
		/// </summary>
		public override void SetChartInformationBounds()
		{	
			   	if (panelChartInformation.Top != heightMargin)
					panelChartInformation.Top = heightMargin;
			   if (panelChartInformation.Left != heightMargin)
					panelChartInformation.Left = heightMargin;
			   if (panelChartInformation.Width != Width - panelChartInformation.Left - widthMargin)
					panelChartInformation.Width = Width - panelChartInformation.Left - widthMargin;
	  	     	if (labelChartTitle.Width != panelChartInformation.Width - labelChartTitle.Left - widthMargin*2)
				labelChartTitle.Width = panelChartInformation.Width - labelChartTitle.Left - widthMargin*2;
			labelChartTitle.BringToFront();
		     	if (panelLine.Top != labelChartTitle.Top + labelChartTitle.Height + heightMargin)
				panelLine.Top = labelChartTitle.Top + labelChartTitle.Height + heightMargin;
			   if (panelLine.Width != panelChartInformation.Width - widthMargin*2)
					panelLine.Width = panelChartInformation.Width - widthMargin*2;
			panelLine.BringToFront();
			
			int heightofcontrols = GetHeightOfPanelControls(panelChartInformation);
			   if (panelChartInformation.Height != heightMargin + heightofcontrols + heightMargin)
					panelChartInformation.Height = heightMargin + heightofcontrols + heightMargin;
			panelChartInformation.BringToFront();
		}
		
		public override void SetFiltersBounds()
		{
			if (panelFilteringObjects.Width != Width - panelFilteringObjects.Left - widthMargin)
				panelFilteringObjects.Width = Width - panelFilteringObjects.Left - widthMargin;
			panelFilteringObjects.BringToFront();

			// The combo box starts one margin to the right of its label and stretches to one
			// margin from the panel's right edge. The find box is then given the same width.
			if (comboBox.Left != labelComboBox.Left + labelComboBox.Width + widthMargin)
				comboBox.Left = labelComboBox.Left + labelComboBox.Width + widthMargin;
			if (comboBox.Width != panelFilteringObjects.Width - comboBox.Left - widthMargin)
				comboBox.Width = panelFilteringObjects.Width - comboBox.Left - widthMargin;
			comboBox.BringToFront();

			if (findBox.Left != labelFindBox.Left + labelComboBox.Width + widthMargin)
				findBox.Left = labelFindBox.Left + labelComboBox.Width + widthMargin;
			if (findBox.Width != comboBox.Width)
				findBox.Width = comboBox.Width;

			int heightofcontrols = GetHeightOfPanelControls(panelFilteringObjects);
			if (panelFilteringObjects.Height != heightMargin + heightofcontrols + heightMargin)
				panelFilteringObjects.Height = heightMargin + heightofcontrols + heightMargin;

			findBox.BringToFront();
		}

		public override void SetButtonsBounds(int intLeft)
		{
			// The button panel sits one margin below the filters panel. Its height adds four
			// margins in total to the measured height of its controls.
			if (panelButtons.Top != panelFilteringObjects.Top + panelFilteringObjects.Height + heightMargin)
		     panelButtons.Top = panelFilteringObjects.Top + panelFilteringObjects.Height + heightMargin;
			   if (panelButtons.Width != Width - panelButtons.Left - widthMargin)
					panelButtons.Width = Width - panelButtons.Left - widthMargin;

		     if (buttonAddThreadToChart.Location != new Point(heightMargin, heightMargin))
		          buttonAddThreadToChart.Location = new Point(heightMargin, heightMargin);
		     if (buttonAddMatchToChart.Location != new Point(buttonAddThreadToChart.Left + buttonAddThreadToChart.Width + widthMargin, heightMargin))
		          buttonAddMatchToChart.Location = new Point(buttonAddThreadToChart.Left + buttonAddThreadToChart.Width + widthMargin, heightMargin);
		     		buttonAddThreadToChart.BringToFront();
		     		buttonAddMatchToChart.BringToFront();
				
			int heightofcontrols = GetHeightOfPanelControls(panelButtons);
			if (panelButtons.Height != heightMargin + heightofcontrols + heightMargin + heightMargin + heightMargin)
				panelButtons.Height = heightMargin + heightofcontrols + heightMargin + heightMargin + heightMargin;
			
			// Both add buttons are enabled again every time the bounds are recomputed.
			enableAddThreadButtons(true, true);
			
			panelButtons.BringToFront();
		}
		
		public override void SetStatusBar()
		{
			// Builds text such as "Brand - 120 Threads", using the row count of the grid's current
			// view. Without a grid or view, only the brand name is shown.
			string thestring = CurrentBrandDisplayName;
			if (currentDatagridView != null)
			if (currentDatagridView.CurrentDataView != null)
			{
		     	thestring = thestring + " - " + currentDatagridView.CurrentDataView.Count + " Threads";
			}
			
			SetStatusBar(thestring);
		}
	}
}
