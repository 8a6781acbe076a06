/*
 * A status bar with three text panels (process, parent, selected) and a public progress bar, whose
 * layout is set up in InitializeComponent. The host passes form dimensions to ResizeStatusBar,
 * which pins the bar to the form's bottom edge, sizes the first panel from the options frame width
 * and splits the remaining width between the other two panels. The progress bar is positioned just
 * right of the first panel. The Update methods only change panel texts.
 */
namespace QuanoLix.easySuite.Views.StatusBarView
{
	using System.Drawing;
	using System.Resources;
	using System.ComponentModel;
	using System.Windows.Forms;

	#region SuiteStatusBar class
	public class SuiteStatusBar : StatusBar
	{
		#region Attributes
		private const string MODULENAME = "SuiteStatusBar.cs";

		private StatusBarPanel statusBarPanelCurrentChild;
		private StatusBarPanel statusBarPanelCurrentParent;
		private StatusBarPanel statusBarPanelCurrentProcess;
		public ProgressBar progressBar;
		public System.ComponentModel.Container components = null;
		#endregion Attributes

		#region Constructors
		public SuiteStatusBar()
		{
			// Windows Form designer gebruiken
			InitializeComponent();
		}
		#endregion Constructors

		#region Private methods
		#region Dispose
		protected override void Dispose( bool disposing )
		{
			if( disposing )
				if (components != null) 
				{
					components.Dispose();
				}
			base.Dispose (disposing);
		}
		#endregion Dispose

		#region InitializeComponent
		private void InitializeComponent()
		{
			ResourceManager resources = new ResourceManager(typeof(SuiteStatusBar));
			
			this.statusBarPanelCurrentProcess = new System.Windows.Forms.StatusBarPanel();
			this.statusBarPanelCurrentParent = new System.Windows.Forms.StatusBarPanel();
			this.statusBarPanelCurrentChild = new System.Windows.Forms.StatusBarPanel();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelCurrentProcess)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelCurrentParent)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelCurrentChild)).BeginInit();
			this.SuspendLayout();
// 
// SuiteStatusBar
// 
			this.Dock = System.Windows.Forms.DockStyle.None;
			this.Location = new System.Drawing.Point(0, 435);
			this.Name = "SuiteStatusBar";
			this.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] 
			{
				this.statusBarPanelCurrentProcess,
				this.statusBarPanelCurrentParent,
				this.statusBarPanelCurrentChild
			});
			this.ShowPanels = true;
			this.Size = new System.Drawing.Size(312, 22);
			this.TabIndex = 0;
			// 
			// statusBarPanelCurrentProcess
			// 
			this.statusBarPanelCurrentProcess.Text = "Process";
			this.statusBarPanelCurrentProcess.Width = 200;
			//
			// statusBarPanelCurrentParent
			// 
			this.statusBarPanelCurrentParent.Width = 200;
			// 
			// statusBarPanelCurrentChild
			// 
			this.statusBarPanelCurrentChild.Text = "Selected";
			this.statusBarPanelCurrentChild.ToolTipText = "Selected";
			this.statusBarPanelCurrentChild.Width = 200;
			// 
			// progressBar
			// 
			this.progressBar.Location = new System.Drawing.Point(208, 440);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(184, 14);
			this.progressBar.TabIndex = 19;
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelCurrentProcess)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelCurrentParent)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelCurrentChild)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion InitializeComponent
		#endregion Private methods

		#region Public methods
		#region InitializeStatusBar
		public void InitializeStatusBar(int width, int panelOptionsWidth)
		{
			int newWidth = width - panelOptionsWidth - this.statusBarPanelCurrentParent.Width - this.statusBarPanelCurrentChild.Width;
			newWidth = panelOptionsWidth;
			// A negative width is raised to one above the panel's minimum, so the check below then
			// always passes and assigns it.
			if (newWidth < 0)
				newWidth = this.statusBarPanelCurrentProcess.MinWidth + 1;
			if (newWidth > this.statusBarPanelCurrentProcess.MinWidth)
			{
				this.statusBarPanelCurrentProcess.Width = newWidth;
			}
		}
		#endregion InitializeStatusBar

		#region ResizeStatusBar
		/// <summary>
		/// 
		/// </summary>
		/// <param name="height">Hoogte van het formulier</param>
		/// <param name="width">Breedte van het formulier</param>
		/// <param name="left">Breedte van het frame met options</param>
		public void ResizeStatusBar(int height, int width, int left)
		{
			// With the bar's height of 22 and a form height of 500, the bar's top lands at 478.
			this.Location = new System.Drawing.Point(0, height - this.Height);
			this.Size = new System.Drawing.Size(width, this.Height);
			
			// For left = 150 the process panel gets 151, which is then raised to one above its
			// minimum if it falls below.
			int nProcessWidth = left + 1;
			if (nProcessWidth < this.statusBarPanelCurrentProcess.MinWidth)
				nProcessWidth = this.statusBarPanelCurrentProcess.MinWidth + 1;
			statusBarPanelCurrentProcess.Width = nProcessWidth;
			
			int nTop = this.Top;
			if (nTop < 0)
				nTop = 0;
			
			int nLeft = 0;
			if (Panels.Count > 0)
			{
				nLeft = Panels[0].Width;
			}
			if (nLeft > this.Width)
				nLeft = this.Width;
			
			// The progress bar starts 2 pixels right of the first panel, clamped to the bar's
			// width, and 1 pixel below its top, with negative tops treated as 0.
			this.progressBar.Location = new System.Drawing.Point(nLeft + 2, nTop + 1);
			nTop = this.Height;
			if (nTop <= 0)
				nTop = 2;
			// For width 800 and a process panel of 151, each of the other two panels gets (800 -
			// 151) / 2 = 324. A panel keeps its old width when this is below its minimum.
			int nWidth = (this.Width - nProcessWidth) / 2 ;
			if (nWidth > width)
				nWidth = width;

			if (Panels.Count > 1)
			{
				if (nWidth >= Panels[1].MinWidth)
				Panels[1].Width = nWidth;
			}
			if (Panels.Count > 2)
			{
				if (nWidth >= Panels[2].MinWidth)
					Panels[2].Width = nWidth;
			}

			// With those numbers the progress bar becomes 322 by 20, which is 2 pixels narrower
			// and shorter than the panel width and bar height.
			this.progressBar.Size = new System.Drawing.Size(nWidth - 2, nTop - 2);
			this.BringToFront();
		}
		#endregion ResizeStatusBar

		#region UpdateCurrentProcessPanel
		public void UpdateCurrentProcessPanel(string description)
		{
			if (this.statusBarPanelCurrentProcess != null)
			{
				this.statusBarPanelCurrentProcess.Text = description;
			}
		}
		#endregion UpdateCurrentProcessPanel

		#region UpdateCurrentParentPanel
		public void UpdateCurrentParentPanel(string description)
		{
			this.statusBarPanelCurrentParent.Text = description;
		}
		#endregion UpdateCurrentParentPanel

		#region UpdateCurrentChildPanel
		public void UpdateCurrentChildPanel(string description)
		{
			// Text is assigned only when it changes, so repeating the same selection does not
			// reassign it.
			if (this.statusBarPanelCurrentChild.Text != description)
			{
				this.statusBarPanelCurrentChild.Text = description;
			}
		}
		#endregion UpdateCurrentChildPanel
		#endregion Public methods
	}
	#endregion SuiteStatusBar class
}
