/*
 * Builds the suite's associations panel for this module and keeps it in step with the rest of the
 * manager. LoadAssociationsPanel creates the panel and docks it into the main window's child
 * control named "panelAssociations". The three partial hooks declared in the other part of
 * ModuleManager work on the availableAssociationsPanel field that LoadAssociationsPanel sets, and
 * each does nothing while that field is null.
 */
using System;
using System.Windows.Forms;

using QuanoLix.easySuite.Views.PanelView;
using QuanoLix.easySuite.Views.LinkView;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.ModuleController
{
    /// <summary>
    /// The module manager's part that reaches the suite's associations panel. It joins the build
    /// with the shell's top, which brings AvailableAssociationsPanelView.
    /// </summary>
    public partial class ModuleManager
    {
        /// <summary>
        /// Stays null until LoadAssociationsPanel runs, and every hook in this part checks for
        /// that.
        /// </summary>
        public AvailableAssociationsPanelView availableAssociationsPanel;

        /// <summary>
        /// Puts the suite's associations panel, showing this module's links, into the main
        /// window's associations panel.
        /// </summary>
        public bool LoadAssociationsPanel()
        {
            bool blnSuccess = false;

            if (this.parentToolBarPanel == null)
            {
                this.parentToolBarPanel = this.FindParentToolBarPanel(this.mdiParent);
            }

            this.availableAssociationsPanel = new AvailableAssociationsPanelView(this.suiteStatusBar, this.mdiParent, this.currentModule, this.parentToolBarPanel);

            // GetControlIndex returns 0 both for a miss and for a match at index 0, so the name
            // check on the next line is what rules out a miss.
            int panelAssociationsIndex = this.GetControlIndex("panelAssociations");
            if ((this.mdiParent != null) && (panelAssociationsIndex < this.mdiParent.Controls.Count) && (this.mdiParent.Controls[panelAssociationsIndex].Name == "panelAssociations"))
            {
                Control panelAssociations = this.mdiParent.Controls[panelAssociationsIndex];
                int toolBarHeight = (this.parentToolBarPanel != null) ? this.parentToolBarPanel.Height : 0;

                panelAssociations.Controls.Add(this.availableAssociationsPanel);
                this.availableAssociationsPanel.BringToFront();
                this.availableAssociationsPanel.LoadPanel(panelAssociations.Width, panelAssociations.Height, toolBarHeight);
                if (this.availableAssociationsPanel.currentLinkView != null)
                {
                    this.availableAssociationsPanel.currentLinkView.CurrentModuleID = this.currentModuleID;
                }
                if (this.currentModule != null)
                {
                    // Each successful call adds one more Resize subscription to the panel.
                    panelAssociations.Resize += new EventHandler(this.currentModule.panelAssociations_Resize);
                }
                blnSuccess = true;
            }

            return blnSuccess;
        }

        /// <summary>
        /// A panel whose width has fallen to zero or below is given 20 pixels, so it stays visible
        /// and can be dragged wider.
        /// </summary>
        partial void checkAssociationsPanel()
        {
            if (this.availableAssociationsPanel != null)
            {
                if (this.availableAssociationsPanel.Width <= 0)
                {
                    this.availableAssociationsPanel.Width = 20;
                }
            }
        }

        partial void enableAssociationsEditButtons()
        {
            if (this.availableAssociationsPanel != null)
            {
                this.availableAssociationsPanel.EnableEditButtons();
            }
        }

        partial void updateAssociationsPanel(int moduleItemID)
        {
            if (this.availableAssociationsPanel != null)
            {
                if (this.availableAssociationsPanel.currentLinkView != null)
                {
                    // The links view is filtered again only when the selected module item has
                    // changed. The panel takes focus either way.
                    if (this.availableAssociationsPanel.currentLinkView.currentModuleItemID != moduleItemID)
                    {
                        this.availableAssociationsPanel.currentLinkView.ApplyFilter(this.currentModuleID, moduleItemID);
                    }
                }
                this.availableAssociationsPanel.Focus();
            }
        }
    }
}
