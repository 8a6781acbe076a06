using System;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.PanelController;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.Views.InfoPanelView;
using QuanoLix.easySuite.Views.LinkView;
using QuanoLix.easySuite.easyModules;

namespace QuanoLix.easySuite.Views.PanelView
{
    /// <summary>
    /// The shell's associations panel, which each module puts into the main window's right-hand
    /// panel: an info strip with the Add/Edit/Delete buttons over the link view, which shows the
    /// items linked to the current item of the module (the module sets it through
    /// currentLinkView.ApplyFilter when its current chart or row changes).
    /// </summary>
    public class AvailableAssociationsPanelView : Panel
    {
        #region Constants
        private const string MODULENAME = "AvailableAssociationsPanelView.cs";
        #endregion

        #region Instance Properties
        public IInfoPanelView currentInfoPanelView;
        public AssociationsLinkView currentLinkView;
        public IPanelController panelController;

        public SuiteStatusBar suiteStatusBar;
        public Panel parentToolBarPanel;
        public int parentToolBarPanelHeight;
        public easyModule currentModule;
        public Form mdiParent;

        public ErrorLogger errorLogger = new ErrorLogger();
        #endregion

        #region Instance Constructors
        public AvailableAssociationsPanelView(SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule, Panel parenttoolbarpanel)
        {
            InitializeComponent();

            this.suiteStatusBar = suitestatusbar;
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
            this.parentToolBarPanel = parenttoolbarpanel;
            if (parentToolBarPanel != null)
            {
                this.parentToolBarPanelHeight = parentToolBarPanel.Height;
            }
            this.panelController = new AvailableAssociationsPanelController(suitestatusbar, mdiparent, currentmodule, parenttoolbarpanel);
        }
        #endregion

        #region Windows Form Designer generated code
        public void InitializeComponent()
        {
            this.SuspendLayout();
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Name = "AvailableAssociationsPanel";
            this.Text = "Links";
            this.Resize += new System.EventHandler(this.Panel_Resize);
            this.ResumeLayout(false);
        }
        #endregion

        #region Instance Methods
        /// <summary>
        /// Places the panel at the given top in a host of the given size (it leaves room for the
        /// status bar, as the modules' resize handlers do) and builds the link view and the info
        /// strip over it.
        /// </summary>
        public bool LoadPanel(int width, int height, int top)
        {
            bool returnFlag = false;

            try
            {
                int statusBarHeight = (suiteStatusBar != null) ? suiteStatusBar.Height : 0;
                if (width <= 0)
                {
                    width = 25;
                }

                Location = new Point(0, top);
                Size = new Size(width, Math.Max(height - top - statusBarHeight, 0));

                returnFlag = setLinkView();
                if (returnFlag)
                {
                    returnFlag = setInfoPanelView();
                }

                Panel_Resize(this, EventArgs.Empty);
                EnableEditButtons();
            }
            catch (Exception exception)
            {
                errorLogger.LogError(MODULENAME, "LoadPanel()", exception.Message, exception.StackTrace, exception);
            }

            Visible = true;
            return returnFlag;
        }

        public bool setLinkView()
        {
            currentLinkView = new AssociationsLinkView(suiteStatusBar, currentModule);
            currentLinkView.mdiParent = mdiParent;
            Controls.Add(currentLinkView);
            currentLinkView.Load();
            return true;
        }

        public bool setInfoPanelView()
        {
            currentInfoPanelView = new AvailableAssociationsInfoPanelView(currentLinkView, suiteStatusBar, currentModule, mdiParent);
            currentInfoPanelView.InitializePanel(parentToolBarPanelHeight);
            Controls.Add(currentInfoPanelView);
            if (panelController != null)
            {
                panelController.currentInfoPanelView = currentInfoPanelView;
            }
            return true;
        }

        /// <summary>
        /// Enables the info strip's buttons for the item and the link now selected.
        /// </summary>
        public void EnableEditButtons()
        {
            if (panelController != null)
            {
                panelController.EnableEditButtons();
            }
        }

        /// <summary>
        /// Keeps the panel under the parent toolbar, at least 25 pixels wide, with the info strip
        /// across its top and the link view filling the rest.
        /// </summary>
        public void Panel_Resize(object sender, EventArgs e)
        {
            try
            {
                if (parentToolBarPanel != null)
                {
                    if (Top != parentToolBarPanel.Height)
                    {
                        Top = parentToolBarPanel.Height;
                    }
                }

                if (this.Width < 25)
                {
                    this.Width = 25;
                }

                int linkViewTop = 0;
                if (currentInfoPanelView != null)
                {
                    currentInfoPanelView.ResizePanel(Width, 0);
                    linkViewTop = currentInfoPanelView.Top + currentInfoPanelView.Height;
                }

                if (currentLinkView != null)
                {
                    currentLinkView.ResizeLinkView(Width, Height, linkViewTop);
                }
            }
            catch (Exception exception)
            {
                errorLogger.LogError(MODULENAME, "Panel_Resize()", exception.Message, exception.StackTrace, exception);
            }
        }
        #endregion
    }
}
