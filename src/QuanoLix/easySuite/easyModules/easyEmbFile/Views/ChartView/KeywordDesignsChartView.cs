/*
 * Shows the designs linked to one keyword: an info panel that picks the keyword sits above a links
 * view of that keyword's designs. LoadChart builds the panel first, then the links view, then
 * hands the links view to the panel and filters it to the keyword ID held in currentID. SaveChart
 * saves the panel, then the links view, and only then copies each stored link change into any open
 * design form, so that form's keyword ticks match what was stored. Both the panel and the links
 * view are placed below a top offset given by getPanelTop.
 */
using System;
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.LinksView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.InfoPanelView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.ChartController;
using QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.ChartView
{
    /// <summary>
    /// The designs of one keyword: an info panel that picks the keyword above the
    /// thumbnails of its designs (Tools -> View Designs by Keyword).
    /// </summary>
    public class KeywordDesignsChartView : IChartView
    {
        private const string MODULENAME = "KeywordDesignsChartView.cs";

        public KeywordDesignsChartView(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent,
            easyModule currentmodule, Panel paneltoolbarpanel)
        {
            InitializeComponent();
            this.panelToolBarHeight = paneltoolbarheight;
            this.suiteStatusBar = suitestatusbar;
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
            this.panelToolBarPanel = paneltoolbarpanel;
            this.CurrentChartType = ChartTypes.KeywordDesignsChart;
            // The chart type ID is the enum's integer value, found by parsing its own name; the
            // designs controller is built with that ID.
            this.CurrentChartTypeID = (int)Enum.Parse(typeof(ChartTypes), ChartTypes.KeywordDesignsChart.ToString());
            this.chartController = new DesignsChartController(paneltoolbarheight, suitestatusbar, mdiparent,
                currentmodule, this.CurrentChartTypeID);
        }

        public override void Form_Load(object sender, EventArgs e)
        {
            try
            {
                this.AllowDrop = false;
                // The print name is the caption as it stands at load time, before LoadChart sets
                // the title.
                this.printDocument.DocumentName = this.Text;
                this.HScroll = true;
                this.VScroll = true;
                this.AutoScroll = true;
            }
            catch (Exception ex)
            {
                // Load errors are logged and swallowed, so the window still opens.
                errorLogger.LogError(MODULENAME, "Form_Load()", ex.Message, ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// Loads the info panel, then the links view filtered to the keyword (currentID); a
        /// chart opened without one shows the first keyword of the panel's list.
        /// </summary>
        public override bool LoadChart(int chartIndex)
        {
            bool success = false;

            this.currentChartIndex = chartIndex;
            this.currentFilePath = "";

            // Data, then the panel, then the links view; each step runs only after the one before
            // succeeds.
            success = setData(chartIndex);
            if (success)
            {
                success = setInfoPanelView();
                if (success)
                {
                    success = setLinksView(chartIndex);
                    if (success && currentInfoPanelView != null)
                    {
                        currentInfoPanelView.currentLinksView = currentLinksView;
                        // With no keyword given (currentID 0) and a non-empty list, the first item
                        // is selected and the panel's currentID is read back, so the filter below
                        // uses the ID the panel holds after that selection.
                        currentInfoPanelView.currentID = currentID;
                        if (currentID == 0 && currentInfoPanelView.comboBox != null && currentInfoPanelView.comboBox.Items.Count > 0)
                        {
                            currentInfoPanelView.comboBox.SelectedIndex = 0;
                            currentID = currentInfoPanelView.currentID;
                        }

                        this.currentChartTitle = currentInfoPanelView.labelChartTitle.Text;
                        this.Text = currentChartTitle;
                        currentInfoPanelView.Visible = true;
                        currentInfoPanelView.Refresh();

                        if (currentLinksView != null)
                        {
                            currentLinksView.Visible = true;
                            // The links view shows only the designs of the keyword in currentID.
                            currentLinksView.ApplyFilter(currentID);
                        }
                        currentInfoPanelView.SetStatusBar();
                    }
                }
            }

            if (success)
            {
                // A negative top is moved to 0 before the window is shown.
                if (this.Top < 0)
                {
                    this.Top = 0;
                }
                this.Visible = true;

                if (currentInfoPanelView != null && currentLinksView != null)
                {
                    // The panel gets the client width, the toolbar offset as its top and no left
                    // offset; the links view then starts at the panel's bottom edge.
                    currentInfoPanelView.ResizePanel(this.ClientSize.Width, getPanelTop(), 0);
                    currentLinksView.resizeLinksView(this.Width, this.Height, currentInfoPanelView.Top + currentInfoPanelView.Height);
                }
            }
            else
            {
                this.Close();
            }

            return success;
        }

        /// <summary>
        /// The panel is made before the links view, which it is handed once that exists.
        /// </summary>
        public override bool setInfoPanelView()
        {
            bool success = false;
            // The panel is given the embroidery design chart type ID, not this chart's own type
            // ID.
            int embroideryDesignChartTypeID = (int)Enum.Parse(typeof(ChartTypes), ChartTypes.EmbroideryDesignChart.ToString());

            // currentLinksView is still the previous view or null here; LoadChart hands the new
            // one to the panel after setLinksView.
            this.currentInfoPanelView = new KeywordDesignsInfoPanelView(suiteStatusBar, currentLinksView, currentModule, embroideryDesignChartTypeID, currentID, panelToolBarPanel);
            if (this.currentInfoPanelView != null)
            {
                this.currentInfoPanelView.mdiParent = this.mdiParent;
                this.currentInfoPanelView.InitializePanel(panelToolBarHeight);
                // This first sizing uses the full window width; LoadChart sizes the panel again
                // once the links view exists.
                this.currentInfoPanelView.ResizePanel(this.Width, getPanelTop());
                this.Controls.Add(currentInfoPanelView);
                success = true;
            }

            return success;
        }

        public override bool setLinksView(int chartIndex)
        {
            bool success = false;

            this.currentLinksView = new KeywordDesignsLinksView(suiteStatusBar, currentModule);
            if (this.currentLinksView != null)
            {
                if (currentInfoPanelView != null)
                {
                    // The parent ID is set before Load so the view is loaded for the keyword the
                    // panel holds.
                    this.currentLinksView.CurrentParentID = currentInfoPanelView.currentID;
                }
                this.currentLinksView.mdiParent = this.mdiParent;
                this.currentLinksView.Load();
                if (currentInfoPanelView != null)
                {
                    // This first top also adds the toolbar height; LoadChart moves the view to the
                    // panel's bottom edge afterwards.
                    this.currentLinksView.Top = currentInfoPanelView.Top + currentInfoPanelView.Height + panelToolBarHeight;
                }
                this.currentLinksView.Left = 0;
                this.Controls.Add(currentLinksView);
                success = true;
            }

            return success;
        }

        /// <summary>
        /// Saves the panel, then the designs added to or taken from the keyword on this chart; the
        /// dirty flags are cleared only when both succeed.
        /// </summary>
        public override bool SaveChart()
        {
            bool success = false;
            // The links added or taken away on this chart, read before the Save stores them.
            DataTable changedLinks = (currentLinksView != null) ? currentLinksView.linksController.currentDataTable.GetChanges() : null;

            if (currentInfoPanelView != null)
            {
                // The panel saves first; with no panel, or a failed panel save, the links view is
                // not saved and the dirty flags stay set.
                success = currentInfoPanelView.Save();
            }
            if (success && currentLinksView != null)
            {
                success = currentLinksView.Save();
            }
            if (success)
            {
                setAllDirtyFlag(false);
                // Open design forms are updated only after both saves succeed.
                tickStoredLinksInOpenForms(changedLinks);
            }

            return success;
        }

        /// <summary>
        /// Ticks the keyword of each link stored by this chart in the open form of its design,
        /// or unticks it where the link is stored deleted, as the form's Save would otherwise
        /// store the link again as the form shows it; the form's other ticks and its changed
        /// flag stay as they are.
        /// </summary>
        private void tickStoredLinksInOpenForms(DataTable changedLinks)
        {
            ModuleItemKeywords links = new ModuleItemKeywords();

            // Every MDI child is scanned, but only embroidery design charts are touched.
            foreach (Form child in mdiParent.MdiChildren)
            {
                IChartView chart = child as IChartView;
                if (changedLinks != null && chart != null && chart.CurrentChartType == ChartTypes.EmbroideryDesignChart)
                {
                    foreach (DataRow link in changedLinks.Rows)
                    {
                        // A link applies to a form whose currentID equals the link's module item
                        // ID; for example, a link from item 42 to keyword 7 affects only the form
                        // showing design 42.
                        if (Convert.ToInt32(link[links.FIELD_MODULEITEMKEYWORDMODULEITEMID]) == chart.currentForm.currentID)
                        {
                            Keywords keywords = new Keywords();
                            DataRow keyword = keywords.Find(Convert.ToInt32(link[links.FIELD_MODULEITEMKEYWORDKEYWORDID]));
                            CheckedListBox keywordsListBox = chart.currentForm.checkedListBoxEmbroideryDesignKeywords;
                            // The keyword is matched by its name as listed in the form; a name not
                            // in the list gives -1 and the form is left alone.
                            int index = keywordsListBox.Items.IndexOf(keyword[keywords.FIELD_KEYWORDNAME].ToString());
                            if (index >= 0)
                            {
                                // The dirty flag is read before the tick and written back to both
                                // the form and its controller afterwards, so ticking here leaves
                                // both flags as they were.
                                bool isDirty = chart.currentForm.IsDirty;
                                // The item is checked when the link is stored as live and
                                // unchecked when it is stored as deleted.
                                keywordsListBox.SetItemChecked(index, !Convert.ToBoolean(link[links.FIELD_MODULEITEMKEYWORDISDELETED]));
                                chart.currentForm.IsDirty = chart.currentForm.addEditFormController.IsDirty = isDirty;
                            }
                        }
                    }
                }
            }
        }

        private int getPanelTop()
        {
            // The toolbar panel's actual height is used when that panel exists; otherwise the
            // height passed to the constructor.
            return (panelToolBarPanel != null) ? panelToolBarPanel.Height : panelToolBarHeight;
        }
    }
}
