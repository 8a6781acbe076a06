/*
 * Loading, saving and window placement for the chart form. Most LoadChart overloads store the
 * index, number, id or file path they are given and then call the virtual LoadChart(int
 * chartIndex), which returns true at this level. Many of them then restore the window through
 * setWindow, which parses strings in the Point and Size text form and applies them only in Normal
 * state. Dirty tracking spans the form and its four child views: isSaveNeeded reads the flags and
 * setAllDirtyFlag writes them all. The data setters hand their work to the chart controller.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;


using QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO;


namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.ChartView
{
	public partial class IChartView
	{
		public virtual bool LoadChart(string fileName, string location, string size, string windowState)
		{
			bool retVal = LoadChart(fileName);
			setWindow(location, size, windowState);
			return retVal;
		}
		
		public virtual bool LoadChart(int chartIndex, string fileName, string location, string size, string windowState)
		{
			bool retVal = LoadChart(chartIndex, fileName);
			setWindow(location, size, windowState);
			return retVal;
		}
		
		/// <summary>
		/// The file path is stored before LoadChart(chartIndex), so an override of that method
		/// already sees it; the chart number is stored only after loading.
		/// </summary>
		public virtual bool LoadChart(int chartIndex, int chartNumber, string fileName, string location, string size, string windowState)
		{
			this.currentFilePath = fileName;
			bool retVal = LoadChart(chartIndex);
			currentChartNumber = chartNumber;
			setWindow(location, size, windowState);
			return retVal;
		}
		
		
		
		/// <summary>
		/// This overload also copies chartIndex into currentChartNumber. After placing the window
		/// it resizes the links view's panels from the same size string: "{Width=943,Height=748}"
		/// splits at the comma and, with the labels stripped, gives 943 and 748.
		/// </summary>
		public virtual bool LoadChart(int chartIndex, int currentID, string location, string size, string windowState)
		{
			this.currentID = currentID;
			currentChartIndex = chartIndex;
			currentChartNumber = chartIndex;
			bool retVal = LoadChart(chartIndex);
			setWindow(location, size, windowState);
			
			string sep;
			char[] chrpermutations ;
			string[] sepList;
			int width, height; 
			if (currentLinksView != null) {
				if (string.IsNullOrEmpty(size) == false) {
					sep = ","; 
					chrpermutations = sep.ToCharArray();
					sepList = size.Split(chrpermutations);
					width = Convert.ToInt32(sepList[0].Replace("{Width=", ""));
					height = Convert.ToInt32(sepList[1].Replace("Height=", "").Replace("}", ""));
					currentLinksView.resizeLinkPanels(currentLinksView.Controls, width, height);
				}
			}
			
			return retVal;
		}
		
		/// <summary>
		/// The id, index and number are all set before loading, so LoadChart(int) can use them.
		/// </summary>
		public virtual bool LoadChart(int chartIndex, int chartnumber, int currentid, string location, string size, string windowState)
		{
			currentID = currentid; 
			currentChartIndex = chartIndex;
			currentChartNumber = chartnumber;
			bool retVal = LoadChart(chartIndex);
			setWindow(location, size, windowState);
			return retVal;
		}
		
		public virtual bool LoadChart(string fileName)
		{
			return true;
		}
		
		/// <summary>
		/// The form is made visible only after loading returns.
		/// </summary>
		public virtual bool LoadChart(int chartIndex, string fileName)
		{
			this.currentFilePath = fileName;
			bool retval = LoadChart(chartIndex);
			this.Visible = true;
			return retval;
		}
		
		public virtual bool LoadChart(int chartIndex, int chartNumber, string fileName)
		{
			currentChartNumber = chartNumber;
			this.currentFilePath = fileName;
			bool retVal = LoadChart(chartIndex);
			return retVal;
		}
		
		/// <summary>
		/// Loads the chart at index 0.
		/// </summary>
		public virtual bool LoadChart()
		{
			bool retval = LoadChart(0);
			return retval;
		}
		
		public virtual bool LoadChart(int chartIndex)
		{
			return true;
		}
		
		public virtual bool LoadChart(int optionsPanelWidth, int height)
		{
			return true;
		}
		
		public virtual bool LoadChart(int optionsPanelWidth, int height, int top)
		{
			return true;
		}
		
		
		#region Save chart
		public virtual bool SaveChart()
		{
			bool isSaved = true;
			return isSaved;
		}
		
		public virtual bool SaveChartAs(string newFilePath)
		{
			bool isSaved = false;
			
			if (chartController != null) {
				chartController.SaveChartAs(newFilePath);
			}
			
			return isSaved;
		}
		#endregion
		
		
		
		/// <summary>
		/// The form's own flag is checked first, then the info panel, grid, links view and form.
		/// The first true ends the search, and a view that is not present counts as clean.
		/// </summary>
		public bool isSaveNeeded()
		{
			bool isSaveNeeded = this.isDirty;
			if (!isSaveNeeded) {
				if (currentInfoPanelView != null) {
					isSaveNeeded = currentInfoPanelView.IsDirty;
				}
				if (!isSaveNeeded) {
					if (currentGrid != null) {
						isSaveNeeded = currentGrid.IsDirty;
					}
				}
				if (!isSaveNeeded) {
					if (currentLinksView != null) {
						isSaveNeeded = currentLinksView.IsDirty;
					}
				}
				if (!isSaveNeeded) {
					if (currentForm != null) {
						isSaveNeeded = currentForm.IsDirty;
					}
				}
			}
			return isSaveNeeded;
		}
		
		/// <summary>
		/// Gives the form and every present child view the same flag; Form_Closing passes false to
		/// drop edits.
		/// </summary>
		public void setAllDirtyFlag(bool newValue)
		{
			isDirty = newValue;
			if (currentInfoPanelView != null) {
				currentInfoPanelView.IsDirty = newValue;
			}
			if (currentGrid != null) {
				currentGrid.IsDirty = newValue;
			}
			if (currentLinksView != null) {
				currentLinksView.IsDirty = newValue;
			}
			if (currentForm != null) {
				currentForm.IsDirty = newValue;
			}
		}
		
		
		
		/// <summary>
		/// Loads the column rows for currentChartTypeID. For each grid column style it finds the
		/// row by MappingName, copies the header text, width and alignment into it, then calls Save
		/// once. Without a grid or a table style it returns false and saves nothing.
		/// </summary>
		public virtual bool SaveColumnData()
		{
			bool saveSuccess = false;
			Columns columns = new Columns();
			DataTable dataTable = columns.Load(currentChartTypeID);

			if (currentGrid != null) {
				if (currentGrid.dgTableStyle != null) {
					if (currentGrid.dgTableStyle.GridColumnStyles != null) {
			            DataRow dataRow;
			            for (int i = 0; i < currentGrid.dgTableStyle.GridColumnStyles.Count; i++) {
							DataGridColumnStyle dataGridColumnStyle = currentGrid.dgTableStyle.GridColumnStyles[i];
							
				            // Each mapped grid column needs a matching row, because the found row
				            // is written to directly.
				            dataRow = columns.Find(dataGridColumnStyle.MappingName);
				            dataRow[columns.FIELD_COLUMNNAME] = dataGridColumnStyle.HeaderText;
				            dataRow[columns.FIELD_COLUMNWIDTH] = dataGridColumnStyle.Width;
				            dataRow[columns.FIELD_COLUMNALIGNMENT] = dataGridColumnStyle.Alignment;
			            }
			            saveSuccess = columns.Save();
					}
				}
			}
			columns= null;
			dataTable = null;
			return saveSuccess;
		}
		
		
		#region setData
		/// <summary>
		/// Returns false when there is no controller; otherwise returns the controller's result.
		/// </summary>
		public virtual bool setInfoData(int chartIndex)
		{
			bool isSet = false;
			if (chartController != null) {
				isSet = chartController.setInfoData(chartIndex);
			}
			return isSet;
		}
		/// <summary>
		/// Uses the controller's setInfoData overload that takes no index.
		/// </summary>
		public virtual bool setData()
		{
			bool isSet = false;
			if (chartController != null) {
				isSet = chartController.setInfoData();
			}
			return isSet;
		}
		
		public virtual bool setData(int chartIndex)
		{
			bool isSet = false;
			if (chartController != null) {
				isSet = chartController.setInfoData(chartIndex);
			}
			return isSet;
		}
		#endregion setData
		
		#region setInfoPanelView
		public virtual bool setInfoPanelView()
		{
			return true;
		}
		
		public virtual bool setInfoPanelView(int chartIndex)
		{
			return true;
		}
		
		public virtual bool setInfoPanelView(int chartIndex, int id)
		{
			return true;
		}
		#endregion setInfoPanelView
		
		
		#region Grid
		public virtual bool setGrid()
		{
			return true;
		}
		
		public virtual bool setGrid(int chartIndex)
		{
			return true;
		}
		#endregion Grid
		
		
		public virtual bool setForm(int chartIndex, int id)
		{
			return true;
		}
		
		
		#region setLinksView
		public virtual bool setLinksView(int chartIndex)
		{
			return true;
		}
		#endregion setLinksView
		
		
		public virtual void setWindow(string location, string size, string windowState)
		{
			string sep;
			char[] chrpermutations ;
			string[] sepList;
			// The window state is set first so the Normal check below sees it; minimized and
			// maximized windows keep their current position and size.
			WindowState = getWindowState(windowState);
			
			if (WindowState == FormWindowState.Normal) {
	        	//Left
	        	if (location != "") {
					// "{X=93,Y=106}" splits into "{X=93" and "Y=106}", which gives 93 and 106. A
					// part that isNumber rejects, or no controller to check it, leaves that
					// coordinate at 0.
					sep = ","; 
					chrpermutations = sep.ToCharArray();
					sepList = location.Split(chrpermutations);
					int left, top;
			        left = 0; 
			        string temp = sepList[0].Replace("{X=","");
			        if (chartController != null) {
			        	if (chartController.isNumber(temp)) {
				        	left = Convert.ToInt32(temp);
			        	}
			        }
			        //Top
			        top = 0;
			        // A location with no comma keeps top at 0.
			        if (sepList.Length > 1) {
				        temp = sepList[1].Replace("Y=","").Replace("}", "");
				        if (chartController != null) {
				        	if (chartController.isNumber(temp)) {
					        	top = Convert.ToInt32(temp);
				        	}
				        }
				    }
			        
			        //Form w/Location property
			        if (this.Location != new System.Drawing.Point(left, top)) {
					this.Location = new System.Drawing.Point(left, top);
			        }

		        	
				}
	        	
	        	
	        	//Width, Height
		        if (size != "") {
					sep = ","; 
					chrpermutations = sep.ToCharArray();
					sepList = size.Split(chrpermutations);
					int width, height;
			        // Size has no isNumber check: both parts must be present and numeric,
			        // otherwise the index or Convert.ToInt32 throws.
			        width = Convert.ToInt32(sepList[0].Replace("{Width=",""));
			        height = Convert.ToInt32(sepList[1].Replace("Height=","").Replace("}", ""));
			        //Form w/Width & Height property 
			        if (this.Size != new System.Drawing.Size(width, height)) {
				    	this.Size = new System.Drawing.Size(width, height);
			        }
				}
	        }
			//location - {X=93,Y=106}, size - {Width=943,Height=748}
		}
		
		/// <summary>
		/// The controller works out the new location from the current location and the client size.
		/// </summary>
		public void SetLocation()
		{
			if (chartController != null) {
				this.Location = chartController.GetLocation(this.Location, this.ClientSize.Width, this.ClientSize.Height);
			}
		}
		public void SetHeight()
		{
			if (chartController != null) {
			}
		}
		
		/// <summary>
		/// Turns the enum into lowercase text; any value not listed gives "normal".
		/// </summary>
		private string getWindowState(FormWindowState windowState)
		{
			string winState = "normal";
	        switch (windowState)
	        {
	            case FormWindowState.Normal:
					winState = "normal";
	                break;
	            case FormWindowState.Minimized:
					winState = "minimized";
	                break;
	            case FormWindowState.Maximized:
					winState = "maximized";
	                break;
	            default:
	                break;
	        }
	        return winState;
		}
		
		/// <summary>
		/// Matching ignores case, so "Maximized" from WindowState.ToString() in SetPreferences
		/// reads back correctly. Null, empty or unknown text gives Normal.
		/// </summary>
		private FormWindowState getWindowState(string windowStateText)
		{
			FormWindowState winState = FormWindowState.Normal;
			if (!string.IsNullOrEmpty(windowStateText)) {
				switch (windowStateText.ToLower()) {
					//default to normal state
					case "normal" :  
						winState = FormWindowState.Normal;
						break;
					case "minimized" : 
						winState = FormWindowState.Minimized;
						break;
					case "maximized" :  
						winState = FormWindowState.Maximized;
						break;
					default:
						break;
				}
			}
			return winState;
		}
		
		
		
		
		public virtual string getRowIDColumnName()
		{
			string retVal = "";
			return retVal;
		}
		
		/// <summary>
		/// Counts the rows in the grid's data table, or returns 0 when there is no grid or no
		/// table.
		/// </summary>
		public virtual int getNumberOfRows()
		{
			int rows = 0;
			if (currentGrid != null) {
				if (currentGrid.dataTable != null) {
					rows = currentGrid.dataTable.Rows.Count;
				}
			}
			return rows;
		}
		
		
		/// <summary>
		/// Uses the same toolbar lookup as Form_Resize: the index comes from the module and is
		/// bounds-checked against the MDI parent's controls.
		/// </summary>
		public void BringPanelToolBarToFront()
		{
			int temp;
			if (chartController != null) {
				if (chartController.currentModule != null) {
					temp = chartController.currentModule.getControlIndex("panelToolBar");
					if (chartController.mdiParent != null) {
						if (temp < chartController.mdiParent.Controls.Count) {
							chartController.mdiParent.Controls[temp].BringToFront();
						}
					}
				}
			}
		}
		
	}
	
}
