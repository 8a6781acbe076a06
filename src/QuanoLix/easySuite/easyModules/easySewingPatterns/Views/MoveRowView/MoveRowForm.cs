/*
 * A dialog that collects a target row number, a target chart and a copy-or-move choice for the
 * selected row of the current chart's grid, then passes them to MoveRowFormController.PerformMove
 * and closes. On load it centres itself over the parent form, lists the open charts of the same
 * chart type as the current one, and limits the row spinner to the current grid's live row count.
 * Every resize re-lays out the controls from a fixed padding. Without an OpenChartsManager the
 * chart list stays empty, so OK can only show the "select a chart" message.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

// easy Suite namespace references...
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.MoveRowController;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.ChartView;
using QuanoLix.easySuite.Controllers.Logger;


namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Views.MoveRowView
{
	/// <summary>
	/// Dialog to copy or move the selected row to another row or chart.
	/// </summary>
	public class MoveRowForm : System.Windows.Forms.Form
	{
        private const string MODULENAME = "MoveRowForm.cs";

		public ErrorLogger errorLogger = new ErrorLogger();

		/// <summary>
		/// Stays null when the parameterless constructor is used; Load and LoadCharts then skip all
		/// chart and grid setup.
		/// </summary>
		public OpenChartsManager openChartsManager; // set by Form that calls it
        /// <summary>
        /// Used by setCursor and SetLocation; when null, cursor changes are skipped and the dialog
        /// is placed at (50, 50).
        /// </summary>
        public Form mdiParent;  // needed to reference app cursor

        /// <summary>
        /// Created by every constructor, before the form is shown.
        /// </summary>
        public MoveRowFormController moveRowFormController;

		private System.Windows.Forms.GroupBox groupBoxAction;		
		private System.Windows.Forms.RadioButton radioButtonCopy;
		private System.Windows.Forms.RadioButton radioButtonMove;
		private System.Windows.Forms.Label labelRowNumber;
		private System.Windows.Forms.NumericUpDown numericUpDownRowNumber;
		private System.Windows.Forms.Label labelChart;
		private System.Windows.Forms.ComboBox comboBoxChartName;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		
		
		private System.ComponentModel.Container components = null;

		#region --  INITIALIZE  ---
		public MoveRowForm()
		{
			InitializeComponent();
            moveRowFormController = new MoveRowFormController();

		}

        public MoveRowForm(OpenChartsManager openchartsmanager)
        {

            InitializeComponent();
            openChartsManager = openchartsmanager;
            moveRowFormController = new MoveRowFormController(openchartsmanager);
        }

        public MoveRowForm(OpenChartsManager openchartsmanager, Form mdiparent)
        {
            
            InitializeComponent();
            openChartsManager = openchartsmanager;
            mdiParent = mdiparent;

            moveRowFormController = new MoveRowFormController(openchartsmanager);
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

		#endregion

		#region --  WINDOWS FORM DESIGNER CODE  --  
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MoveRowForm));
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.labelRowNumber = new System.Windows.Forms.Label();
            this.numericUpDownRowNumber = new System.Windows.Forms.NumericUpDown();
            this.groupBoxAction = new System.Windows.Forms.GroupBox();
            this.radioButtonMove = new System.Windows.Forms.RadioButton();
            this.radioButtonCopy = new System.Windows.Forms.RadioButton();
            this.labelChart = new System.Windows.Forms.Label();
            this.comboBoxChartName = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRowNumber)).BeginInit();
            this.groupBoxAction.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(80, 128);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "&OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(168, 128);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // labelRowNumber
            // 
            this.labelRowNumber.Location = new System.Drawing.Point(8, 64);
            this.labelRowNumber.Name = "labelRowNumber";
            this.labelRowNumber.Size = new System.Drawing.Size(160, 23);
            this.labelRowNumber.TabIndex = 4;
            this.labelRowNumber.Text = "Move selected row to this row:";
            // 
            // numericUpDownRowNumber
            // 
            this.numericUpDownRowNumber.Location = new System.Drawing.Point(152, 64);
            this.numericUpDownRowNumber.Name = "numericUpDownRowNumber";
            this.numericUpDownRowNumber.Size = new System.Drawing.Size(88, 20);
            this.numericUpDownRowNumber.TabIndex = 5;
            // 
            // groupBoxAction
            // 
            this.groupBoxAction.Controls.Add(this.radioButtonMove);
            this.groupBoxAction.Controls.Add(this.radioButtonCopy);
            this.groupBoxAction.Location = new System.Drawing.Point(8, 8);
            this.groupBoxAction.Name = "groupBoxAction";
            this.groupBoxAction.Size = new System.Drawing.Size(232, 48);
            this.groupBoxAction.TabIndex = 6;
            this.groupBoxAction.TabStop = false;
            this.groupBoxAction.Text = "Action";
            // 
            // radioButtonMove
            // 
            this.radioButtonMove.Location = new System.Drawing.Point(144, 16);
            this.radioButtonMove.Name = "radioButtonMove";
            this.radioButtonMove.Size = new System.Drawing.Size(64, 24);
            this.radioButtonMove.TabIndex = 1;
            this.radioButtonMove.Text = "Move";
            this.radioButtonMove.CheckedChanged += new System.EventHandler(this.radioButtonMove_CheckChanged);
            // 
            // radioButtonCopy
            // 
            this.radioButtonCopy.Location = new System.Drawing.Point(32, 16);
            this.radioButtonCopy.Name = "radioButtonCopy";
            this.radioButtonCopy.Size = new System.Drawing.Size(64, 24);
            this.radioButtonCopy.TabIndex = 0;
            this.radioButtonCopy.Text = "Copy";
            this.radioButtonCopy.CheckedChanged += new System.EventHandler(this.radioButtonCopy_CheckChanged);
            // 
            // labelChart
            // 
            this.labelChart.Location = new System.Drawing.Point(8, 96);
            this.labelChart.Name = "labelChart";
            this.labelChart.Size = new System.Drawing.Size(40, 23);
            this.labelChart.TabIndex = 8;
            this.labelChart.Text = "Chart:";
            // 
            // comboBoxChartName
            // 
            this.comboBoxChartName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxChartName.Location = new System.Drawing.Point(56, 96);
            this.comboBoxChartName.Name = "comboBoxChartName";
            this.comboBoxChartName.Size = new System.Drawing.Size(184, 21);
            this.comboBoxChartName.TabIndex = 7;
            // 
            // MoveRowForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(248, 157);
            this.Controls.Add(this.labelChart);
            this.Controls.Add(this.comboBoxChartName);
            this.Controls.Add(this.groupBoxAction);
            this.Controls.Add(this.numericUpDownRowNumber);
            this.Controls.Add(this.labelRowNumber);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MoveRowForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Copy/Move Thread";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.MoveRowForm_Load);
            this.Resize += new System.EventHandler(this.MoveRowForm_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRowNumber)).EndInit();
            this.groupBoxAction.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		#region --  INITIAL LOAD  --
		private void MoveRowForm_Load(object sender, System.EventArgs e)
		{
			try 
			{
				// StartPosition is Manual in the designer code, so the Location set here is the
				// one the form keeps.
				SetLocation();

				LoadCharts();

                IDatagridView datagrid;
				int deletedRowCount; 
				int currentRow;
				int initialRow;

				if (openChartsManager != null)
				{
					if (openChartsManager.currentChart != null)
					{
                        datagrid = openChartsManager.currentChart.currentGrid;
						if (datagrid != null)
						{
							// Rows still counted by the view but marked deleted are subtracted so
							// the spinner cannot point past the last live row.
							deletedRowCount = datagrid.GetDeletedRowCount();

                            numericUpDownRowNumber.Minimum = new decimal(1);
                            if (datagrid.CurrentDataView != null)
                            {
                                // For example, a view of 20 rows with 2 deleted gives a maximum of
                                // 18.
                                numericUpDownRowNumber.Maximum = datagrid.CurrentDataView.Count - deletedRowCount;
                                currentRow = ((System.Windows.Forms.DataGrid)datagrid).CurrentRowIndex;
                                // currentRow is 0-based, so currentRow + 1 is the selected row's
                                // own 1-based number; an index past the end of the view falls back
                                // to currentRow - 1. For example, index 10 in a 10-row view gives
                                // 9.
                                initialRow = currentRow + 1;
                                if (currentRow + 1 > datagrid.CurrentDataView.Count)
                                {
                                    initialRow = currentRow - 1;
                                }

                                // Setting Value outside Minimum..Maximum throws, so the start row
                                // is clamped. For example, an initial row of 9 with a maximum of 8
                                // becomes 8.
                                numericUpDownRowNumber.Value = Math.Min(Math.Max((decimal)initialRow, numericUpDownRowNumber.Minimum), numericUpDownRowNumber.Maximum);

                                // Checking Copy raises its CheckedChanged handler, which replaces
                                // the designer's "Move" label text. If the data view is null,
                                // neither button is checked and OK treats the action as a copy.
                                radioButtonCopy.Checked = true;
                            }
						}
					}
				}

                // Applies the computed layout once, since no Resize may occur before the dialog is
                // first shown.
                MoveRowForm_Resize(sender, e);

			}
			catch (System.Exception err)
			{
				// Failures are only logged; the dialog still opens with whatever was set before
				// the exception.
				errorLogger.LogError(MODULENAME, "MoveRowForm_Load()",err.Message,err.StackTrace,err);
			}
		}

		#endregion

		#region --  RESIZE  --
		private void MoveRowForm_Resize(object sender, System.EventArgs e)
		{
			try 
			{

				// With padding 8, a client height of 157 and a button height of 23, OK's top is
				// 157 - 8 - 23 = 126.
				int padding = 8;
				
				buttonOK.Top = this.ClientSize.Height - padding - buttonOK.Height;
				buttonCancel.Top = buttonOK.Top;
				
				groupBoxAction.Top = padding;
				labelRowNumber.Top = groupBoxAction.Top + groupBoxAction.Height + padding;
				numericUpDownRowNumber.Top = labelRowNumber.Top;
				labelChart.Top = labelRowNumber.Top + labelRowNumber.Height + padding;
				comboBoxChartName.Top = labelChart.Top;

				// Cancel is right-aligned and OK sits to its left. At a width of 248, Cancel's
				// left is 248 - 75 - 8 = 165 and OK's is 165 - 75 - 8 = 82.
				buttonCancel.Left = this.ClientSize.Width - buttonCancel.Width - padding;
				buttonOK.Left = buttonCancel.Left - buttonOK.Width - padding;

				numericUpDownRowNumber.Left = labelRowNumber.Left + labelRowNumber.Width + padding;
				comboBoxChartName.Left = labelChart.Left + labelChart.Width + padding;
				
				groupBoxAction.Width = this.ClientSize.Width - groupBoxAction.Left - padding;
				numericUpDownRowNumber.Width = this.ClientSize.Width - numericUpDownRowNumber.Left - padding;
				comboBoxChartName.Width = this.ClientSize.Width - comboBoxChartName.Left - padding;

			}
			catch (System.Exception err)
			{
				errorLogger.LogError(MODULENAME, "MoveRowForm_Resize()",err.Message,err.StackTrace,err);
			}
		}
		#endregion

		
		#region --  ACTION BUTTON CLICK EVENTS  --
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
            string message;
            int targetRow;
			bool isMove;
            string currentChartTitle;
            
            // SelectedIndex is -1 when the combo is empty or nothing was preselected; the dialog
            // then stays open.
            if (comboBoxChartName.SelectedIndex == -1)
            {
                message = "You must select a chart to copy/move the selected rows to.";

                if (moveRowFormController != null)
                {
                    moveRowFormController.DisplayMessage(message);
                }

            }
            else
            {
                // Disabling the dialog blocks a second click while PerformMove runs; the wait
                // cursor is shown on the parent, not on this form.
                this.Enabled = false;
                setCursor(Cursors.WaitCursor);
				
                // 0-based index
                targetRow = Convert.ToInt32(numericUpDownRowNumber.Value) - 1;

                // False when Copy is checked or when neither button is checked.
                isMove = radioButtonMove.Checked;

                if (comboBoxChartName.SelectedItem != null)
                {	
                    // The target chart is handed over by its title string, not as a chart object.
                    currentChartTitle = comboBoxChartName.SelectedItem.ToString();

                    if (moveRowFormController != null)
                    {
                        moveRowFormController.PerformMove(currentChartTitle,  targetRow, isMove);
                    }
                }

                setCursor(Cursors.Default);
                this.Enabled = true;

                // Closing is reached only when a chart was selected.
                this.Close();
            }


		}

		/// <summary>
		/// buttonCancel also carries DialogResult.Cancel and is the form's CancelButton, so Esc
		/// reaches this handler too.
		/// </summary>
		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		#endregion
		
		#region --  RADIO BUTTON CHECKED EVENTS  --
		/// <summary>
		/// Runs whenever Move's Checked state changes in either direction, without reading Checked.
		/// </summary>
		private void radioButtonMove_CheckChanged(object sender, System.EventArgs e)
		{
			labelRowNumber.Text = "Move selected row to this row:";
		}

		private void radioButtonCopy_CheckChanged(object sender, System.EventArgs e)
		{
			labelRowNumber.Text = "Copy selected row to this row:";
		}
		#endregion
		
		#region --  LOAD CHART COMBO BOXES  --
		private void LoadCharts()
		{
			// Clearing first means a repeated load does not list the same titles twice.
			clearComboBox(comboBoxChartName);

            IChartView chart;
			int i;

			if (openChartsManager != null)
			{
				if (openChartsManager.openedCharts != null)
				{
					for (i=0; i < openChartsManager.openedCharts.Length; i++)
					{
						chart = openChartsManager.openedCharts[i];


						if (chart != null)
						{
							if (openChartsManager.currentChart != null)
							{
								
								// only add the ones that match the current thread type
								// it doesn't do any good to move or copy a DMC row to a Balger chart
								if (chart.CurrentChartType == openChartsManager.currentChart.CurrentChartType)
								{
									// Only charts of the current chart's type are listed, and only
									// by title; with no current chart nothing is added.
									comboBoxChartName.Items.Add(chart.currentChartTitle);

									// set the default chart to the same as the one this patter window/chart window is set to
									if (chart == openChartsManager.currentChart)
									{
										// Preselects the current chart's title, so pressing OK
										// without touching the combo targets the same chart.
										comboBoxChartName.SelectedItem = chart.currentChartTitle;
									}
								
								}
							}
						}



					}
				}

			}
		}
		#endregion

		#region --  SET CURRENT ROW  --
		/// <summary>
		/// Forwards a row index together with the selected chart's title to the controller, and
		/// does nothing when no chart is selected.
		/// </summary>
		private void setCurrentRow(int rowIndex)
		{
            string currentChartTitle;

            if (comboBoxChartName.SelectedItem != null)
            {
                currentChartTitle = comboBoxChartName.SelectedItem.ToString();

                if (moveRowFormController != null)
                {
                    moveRowFormController.SetCurrentRow(rowIndex, currentChartTitle);
                }

                
            }
		} // End setCurrentRow()
		#endregion

		#region --  COMBO BOX CLEAR  --
		/// <summary>
		/// Clears all items from the passed in combo box
		/// </summary>
		/// <param name="comboBox"></param>
		private void clearComboBox(System.Windows.Forms.ComboBox comboBox)
		{
			if(comboBox != null)
			{
				comboBox.Items.Clear();
			}
		}
		#endregion

		#region --  MAIN FORM CURSOR FUNCTION  --
		/// <summary>
		/// Changes the parent form's cursor rather than this dialog's.
		/// </summary>
		public void setCursor(Cursor cursor)
		{
			if(mdiParent != null)
			{	
				mdiParent.Cursor = cursor;
			}
		} // End setCursor()
		#endregion

		#region --  FORM LOCATION --
		public void SetLocation()
        {
            int newLeft;
            int newTop;

            if (mdiParent == null)
            {
                this.Location = new System.Drawing.Point(50, 50);
            }
            else
            {
                // Integer centring inside the parent's client area: a parent of 800 x 600 with
                // this dialog at 248 x 157 gives (276, 221).
                newLeft = (mdiParent.ClientSize.Width - this.ClientSize.Width) / 2;
                newTop = (mdiParent.ClientSize.Height - this.ClientSize.Height) / 2;
                this.Location = new System.Drawing.Point(newLeft, newTop);
            }
        } // End SetLocation()
		#endregion

	} // End of MoveRowForm
} // End of namespace MoveRowView
