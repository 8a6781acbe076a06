/*
 * Builds the suite's associations panel view for this module and keeps it sized to the main
 * window's associations host. LoadAssociationsPanel looks up the tool bar panel if it is still
 * unknown, creates the view, shares it with the ModuleManager, loads it at the host's size and
 * subscribes panelAssociations_Resize to the host's Resize event. From then on the handler shrinks
 * the view by the tool bar and status bar heights whenever the host changes size.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.Views.PanelView;

namespace QuanoLix.easySuite.easyModules.zalteRex
{
    /// <summary>
    /// The projects module's part that reaches the suite's associations panel
    /// (AvailableAssociationsPanelView, part of the shell's top). It joins the build with the
    /// shell's top, together with ModuleManager.Associations.cs.
    /// </summary>
    public partial class easyProject
    {
        /// <summary>
        /// Set to a new view by each LoadAssociationsPanel call and handed to the module manager
        /// too; the resize handler does nothing while it is null.
        /// </summary>
        public AvailableAssociationsPanelView availableAssociationsPanel;

        /// <summary>
        /// Takes the host's width and its height less the tool bar and the status bar: a 300x600
        /// host with a 28 pixel tool bar and a 22 pixel status bar gives a 300x550 view.
        /// </summary>
        public override void panelAssociations_Resize(object sender, EventArgs e)
        {
            if ((availableAssociationsPanel != null) && (mdiParent != null))
            {
                int intControlIndex = getControlIndex("panelAssociations");
                int toolBarHeight = (parentToolBarPanel != null) ? parentToolBarPanel.Height : 0;
                int statusBarHeight = (suiteStatusBar != null) ? suiteStatusBar.Height : 0;
                Size sizeNow = new Size(mdiParent.Controls[intControlIndex].Width, mdiParent.Controls[intControlIndex].Height - toolBarHeight - statusBarHeight);

                if (availableAssociationsPanel.Size != sizeNow)
                {
                    availableAssociationsPanel.Size = sizeNow;
                }
            }
        }

        /// <summary>
        /// Puts the suite's associations panel, showing this module's links, into the main
        /// window's associations panel.
        /// </summary>
        public override bool LoadAssociationsPanel()
        {
            bool blnSuccess = false;

            if (parentToolBarPanel == null && moduleManager != null)
            {
                parentToolBarPanel = moduleManager.FindParentToolBarPanel(mdiParent);
            }

            availableAssociationsPanel = new AvailableAssociationsPanelView(suiteStatusBar, mdiParent, this, parentToolBarPanel);
            if (moduleManager != null)
            {
                moduleManager.availableAssociationsPanel = availableAssociationsPanel;
            }

            int panelAssociationsIndex = getControlIndex("panelAssociations");
            if ((mdiParent != null) && (panelAssociationsIndex < mdiParent.Controls.Count))
            {
                Control panelAssociations = mdiParent.Controls[panelAssociationsIndex];
                int toolBarHeight = (parentToolBarPanel != null) ? parentToolBarPanel.Height : 0;

                availableAssociationsPanel.LoadPanel(panelAssociations.Width, panelAssociations.Height, toolBarHeight);
                if (availableAssociationsPanel.currentLinkView != null)
                {
                    availableAssociationsPanel.currentLinkView.CurrentModuleID = currentModuleID;
                }
                // Each successful call adds another subscription, so the handler runs once per
                // completed call.
                panelAssociations.Resize += new EventHandler(this.panelAssociations_Resize);
                blnSuccess = true;
            }

            return blnSuccess;
        }
    }
}
