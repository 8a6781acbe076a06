using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyWebsites.Views.ChartView
{
	public partial class IChartView
	{
		private System.ComponentModel.IContainer components = null;
		
		public System.Windows.Forms.Panel panelButtons;
		public System.Windows.Forms.Button buttonFilterOptions;
		public System.Windows.Forms.Button buttonAcceptMatch;
		public System.Windows.Forms.Button buttonOK;
		public System.Windows.Forms.Button buttonCancel;
		
		public void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IChartView));
			this.panelButtons = new System.Windows.Forms.Panel();
			this.buttonFilterOptions = new System.Windows.Forms.Button();
			this.buttonAcceptMatch = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.printDocument = new System.Drawing.Printing.PrintDocument();
			this.panelButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelButtons
			// 
			this.panelButtons.BackColor = System.Drawing.SystemColors.Control;
			this.panelButtons.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelButtons.Controls.Add(this.buttonFilterOptions);
			this.panelButtons.Controls.Add(this.buttonAcceptMatch);
			this.panelButtons.Controls.Add(this.buttonOK);
			this.panelButtons.Controls.Add(this.buttonCancel);
			this.panelButtons.Location = new System.Drawing.Point(2, 2);
			this.panelButtons.Name = "panelButtons";
			this.panelButtons.Size = new System.Drawing.Size(10, 10);
			this.panelButtons.TabIndex = 0;
			this.panelButtons.Visible = false;
			// 
			// buttonFilterOptions
			// 
			this.buttonFilterOptions.BackColor = System.Drawing.SystemColors.Control;
			this.buttonFilterOptions.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonFilterOptions.Location = new System.Drawing.Point(2, 2);
			this.buttonFilterOptions.Name = "buttonFilterOptions";
			this.buttonFilterOptions.Size = new System.Drawing.Size(110, 23);
			this.buttonFilterOptions.TabIndex = 1;
			this.buttonFilterOptions.Text = "&Filter Options...";
			this.buttonFilterOptions.UseVisualStyleBackColor = false;
			this.buttonFilterOptions.Click += new System.EventHandler(this.buttonFilterOptions_Click);
			// 
			// buttonAcceptMatch
			// 
			this.buttonAcceptMatch.BackColor = System.Drawing.SystemColors.Control;
			this.buttonAcceptMatch.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonAcceptMatch.Location = new System.Drawing.Point(2, 2);
			this.buttonAcceptMatch.Name = "buttonAcceptMatch";
			this.buttonAcceptMatch.Size = new System.Drawing.Size(110, 23);
			this.buttonAcceptMatch.TabIndex = 2;
			this.buttonAcceptMatch.Text = "&Accept Match";
			this.buttonAcceptMatch.UseVisualStyleBackColor = false;
			this.buttonAcceptMatch.Visible = false;
			this.buttonAcceptMatch.Click += new System.EventHandler(this.buttonAcceptMatch_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.BackColor = System.Drawing.SystemColors.Control;
			this.buttonOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonOK.Location = new System.Drawing.Point(2, 2);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(85, 23);
			this.buttonOK.TabIndex = 3;
			this.buttonOK.Text = "&OK";
			this.buttonOK.UseVisualStyleBackColor = false;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.BackColor = System.Drawing.SystemColors.Control;
			this.buttonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonCancel.Location = new System.Drawing.Point(2, 2);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(85, 23);
			this.buttonCancel.TabIndex = 4;
			this.buttonCancel.Text = "&Cancel";
			this.buttonCancel.UseVisualStyleBackColor = false;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// printDocument
			// 
			this.printDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.document_PrintPage);
			// 
			// IChartView
			// 
			this.AutoScroll = true;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Controls.Add(this.panelButtons);
			this.HelpButton = true;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "IChartView";
			this.ShowInTaskbar = false;
			this.Text = "Website ChartView";
			this.Activated += new System.EventHandler(this.Form_Activated);
			// Mono raises no Activated for a chart picked from the Window menu; it gives the focus to a control of the chart
			// (the info panel's Add button, the grid), and that focus makes it the current chart all the same.
			this.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.Form_ControlAdded);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Form_Closing);
			this.Load += new System.EventHandler(this.Form_Load);
			this.TextChanged += new System.EventHandler(this.IChartView_TextChanged);
			this.Resize += new System.EventHandler(this.Form_Resize);
			this.panelButtons.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
