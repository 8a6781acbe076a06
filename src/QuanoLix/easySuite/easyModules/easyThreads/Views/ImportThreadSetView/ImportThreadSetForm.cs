/*
 * Shows a dialog where the user picks a brand and then a thread set from that brand, and keeps the
 * chosen IDs in the public fields selectedBrandID and selectedThreadSetID. Loading the lists and
 * turning item text into IDs is done by an ImportThreadSetManager built from the two unsaved-data
 * managers and the favorites flag. On load the form positions itself, fills the brand list,
 * changes its title when importing into favorites, and lays out its controls from margin and
 * labelOffset. Choosing a brand reloads the thread-set list, and OK closes the dialog with
 * DialogResult.OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.UnsavedDataController;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.ImportThreadSetController;


namespace QuanoLix.easySuite.easyModules.easyThreads.Views.ImportThreadSetView
{
	/// <summary>
	///	ImportThreadSet
	/// </summary>
	public class ImportThreadSetForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Passed to the error logger to name the source of a logged error.
		/// </summary>
		private const string MODULENAME = "ImportThreadSetForm.cs";
		public ErrorLogger errorLogger = new ErrorLogger();
		public ImportThreadSetManager importThreadSetManager;
		public Form mdiParent;
		public BrandUnsavedDataManager brandUnsavedDataManager;
		public ThreadSetUnsavedDataManager threadSetUnsavedDataManager;
        private System.Windows.Forms.GroupBox groupBoxBrands;
        private System.Windows.Forms.ComboBox comboBoxBrands;
        private System.Windows.Forms.Label labelBrands;
        /// <summary>
        /// Stays 0 until a brand is chosen, and goes back to 0 on each brand change before the new
        /// lookup.
        /// </summary>
        public int selectedBrandID = 0;
        private System.Windows.Forms.GroupBox groupBoxThreadSet;
        private System.Windows.Forms.ComboBox comboBoxThreadSet;
        private System.Windows.Forms.Label labelThreadSet;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
		/// <summary>
		/// Changes only when the thread-set list has a selected item.
		/// </summary>
		public int selectedThreadSetID = 0;
		public bool isMyFavoritesOpen = false;
		/// <summary>
		/// Pixel gap used by every layout handler; labelOffset moves labels this far below their
		/// combo boxes.
		/// </summary>
		public int margin = 8;
		public int labelOffset = 4;
		/// <summary>
		///	Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ImportThreadSetForm(Form mdiparent, BrandUnsavedDataManager brandunsaveddatamanager, ThreadSetUnsavedDataManager threadsetunsaveddatamanager, bool isimportintomyfavorites)
		{
			//
			// Required for Windows Form Designer support.
			//
			InitializeComponent();
			mdiParent = mdiparent;
			brandUnsavedDataManager = brandunsaveddatamanager;
			threadSetUnsavedDataManager = threadsetunsaveddatamanager;
			isMyFavoritesOpen = isimportintomyfavorites;
			importThreadSetManager = new ImportThreadSetManager( brandunsaveddatamanager, threadsetunsaveddatamanager, isimportintomyfavorites );
		}

		/// <summary>
		///	Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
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
        /// 	Required method for Designer support - do not modify
        /// 	the contents of this method with the code editor.
        ///</summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ImportThreadSetForm));
            this.groupBoxBrands = new System.Windows.Forms.GroupBox();
            this.comboBoxBrands = new System.Windows.Forms.ComboBox();
            this.labelBrands = new System.Windows.Forms.Label();
            this.groupBoxThreadSet = new System.Windows.Forms.GroupBox();
            this.comboBoxThreadSet = new System.Windows.Forms.ComboBox();
            this.labelThreadSet = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBoxBrands.SuspendLayout();
            this.groupBoxThreadSet.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxBrands
            // 
            this.groupBoxBrands.Controls.Add(this.comboBoxBrands);
            this.groupBoxBrands.Controls.Add(this.labelBrands);
            this.groupBoxBrands.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.groupBoxBrands.Location = new System.Drawing.Point(8, 8);
            this.groupBoxBrands.Name = "groupBoxBrands";
            this.groupBoxBrands.Size = new System.Drawing.Size(320, 56);
            this.groupBoxBrands.TabIndex = 1;
            this.groupBoxBrands.TabStop = false;
            this.groupBoxBrands.Text = "BRAND";
            this.groupBoxBrands.Resize += new System.EventHandler(this.groupBoxBrands_Resize);
            // 
            // comboBoxBrands
            // 
            this.comboBoxBrands.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBrands.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.comboBoxBrands.Location = new System.Drawing.Point(80, 24);
            this.comboBoxBrands.Name = "comboBoxBrands";
            this.comboBoxBrands.Size = new System.Drawing.Size(232, 21);
            this.comboBoxBrands.TabIndex = 1;
            this.comboBoxBrands.SelectedIndexChanged += new System.EventHandler(this.comboBoxBrands_SelectedIndexChanged);
            // 
            // labelBrands
            // 
            this.labelBrands.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelBrands.Location = new System.Drawing.Point(8, 26);
            this.labelBrands.Name = "labelBrands";
            this.labelBrands.Size = new System.Drawing.Size(72, 16);
            this.labelBrands.TabIndex = 0;
            this.labelBrands.Text = "Brand:";
            // 
            // groupBoxThreadSet
            // 
            this.groupBoxThreadSet.Controls.Add(this.comboBoxThreadSet);
            this.groupBoxThreadSet.Controls.Add(this.labelThreadSet);
            this.groupBoxThreadSet.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.groupBoxThreadSet.Location = new System.Drawing.Point(8, 72);
            this.groupBoxThreadSet.Name = "groupBoxThreadSet";
            this.groupBoxThreadSet.Size = new System.Drawing.Size(320, 56);
            this.groupBoxThreadSet.TabIndex = 2;
            this.groupBoxThreadSet.TabStop = false;
            this.groupBoxThreadSet.Text = "THREAD SET";
            this.groupBoxThreadSet.Resize += new System.EventHandler(this.groupBoxThreadSet_Resize);
            // 
            // comboBoxThreadSet
            // 
            this.comboBoxThreadSet.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxThreadSet.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.comboBoxThreadSet.Location = new System.Drawing.Point(80, 24);
            this.comboBoxThreadSet.Name = "comboBoxThreadSet";
            this.comboBoxThreadSet.Size = new System.Drawing.Size(232, 21);
            this.comboBoxThreadSet.TabIndex = 1;
            this.comboBoxThreadSet.SelectedIndexChanged += new System.EventHandler(this.comboBoxThreadSet_SelectedIndexChanged);
            // 
            // labelThreadSet
            // 
            this.labelThreadSet.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelThreadSet.Location = new System.Drawing.Point(8, 26);
            this.labelThreadSet.Name = "labelThreadSet";
            this.labelThreadSet.Size = new System.Drawing.Size(64, 16);
            this.labelThreadSet.TabIndex = 0;
            this.labelThreadSet.Text = "Thread Set:";
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(176, 136);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "&OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(256, 136);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // ImportThreadSetForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(336, 166);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.groupBoxThreadSet);
            this.Controls.Add(this.groupBoxBrands);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ImportThreadSet";
            this.Text = "Import Into My Inventory";
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Load += new System.EventHandler(this.ImportThreadSetView_Load);
            this.Resize += new System.EventHandler(this.ImportThreadSetView_Resize);
            this.groupBoxBrands.ResumeLayout(false);
            this.groupBoxThreadSet.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		#endregion
	
		private void ImportThreadSetView_Load(object sender, System.EventArgs e)
		{
			try
			{
				// Uses the designer's client size, so it runs before any layout code.
				SetLocation();
				if ( importThreadSetManager != null )
				{
					importThreadSetManager.LoadBrandsComboBox(comboBoxBrands);
				}
				if ( isMyFavoritesOpen )
				{
					this.Text = "Import Into My Favorites";
				}
				// The form is laid out first so the group box widths are final before the controls
				// inside them are sized from those widths.
				ImportThreadSetView_Resize(sender, e);
				groupBoxBrands_Resize(sender, e);
				groupBoxThreadSet_Resize(sender, e);
			}
			catch ( Exception error )
			{
				// The exception is logged and not rethrown, so the dialog still opens, possibly
				// with an empty brand list.
				errorLogger.LogError( MODULENAME, "ImportThreadSetView_Load(object sender, System.EventArgs e)" , error.Message , error.StackTrace , error );
			}
		}

		/// <summary>
		/// This event is called when resizing the form.  At
		/// this point the buttons and group boxes are repositioned.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void ImportThreadSetView_Resize(object sender, System.EventArgs e)
		{
			// Move the buttons by their margins
			buttonCancel.Left = this.ClientSize.Width - margin - buttonCancel.Width;
            // With the default 75x23 button and a 336x166 client area, Cancel lands at (253, 135)
            // and OK at 170, left of Cancel by one margin.
            buttonCancel.Top  = this.ClientSize.Height - margin - buttonCancel.Height;
			buttonOK.Left = buttonCancel.Left - margin - buttonOK.Width;
            buttonOK.Top  = buttonCancel.Top;

			// Align the group boxes to the form.
			groupBoxBrands.Left = margin;
			groupBoxBrands.Top  = margin;
			// 336 - 8 - 8 = 320, the designer width, so the box keeps one margin on each side.
			groupBoxBrands.Width = ClientSize.Width - margin - groupBoxBrands.Left;
			groupBoxThreadSet.Left = margin;
			// 8 + 56 + 8 = 72: one margin below the brand box.
			groupBoxThreadSet.Top = groupBoxBrands.Top + groupBoxBrands.Height + margin;
			groupBoxThreadSet.Width = ClientSize.Width - margin - groupBoxThreadSet.Left;
		}

        private void comboBoxBrands_SelectedIndexChanged(object sender, System.EventArgs e)
        {
			selectedBrandID = 0;
			if ( importThreadSetManager != null )
			{
				// The selected item's text is the key for the brand ID.
				selectedBrandID = importThreadSetManager.GetBrandID(comboBoxBrands.SelectedItem.ToString());
                // Replaces the thread-set choices with those of the new brand.
                importThreadSetManager.LoadThreadSetsComboBox( comboBoxThreadSet , selectedBrandID );
			}
        }

		private void comboBoxThreadSet_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The list is emptied item by item when another brand is chosen, and the change of
			// selection that comes with it has no item to look up.
			if ( importThreadSetManager != null && comboBoxThreadSet.SelectedItem != null )
			{
				// The displayed text is the key for the thread-set ID.
				selectedThreadSetID = importThreadSetManager.GetThreadSetID( comboBoxThreadSet.SelectedItem.ToString() );
			}
		}

        private void buttonOK_Click(object sender, System.EventArgs e)
        {
			// Setting DialogResult before Close is what makes ShowDialog return OK.
			this.DialogResult = DialogResult.OK;
			this.Close();
        }

        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
			// Cancel already has DialogResult.Cancel and is the form's CancelButton, so Esc acts
			// the same way.
			this.Close();
        }

		public void groupBoxBrands_Resize(object sender, System.EventArgs e)
		{
			labelBrands.Left = margin;
			// 8 * 3 + 4 = 28, four pixels below the combo at 24, so the label text lines up with
			// the combo text.
			labelBrands.Top = margin + margin + margin + labelOffset;
			comboBoxBrands.Left = labelBrands.Left + labelBrands.Width + margin;
			comboBoxBrands.Top = margin + margin + margin;
			// With a 72-wide label the combo starts at 88 and is 320 - 8 - 88 = 224 wide.
			comboBoxBrands.Width = groupBoxBrands.Width - margin - comboBoxBrands.Left;
		}

		public void groupBoxThreadSet_Resize(object sender, System.EventArgs e)
		{
			labelThreadSet.Left = margin;
			labelThreadSet.Top = margin + margin + margin + labelOffset;
			comboBoxThreadSet.Left = labelThreadSet.Left + labelThreadSet.Width + margin;
			comboBoxThreadSet.Top = margin + margin + margin;
			comboBoxThreadSet.Width = groupBoxThreadSet.Width - margin - comboBoxThreadSet.Left;
		}

		public void SetLocation()
		{
			if ( mdiParent == null )
			{
				// With no parent form, a fixed position is used.
				Location = new Point(50, 50);
			}
			else
			{
				// A parent client area of 800x600 with this 336x166 form gives (232, 217); a
				// parent smaller than the form gives negative values.
				int work_x = ((mdiParent.ClientSize.Width  - ClientSize.Width) / 2);
				int work_y = ((mdiParent.ClientSize.Height - ClientSize.Height) / 2);
				Location = new Point(work_x, work_y);
			}
		}
	}
}
