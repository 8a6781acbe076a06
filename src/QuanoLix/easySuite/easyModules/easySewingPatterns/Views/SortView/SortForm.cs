/*
 * Runs a dialog that lets the user pick up to three sort columns, each ascending or descending,
 * for the current chart. On load, the three drop-down lists are filled from the column table of
 * the chart's type, and the last choices and directions are restored from the module's
 * preferences. Choosing a column in one list rebuilds the other two without that column. The
 * isLoading and isResetting flags stop these rebuilds from cascading. OK turns the choices into a
 * comma-separated sort string for the controller, stores the choices, and closes the dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.easySewingPatterns;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.SortController;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.ChartView;
using QuanoLix.easySuite.Controllers.Logger;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Views.SortView
{
	/// <summary>
	/// Summary description for Sort.
	/// </summary>
	public class SortForm : System.Windows.Forms.Form
	{
		#region variables and attributes
		private const string MODULENAME = "SortForm.cs";

		/// <summary>
		/// When this is null, LoadColumnComboBox adds no columns, so the first list stays empty and
		/// the other two hold only their blank entry.
		/// </summary>
		public IChartView currentChart = null;
		public System.Windows.Forms.Form mdiParent = null;
		public SortFormController sortController = null;
		public easyModule currentModule;

		public ErrorLogger errorLogger = new ErrorLogger();
		private System.Windows.Forms.GroupBox groupBoxSortBy;
		private System.Windows.Forms.ComboBox comboBoxFirstColumn;
		private System.Windows.Forms.RadioButton radioButtonFirstColumnAsc;
		private System.Windows.Forms.RadioButton radioButtonFirstColumnDesc;
		private System.Windows.Forms.GroupBox groupBoxThenBy1;
		private System.Windows.Forms.ComboBox comboBoxSecondColumn;
		private System.Windows.Forms.RadioButton radioButtonSecondColumnDesc;
		private System.Windows.Forms.RadioButton radioButtonSecondColumnAsc;
		private System.Windows.Forms.GroupBox groupBoxThenBy2;
		private System.Windows.Forms.ComboBox comboBoxThirdColumn;
		private System.Windows.Forms.RadioButton radioButtonThirdColumnDesc;
		private System.Windows.Forms.RadioButton radioButtonThirdColumnAsc;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;

		/// <summary>
		/// isLoading stops ResetComboBoxes from pruning while Sort_Load fills and preselects the
		/// lists. isResetting stops it while ResetComboBoxes itself reloads a list, because
		/// clearing and reselecting items raises SelectedIndexChanged again and would otherwise
		/// recurse.
		/// </summary>
		public bool isLoading = false;
		public bool isResetting = false;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion

		/// <summary>
		/// With no chart given, currentChart stays null and the dialog can offer no columns.
		/// </summary>
		public SortForm(easyModule currentmodule)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.currentModule = currentmodule;
			this.sortController = new SortFormController(currentModule);
		}
		public SortForm(IChartView currentchart, easyModule currentmodule)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.currentChart = currentchart;
			this.currentModule = currentmodule;
			this.sortController = new SortFormController(currentchart, currentModule);
		}
		/// <summary>
		/// Same as the two-argument constructor, but also keeps the parent form so SetLocation can
		/// centre the dialog on it.
		/// </summary>
		public SortForm(IChartView currentchart, System.Windows.Forms.Form mdiparent, easyModule currentmodule)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.currentChart = currentchart;
			this.mdiParent = mdiparent;
			this.currentModule = currentmodule;
			this.sortController = new SortFormController(currentchart, currentModule);	
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SortForm));
			this.groupBoxSortBy = new System.Windows.Forms.GroupBox();
			this.radioButtonFirstColumnDesc = new System.Windows.Forms.RadioButton();
			this.comboBoxFirstColumn = new System.Windows.Forms.ComboBox();
			this.radioButtonFirstColumnAsc = new System.Windows.Forms.RadioButton();
			this.groupBoxThenBy1 = new System.Windows.Forms.GroupBox();
			this.radioButtonSecondColumnDesc = new System.Windows.Forms.RadioButton();
			this.radioButtonSecondColumnAsc = new System.Windows.Forms.RadioButton();
			this.comboBoxSecondColumn = new System.Windows.Forms.ComboBox();
			this.groupBoxThenBy2 = new System.Windows.Forms.GroupBox();
			this.radioButtonThirdColumnAsc = new System.Windows.Forms.RadioButton();
			this.comboBoxThirdColumn = new System.Windows.Forms.ComboBox();
			this.radioButtonThirdColumnDesc = new System.Windows.Forms.RadioButton();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.groupBoxSortBy.SuspendLayout();
			this.groupBoxThenBy1.SuspendLayout();
			this.groupBoxThenBy2.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxSortBy
			// 
			this.groupBoxSortBy.Controls.Add(this.radioButtonFirstColumnDesc);
			this.groupBoxSortBy.Controls.Add(this.comboBoxFirstColumn);
			this.groupBoxSortBy.Controls.Add(this.radioButtonFirstColumnAsc);
			this.groupBoxSortBy.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBoxSortBy.Location = new System.Drawing.Point(8, 8);
			this.groupBoxSortBy.Name = "groupBoxSortBy";
			this.groupBoxSortBy.Size = new System.Drawing.Size(304, 80);
			this.groupBoxSortBy.TabIndex = 17;
			this.groupBoxSortBy.TabStop = false;
			this.groupBoxSortBy.Text = "Sort by";
			// 
			// radioButtonFirstColumnDesc
			// 
			this.radioButtonFirstColumnDesc.Location = new System.Drawing.Point(200, 48);
			this.radioButtonFirstColumnDesc.Name = "radioButtonFirstColumnDesc";
			this.radioButtonFirstColumnDesc.Size = new System.Drawing.Size(96, 24);
			this.radioButtonFirstColumnDesc.TabIndex = 2;
			this.radioButtonFirstColumnDesc.Text = "Descending";
			// 
			// comboBoxFirstColumn
			// 
			this.comboBoxFirstColumn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxFirstColumn.Location = new System.Drawing.Point(16, 24);
			this.comboBoxFirstColumn.Name = "comboBoxFirstColumn";
			this.comboBoxFirstColumn.Size = new System.Drawing.Size(176, 24);
			this.comboBoxFirstColumn.TabIndex = 0;
			this.comboBoxFirstColumn.SelectedIndexChanged += new System.EventHandler(this.comboBoxFirstColumn_SelectedIndexChanged);
			// 
			// radioButtonFirstColumnAsc
			// 
			this.radioButtonFirstColumnAsc.Checked = true;
			this.radioButtonFirstColumnAsc.Location = new System.Drawing.Point(200, 24);
			this.radioButtonFirstColumnAsc.Name = "radioButtonFirstColumnAsc";
			this.radioButtonFirstColumnAsc.Size = new System.Drawing.Size(96, 24);
			this.radioButtonFirstColumnAsc.TabIndex = 1;
			this.radioButtonFirstColumnAsc.TabStop = true;
			this.radioButtonFirstColumnAsc.Text = "Ascending";
			// 
			// groupBoxThenBy1
			// 
			this.groupBoxThenBy1.Controls.Add(this.radioButtonSecondColumnDesc);
			this.groupBoxThenBy1.Controls.Add(this.radioButtonSecondColumnAsc);
			this.groupBoxThenBy1.Controls.Add(this.comboBoxSecondColumn);
			this.groupBoxThenBy1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBoxThenBy1.Location = new System.Drawing.Point(8, 96);
			this.groupBoxThenBy1.Name = "groupBoxThenBy1";
			this.groupBoxThenBy1.Size = new System.Drawing.Size(304, 80);
			this.groupBoxThenBy1.TabIndex = 18;
			this.groupBoxThenBy1.TabStop = false;
			this.groupBoxThenBy1.Text = "Then by";
			// 
			// radioButtonSecondColumnDesc
			// 
			this.radioButtonSecondColumnDesc.Location = new System.Drawing.Point(200, 48);
			this.radioButtonSecondColumnDesc.Name = "radioButtonSecondColumnDesc";
			this.radioButtonSecondColumnDesc.Size = new System.Drawing.Size(96, 24);
			this.radioButtonSecondColumnDesc.TabIndex = 7;
			this.radioButtonSecondColumnDesc.Text = "Descending";
			// 
			// radioButtonSecondColumnAsc
			// 
			this.radioButtonSecondColumnAsc.Checked = true;
			this.radioButtonSecondColumnAsc.Location = new System.Drawing.Point(200, 24);
			this.radioButtonSecondColumnAsc.Name = "radioButtonSecondColumnAsc";
			this.radioButtonSecondColumnAsc.Size = new System.Drawing.Size(96, 24);
			this.radioButtonSecondColumnAsc.TabIndex = 6;
			this.radioButtonSecondColumnAsc.TabStop = true;
			this.radioButtonSecondColumnAsc.Text = "Ascending";
			// 
			// comboBoxSecondColumn
			// 
			this.comboBoxSecondColumn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxSecondColumn.Location = new System.Drawing.Point(16, 24);
			this.comboBoxSecondColumn.Name = "comboBoxSecondColumn";
			this.comboBoxSecondColumn.Size = new System.Drawing.Size(176, 24);
			this.comboBoxSecondColumn.TabIndex = 5;
			this.comboBoxSecondColumn.SelectedIndexChanged += new System.EventHandler(this.comboBoxSecondColumn_SelectedIndexChanged);
			// 
			// groupBoxThenBy2
			// 
			this.groupBoxThenBy2.Controls.Add(this.radioButtonThirdColumnAsc);
			this.groupBoxThenBy2.Controls.Add(this.comboBoxThirdColumn);
			this.groupBoxThenBy2.Controls.Add(this.radioButtonThirdColumnDesc);
			this.groupBoxThenBy2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBoxThenBy2.Location = new System.Drawing.Point(8, 184);
			this.groupBoxThenBy2.Name = "groupBoxThenBy2";
			this.groupBoxThenBy2.Size = new System.Drawing.Size(304, 80);
			this.groupBoxThenBy2.TabIndex = 19;
			this.groupBoxThenBy2.TabStop = false;
			this.groupBoxThenBy2.Text = "Then by";
			// 
			// radioButtonThirdColumnAsc
			// 
			this.radioButtonThirdColumnAsc.Checked = true;
			this.radioButtonThirdColumnAsc.Location = new System.Drawing.Point(200, 24);
			this.radioButtonThirdColumnAsc.Name = "radioButtonThirdColumnAsc";
			this.radioButtonThirdColumnAsc.Size = new System.Drawing.Size(96, 24);
			this.radioButtonThirdColumnAsc.TabIndex = 11;
			this.radioButtonThirdColumnAsc.TabStop = true;
			this.radioButtonThirdColumnAsc.Text = "Ascending";
			// 
			// comboBoxThirdColumn
			// 
			this.comboBoxThirdColumn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxThirdColumn.Location = new System.Drawing.Point(16, 24);
			this.comboBoxThirdColumn.Name = "comboBoxThirdColumn";
			this.comboBoxThirdColumn.Size = new System.Drawing.Size(176, 24);
			this.comboBoxThirdColumn.TabIndex = 10;
			this.comboBoxThirdColumn.SelectedIndexChanged += new System.EventHandler(this.comboBoxThirdColumn_SelectedIndexChanged);
			// 
			// radioButtonThirdColumnDesc
			// 
			this.radioButtonThirdColumnDesc.Location = new System.Drawing.Point(200, 48);
			this.radioButtonThirdColumnDesc.Name = "radioButtonThirdColumnDesc";
			this.radioButtonThirdColumnDesc.Size = new System.Drawing.Size(96, 24);
			this.radioButtonThirdColumnDesc.TabIndex = 12;
			this.radioButtonThirdColumnDesc.Text = "Descending";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(232, 272);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 15;
			this.buttonCancel.Text = "&Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(152, 272);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 16;
			this.buttonOK.Text = "&OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// SortForm
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(320, 301);
			this.Controls.Add(this.groupBoxThenBy2);
			this.Controls.Add(this.groupBoxThenBy1);
			this.Controls.Add(this.groupBoxSortBy);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "SortForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Sort";
			this.Load += new System.EventHandler(this.Sort_Load);
			this.groupBoxSortBy.ResumeLayout(false);
			this.groupBoxThenBy1.ResumeLayout(false);
			this.groupBoxThenBy2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Event Handler

		/// <summary>
		/// Each list is loaded before its saved column is selected, because assigning SelectedItem
		/// only matches an item already in the list. With isLoading set, these selections do not
		/// prune the other lists, so after load all three lists hold the full set of columns.
		/// </summary>
		private void Sort_Load(object sender, System.EventArgs e)
		{
			try
			{
				this.isLoading = true;
				this.SetLocation();
				this.LoadColumnComboBox(this.comboBoxFirstColumn);
				this.SetSelectedItem(this.comboBoxFirstColumn, 1);
				this.SetRadioButton(1);
				this.LoadColumnComboBox(this.comboBoxSecondColumn);
				this.SetSelectedItem(this.comboBoxSecondColumn, 2);
				this.SetRadioButton(2);
				this.LoadColumnComboBox(this.comboBoxThirdColumn);
				this.SetSelectedItem(this.comboBoxThirdColumn, 3);
				this.SetRadioButton(3);
				this.isLoading = false;
			}
			catch(Exception ex)
			{
				this.errorLogger.LogError(SortForm.MODULENAME, "Sort_Load()", ex.Message, ex.StackTrace, ex);
			}
		}

		/// <summary>
		/// All three list handlers are identical: the changed list and its new text go to
		/// ResetComboBoxes, which leaves this list alone and rebuilds the other two.
		/// </summary>
		private void comboBoxFirstColumn_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ComboBox c = ((ComboBox)sender);
			if (c != null)
			{
				this.ResetComboBoxes(c, c.SelectedItem.ToString());
			}
			c = null;
		}

		private void comboBoxSecondColumn_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ComboBox c = ((ComboBox)sender);
			if (c != null)
			{
				this.ResetComboBoxes(c, c.SelectedItem.ToString());
			}
			c = null;
		}

		private void comboBoxThirdColumn_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ComboBox c = ((ComboBox)sender);
			if (c != null)
			{
				this.ResetComboBoxes(c, c.SelectedItem.ToString());
			}
			c = null;
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// The sort is applied before SaveSelections and Close, so the chosen order reaches the
			// controller even though both steps read the same controls.
			string s = getSortString();			
			if(this.sortController != null)
			{
				this.sortController.SetSort(s);
			}
			this.SaveSelections();
			this.Close();
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		#endregion
		/// <summary>
		/// Lists only columns of the chart's type whose stored width is above zero, showing each
		/// column's name. The second and third lists start with a blank entry, which means no
		/// column at that level.
		/// </summary>
		private void LoadColumnComboBox(ComboBox comboBox)
		{
			string prefix = "";
			this.ClearColumnComboBox(comboBox);
			if (comboBox != comboBoxFirstColumn) { comboBox.Items.Add(""); }
			if (this.currentChart != null)
			{
				SystemUserDAO.Columns columns = new SystemUserDAO.Columns();
				System.Data.DataTable data = columns.LoadByChartType(this.currentChart.CurrentChartTypeID);
				for (int i = 0; i < data.Rows.Count; i++)
				{
					if (Convert.ToInt32(data.Rows[i][columns.FIELD_COLUMNWIDTH].ToString()) > 0)
					{
						string mappingName = data.Rows[i][columns.FIELD_COLUMNMAPPINGNAME].ToString().ToUpper();
						// The SPACERSWATCH row is never listed. For a File chart it sets a "Match
						// " prefix that stays on every later row until an ININVENTORY row clears
						// it. For example, rows A, SPACERSWATCH, B, ININVENTORY, C give A, "Match
						// B", then the in-inventory column's name, then C.
						if (mappingName == "SPACERSWATCH")
						{
							if (this.currentChart.CurrentChartType == IChartView.ChartTypes.File)
							{
								prefix = "Match ";
							}
						}
						else
						{
							if (mappingName == "ININVENTORY")
							{
								prefix = "";
							}
							comboBox.Items.Add(prefix + data.Rows[i][columns.FIELD_COLUMNNAME].ToString());
						}
					}
				}
				data = null;
				columns = null;
			}
		}

		private void ClearColumnComboBox(ComboBox comboBox)
		{
			comboBox.Items.Clear();
		}

		/// <summary>
		/// Does nothing during load or during its own rebuild. Each other list is reloaded from the
		/// column table, so only the value just chosen is excluded from it. The other list's
		/// current text is kept and then reselected.
		/// </summary>
		private void ResetComboBoxes(ComboBox comboBox, string selectedItem)
		{
			if (!(this.isLoading) && !(this.isResetting))
			{
				if (this.Controls != null)
				{
					Control[] sortLists = new Control[] { this.comboBoxFirstColumn, this.comboBoxSecondColumn, this.comboBoxThirdColumn };
					for (int i = 0; i < sortLists.Length; i++)
					{
						// The three sort lists sit inside group boxes, so they are taken from their
						// fields rather than from this form's own collection.
						if (sortLists[i] is ComboBox)
						{
							if (sortLists[i] != comboBox)
							{
								this.isResetting = true;
								ComboBox thisone = ((ComboBox)sortLists[i]);
								if (thisone != null)
								{
									// The text is captured before the reload, because the reload
									// clears the items and the selection along with them.
									string curSelectedItem = thisone.SelectedItem != null ? thisone.SelectedItem.ToString() : null;
									this.LoadColumnComboBox(thisone);
									this.RemoveOptionFromComboBox(thisone, selectedItem);
									thisone.SelectedItem = curSelectedItem;
								}
								thisone = null;
								this.isResetting = false;
							}
						}
					}
				}
			}
		}

		private void RemoveOptionFromComboBox(ComboBox comboBox, string selectedItem)
		{
			if (comboBox != null)
			{
				comboBox.Items.Remove(selectedItem);
			}
		}

		/// <summary>
		/// Number 1 to 3 picks which stored column name to restore. Any other number, or a missing
		/// module or preference, assigns the empty string. That selects the blank entry in the
		/// second and third lists.
		/// </summary>
		private void SetSelectedItem(ComboBox comboBox, int number)
		{
			string lastSelectedItem = "";
			if (currentModule != null)
			{
				if (currentModule.modulePreference != null)
				{
					switch (number)
					{
						case 1:
							lastSelectedItem = currentModule.modulePreference.LastSortOrderColumnName_1;
							break;
						case 2:
							lastSelectedItem = currentModule.modulePreference.LastSortOrderColumnName_2;
							break;
						case 3:
							lastSelectedItem = currentModule.modulePreference.LastSortOrderColumnName_3;
							break;
						default:
							break;
					}
				}
			}
			if (comboBox != null)
			{
				comboBox.SelectedItem = lastSelectedItem;
			}
		}
		/// <summary>
		/// Only the exact text "ASC" checks Ascending. Any other value, including null or "asc",
		/// checks Descending. Number 1 to 3 chooses the list, and other numbers change nothing.
		/// </summary>
		public void SetRadioButton(int number)
		{
			string sortDirection = "";
			if (currentModule != null)
			{
				if (currentModule.modulePreference != null)
				{
					switch (number)
					{
						case 1:
							sortDirection = currentModule.modulePreference.LastSortOrderDirection_1;
							if (sortDirection == "ASC")
							{
								this.radioButtonFirstColumnAsc.Checked = true;
								this.radioButtonFirstColumnDesc.Checked = false;
							}
							else
							{
								this.radioButtonFirstColumnAsc.Checked = false;
								this.radioButtonFirstColumnDesc.Checked = true;
							}
							break;
						case 2:
							sortDirection = currentModule.modulePreference.LastSortOrderDirection_2;
							if (sortDirection == "ASC")
							{
								this.radioButtonSecondColumnAsc.Checked = true;
								this.radioButtonSecondColumnDesc.Checked = false;
							}
							else
							{
								this.radioButtonSecondColumnAsc.Checked = false;
								this.radioButtonSecondColumnDesc.Checked = true;
							}
							break;
						case 3:
							sortDirection = currentModule.modulePreference.LastSortOrderDirection_3;
							if (sortDirection == "ASC")
							{
								this.radioButtonThirdColumnAsc.Checked = true;
								this.radioButtonThirdColumnDesc.Checked = false;
							}
							else
							{
								this.radioButtonThirdColumnAsc.Checked = false;
								this.radioButtonThirdColumnDesc.Checked = true;
							}
							break;
						default:
							break;
					}
				}
			}
		}

		/// <summary>
		/// Each chosen list adds its mapping name from the controller, followed by " DESC " when
		/// Descending is checked. Lists on the blank entry are skipped. For example, if the first
		/// list maps to SIZE with Descending, the second is blank and the third maps to COLOR, the
		/// result is "SIZE DESC , COLOR". With no controller, the result is empty.
		/// </summary>
		private string getSortString()
		{	
			string sortString = "";
			string separator = ", ";
			if ( this.sortController != null )
			{
				if (this.comboBoxFirstColumn.SelectedItem != null)
				{
					// When no first column is chosen, the next chosen column starts the result
					// without a separator, as in "SIZE".
					sortString = this.sortController.GetColumnMappingName(this.comboBoxFirstColumn.SelectedItem.ToString());
					if ( this.radioButtonFirstColumnDesc.Checked == true)
					{	
						sortString += " DESC ";
					}
				}
				if (this.comboBoxSecondColumn.SelectedItem != null)
				{
					if (this.comboBoxSecondColumn.SelectedItem.ToString() != "")
					{
						sortString += (sortString == "" ? "" : separator) + this.sortController.GetColumnMappingName(this.comboBoxSecondColumn.SelectedItem.ToString());
						if ( this.radioButtonSecondColumnDesc.Checked == true)
						{	
							sortString += " DESC ";
						}
					}
				}
				if (this.comboBoxThirdColumn.SelectedItem != null)
				{
					if (this.comboBoxThirdColumn.SelectedItem.ToString() != "")
					{
						sortString += (sortString == "" ? "" : separator) + this.sortController.GetColumnMappingName(this.comboBoxThirdColumn.SelectedItem.ToString());
						if ( this.radioButtonThirdColumnDesc.Checked == true)
						{	
							sortString += " DESC ";
						}
					}
				}
			}
			return sortString;
		}

		/// <summary>
		/// With no parent, the dialog is placed at 50,50. Otherwise it is centred on the parent's
		/// client area by integer division. For example, a parent client area of 800x600 and this
		/// 320x301 client area give x = 240 and y = 149.
		/// </summary>
		public void SetLocation()
		{
			if (this.mdiParent == null)
			{
				this.Location = new Point(50, 50);
			}
			else
			{
				int x = (this.mdiParent.ClientSize.Width - this.ClientSize.Width)/ 2;
				int y = (this.mdiParent.ClientSize.Height - this.ClientSize.Height)/ 2;
				this.Location = new Point(x, y);
			}
		}	
		/// <summary>
		/// Each bool passed to the controller is true when the Ascending button of that level is
		/// checked. A list with no selection is passed as an empty string.
		/// </summary>
		public void SaveSelections()
		{
			if (this.sortController != null)
			{
				string col1 = "";
				if (this.comboBoxFirstColumn.SelectedItem != null)
				{
					col1 = this.comboBoxFirstColumn.SelectedItem.ToString();
				}
				bool desc1 = this.radioButtonFirstColumnAsc.Checked;
				string col2 = "";
				if (this.comboBoxSecondColumn.SelectedItem != null)
				{
					col2 = this.comboBoxSecondColumn.SelectedItem.ToString();
				}
				bool desc2 = this.radioButtonSecondColumnAsc.Checked;
				string col3 = "";
				if (this.comboBoxThirdColumn.SelectedItem != null)
				{
					col3 = this.comboBoxThirdColumn.SelectedItem.ToString();
				}
				bool desc3 = this.radioButtonThirdColumnAsc.Checked;
				this.sortController.SaveSelections(col1, desc1, col2, desc2, col3, desc3);
			}
		}

	}
}
