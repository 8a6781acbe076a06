/*
 * Builds the strip's controls once in the constructor and leaves sizing, button state and actions
 * to later calls. ResizePanel places the strip at a given width and top, stacks the title,
 * separator and button row, and sets the panel's height to fit. Subclasses supply behaviour by
 * overriding EnableButtons and the click handlers. SetStatusBar reaches infoPanelController only
 * when that field has been set, which this class never does itself.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.InfoPanelController;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.Views.LinkView;
using QuanoLix.easySuite.easyModules;

namespace QuanoLix.easySuite.Views.InfoPanelView
{
	/// <summary>
	/// Base class of the suite's info panels: the strip at the top of a suite panel with its
	/// title, a line under it and the Add/Edit/Delete buttons. The buttons call the virtual
	/// handlers the panels override; the base handlers do nothing.
	/// </summary>
	public class IInfoPanelView : System.Windows.Forms.Panel
	{
		private const string MODULENAME = "IInfoPanelView.cs";

		#region Controls
		public System.Windows.Forms.Label labelChartTitle;
		public System.Windows.Forms.Panel panelLine;
		public System.Windows.Forms.Panel panelButtons;
		public System.Windows.Forms.Button buttonAdd;
		public System.Windows.Forms.Button buttonEdit;
		public System.Windows.Forms.Button buttonDelete;
		#endregion

		#region Fields
		public IInfoPanelController infoPanelController;
		public ILinkView currentLinkView;
		public easyModule currentModule;
		public SuiteStatusBar suiteStatusBar;
		public Form mdiParent;

		public int panelToolBarHeight;
		public int widthMargin = 4;
		public int heightMargin = 2;

		public ErrorLogger errorLogger = new ErrorLogger();

		private bool isDirty = false;
		#endregion

		#region Properties
		/// <summary>
		/// True while the panel holds changes that are not saved.
		/// </summary>
		public bool IsDirty
		{
			get { return isDirty; }
			set { isDirty = value; }
		}
		#endregion

		#region Constructor
		public IInfoPanelView()
		{
			InitializeComponent();
		}
		#endregion

		#region InitializeComponent
		/// <summary>
		/// Runs after the field initializers, so with the default margins the title sits at (4, 2).
		/// The button row's top of 30 equals what ResizePanel later computes: separator top 24 +
		/// height 4 + margin 2.
		/// </summary>
		public void InitializeComponent()
		{
			this.SuspendLayout();

			this.labelChartTitle = new System.Windows.Forms.Label();
			this.labelChartTitle.Name = "labelChartTitle";
			this.labelChartTitle.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.labelChartTitle.Location = new Point(widthMargin, heightMargin);
			this.labelChartTitle.Size = new Size(160, 20);

			this.panelLine = new System.Windows.Forms.Panel();
			this.panelLine.Name = "panelLine";
			this.panelLine.BorderStyle = BorderStyle.Fixed3D;
			this.panelLine.Location = new Point(widthMargin, 24);
			this.panelLine.Size = new Size(160, 4);

			this.panelButtons = new System.Windows.Forms.Panel();
			this.panelButtons.Name = "panelButtons";
			this.panelButtons.Location = new Point(0, 30);
			this.panelButtons.Size = new Size(168, 27);

			this.buttonAdd = CreateButton("buttonAdd", "&Add", new System.EventHandler(this.buttonAdd_Click));
			this.buttonEdit = CreateButton("buttonEdit", "&Edit", new System.EventHandler(this.buttonEdit_Click));
			this.buttonDelete = CreateButton("buttonDelete", "&Delete", new System.EventHandler(this.buttonDelete_Click));
			this.panelButtons.Controls.Add(this.buttonAdd);
			this.panelButtons.Controls.Add(this.buttonEdit);
			this.panelButtons.Controls.Add(this.buttonDelete);

			this.Controls.Add(this.labelChartTitle);
			this.Controls.Add(this.panelLine);
			this.Controls.Add(this.panelButtons);

			this.Name = "IInfoPanelView";
			this.BackColor = SystemColors.Control;
			this.Size = new Size(168, 60);
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.Button CreateButton(string name, string text, System.EventHandler clickHandler)
		{
			System.Windows.Forms.Button button = new System.Windows.Forms.Button();
			button.Name = name;
			button.Text = text;
			button.Size = new Size(52, 23);
			button.BackColor = SystemColors.Control;
			button.Click += clickHandler;
			return button;
		}
		#endregion

		#region Initialize / Resize
		public virtual void InitializePanel(int paneltoolbarheight)
		{
			panelToolBarHeight = paneltoolbarheight;
		}

		/// <summary>
		/// Lays the strip out across the given width at the given top: the title and line span
		/// it, and the three buttons share it.
		/// </summary>
		public virtual void ResizePanel(int width, int top)
		{
			// Keeps each button at least 20 pixels wide. With the default margins the minimum is 3
			// × 20 + 4 × 4 = 76, and (76 − 16) / 3 = 20.
			if (width < 3 * 20 + 4 * widthMargin)
			{
				width = 3 * 20 + 4 * widthMargin;
			}

			this.Location = new Point(0, top);
			this.Width = width;

			labelChartTitle.Width = width - 2 * widthMargin;
			panelLine.Width = width - 2 * widthMargin;

			panelButtons.Top = panelLine.Top + panelLine.Height + heightMargin;
			panelButtons.Width = width;
			// Integer division splits the width among three buttons and four margins. For example,
			// width 200 gives (200 − 16) / 3 = 61, buttons at x = 4, 69 and 134, and a 5-pixel gap
			// after the last.
			int buttonWidth = (width - 4 * widthMargin) / 3;
			Button[] buttons = new Button[] { buttonAdd, buttonEdit, buttonDelete };
			for (int i = 0; i < buttons.Length; i++)
			{
				buttons[i].Width = buttonWidth;
				buttons[i].Location = new Point(widthMargin + i * (buttonWidth + widthMargin), heightMargin);
			}

			this.Height = panelButtons.Top + panelButtons.Height + heightMargin;
		}
		#endregion

		#region Buttons and status
		/// <summary>
		/// Left empty, so the buttons keep the enabled state they were created with.
		/// </summary>
		public virtual void EnableButtons()
		{
		}

		public virtual void SetStatusBar()
		{
			if (infoPanelController != null)
			{
				infoPanelController.SetStatusBar();
			}
		}

		public virtual void buttonAdd_Click(object sender, EventArgs e)
		{
		}

		public virtual void buttonEdit_Click(object sender, EventArgs e)
		{
		}

		public virtual void buttonDelete_Click(object sender, EventArgs e)
		{
		}
		#endregion
	}
}
