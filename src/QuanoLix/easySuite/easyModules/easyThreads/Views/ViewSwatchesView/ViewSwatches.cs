/*
 * Shows a form that compares an original thread swatch with a matching thread, reading both from
 * IDatagridView grids and stepping through their rows. Load positions the form, gives the original
 * grid a current row if it has none, gets the current row index from the ViewSwatchesManager, then
 * fills the swatch panels, labels, percentage and buttons through setCurrentFields. Back and Next
 * move the current row of the match grid (when fromShowMatches is set) or of the original grid,
 * then read the index again and refresh. Accept copies the match's thread and brand ids into the
 * original grid's current row, sets acceptedMatch and closes the form. Resize lays every control
 * out again from the margin fields.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Globalization;

using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.ViewSwatchesController;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView;

namespace QuanoLix.easySuite.easyModules.easyThreads.Views.ViewSwatchesView {
	/// <summary>
	/// Summary description for ViewSwatches.
	/// </summary>
	public class ViewSwatches : System.Windows.Forms.Form {
		/// <summary>
		/// Module identifier passed to errorLogger.LogError when Load fails.
		/// </summary>
		private const string MODULENAME = "ViewSwatches.cs";

		/// <summary>
		/// Built by every constructor; the grid-taking constructors pass it the same grids and flag
		/// the form stores, so both read the same rows. Calls below still check it for null.
		/// </summary>
		public ViewSwatchesManager viewSwatchesManager;

		public ErrorLogger errorLogger = new ErrorLogger();

		/// <summary>
		/// Row position returned by viewSwatchesManager.SetCurrentRowIndex; setButtons compares it
		/// with 0 and with the last index of the active view.
		/// </summary>
		public int currentRowIndex = 0;

		/// <summary>
		/// The original grid supplies the left-hand thread; the match grid supplies the right-hand
		/// one and the ids copied on Accept.
		/// </summary>
		public IDatagridView originalDataGrid, matchDataGrid;
		public Form mdiParent;

		/// <summary>
		/// Chooses which grid Back and Next move and whose row count limits Next, and lets
		/// setButtons mirror the owner's Accept button.
		/// </summary>
		public bool fromShowMatches = false;
		/// <summary>
		/// Set to true only by Accept, just before the form closes; OK and Cancel leave it false.
		/// </summary>
		public bool acceptedMatch = false;
		/// <summary>
		/// Pixel gaps that Resize puts between stacked controls and at the form's edges.
		/// </summary>
		public int heightMargin = 8;
		public int widthMargin = 8;
        
		private System.Windows.Forms.Panel panelOriginalSwatch;
		private System.Windows.Forms.Panel panelMatchSwatch;
		private System.Windows.Forms.GroupBox groupBoxOriginal;
		private System.Windows.Forms.GroupBox groupBoxMatch;
		private System.Windows.Forms.Label labelOriginalName;
		private System.Windows.Forms.Label labelOriginalColor;
		private System.Windows.Forms.Label labelOriginalBrandDisplayName;
		private System.Windows.Forms.Label labeOriginallNameTitle;
		private System.Windows.Forms.Label labelOriginalColorTitle;
		private System.Windows.Forms.Label labelOriginalBrandDisplayNameTitle;
		private System.Windows.Forms.Label labelMatchName;
		private System.Windows.Forms.Label labelMatchColor;
		private System.Windows.Forms.Label labelMatchBrandDisplayName;
		private System.Windows.Forms.Label labelMatchNameTitle;
		private System.Windows.Forms.Label labelMatchColorTitle;
		private System.Windows.Forms.Label labelMatchBrandDisplayNameTitle;
		private System.Windows.Forms.Button buttonBack;
		private System.Windows.Forms.Button buttonNext;
		private System.Windows.Forms.Button buttonAccept;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOK;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label labelOriginalRGB;
		private System.Windows.Forms.Label labelOriginalRGBTitle;
		private System.Windows.Forms.Label labelMatchRGB;
		private System.Windows.Forms.Label labelMatchRGBTitle;
		private System.Windows.Forms.Label labelPercentageMatch;
		private System.Windows.Forms.Label labelPercentageMatchTitle;

        /// <summary>
        /// For the Designer's Class Viewer.
        /// </summary>
        public ViewSwatches() {
            // Leaves both grids and mdiParent null, so SetLocation places the form at (50, 50).
            InitializeComponent();
			viewSwatchesManager = new ViewSwatchesManager();
		}

		/// <summary>
		/// mdiParent stays null here, so SetLocation uses the fixed (50, 50) position rather than
		/// centring.
		/// </summary>
		public ViewSwatches(IDatagridView originaldatagrid, IDatagridView matchdatagrid, bool fromshowmatches) {
			InitializeComponent();

			this.originalDataGrid = originaldatagrid;
			this.matchDataGrid = matchdatagrid;
			this.fromShowMatches = fromshowmatches;

			viewSwatchesManager = new ViewSwatchesManager(originaldatagrid, matchdatagrid, fromshowmatches);
		}

		public ViewSwatches(IDatagridView originaldatagrid, IDatagridView matchdatagrid, bool fromshowmatches, Form mdiparent) {
			InitializeComponent();

			this.originalDataGrid = originaldatagrid;
			this.matchDataGrid = matchdatagrid;
			this.fromShowMatches = fromshowmatches;
			// With a parent set, SetLocation centres this form in the parent's client area.
			this.mdiParent = mdiparent;

			viewSwatchesManager = new ViewSwatchesManager(originaldatagrid, matchdatagrid, fromshowmatches, mdiparent);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if (disposing) {
				if (components != null) {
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
		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ViewSwatches));
			this.panelOriginalSwatch = new System.Windows.Forms.Panel();
			this.panelMatchSwatch = new System.Windows.Forms.Panel();
			this.groupBoxOriginal = new System.Windows.Forms.GroupBox();
			this.labelOriginalRGB = new System.Windows.Forms.Label();
			this.labelOriginalRGBTitle = new System.Windows.Forms.Label();
			this.labelOriginalName = new System.Windows.Forms.Label();
			this.labelOriginalColor = new System.Windows.Forms.Label();
			this.labelOriginalBrandDisplayName = new System.Windows.Forms.Label();
			this.labeOriginallNameTitle = new System.Windows.Forms.Label();
			this.labelOriginalColorTitle = new System.Windows.Forms.Label();
			this.labelOriginalBrandDisplayNameTitle = new System.Windows.Forms.Label();
			this.groupBoxMatch = new System.Windows.Forms.GroupBox();
			this.labelMatchRGB = new System.Windows.Forms.Label();
			this.labelMatchRGBTitle = new System.Windows.Forms.Label();
			this.labelMatchName = new System.Windows.Forms.Label();
			this.labelMatchColor = new System.Windows.Forms.Label();
			this.labelMatchBrandDisplayName = new System.Windows.Forms.Label();
			this.labelMatchNameTitle = new System.Windows.Forms.Label();
			this.labelMatchColorTitle = new System.Windows.Forms.Label();
			this.labelMatchBrandDisplayNameTitle = new System.Windows.Forms.Label();
			this.buttonBack = new System.Windows.Forms.Button();
			this.buttonNext = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonAccept = new System.Windows.Forms.Button();
			this.labelPercentageMatch = new System.Windows.Forms.Label();
			this.labelPercentageMatchTitle = new System.Windows.Forms.Label();
			this.groupBoxOriginal.SuspendLayout();
			this.groupBoxMatch.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelOriginalSwatch
			// 
			this.panelOriginalSwatch.Location = new System.Drawing.Point(8, 8);
			this.panelOriginalSwatch.Name = "panelOriginalSwatch";
			this.panelOriginalSwatch.Size = new System.Drawing.Size(232, 48);
			this.panelOriginalSwatch.TabIndex = 0;
			// 
			// panelMatchSwatch
			// 
			this.panelMatchSwatch.Location = new System.Drawing.Point(248, 8);
			this.panelMatchSwatch.Name = "panelMatchSwatch";
			this.panelMatchSwatch.Size = new System.Drawing.Size(232, 48);
			this.panelMatchSwatch.TabIndex = 1;
			// 
			// groupBoxOriginal
			// 
			this.groupBoxOriginal.Controls.Add(this.labelOriginalRGB);
			this.groupBoxOriginal.Controls.Add(this.labelOriginalRGBTitle);
			this.groupBoxOriginal.Controls.Add(this.labelOriginalName);
			this.groupBoxOriginal.Controls.Add(this.labelOriginalColor);
			this.groupBoxOriginal.Controls.Add(this.labelOriginalBrandDisplayName);
			this.groupBoxOriginal.Controls.Add(this.labeOriginallNameTitle);
			this.groupBoxOriginal.Controls.Add(this.labelOriginalColorTitle);
			this.groupBoxOriginal.Controls.Add(this.labelOriginalBrandDisplayNameTitle);
			this.groupBoxOriginal.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBoxOriginal.Location = new System.Drawing.Point(8, 64);
			this.groupBoxOriginal.Name = "groupBoxOriginal";
			this.groupBoxOriginal.Size = new System.Drawing.Size(232, 160);
			this.groupBoxOriginal.TabIndex = 2;
			this.groupBoxOriginal.TabStop = false;
			this.groupBoxOriginal.Text = "Original";
			// 
			// labelOriginalRGB
			// 
			this.labelOriginalRGB.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelOriginalRGB.Location = new System.Drawing.Point(64, 120);
			this.labelOriginalRGB.Name = "labelOriginalRGB";
			this.labelOriginalRGB.Size = new System.Drawing.Size(152, 32);
			this.labelOriginalRGB.TabIndex = 7;
			this.labelOriginalRGB.AutoSize = true;
			//
			// labelOriginalRGBTitle
			// 
			this.labelOriginalRGBTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelOriginalRGBTitle.Location = new System.Drawing.Point(16, 120);
			this.labelOriginalRGBTitle.Name = "labelOriginalRGBTitle";
			this.labelOriginalRGBTitle.Size = new System.Drawing.Size(40, 16);
			this.labelOriginalRGBTitle.TabIndex = 6;
			this.labelOriginalRGBTitle.Text = "RGB:";
			this.labelOriginalRGBTitle.AutoSize = true;
			// 
			// labelOriginalName
			// 
			this.labelOriginalName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelOriginalName.Location = new System.Drawing.Point(64, 88);
			this.labelOriginalName.Name = "labelOriginalName";
			this.labelOriginalName.Size = new System.Drawing.Size(152, 24);
			this.labelOriginalName.TabIndex = 5;
			this.labelOriginalName.AutoSize = true;
			// 
			// labelOriginalColor
			// 
			this.labelOriginalColor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelOriginalColor.Location = new System.Drawing.Point(64, 56);
			this.labelOriginalColor.Name = "labelOriginalColor";
			this.labelOriginalColor.Size = new System.Drawing.Size(152, 24);
			this.labelOriginalColor.TabIndex = 3;
			this.labelOriginalColor.AutoSize = true;
			// 
			// labelOriginalBrandDisplayName
			// 
			this.labelOriginalBrandDisplayName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelOriginalBrandDisplayName.Location = new System.Drawing.Point(64, 24);
			this.labelOriginalBrandDisplayName.Name = "labelOriginalBrandDisplayName";
			this.labelOriginalBrandDisplayName.Size = new System.Drawing.Size(152, 24);
			this.labelOriginalBrandDisplayName.TabIndex = 1;
			this.labelOriginalBrandDisplayName.AutoSize = true;
			// 
			// labeOriginallNameTitle
			// 
			this.labeOriginallNameTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labeOriginallNameTitle.Location = new System.Drawing.Point(16, 88);
			this.labeOriginallNameTitle.Name = "labeOriginallNameTitle";
			this.labeOriginallNameTitle.Size = new System.Drawing.Size(40, 16);
			this.labeOriginallNameTitle.TabIndex = 4;
			this.labeOriginallNameTitle.Text = "Name:";
			this.labeOriginallNameTitle.AutoSize = true;
			// 
			// labelOriginalColorTitle
			// 
			this.labelOriginalColorTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelOriginalColorTitle.Location = new System.Drawing.Point(16, 56);
			this.labelOriginalColorTitle.Name = "labelOriginalColorTitle";
			this.labelOriginalColorTitle.Size = new System.Drawing.Size(40, 16);
			this.labelOriginalColorTitle.TabIndex = 2;
			this.labelOriginalColorTitle.Text = "Color:";
			this.labelOriginalColorTitle.AutoSize = true;
			// 
			// labelOriginalBrandDisplayNameTitle
			// 
			this.labelOriginalBrandDisplayNameTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelOriginalBrandDisplayNameTitle.Location = new System.Drawing.Point(16, 24);
			this.labelOriginalBrandDisplayNameTitle.Name = "labelOriginalBrandDisplayNameTitle";
			this.labelOriginalBrandDisplayNameTitle.Size = new System.Drawing.Size(40, 16);
			this.labelOriginalBrandDisplayNameTitle.TabIndex = 0;
			this.labelOriginalBrandDisplayNameTitle.Text = "Brand:";
			this.labelOriginalBrandDisplayNameTitle.AutoSize = true;
			// 
			// groupBoxMatch
			// 
			this.groupBoxMatch.Controls.Add(this.labelMatchRGB);
			this.groupBoxMatch.Controls.Add(this.labelMatchRGBTitle);
			this.groupBoxMatch.Controls.Add(this.labelMatchName);
			this.groupBoxMatch.Controls.Add(this.labelMatchColor);
			this.groupBoxMatch.Controls.Add(this.labelMatchBrandDisplayName);
			this.groupBoxMatch.Controls.Add(this.labelMatchNameTitle);
			this.groupBoxMatch.Controls.Add(this.labelMatchColorTitle);
			this.groupBoxMatch.Controls.Add(this.labelMatchBrandDisplayNameTitle);
			this.groupBoxMatch.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBoxMatch.Location = new System.Drawing.Point(248, 64);
			this.groupBoxMatch.Name = "groupBoxMatch";
			this.groupBoxMatch.Size = new System.Drawing.Size(232, 160);
			this.groupBoxMatch.TabIndex = 3;
			this.groupBoxMatch.TabStop = false;
			this.groupBoxMatch.Text = "Match";
			this.groupBoxMatch.Visible = false;
			// 
			// labelMatchRGB
			// 
			this.labelMatchRGB.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelMatchRGB.Location = new System.Drawing.Point(64, 120);
			this.labelMatchRGB.Name = "labelMatchRGB";
			this.labelMatchRGB.Size = new System.Drawing.Size(152, 32);
			this.labelMatchRGB.TabIndex = 9;
			this.labelMatchRGB.AutoSize = true;
			// 
			// labelMatchRGBTitle
			// 
			this.labelMatchRGBTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelMatchRGBTitle.Location = new System.Drawing.Point(16, 120);
			this.labelMatchRGBTitle.Name = "labelMatchRGBTitle";
			this.labelMatchRGBTitle.Size = new System.Drawing.Size(40, 16);
			this.labelMatchRGBTitle.TabIndex = 8;
			this.labelMatchRGBTitle.Text = "RGB:";
			this.labelMatchRGBTitle.AutoSize = true;
			// 
			// labelMatchName
			// 
			this.labelMatchName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelMatchName.Location = new System.Drawing.Point(64, 88);
			this.labelMatchName.Name = "labelMatchName";
			this.labelMatchName.Size = new System.Drawing.Size(152, 24);
			this.labelMatchName.TabIndex = 5;
			this.labelMatchName.AutoSize = true;
			// 
			// labelMatchColor
			// 
			this.labelMatchColor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelMatchColor.Location = new System.Drawing.Point(64, 56);
			this.labelMatchColor.Name = "labelMatchColor";
			this.labelMatchColor.Size = new System.Drawing.Size(152, 24);
			this.labelMatchColor.TabIndex = 3;
			this.labelMatchColor.AutoSize = true;
			// 
			// labelMatchBrandDisplayName
			// 
			this.labelMatchBrandDisplayName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelMatchBrandDisplayName.Location = new System.Drawing.Point(64, 24);
			this.labelMatchBrandDisplayName.Name = "labelMatchBrandDisplayName";
			this.labelMatchBrandDisplayName.Size = new System.Drawing.Size(152, 24);
			// 
			// labelMatchNameTitle
			// 
			this.labelMatchNameTitle.TabIndex = 1;
			this.labelMatchNameTitle.AutoSize = true;
			this.labelMatchNameTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelMatchNameTitle.Location = new System.Drawing.Point(16, 88);
			this.labelMatchNameTitle.Name = "labelMatchNameTitle";
			this.labelMatchNameTitle.Size = new System.Drawing.Size(40, 16);
			this.labelMatchNameTitle.TabIndex = 4;
			this.labelMatchNameTitle.Text = "Name:";
			this.labelMatchNameTitle.AutoSize = true;
			// 
			// labelMatchColorTitle
			// 
			this.labelMatchColorTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelMatchColorTitle.Location = new System.Drawing.Point(16, 56);
			this.labelMatchColorTitle.Name = "labelMatchColorTitle";
			this.labelMatchColorTitle.Size = new System.Drawing.Size(40, 16);
			this.labelMatchColorTitle.TabIndex = 2;
			this.labelMatchColorTitle.Text = "Color:";
			this.labelMatchColorTitle.AutoSize = true;
			// 
			// labelMatchBrandDisplayNameTitle
			// 
			this.labelMatchBrandDisplayNameTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelMatchBrandDisplayNameTitle.Location = new System.Drawing.Point(16, 24);
			this.labelMatchBrandDisplayNameTitle.Name = "labelMatchBrandDisplayNameTitle";
			this.labelMatchBrandDisplayNameTitle.Size = new System.Drawing.Size(40, 16);
			this.labelMatchBrandDisplayNameTitle.TabIndex = 0;
			this.labelMatchBrandDisplayNameTitle.Text = "Brand:";
			this.labelMatchBrandDisplayNameTitle.AutoSize = true;
			// 
			// buttonBack
			// 
			this.buttonBack.Location = new System.Drawing.Point(8, 256);
			this.buttonBack.Name = "buttonBack";
			this.buttonBack.Size = new System.Drawing.Size(72, 24);
			this.buttonBack.TabIndex = 4;
			this.buttonBack.Text = "<< &Back";
			this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
			this.buttonBack.AutoSize = true;
			// 
			// buttonNext
			// 
			this.buttonNext.Location = new System.Drawing.Point(88, 256);
			this.buttonNext.Name = "buttonNext";
			this.buttonNext.Size = new System.Drawing.Size(72, 24);
			this.buttonNext.TabIndex = 5;
			this.buttonNext.Text = "&Next >>";
			this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
			this.buttonNext.AutoSize = true;
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point(408, 256);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(72, 24);
			this.buttonCancel.TabIndex = 8;
			this.buttonCancel.Text = "&Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			this.buttonCancel.AutoSize = true;
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(328, 256);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(72, 24);
			this.buttonOK.TabIndex = 7;
			this.buttonOK.Text = "&OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			this.buttonOK.AutoSize = true;
			// 
			// buttonAccept
			// 
			this.buttonAccept.Location = new System.Drawing.Point(208, 256);
			this.buttonAccept.Name = "buttonAccept";
			this.buttonAccept.Size = new System.Drawing.Size(72, 24);
			this.buttonAccept.TabIndex = 6;
			this.buttonAccept.Text = "&Accept";
			this.buttonAccept.Click += new System.EventHandler(this.buttonAccept_Click);
			this.buttonAccept.Visible = false;
			this.buttonAccept.Enabled = false;
			this.buttonAccept.AutoSize = true;
			// 
			// labelPercentageMatch
			// 
			this.labelPercentageMatch.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelPercentageMatch.Location = new System.Drawing.Point(144, 232);
			this.labelPercentageMatch.Name = "labelPercentageMatch";
			this.labelPercentageMatch.Size = new System.Drawing.Size(112, 16);
			this.labelPercentageMatch.TabIndex = 10;
			this.labelPercentageMatch.Text = "0.00%";
			this.labelPercentageMatch.AutoSize = true;
			// 
			// labelPercentageMatchTitle
			// 
			this.labelPercentageMatchTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelPercentageMatchTitle.Location = new System.Drawing.Point(16, 232);
			this.labelPercentageMatchTitle.Name = "labelPercentageMatchTitle";
			this.labelPercentageMatchTitle.Size = new System.Drawing.Size(112, 16);
			this.labelPercentageMatchTitle.TabIndex = 9;
			this.labelPercentageMatchTitle.Text = "Percentage Match:";
			this.labelPercentageMatchTitle.AutoSize = true;
			// 
			// ViewSwatches
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(488, 286);
			this.Controls.Add(this.labelPercentageMatch);
			this.Controls.Add(this.labelPercentageMatchTitle);
			this.Controls.Add(this.buttonAccept);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonNext);
			this.Controls.Add(this.buttonBack);
			this.Controls.Add(this.groupBoxOriginal);
			this.Controls.Add(this.panelOriginalSwatch);
			this.Controls.Add(this.panelMatchSwatch);
			this.Controls.Add(this.groupBoxMatch);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ViewSwatches";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "ViewSwatches";
			this.Load += new System.EventHandler(this.ViewSwatches_Load);
			this.Resize += new System.EventHandler(this.ViewSwatches_Resize);
			this.groupBoxOriginal.ResumeLayout(false);
			this.groupBoxMatch.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Form event handlers
		#region Private event handlers
		private void ViewSwatches_Load(object sender, System.EventArgs e) {
			try {
				// Positioning runs before any data is read, so the form is placed even if a later
				// step throws.
				SetLocation();

				// If the original grid has no current row, the first row of its view is taken so
				// the labels have data; an empty or null view leaves the row null and the original
				// labels blank.
				if (originalDataGrid.CurrentDataRow == null) {
					if (originalDataGrid.CurrentDataView != null) {
						if (originalDataGrid.CurrentDataView.Count > 0) {
							originalDataGrid.CurrentDataRow = originalDataGrid.CurrentDataView[0].Row;
						}
					}
				}

				if (viewSwatchesManager != null) {
					// The index must be read before setCurrentFields, because setButtons uses it
					// to enable Back and Next.
					currentRowIndex = viewSwatchesManager.SetCurrentRowIndex();
				}
				setCurrentFields();

				// Runs the layout once against the real client size before the form is first
				// shown.
				ViewSwatches_Resize(sender, e);
				TopMost = false;
				this.BringToFront();
			}
			catch(Exception ex) {
				// Errors are logged and not rethrown, so the form stays open with whatever had
				// been filled so far.
				errorLogger.LogError(MODULENAME, "ViewSwatches_Load()", ex.Message, ex.StackTrace, ex);
			}
		}

		/// <summary>
		/// Lays out two columns, each a swatch panel above a group box, then the percentage row and
		/// the button row. With a 488x286 client area and the designer sizes, the original panel is
		/// (488 - 16) / 2 - 8 = 228 wide and 286 - 232 = 54 high; the match panel starts at 8 + 228
		/// + 8 = 244 and is 488 - 8 - 244 = 236 wide.
		/// </summary>
		private void ViewSwatches_Resize(object sender, EventArgs e) {
			panelOriginalSwatch.Top = heightMargin;
			panelOriginalSwatch.Left = widthMargin;
			panelOriginalSwatch.Width = ((this.ClientSize.Width - (widthMargin * 2)) / 2) - panelOriginalSwatch.Left;
			panelOriginalSwatch.Height = (this.ClientSize.Height - 
										  heightMargin - 
										  groupBoxOriginal.Height - 
										  heightMargin - 
										  labelPercentageMatch.Height -
										  heightMargin - 
										  buttonBack.Height - 
										  heightMargin);
			
			// Each group box sits one margin below its swatch panel and takes that panel's width.
			groupBoxOriginal.Top = panelOriginalSwatch.Top + panelOriginalSwatch.Height + heightMargin;
			groupBoxOriginal.Left = widthMargin;
			groupBoxOriginal.Width = panelOriginalSwatch.Width;

			panelMatchSwatch.Top = heightMargin;
			panelMatchSwatch.Left = panelOriginalSwatch.Left + panelOriginalSwatch.Width + widthMargin;
			panelMatchSwatch.Width = this.ClientSize.Width - widthMargin - panelMatchSwatch.Left;
			panelMatchSwatch.Height = (this.ClientSize.Height - 
									   heightMargin - 
									   groupBoxMatch.Height - 
									   heightMargin -
									   labelPercentageMatch.Height -
									   heightMargin - 
									   buttonBack.Height - 
									   heightMargin);
			groupBoxMatch.Top = panelMatchSwatch.Top + panelMatchSwatch.Height + heightMargin;
			groupBoxMatch.Left = panelMatchSwatch.Left;
			groupBoxMatch.Width = panelMatchSwatch.Width;

			// The percentage row is placed from the original group box, so it follows that
			// column's height.
			labelPercentageMatchTitle.Top = groupBoxOriginal.Top + groupBoxOriginal.Height + heightMargin;
			labelPercentageMatchTitle.Left = groupBoxOriginal.Left;

			labelPercentageMatch.Top = labelPercentageMatchTitle.Top;
			labelPercentageMatch.Left = labelPercentageMatchTitle.Left + labelPercentageMatchTitle.Width + widthMargin;

			// All five buttons share Back's top; Back and Next run left to right from the left
			// edge.
			buttonBack.Top = labelPercentageMatchTitle.Top + labelPercentageMatchTitle.Height + heightMargin;
			buttonBack.Left = labelPercentageMatchTitle.Left;
			buttonNext.Top = buttonBack.Top;
			buttonNext.Left = buttonBack.Left + buttonBack.Width + widthMargin;
			buttonCancel.Top = buttonBack.Top;
			buttonCancel.Left = this.ClientSize.Width - widthMargin - buttonCancel.Width;
			buttonOK.Top = buttonBack.Top;
			// OK is placed relative to Cancel, so Cancel must be positioned first. Accept is
			// centred horizontally on the button row.
			buttonOK.Left = buttonCancel.Left - buttonOK.Width - widthMargin;
			buttonAccept.Top = buttonBack.Top;
			// With the designer sizes, (488 - 72) / 2 = 208, the same x as the designer location.
			buttonAccept.Left = (this.ClientSize.Width - buttonAccept.Width) / 2;
		}
		#endregion
		#endregion

		#region Private methods
		/// <summary>
		/// Checks confirms that the current fields are set.
		/// </summary>
		private bool setCurrentFields() {
			// Order matters: setText_Match sets groupBoxMatch.Visible, which setPercentageMatch
			// reads, and setButtons reads currentRowIndex. The value returned is the result of
			// setButtons, the last call.
			bool isOk = false;

			isOk = setSwatchPanels();
			isOk = setTextFields();
			isOk = setPercentageMatch();
			isOk = setButtons();
			
			return isOk;
		}

		private bool setSwatchPanels() {
			// The value returned is the match panel's result.
			bool isOk = setSwatchPanel_Original();
			isOk = setSwatchPanel_Match();

			return isOk;
		}

		private bool setSwatchPanel_Original() {
			bool isOk = false;

			if (originalDataGrid != null) {
				if (viewSwatchesManager != null) {
					// The manager paints the panel from the original grid's swatch column.
					isOk = viewSwatchesManager.SetSwatchPanel(originalDataGrid, panelOriginalSwatch, originalDataGrid.COLUMNNAME_THREADSWATCH);
				}
			}

			return isOk;
		}

		private bool setSwatchPanel_Match() {
			bool isOk = false;

			if (viewSwatchesManager != null) {
				// The swatch column name for the match panel is chosen by the manager.
				isOk = viewSwatchesManager.SetSwatchPanel(matchDataGrid, panelMatchSwatch, viewSwatchesManager.GetMatchSwatchColumnName());
			}

			return isOk;
		}

		private bool setTextFields() {
			bool isOk = false;

			// Original labels are always refreshed; match labels are refreshed whenever
			// matchDataGrid is non-null, whatever fromShowMatches is, and left as they were
			// otherwise.
			setText(originalDataGrid, RowType.Original);
			if (!fromShowMatches) {
				if (matchDataGrid != null) {
					setText(matchDataGrid, RowType.Match);
				}
			}
			else {
				if (matchDataGrid != null) {
					setText(matchDataGrid, RowType.Match);
				}
			}

			isOk = true;
			return isOk;
		}

		/// <summary>
		/// Fills one label set from caller-named columns of the grid's current row. Convert.ToInt32
		/// throws on an empty or non-numeric thread id, for example a DBNull cell whose ToString is
		/// "".
		/// </summary>
		private bool setText(IDatagridView dataGrid, RowType rowType, string threadIDColumnName, string brandDisplayNameColumnName, string threadColorColumnName, string threadNameColumnName, string swatchColumnName) {
			bool isOk = false;
			CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
	
			int threadID = 0;
			string brandDisplayName = "";
			string threadColor = "";
			string threadName = "";
			string rgbValue = "";

			if (dataGrid != null) {
				if (dataGrid.CurrentDataRow != null) {
					threadID = Convert.ToInt32(dataGrid.CurrentDataRow[threadIDColumnName].ToString());

					// For Threads charts the rows carry no brand column, so the grid's parent
					// display name is used instead.
					if (dataGrid.CurrentChartType == IDatagridView.ChartTypes.Threads) {
						brandDisplayName = dataGrid.CurrentParentDisplayName;
					}
					else {
						brandDisplayName = commonFormatFunctions.FormatStringForDisplay(dataGrid.CurrentDataRow[brandDisplayNameColumnName].ToString());
					}
					threadColor = dataGrid.CurrentDataRow[threadColorColumnName].ToString();
					threadName = dataGrid.CurrentDataRow[threadNameColumnName].ToString();
					rgbValue = dataGrid.CurrentDataRow[swatchColumnName].ToString();
				}
			}

			switch (rowType) {
				case RowType.Original:
					isOk = setLabels(false, brandDisplayName, threadColor, threadName, rgbValue);
					break;
				case RowType.Match:
					isOk = setLabels(true, brandDisplayName, threadColor, threadName, rgbValue);
					// A non-empty brand name is what makes the match column visible; with no row
					// the name stays "" and the column is hidden.
					if (brandDisplayName != "") {
						groupBoxMatch.Visible = true;
						panelMatchSwatch.Visible = true;
					}
					else {
						groupBoxMatch.Visible = false;
						panelMatchSwatch.Visible = false;
					}
					break;
			}

			commonFormatFunctions = null;

			isOk = true;
			return isOk;
		}

		/// <summary>
		/// Fills one label set by looking the thread up in Threads by id and then its brand in
		/// Brands by the thread's brand id. A thread that is not found leaves all fields empty and,
		/// for a match, hides the match column; a missing brand leaves only the brand name empty.
		/// </summary>
		private bool setText(int threadID, RowType rowType) {
			bool isOk = false;

			int threadBrandID = 0;
			string threadColor = "";
			string threadName = "";
			string rgbValue = "";
			string brandDisplayName = "";
			CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
			Threads systemUserThreads = new Threads();
			DataRow dataRow = systemUserThreads.Find(threadID);

			if (dataRow != null) {
				threadBrandID = Convert.ToInt32(dataRow[systemUserThreads.FIELD_THREADBRANDID].ToString());
				threadColor = dataRow[systemUserThreads.FIELD_THREADCOLOR].ToString();
				threadName = dataRow[systemUserThreads.FIELD_THREADNAME].ToString();
				rgbValue = dataRow[systemUserThreads.FIELD_THREADSWATCH].ToString();

				Brands brands = new Brands();
				dataRow = brands.Find(threadBrandID);

				if (dataRow != null) {
					brandDisplayName = commonFormatFunctions.FormatStringForDisplay(dataRow[brands.FIELD_BRANDDISPLAYNAME].ToString());
				}
				brands = null;
			}

			switch (rowType) {
				case RowType.Original:
					isOk = setLabels(false, brandDisplayName, threadColor, threadName, rgbValue);
					break;
				case RowType.Match:
					isOk = setLabels(true, brandDisplayName, threadColor, threadName, rgbValue);
					if (brandDisplayName != "") {
						groupBoxMatch.Visible = true;
						panelMatchSwatch.Visible = true;
					}
					else {
						groupBoxMatch.Visible = false;
						panelMatchSwatch.Visible = false;
					}
					break;
			}

			commonFormatFunctions = null;
			systemUserThreads = null;

			isOk = true;
			return isOk;
		}

		/// <summary>
		/// Dispatches on rowType; always returns true.
		/// </summary>
		private bool setText(IDatagridView dataGrid, RowType rowType) {
			bool isOk = false;

			switch (rowType) {
				case RowType.Original:
					isOk = setText_Original(dataGrid);
					break;
				case RowType.Match:
					isOk = setText_Match(dataGrid);
					break;
			}

			isOk = true;
			return isOk;
		}

		/// <summary>
		/// Reads the four plain thread columns; with no grid or no current row all labels are set
		/// to empty strings.
		/// </summary>
		private bool setText_Original(IDatagridView dataGrid) {
			bool isOk = false;
	
			string threadColor = "";
			string threadName = "";
			string rgbValue = "";
			string brandDisplayName = "";

			if (dataGrid != null) {
				if (dataGrid.CurrentDataRow != null) {
					threadColor = dataGrid.CurrentDataRow[dataGrid.COLUMNNAME_THREADCOLOR].ToString();
					threadName = dataGrid.CurrentDataRow[dataGrid.COLUMNNAME_THREADNAME].ToString();
					rgbValue = dataGrid.CurrentDataRow[dataGrid.COLUMNNAME_THREADSWATCH].ToString();
					brandDisplayName = dataGrid.CurrentDataRow[dataGrid.COLUMNNAME_THREADBRANDDISPLAYNAME].ToString();
				}
			}

			isOk = setLabels(false, brandDisplayName, threadColor, threadName, rgbValue);

			return isOk;
		}

		private bool setText_Match(IDatagridView dataGrid) {
			bool isOk = false;
	
			string threadColor = "";
			string threadName = "";
			string rgbValue = "";
			string brandDisplayName = "";

			if (dataGrid != null) {
				if (dataGrid.CurrentDataRow != null) {
					// A MatchingThread grid holds match threads in its plain thread columns; other
					// chart types keep the match in separate MATCH columns on the same row.
					if (dataGrid.CurrentChartType == IDatagridView.ChartTypes.MatchingThread) {
						threadColor = dataGrid.CurrentDataRow[dataGrid.COLUMNNAME_THREADCOLOR].ToString();
						threadName = dataGrid.CurrentDataRow[dataGrid.COLUMNNAME_THREADNAME].ToString();
						rgbValue = dataGrid.CurrentDataRow[dataGrid.COLUMNNAME_THREADSWATCH].ToString();
						brandDisplayName = dataGrid.CurrentDataRow[dataGrid.COLUMNNAME_THREADBRANDDISPLAYNAME].ToString();
					}
					else {
						threadColor = dataGrid.CurrentDataRow[dataGrid.COLUMNNAME_MATCHTHREADCOLOR].ToString();
						threadName = dataGrid.CurrentDataRow[dataGrid.COLUMNNAME_MATCHTHREADNAME].ToString();
						rgbValue = dataGrid.CurrentDataRow[dataGrid.COLUMNNAME_MATCHSWATCH].ToString();
						brandDisplayName = dataGrid.CurrentDataRow[dataGrid.COLUMNNAME_MATCHTHREADBRANDDISPLAYNAME].ToString();
					}
				}
			}

			isOk = setLabels(true, brandDisplayName, threadColor, threadName, rgbValue);
			// Visibility follows the brand name: an empty name, from a missing row or an empty
			// cell, hides the match box and swatch, and setPercentageMatch then hides the
			// percentage too.
			if (brandDisplayName != "") {
				groupBoxMatch.Visible = true;
				panelMatchSwatch.Visible = true;
			}
			else {
				groupBoxMatch.Visible = false;
				panelMatchSwatch.Visible = false;
			}

			isOk = true;
			return isOk;
		}

		/// <summary>
		/// isMatch selects the right-hand label set, otherwise the left-hand set is written;
		/// returns true either way.
		/// </summary>
		private bool setLabels(bool isMatch, string brandDisplayName, string threadColor, string threadName, string rgbValue) {
			bool isOk = false;

			if (isMatch) {
				labelMatchBrandDisplayName.Text = brandDisplayName;
				labelMatchColor.Text = threadColor;
				labelMatchName.Text = threadName;
				labelMatchRGB.Text = rgbValue;
				isOk = true;
			}
			else {
				labelOriginalBrandDisplayName.Text = brandDisplayName;
				labelOriginalColor.Text = threadColor;
				labelOriginalName.Text = threadName;
				labelOriginalRGB.Text = rgbValue;
				isOk = true;
			}

			return isOk;
		}

		/// <summary>
		/// Sets the text in the labelPercentageMatch text box.
		/// </summary>
		private bool setPercentageMatch() {
			bool isOk = false;

			// The percentage is shown only while the match box is visible; otherwise the title is
			// hidden and the value cleared.
			if (groupBoxMatch.Visible) {
				labelPercentageMatchTitle.Visible = true;

				String percentmatch = "0";
				if (viewSwatchesManager != null) {
					percentmatch = viewSwatchesManager.GetPercentageMatch().ToString();
				}

				// GetPercentageMatch().ToString() drops the decimals for whole numbers, so the
				// culture's decimal separator and "00" are appended: 85 shows as "85.00%". A value
				// such as 85.5 already has a separator and is shown as "85.5%" without padding.
				string decimalSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
				if (percentmatch.IndexOf(decimalSeparator) == -1) {
					percentmatch = percentmatch += decimalSeparator + "00";
				}
				labelPercentageMatch.Text = percentmatch + "%";
			}
			else {
				labelPercentageMatchTitle.Visible = false;
				labelPercentageMatch.Text = "";
			}
			
			isOk = true;
			return isOk;
		}

		/// <summary>
		/// Sets the visibility of the buttons.
		/// </summary>
		private bool setButtons() {
			bool isOk = false;

			// Back is enabled for any row after the first.
			if (currentRowIndex > 0) {
				buttonBack.Enabled = true;
			}
			else {
				buttonBack.Enabled = false;
			}

			int totalCurrentRecords = 0;
			if (originalDataGrid != null && originalDataGrid.CurrentDataView != null) {
				// Last valid index is Count - 1: a 5-row view gives 4, so Next is disabled at
				// index 4; an empty view gives -1, so Next stays disabled.
				totalCurrentRecords = (originalDataGrid.CurrentDataView.Count - 1);
			}
			// When stepping through matches, the match grid's count replaces the original's,
			// because that grid is the one Back and Next move.
			if (fromShowMatches) {
				if (matchDataGrid != null && matchDataGrid.CurrentDataView != null) {
					totalCurrentRecords = (matchDataGrid.CurrentDataView.Count - 1);
				}
			}
			if (currentRowIndex < totalCurrentRecords) {
				buttonNext.Enabled = true;
			}
			else {
				buttonNext.Enabled = false;
			}

			if (fromShowMatches) {
				// Owner is cast to IChartView and then to Form, so this path needs the owner to be
				// both. The owner's buttonAccept is looked up by name, and this form's Accept is
				// turned on only while that one is visible and enabled; nothing here turns it off
				// again.
				IChartView chartView = (IChartView)this.Owner;
				Control control = null;
				if (viewSwatchesManager != null) {
					control = viewSwatchesManager.FindControl((Form)chartView, "buttonAccept");
				}

				if (control != null) {
					if (control.Visible == true && control.Enabled == true) {
						buttonAccept.Enabled = true;
						buttonAccept.Visible = true;
					}
				}
			}

			isOk = true;
			return isOk;
		}
		#endregion

		#region Button event handlers
		private void buttonOK_Click(object sender, System.EventArgs e) {
            // Closes without setting acceptedMatch.
            this.Close();
		}

		private void buttonCancel_Click(object sender, System.EventArgs e) {
            this.Close();
		}

		private void buttonBack_Click(object sender, System.EventArgs e) {
			// Acts only while the button is visible and enabled.
			if (buttonBack.Visible == true && buttonBack.Enabled == true) {
				if (viewSwatchesManager != null) {
					viewSwatchesManager.SetCursor(Cursors.WaitCursor);
				}

				if (fromShowMatches) {
					if (matchDataGrid != null) {
						matchDataGrid.UnselectAllRows();
						// The grid is cast to DataGrid to read CurrentRowIndex, then moved one row
						// back after clearing the selection.
						matchDataGrid.SetCurrentRow(((DataGrid)matchDataGrid).CurrentRowIndex - 1);
					}
				}
				else {
					if (originalDataGrid != null) {
						originalDataGrid.UnselectAllRows();
						originalDataGrid.SetCurrentRow(((DataGrid)originalDataGrid).CurrentRowIndex - 1);
					}
				}
				
				if (viewSwatchesManager != null) {
					// The index is read again after the move so setButtons sees the new position.
					currentRowIndex = viewSwatchesManager.SetCurrentRowIndex();
				}
				setCurrentFields();

				if (viewSwatchesManager != null) {
					viewSwatchesManager.SetCursor(Cursors.Default);
				}
			}
		}

		private void buttonNext_Click(object sender, System.EventArgs e) {
			if (buttonNext.Visible == true && buttonNext.Enabled == true) {
				if (viewSwatchesManager != null) {
					viewSwatchesManager.SetCursor(Cursors.WaitCursor);
				}

				if (fromShowMatches) {
					if (matchDataGrid != null) {
						matchDataGrid.UnselectAllRows();
						// Moves one row forward; Next is enabled only below the last index, which
						// keeps this within the view.
						matchDataGrid.SetCurrentRow(((DataGrid)matchDataGrid).CurrentRowIndex + 1);
					}
				}
				else {
					if (originalDataGrid != null) {
						originalDataGrid.UnselectAllRows();
						originalDataGrid.SetCurrentRow(((DataGrid)originalDataGrid).CurrentRowIndex + 1);
					}
				}
				
				if (viewSwatchesManager != null) {
					currentRowIndex = viewSwatchesManager.SetCurrentRowIndex();
				}
				setCurrentFields();
				this.setButtons();

				if (viewSwatchesManager != null) {
					viewSwatchesManager.SetCursor(Cursors.Default);
				}
			}
		}

		private void buttonAccept_Click(object sender, System.EventArgs e) {
			if (buttonAccept.Visible == true && buttonAccept.Enabled == true) {
				if (originalDataGrid != null) {
					if (originalDataGrid.CurrentDataRow != null) {
						// Writes the match's THREADID into the original row's MATCHTHREADID and
						// the match's BRANDID into MATCHTHREADTYPEID. The match grid must have a
						// current row for these reads.
						originalDataGrid.CurrentDataRow[originalDataGrid.COLUMNNAME_MATCHTHREADID] = matchDataGrid.CurrentDataRow[matchDataGrid.COLUMNNAME_THREADID];
						originalDataGrid.CurrentDataRow[originalDataGrid.COLUMNNAME_MATCHTHREADTYPEID] = matchDataGrid.CurrentDataRow[matchDataGrid.COLUMNNAME_BRANDID];
					}
				}
				// Set before Close so it can be read from this public field once the form has
				// closed.
				this.acceptedMatch = true;
                this.Close();
			}
		}
		#endregion

		#region Public methods
		/// <summary>
		/// Provides the MDI parent with the ability to centre the form at (x, y).
		/// </summary>
		public void SetLocation() {
			// Centres by comparing client sizes: a 800x600 parent and the 488x286 form give x =
			// (800 - 488) / 2 = 156 and y = (600 - 286) / 2 = 157. A parent smaller than the form
			// gives negative coordinates.
			if (mdiParent == null) {
				this.Location = new Point(50, 50);
			}
			else {
			int x = (mdiParent.ClientSize.Width - this.ClientSize.Width) / 2;
			int y = (mdiParent.ClientSize.Height - this.ClientSize.Height) / 2;
			this.Location = new Point(x, y);
			}
		}

		/// <summary>
		/// Selects which label set the setText overloads fill and whether the match-visibility rule
		/// is applied.
		/// </summary>
		public enum RowType {
			Original,
			Match
		}
		#endregion
	}
}
