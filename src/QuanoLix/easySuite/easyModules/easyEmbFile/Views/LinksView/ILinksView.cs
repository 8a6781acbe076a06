using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.LinksController;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.LinksView
{
	/// <summary>
	/// Base class of easyEmbFile's links panels: a scrolling panel of thumbnails, one link panel
	/// (picture and title) per design linked to the chart's category item or keyword. It makes and
	/// lays out the link panels, keeps the selected one, and prints them through LinksPrintView;
	/// the data hooks (load, filter, add, delete, save) are overridden by the panels.
	/// </summary>
	public class ILinksView : System.Windows.Forms.Panel
	{
		private const string MODULENAME = "ILinksView.cs";

		#region Variables
		public ILinksController linksController;
		public LinksPrintView linksPrintView;

		public DataTable dataTable;
		public easyModule currentModule;
		public SuiteStatusBar suiteStatusBar;
		public Form mdiParent;

		public string currentImageFileName;
		public string currentEmbeddedImage;
		public System.Windows.Forms.Panel currentSelectedLinkPanel;

		public bool showDeleted = false;
		public int containerWidth = 0;
		public int containerHeight = 0;
		public int heightMargin = 2;
		public string delimiter = ",";

		private ToolTip toolTip;
		private System.Windows.Forms.Panel currentLinkPanel;
		private DataView currentDataView;
		private int currentID;
		private int currentParentID;
		private string currentParentDisplayName = "";
		private string rowFilter = "";
		private string sort = "";
		private bool isDirty = false;

		public ErrorLogger errorLogger = new ErrorLogger();
		#endregion

		#region Print variables
		public PageSetupDialog pageSetupDialog;
		public PrintPreviewDialog printPreviewDialog;
		public PrintDialog printDialog;
		public PrinterSettings printerSettings;

		/// <summary>
		/// The printed header: a row per line, with its text, font name, font size and font style.
		/// </summary>
		public string[,] pageHeaderRows;
		public int pageHeaderRowsCount = 0;
		public double largeMultiplier = 1.50;
		public double mediumLargeMultiplier = 1.20;
		public double mediumMultiplier = 1.10;
		#endregion

		#region Properties
		public int CurrentID
		{
			get { return currentID; }
			set { currentID = value; }
		}

		/// <summary>
		/// The category item or keyword whose designs are shown.
		/// </summary>
		public int CurrentParentID
		{
			get { return currentParentID; }
			set { currentParentID = value; }
		}

		public string CurrentParentDisplayName
		{
			get { return currentParentDisplayName; }
			set { currentParentDisplayName = value; }
		}

		public DataView CurrentDataView
		{
			get { return currentDataView; }
			set { currentDataView = value; }
		}

		public System.Windows.Forms.Panel CurrentLinkPanel
		{
			get { return currentLinkPanel; }
			set { currentLinkPanel = value; }
		}

		public System.Windows.Forms.Panel CurrentSelectedLinkPanel
		{
			get { return currentSelectedLinkPanel; }
			set { currentSelectedLinkPanel = value; }
		}

		public string RowFilter
		{
			get { return rowFilter; }
			set { rowFilter = value; }
		}

		public string Sort
		{
			get { return sort; }
			set { sort = value; }
		}

		public bool IsDirty
		{
			get { return isDirty; }
			set { isDirty = value; }
		}
		#endregion

		#region Constructors
		public ILinksView()
		{
		}
		#endregion

		#region Initialize
		public void InitializeComponent()
		{
			this.SuspendLayout();
			this.Name = "linkView";
			this.AutoScroll = true;
			this.BorderStyle = BorderStyle.Fixed3D;
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Readies the panel: its table through the controller, its place and size, scrolling,
		/// the module's font and context menu.
		/// </summary>
		public void InitializeLinksView()
		{
			if (linksController != null)
			{
				linksController.InitializeDataTable();
			}

			this.Location = new Point(100, 100);
			this.Size = new Size(174, 360);
			this.TabIndex = 0;
			this.Dock = DockStyle.Fill;
			this.Padding = new Padding(5);
			this.AutoScroll = true;

			if (currentModule != null)
			{
				if (currentModule.systemPreference != null && currentModule.systemPreference.UneditableFontSize > 0)
				{
					CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
					this.Font = new Font(currentModule.systemPreference.UneditableFontName,
						(float)Convert.ToDecimal(currentModule.systemPreference.UneditableFontSize),
						commonFormatFunctions.CFontStyle(currentModule.systemPreference.UneditableFontStyle));
					commonFormatFunctions = null;
				}
				this.ContextMenu = currentModule.ContextMenu;
			}

			this.Resize += new EventHandler(linkView_Resize);
		}

		/// <summary>
		/// Shows a link panel's title as its tool tip.
		/// </summary>
		public void InitializeToolTip()
		{
			toolTip = new ToolTip();
			toolTip.InitialDelay = 1000;
		}

		private void linkView_Resize(object sender, EventArgs e)
		{
			resizeLinkPanels();
		}
		#endregion

		#region Link panels
		/// <summary>
		/// Makes the link panel of one design: its picture over its title, named "linkPanel_"
		/// plus the id and tagged with the id.
		/// </summary>
		public virtual System.Windows.Forms.Panel CreatePanel(int id, string imageFileName, string embeddedImage, string title)
		{
			int padding = 2;
			Size imageSize = GetImageSize();

			System.Windows.Forms.Panel linkPanel = new System.Windows.Forms.Panel();
			linkPanel.Size = new Size(imageSize.Width * 2, imageSize.Height * 2);
			linkPanel.BorderStyle = BorderStyle.Fixed3D;

			System.Windows.Forms.Panel imagePanel = new System.Windows.Forms.Panel();
			imagePanel.Name = "panelDesignImage";
			imagePanel.Size = imageSize;
			imagePanel.Location = new Point((linkPanel.Width - imagePanel.Width) / 2, padding);

			PictureBox pictureBox = new PictureBox();
			pictureBox.Name = "pictureBoxDesignImage";
			pictureBox.Size = imageSize;
			pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
			pictureBox.Image = GetImage(imageFileName, embeddedImage);
			imagePanel.Controls.Add(pictureBox);

			LinkLabel titleLabel = new LinkLabel();
			titleLabel.Name = "linkLabelTitle";
			titleLabel.Text = title;
			titleLabel.TextAlign = ContentAlignment.MiddleCenter;
			titleLabel.Font = new Font(this.Font, FontStyle.Bold);
			titleLabel.Location = new Point(0, imagePanel.Top + imagePanel.Height + padding);
			titleLabel.Size = new Size(linkPanel.Width - (padding * 2), 23);
			titleLabel.Tag = id;

			linkPanel.Controls.Add(imagePanel);
			linkPanel.Controls.Add(titleLabel);
			linkPanel.Name = "linkPanel_" + id;
			linkPanel.Text = title;
			linkPanel.Tag = id;
			linkPanel.TabIndex = GetMaxPanelTabIndex() + 1;
			linkPanel.Size = new Size(linkPanel.Width, titleLabel.Top + titleLabel.Height + padding);

			EventHandler selectPanel = new EventHandler(linkPanel_Click);
			linkPanel.Click += selectPanel;
			imagePanel.Click += selectPanel;
			pictureBox.Click += selectPanel;
			titleLabel.Click += selectPanel;

			if (toolTip != null)
			{
				toolTip.SetToolTip(linkPanel, title);
				toolTip.SetToolTip(pictureBox, title);
			}

			return linkPanel;
		}

		/// <summary>
		/// Takes every link panel away.
		/// </summary>
		public void ClearPanel()
		{
			for (int i = this.Controls.Count - 1; i >= 0; i--)
			{
				if (IsLinkPanel(this.Controls[i]))
				{
					this.Controls[i].Dispose();
				}
			}
			currentSelectedLinkPanel = null;
			CurrentLinkPanel = null;
		}

		private bool IsLinkPanel(Control control)
		{
			return (control is System.Windows.Forms.Panel) && control.Name.StartsWith("linkPanel");
		}

		private int GetMaxPanelTabIndex()
		{
			int maxTabIndex = 0;
			foreach (Control control in this.Controls)
			{
				if (IsLinkPanel(control) && control.TabIndex > maxTabIndex)
				{
					maxTabIndex = control.TabIndex;
				}
			}
			return maxTabIndex;
		}

		/// <summary>
		/// The image of a design: the embedded one, else the one in the file (a name starting with
		/// "/" is under the program's folder); null when there is none.
		/// </summary>
		public virtual Image GetImage(string imageFileName, string embeddedImage)
		{
			Image image = null;

			if (!string.IsNullOrEmpty(embeddedImage))
			{
				CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
				image = commonFormFunctions.GetDecodedImage(embeddedImage);
				commonFormFunctions = null;
			}
			else if (!string.IsNullOrEmpty(imageFileName) && imageFileName.Trim() != "")
			{
				string programDirectory = "";
				if (imageFileName.StartsWith("/") && linksController != null)
				{
					programDirectory = linksController.GetProgramDirectory();
				}
				if (File.Exists(programDirectory + imageFileName))
				{
					image = Image.FromFile(programDirectory + imageFileName);
				}
			}

			return image;
		}

		/// <summary>
		/// The image as embedded text (an encoded PNG); "" when there is none.
		/// </summary>
		public string getEmbeddedImage(Image image)
		{
			string embeddedImage = "";
			if (image != null)
			{
				string tempFileName = Path.Combine(Path.GetTempPath(), "easyEmbFileImage" + Guid.NewGuid().ToString("N") + ".png");
				try
				{
					image.Save(tempFileName, System.Drawing.Imaging.ImageFormat.Png);
					CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
					embeddedImage = commonFormFunctions.EncodeResource(tempFileName, "System.Image");
					commonFormFunctions = null;
				}
				catch (Exception exception)
				{
					errorLogger.LogError(MODULENAME, "getEmbeddedImage(Image image)", exception.Message, exception.StackTrace, exception);
				}
				finally
				{
					if (File.Exists(tempFileName))
					{
						File.Delete(tempFileName);
					}
				}
			}
			return embeddedImage;
		}

		/// <summary>
		/// Lays the link panels out in rows across the panel's width.
		/// </summary>
		public virtual void resizeLinkPanels()
		{
			resizeLinkPanels(this.Controls, this.ClientSize.Width, this.ClientSize.Height);
		}

		/// <summary>
		/// Lays the link panels out in rows across the given width, as many to a row as fit, in
		/// the order they were made; gives the height they take.
		/// </summary>
		public virtual int resizeLinkPanels(Control.ControlCollection controls, int width, int height)
		{
			int padding = 2;
			int x = padding;
			int y = padding - this.VerticalScroll.Value;
			int rowHeight = 0;

			if (controls != null)
			{
				Control[] linkPanels = new Control[controls.Count];
				int count = 0;
				foreach (Control control in controls)
				{
					if (IsLinkPanel(control))
					{
						linkPanels[count++] = control;
					}
				}
				Array.Sort(linkPanels, 0, count, new TabIndexComparer());

				for (int i = 0; i < count; i++)
				{
					Control linkPanel = linkPanels[i];
					if (x > padding && x + linkPanel.Width > width)
					{
						x = padding;
						y += rowHeight + padding;
						rowHeight = 0;
					}
					linkPanel.Location = new Point(x, y);
					x += linkPanel.Width + padding;
					rowHeight = Math.Max(rowHeight, linkPanel.Height);
				}
			}

			return y + rowHeight + padding + this.VerticalScroll.Value;
		}

		private class TabIndexComparer : System.Collections.IComparer
		{
			public int Compare(object x, object y)
			{
				return ((Control)x).TabIndex.CompareTo(((Control)y).TabIndex);
			}
		}

		public virtual void resizeLinksView(int containerWidth, int containerHeight, int top)
		{
		}
		#endregion

		#region Selection
		private void linkPanel_Click(object sender, EventArgs e)
		{
			Control control = sender as Control;
			while (control != null && !IsLinkPanel(control))
			{
				control = control.Parent;
			}
			SetCurrentPanel(control as System.Windows.Forms.Panel);
			// The chart takes the focus from the tree, so the menus act on the tile picked here.
			Focus();
		}

		/// <summary>
		/// Selects the link panel with the given place in the order they were made (1 for the
		/// first); nothing when there is none.
		/// </summary>
		public void SelectPanelByIndex(int index)
		{
			foreach (Control control in this.Controls)
			{
				if (IsLinkPanel(control) && control.TabIndex == index)
				{
					SetCurrentPanel((System.Windows.Forms.Panel)control);
					break;
				}
			}
		}

		/// <summary>
		/// Marks the panel as the selected one, takes its id, and sets the status bar, the
		/// module's buttons and the menus.
		/// </summary>
		public void SetCurrentPanel(System.Windows.Forms.Panel panel)
		{
			if (panel == null)
			{
				return;
			}

			foreach (Control control in this.Controls)
			{
				if (IsLinkPanel(control))
				{
					((System.Windows.Forms.Panel)control).BorderStyle = BorderStyle.Fixed3D;
					control.BackColor = SystemColors.Control;
				}
			}
			panel.BorderStyle = BorderStyle.FixedSingle;
			panel.BackColor = SystemColors.Highlight;

			currentSelectedLinkPanel = panel;
			CurrentLinkPanel = panel;
			if (panel.Tag != null)
			{
				currentID = Convert.ToInt32(panel.Tag.ToString());
			}

			SetStatusBar();

			if (linksController != null)
			{
				linksController.CurrentLinkPanel = panel;
				linksController.EnableMenuItems();
			}
			if (currentModule != null)
			{
				currentModule.EnableEditButtons();
			}
		}
		#endregion

		#region Virtual methods
		public virtual void Load() { }
		public virtual void Reload() { }
		public virtual void Reload(bool clearDataTables) { }
		public virtual void Reload(int width, int height) { }
		public virtual void ApplyFilter(int id) { }
		public virtual void ApplyFilter(int id, bool showdeleted) { }
		public virtual void SetStatusBar() { }
		public virtual void SetHeaderInfo() { }

		public virtual bool Save()
		{
			return true;
		}

		public virtual bool Add(int categoryItemID, int embroideryDesignID)
		{
			return false;
		}

		public virtual bool Delete(int categoryItemID, int embroideryDesignID)
		{
			return false;
		}

		public virtual string GetDeleteMessage()
		{
			return "Are you sure you want to delete this link?";
		}

		public virtual void WriteTextColumn(string text, Font font, Rectangle rectangle, Brush foreBrush, StringFormat stringFormat, PrintPageEventArgs e)
		{
		}
		#endregion

		#region Helpers
		/// <summary>
		/// Shows the cursor over the parent and the text on the status bar.
		/// </summary>
		public void setCursor(Cursor cursor, string currentProcessText)
		{
			if (mdiParent != null)
			{
				mdiParent.Cursor = cursor;
			}
			this.Cursor = cursor;
			if (suiteStatusBar != null)
			{
				suiteStatusBar.UpdateCurrentProcessPanel(currentProcessText);
			}
		}

		public string GetDefaultFontName()
		{
			return (linksController != null) ? linksController.GetDefaultFontName() : "";
		}

		public decimal GetDefaultFontSize()
		{
			return (linksController != null) ? linksController.GetDefaultFontSize() : 0;
		}

		public Size GetImageSize()
		{
			return (linksController != null) ? linksController.GetImageSize() : new Size(64, 64);
		}
		#endregion

		#region Print
		/// <summary>
		/// Prints a page of the link panels: the header rows first, then the designs through a
		/// LinksPrintView kept for the whole print job.
		/// </summary>
		public void Print(object sender, PrintPageEventArgs e, PageSetupDialog pageSetupDialog, PrintPreviewDialog printPreviewDialog,
			PrintDialog printDialog, PrinterSettings printerSettings)
		{
			SetHeaderInfo();
			if (linksPrintView == null)
			{
				linksPrintView = new LinksPrintView(this, pageSetupDialog, printPreviewDialog, printDialog, printerSettings,
					pageHeaderRows, currentModule);
				linksPrintView.currentPage = 1;
			}

			linksPrintView.Print(sender, e);

			if (e.HasMorePages == false)
			{
				linksPrintView = null;
			}
		}
		#endregion
	}
}
