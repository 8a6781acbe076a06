/*
 * Shows the association links of the current module item as a stacked column of panels. An
 * AssociationsLinkController handles data access, saving, cursor, status bar, menu and undo work.
 * Load docks the view right, initializes the controller and calls Reload. Reload clears the
 * panels, drops both cached tables, rebuilds a panel for each non-deleted row of the controller's
 * data view, then calls SelectPanelByIndex(1). ApplyFilter sets the module and item IDs before
 * reloading, and AddLinkPanel appends a row, saves, adds a panel and records an undo entry.
 */
#region References

using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.Views.LinkView;
using QuanoLix.easySuite.Controllers.LinkController;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.ConfigDAO;

#endregion

namespace QuanoLix.easySuite.Views.LinkView
{
    public class AssociationsLinkView : ILinkView
    {
        private const string MODULENAME = "AssociationsLinkView.cs";

        #region Properties
        /// <summary>
        /// Returns an empty string when no panel is current or there is no controller; otherwise
        /// the controller's display form of the current panel's text.
        /// </summary>
        public string CurrentAssociationName
        {
            get
            {
                string retVal = "";
                if (CurrentLinkPanel != null)
                {
					if (linkController != null)
					{
						retVal = linkController.FormatStringForDisplay(CurrentLinkPanel.Text);
					}
                }

                return retVal;
            }
        }
        #endregion

        #region Constructor
        public AssociationsLinkView(SuiteStatusBar suitestatusbar, easyModule currentmodule) : base()
        {
            InitializeComponent();

            charCommaDelimiter = commaDelimiter.ToCharArray();

            currentModule = currentmodule;
            InitializeLinkView();
            InitializeToolTip();

            // The controller gets the same status bar and module as the view.
            linkController = new AssociationsLinkController(suitestatusbar, currentmodule);
        }
        #endregion

        #region Overriden Methods

        public override void Load()
        {
            this.Dock = DockStyle.Right;            

			if (linkController != null)
			{
	            linkController.InitializeVariables();
			}

            // Runs after InitializeVariables, so the reload sees the controller's initialized
            // state.
            Reload();
        }       

        public override void Reload()
        {
            if (linkController != null)
            {
                linkController.SetCursor(Cursors.WaitCursor, "Loading links ... ");
                linkController.ClearPanel(this);
            }

            // Both tables are cleared so LoadAssociations hands the controller a null
            // associationsDataTable before asking it for a fresh data view.
            this.dataTable = null;
            this.associationsDataTable = null;

            LoadAssociations();

			if (linkController != null)
			{
			    linkController.SetStatusBar();
			}

            // Runs only after every panel has been built.
            SelectPanelByIndex(1);

			if (linkController != null)
			{
			    linkController.SetCursor(Cursors.Default, "");
			}
        }

        public void LoadAssociations()
        {
            Associations associations = new Associations();

            if (linkController != null)
            {               
                // A module ID of 0 counts as unset, and falls back to the module passed to the
                // constructor.
                if (CurrentModuleID == 0)	
                {
                    if (currentModule != null)	
                        CurrentModuleID = currentModule.currentModuleID;
                }   

                linkController.associationsDataTable = associationsDataTable;
                // The IDs are written only when they differ from the controller's values.
                if (linkController.CurrentModuleID != CurrentModuleID)
                    linkController.CurrentModuleID = CurrentModuleID;
                if (linkController.CurrentModuleItemID != CurrentModuleItemID)
                    linkController.CurrentModuleItemID = CurrentModuleItemID;
                CurrentDataView = linkController.GetDataView();
            }

            int currentControlTop = 0;
            int VERTICAL_MARGIN = 2;
            int linkViewEdgeOffset = 32;



            foreach (DataRowView drv in CurrentDataView)
            {
                DataRow dr = drv.Row;

                // Rows flagged as deleted get no panel.
                bool associationIsDeleted = Convert.ToBoolean(dr[associations.FIELD_ASSOCIATIONISDELETED].ToString());
                if (associationIsDeleted == false)
                {
                    int associationID = Convert.ToInt32(dr[associations.FIELD_ASSOCIATIONID].ToString());
                    int associationModuleID = Convert.ToInt32(dr[associations.FIELD_ASSOCIATIONPARENTMODULEID].ToString());
                    int associationModuleItemID = Convert.ToInt32(dr[associations.FIELD_ASSOCIATIONPARENTMODULEITEMID].ToString());
                    int associationChildModuleID = Convert.ToInt32(dr[associations.FIELD_ASSOCIATIONCHILDMODULEID].ToString());
                    int associationChildModuleItemID = Convert.ToInt32(dr[associations.FIELD_ASSOCIATIONCHILDMODULEITEMID].ToString());

                    Panel linkPanel = CreatePanel(associationID,
                            associationModuleID,
                            associationModuleItemID,
                            associationChildModuleID,
                            associationChildModuleItemID);

                    if (linkPanel != null)
                    {
                        // Centres the panel horizontally, less a 32 pixel edge offset; a 300 wide
                        // view and a 200 wide panel give x = (300 - 200 - 32) / 2 = 34.
                        linkPanel.Location = new Point((this.Width - linkPanel.Width - linkViewEdgeOffset) / 2, currentControlTop);
                        this.Controls.Add(linkPanel);
                        linkPanel.BringToFront();
                        // The next panel starts 2 pixels below this one; a panel at top 0 with
                        // height 40 puts the next at 42.
                        currentControlTop = linkPanel.Top + linkPanel.Height + VERTICAL_MARGIN;

                        // Scrolling is rechecked after each panel, so the last panel's bottom
                        // decides whether it stays enabled.
                        if (this.Height < currentControlTop)
                        {
                            this.VerticalScroll.Enabled = true;
                        }
                        else
                        {
                            this.VerticalScroll.Enabled = false;
                        }
                    }
                }
            }
            // Runs once, after all panels are added, so final sizes use the full set.
            ResizeLinkPanels();

            associations = null;
        }

        public override void ResizeLinkView(int containerWidth, int containerHeight, int top)
        {
            // Undocking lets the explicit Location and Size below take effect.
            this.Dock = DockStyle.None;

            //Set Location
            Point newLocation = new Point(widthMargin, top);
            if (this.Location != newLocation)
                this.Location = newLocation;

            // Set Size
            Size newSize = new Size(
                            containerWidth - widthMargin * 2 - this.Left,
                            containerHeight - top - heightMargin * 2);
            // Left already equals widthMargin here; with widthMargin 10, heightMargin 10, top 20
            // and an 800 by 600 container, the size is 770 by 560.
            if (this.Size != newSize)
                this.Size = newSize;
							
            // Set Location And Size of the link panels
            ResizeLinkPanels();
        }

        public override void AddLinkPanel(int parentmoduleid, int parentmoduleitemid, int childmoduleid, int childmoduleitemid,
                string childname, string imagefilename, string embeddedimage)
        {
            Associations associations = new Associations();

            // New rows are allowed only for this add and are switched off again once the panel is
            // created.
            if (CurrentDataView != null)
                CurrentDataView.AllowNew = true;

            bool addSuccessfull = associations.Add(
                    dataTable,
                    parentmoduleid,
                    parentmoduleitemid,
                    childmoduleid,
                    childmoduleitemid);

            // The ID is read from the last row of dataTable and stays 0 when the table is null or
            // empty.
            int associationid = 0;
            if (dataTable != null)
            {
                if (dataTable.Rows.Count > 0)
                {
                    associationid = Convert.ToInt32(dataTable.Rows[dataTable.Rows.Count - 1][associations.FIELD_ASSOCIATIONID].ToString());
                }
            }

            if (linkController != null)
            {
                // Saves before the panel is created.
                linkController.Save();
            }

            // create panel
            Panel linkPanel = CreatePanel(associationid, parentmoduleid, parentmoduleitemid, childmoduleid, childmoduleitemid);
            this.Controls.Add(linkPanel);

            if (CurrentDataView != null)
                CurrentDataView.AllowNew = false;

            // The new panel must be current before the undo data is read, because that data
            // describes the selected link.
            SetCurrentPanel(linkPanel);

            if (linkController != null)
            {
                linkController.EnableMenuItems();

                // The same string serves as both the undo and the redo data for the add-row
                // action.
                string undoData = linkController.GetUndoMetaData() + linkController.GetUndoDataForSelectedLink();
                string undoRedoData = undoData;
                linkController.AddToUndoRedoList(undoRedo_ActionIndex_AddRow, undoData, undoRedoData);
            }

            associations = null;
        }

        public override void ApplyFilter(int moduleid, int moduleitemid)
        {
            // The new IDs reach the controller through LoadAssociations during the reload; a
            // module ID of 0 there falls back to the constructor's module.
            CurrentModuleID = moduleid;
            CurrentModuleItemID = moduleitemid;

            this.Reload();
        }
        #endregion
    }
}
