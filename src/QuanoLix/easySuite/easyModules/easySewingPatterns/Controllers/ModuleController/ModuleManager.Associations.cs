/*
 * Implements the associations-panel hooks that the main ModuleManager part declares. They keep the
 * panel from a zero width, turn on its edit buttons, and refilter its link view for a module item.
 * Each hook does nothing while availableAssociationsPanel is null.
 */
using QuanoLix.easySuite.Views.PanelView;
using QuanoLix.easySuite.Views.LinkView;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.ModuleController
{
    /// <summary>
    /// The module manager's part that reaches the suite's associations panel. It joins the build
    /// with the shell's top, which brings AvailableAssociationsPanelView.
    /// </summary>
    public partial class ModuleManager
    {
        public AvailableAssociationsPanelView availableAssociationsPanel;

        partial void checkAssociationsPanel()
        {
            if (this.availableAssociationsPanel != null)
            {
                // A width of zero or less is reset to 20, the same rule CheckPanels applies to the
                // patterns panel.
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
                    // The filter is reapplied only when the link view shows another item. If it
                    // shows item 12 and 15 is asked for, it refilters. If 12 is asked for again,
                    // it keeps its filter but still takes the focus.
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
