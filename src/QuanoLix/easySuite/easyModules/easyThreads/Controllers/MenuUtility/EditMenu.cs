/*
 * Drives the Edit menu and its toolbar buttons for the easyThreads module. It looks up menu items
 * and buttons that already exist, by caption or key, hooks their click events, and routes each
 * action either to the find box in the available-threads info panel or to the current chart's data
 * grid. Each menu click handler first refreshes the chart's MDI parent and acts only if
 * isMenuItemAvailable accepts the item. After acting, it asks the current module to recompute
 * which items are enabled. Copy and Cut keep selected grid rows in clipboardDataRows for Paste to
 * re-add; with no rows selected, the work falls back to EditMenuFunctions and the row clipboard is
 * emptied.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.easyModules.Controllers.MenuUtility;

using QuanoLix.easySuite.easyModules.easyThreads;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.UndoRedoManager;
using QuanoLix.easySuite.easyModules.easyThreads.Views;
using QuanoLix.easySuite.easyModules.easyThreads.Views.FindReplaceView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.InfoPanelView;
using QuanoLix.easySuite.Controllers.MenuUtility.MenuImageLib;


namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.MenuUtility
{
    /// <summary>
    /// Ties the Edit items and buttons found on the parent menu and toolbar to the open charts. It
    /// holds the looked-up controls, the row clipboard, and the helpers used for undo, text
    /// clipboard work and message boxes.
    /// </summary>
    public class EditMenu : IEditMenu
    {
        /// <summary>
        /// Image set built from the components container each time InitializeComponent runs, then
        /// filled by SetImages.
        /// </summary>
        public MenuImage _moduleMenuImages;

        

        /// <summary>
        /// Finds items, enables them and shows message boxes. InitializeHandler and msgBox rebuild
        /// it, each time from mdiParent and currentModule as they stand at that moment.
        /// </summary>
        public MenuUtility_Handler moduleHandler;
        /// <summary>
        /// Source of the current chart view, its data grid and the current module. Almost every
        /// action checks it for null before touching the chart.
        /// </summary>
        public OpenChartsManager openChartsManager;
        /// <summary>
        /// Fallback for Cut, Copy and Paste when no grid rows are selected. It receives this menu
        /// and a ToolsMenu built on the same parent menu, toolbar and charts manager.
        /// </summary>
        public EditMenuFunctions moduleEditMenuFunctions;
        /// <summary>
        /// Target of Undo and Redo, reached through the IUndoRedoHandler interface cast in the
        /// click handlers.
        /// </summary>
        public UndoRedoHandler moduleUndoRedoHandler;

        //for find view
        public FindReplaceForm findReplace;

        // module
        public easyModule currentModule;

        /// <summary>
        /// Constructor
        /// </summary>
        public EditMenu()
        {
            // The handler is created first, from mdiParent and currentModule as they are on a new
            // object. This constructor assigns no menu, toolbar or charts manager, so the
            // ToolsMenu and UndoRedoHandler below get whatever those fields already hold.
            InitializeHandler();
            moduleEditMenuFunctions = new EditMenuFunctions(this, new ToolsMenu(parentMenuItem, parentToolBar, openChartsManager), openChartsManager);
            moduleUndoRedoHandler = new UndoRedoHandler(openChartsManager);
            // Set to false so the first SetClickEvents call attaches the click hooks.
            methodsPreviouslyAppended = false;
        }

        public EditMenu(MenuItem parentMenuItem, ToolBar parenttoolbar, OpenChartsManager openchartsmanager)
        {
            // Runs before the fields below are assigned, so the handler is built from the
            // mdiParent and currentModule this object already holds, not from any argument.
            InitializeHandler();
            this.parentMenuItem = parentMenuItem;
            parentToolBar = parenttoolbar;
            openChartsManager = openchartsmanager;
            // Built after the parent menu, toolbar and charts manager are stored, so the ToolsMenu
            // and EditMenuFunctions work on the same instances as this menu.
            moduleEditMenuFunctions = new EditMenuFunctions(this, new ToolsMenu(this.parentMenuItem, parentToolBar, openChartsManager), openChartsManager);
            moduleUndoRedoHandler = new UndoRedoHandler(openChartsManager);
            methodsPreviouslyAppended = false;
        }

        /// <summary>
        /// Takes an existing UndoRedoHandler instead of creating one, so Undo and Redo act on the
        /// handler supplied by the caller.
        /// </summary>
        public EditMenu(MenuItem parentMenuItem, ToolBar parenttoolbar, OpenChartsManager openchartsmanager, UndoRedoHandler moduleundoredohandler)
        {
            this.parentMenuItem = parentMenuItem;
            parentToolBar = parenttoolbar;
            openChartsManager = openchartsmanager;
            moduleEditMenuFunctions = new EditMenuFunctions(this, new ToolsMenu(this.parentMenuItem, parentToolBar, openChartsManager), openChartsManager);
            moduleUndoRedoHandler = moduleundoredohandler;
            // Called only after the fields are stored, unlike in the two shorter constructors.
            InitializeHandler();
            methodsPreviouslyAppended = false;
        }

        public EditMenu(MenuItem parentMenuItem, ToolBar parenttoolbar, OpenChartsManager openchartsmanager, UndoRedoHandler moduleundoredohandler, Form mdiparent)
        {
            this.parentMenuItem = parentMenuItem;
            parentToolBar = parenttoolbar;
            openChartsManager = openchartsmanager;
            moduleEditMenuFunctions = new EditMenuFunctions(this, new ToolsMenu(this.parentMenuItem, parentToolBar, openChartsManager), openChartsManager);
            moduleUndoRedoHandler = moduleundoredohandler;
            // mdiParent is assigned before InitializeHandler, so this is the only constructor that
            // hands the handler an MDI parent taken from its arguments.
            mdiParent = mdiparent;
            InitializeHandler();
            methodsPreviouslyAppended = false;
        }
        #region Windows
        /// <summary>
        /// Binds the fields to controls that already exist. Menu items are found by caption, &amp;
        /// accelerator markers included, and toolbar buttons by key. Any field left null here is
        /// skipped by the checks in SetClickEvents.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(EditMenu));

            //menu items
            this.menuItemEditUndo = moduleHandler.FindMenuItem(this.parentMenuItem, "&Undo");
            this.menuItemEditRedo = moduleHandler.FindMenuItem(this.parentMenuItem, "&Redo");
            this.menuItemEditSeparator1 = moduleHandler.FindMenuItem(this.parentMenuItem, "-");
            this.menuItemEditCut = moduleHandler.FindMenuItem(this.parentMenuItem, "Cu&t");
            this.menuItemEditCopy = moduleHandler.FindMenuItem(this.parentMenuItem, "&Copy");
            this.menuItemEditPaste = moduleHandler.FindMenuItem(this.parentMenuItem, "&Paste");
            this.menuItemEditPasteSpecial = moduleHandler.FindMenuItem(this.parentMenuItem, "Paste Special...");
            this.menuItemEditSeparator2 = moduleHandler.FindMenuItem(this.parentMenuItem, "-");
            this.menuItemEditClear = moduleHandler.FindMenuItem(this.parentMenuItem, "Clear");
            this.menuItemEditSelectAll = moduleHandler.FindMenuItem(this.parentMenuItem, "Select &All");
            this.menuItemEditSeparator3 = moduleHandler.FindMenuItem(this.parentMenuItem, "-");
            this.menuItemEditFind = moduleHandler.FindMenuItem(this.parentMenuItem, "&Find...");
            this.menuItemEditReplace = moduleHandler.FindMenuItem(this.parentMenuItem, "R&eplace...");
            this.menuItemEditGoTo = moduleHandler.FindMenuItem(this.parentMenuItem, "&Go to...");


            //toolbar buttons
            this.toolBarButtonEditUndo = moduleHandler.FindToolBarButton(this.parentToolBar, "EditUndo");
            this.toolBarButtonEditRedo = moduleHandler.FindToolBarButton(this.parentToolBar, "EditRedo");
            this.toolBarButtonEditSeparator1 = moduleHandler.FindToolBarButton(this.parentToolBar, "-1");
            this.toolBarButtonEditCut = moduleHandler.FindToolBarButton(this.parentToolBar, "EditCut");
            this.toolBarButtonEditCopy = moduleHandler.FindToolBarButton(this.parentToolBar, "EditCopy");
            this.toolBarButtonEditPaste = moduleHandler.FindToolBarButton(this.parentToolBar, "EditPaste");
            this.toolBarButtonEditSeparator2 = moduleHandler.FindToolBarButton(this.parentToolBar, "-2");
            this.toolBarButtonEditFind = moduleHandler.FindToolBarButton(this.parentToolBar, "EditFind");

            _moduleMenuImages = new MenuImage(components);
            _moduleMenuImages.SetImages();
        }
        #endregion

        #region MenuUtilityGeneral

        /// <summary>
        /// Replaces moduleHandler with a new one built from the current mdiParent and
        /// currentModule. The constructors differ in whether those fields are set before this call.
        /// </summary>
        public override void InitializeHandler()
        {
            moduleHandler = new MenuUtility_Handler(mdiParent, currentModule);
        }
        /// <summary>
        /// InitializeComponent must run first so SetClickEvents has items to hook. menuItems ends
        /// as an empty array; the found items are hooked directly rather than listed there.
        /// </summary>
        public override void CreateMenuItems()
        {
            InitializeComponent();

            menuItems = new MenuItem[0];
            SetClickEvents();
            if (moduleHandler != null)
            {
                menuItems = moduleHandler.ClearNullsFromArray_MenuItems(menuItems);
            }
        }

        /// <summary>
        /// Sizes the toolbar to one column and one row through the handler, then routes its button
        /// clicks to toolBar_ButtonClick. toolBarButtons ends as an empty array.
        /// </summary>
        public override void CreateToolBarButtons()
        {
            toolBarButtons = new ToolBarButton[0];
            int numCols = 1;
            int numRows = 1;
            if (moduleHandler != null)
            {
                moduleHandler.SetToolBarSize(numCols, numRows, parentToolBar);
            }

            if (parentToolBar != null)
            {
                // The subscription is on the whole parent toolbar, so toolBar_ButtonClick sees
                // clicks on every button and filters them by Tag.
                parentToolBar.ButtonClick += toolBar_ButtonClick;
            }

            if (moduleHandler != null)
            {
                toolBarButtons = moduleHandler.ClearNullsFromArray_ToolBarButtons(toolBarButtons);
            }
        }

        /// <summary>
        /// No context menu entries are offered for this menu.
        /// </summary>
        public override void CreateContextMenuItems()
        {
            contextMenuItems = new MenuItem[0];
        }

        /// <summary>
        /// Attaches handlers only while methodsPreviouslyAppended is false, and only to items the
        /// lookup found, so an absent item causes no null dereference here.
        /// </summary>
        public override void SetClickEvents()
        {
            if (!methodsPreviouslyAppended)
            {
                if (menuItemEditUndo != null)
                {
                    menuItemEditUndo.Click += menuItemEditUndo_Click;
                }
                if (menuItemEditRedo != null)
                {
                    menuItemEditRedo.Click += menuItemEditRedo_Click;
                }
                if (menuItemEditCut != null)
                {
                    menuItemEditCut.Click += menuItemEditCut_Click;
                }
                if (menuItemEditCopy != null)
                {
                    menuItemEditCopy.Click += menuItemEditCopy_Click;
                }
                if (menuItemEditPaste != null)
                {
                    menuItemEditPaste.Click += menuItemEditPaste_Click;
                }
                if (menuItemEditPasteSpecial != null)
                {
                    menuItemEditPasteSpecial.Click += menuItemEditPasteSpecial_Click;
                }
                if (menuItemEditClear != null)
                {
                    menuItemEditClear.Click += menuItemEditClear_Click;
                }
                if (menuItemEditSelectAll != null)
                {
                    menuItemEditSelectAll.Click += menuItemEditSelectAll_Click;
                }
                if (menuItemEditFind != null)
                {
                    menuItemEditFind.Click += menuItemEditFind_Click;
                }
                if (menuItemEditReplace != null)
                {
                    menuItemEditReplace.Click += menuItemEditReplace_Click;
                }
                if (menuItemEditGoTo != null)
                {
                    menuItemEditGoTo.Click += menuItemEditGoTo_Click;
                }
            }
        }


        #region EventSubroutines
        /// <summary>
        /// Reached from the Undo menu item and, through toolBar_ButtonClick, from the EditUndo
        /// button with a fresh EventArgs.
        /// </summary>
        public override void menuItemEditUndo_Click(object sender, EventArgs e)
        {

            mdiParentRefresh();
            if (isMenuItemAvailable(menuItemEditUndo))
            {
                // The find box takes priority. When it has focus, the action applies to its text
                // and the chart rows are left alone; otherwise the chart's edits are undone.
                TextBox findTextBox = getFindTextBox();
                if (findTextBox != null && findTextBox.Focused)
                {
                    if (findTextBox.Focused)
                    {
                        // ok apparently there is no way to do an undo, or find out if one is available,
                        // but we want to still handle ctrl-z, so just fudge it up here and pass the ctrl-z in.
                        IInfoPanelView availableThreadsPanel = getAvailableThreadsPanel();
                        if (availableThreadsPanel != null)
                        {
                            // The Ctrl+Z combination goes to the panel's key-up handler with the
                            // find box as sender, as if the keys had been released in it.
                            KeyEventArgs keArgs = new KeyEventArgs(Keys.Control | Keys.Z);
                            availableThreadsPanel.FindBox_KeyUp(findTextBox, keArgs);
                        }
                    }
                }
                else
                {
                    if (openChartsManager != null)
                    {
                        // Undo needs a chart view to act on. With none open, the click only
                        // refreshes the menu state.
                        if (openChartsManager.currentChartView != null)
                        {
                            ((QuanoLix.easySuite.easyModules.Controllers.UndoRedoManager.IUndoRedoHandler)this.moduleUndoRedoHandler).Undo(sender, e);
                        }
                    }
                }
                moduleEnableMenuItems();
            }
        }

        /// <summary>
        /// Mirrors Undo with Ctrl+Y and Redo. Here the panel's key-up handler gets a new object as
        /// sender rather than the find box.
        /// </summary>
        public override void menuItemEditRedo_Click(object sender, EventArgs e)
        {
            mdiParentRefresh();
            if (isMenuItemAvailable(menuItemEditRedo))
            {
                TextBox findTextBox = getFindTextBox();
                if (findTextBox != null && findTextBox.Focused)
                {
                    if (findTextBox.Focused)
                    {
                        // ok apparently there is no way to do a redo, or find out if one is available,
                        // but we want to still handle ctrl-y, so just fudge it up here and pass the ctrl-y in.
                        IInfoPanelView availableThreadsPanel = getAvailableThreadsPanel();
                        if (availableThreadsPanel != null)
                        {
                            KeyEventArgs keArgs = new KeyEventArgs(Keys.Control | Keys.Y);
                            availableThreadsPanel.FindBox_KeyUp(new object(), keArgs);
                        }
                    }
                }
                else
                {
                    if (openChartsManager != null)
                    {
                        if (openChartsManager.currentChartView != null)
                        {
                            ((QuanoLix.easySuite.easyModules.Controllers.UndoRedoManager.IUndoRedoHandler)this.moduleUndoRedoHandler).Redo(sender, e);
                        }
                    }
                }
                moduleEnableMenuItems();
            }
        }

        /// <summary>
        /// Cut acts only when the find box can be located. If the panel or box is absent, the click
        /// only re-enables items and leaves the chart untouched.
        /// </summary>
        public override void menuItemEditCut_Click(object sender, EventArgs e)
        {
            mdiParentRefresh();
            if (isMenuItemAvailable(menuItemEditCut))
            {
                TextBox findTextBox = getFindTextBox();
                if (findTextBox != null)
                {
                    // A focused find box takes the cut through the TextBox clipboard methods;
                    // otherwise the chart grid is used.
                    if (findTextBox.Focused)
                    {
                        findTextBox.Cut();
                    }
                    else
                    {
                        if (openChartsManager != null)
                        {
                            if (openChartsManager.currentChartView != null)
                            {
                                if (openChartsManager.currentChartView.currentDatagridView != null)
                                {
                                    // The selected index list is refreshed first, so the count and
                                    // the deletes below both work from the current selection.
                                    openChartsManager.currentChartView.currentDatagridView.SetCurrentSelectedRows();
                                    int numSelectedRows = openChartsManager.currentChartView.currentDatagridView.getNumberOfSelectedRows();
                                    // With rows selected, the cut runs in two steps: copy into
                                    // clipboardDataRows, then delete. With none selected,
                                    // EditMenuFunctions does the cut and the row clipboard is
                                    // emptied, so a later Paste does not re-add older rows.
                                    if (numSelectedRows > 0)
                                    {
                                        // Goes through the full Copy click handler, so the rows
                                        // are captured only if the Copy item also passes
                                        // isMenuItemAvailable. That handler also refreshes and
                                        // re-enables items before the delete below.
                                        menuItemEditCopy_Click(sender, e);
                                        
                                        // The rows go as Tools > Delete Row takes them: the highest
                                        // first, each highlighted alone.
                                        openChartsManager.currentChartView.currentDatagridView.DeleteSelectedRows();
                                    }
                                    else
                                    {
                                        if (moduleEditMenuFunctions != null)
                                        {
                                            moduleEditMenuFunctions.Cut(sender, e);
                                        }

                                        this.ClearClipboardDataRows();
                                    }
                                }
                            }
                        }
                    }
                }

                moduleEnableMenuItems();
            }
        }

        /// <summary>
        /// Uses the same routing as Cut: find box text when it has focus, else the selected grid
        /// rows, else EditMenuFunctions. Like Cut, it does nothing unless the find box is found.
        /// </summary>
        public override void menuItemEditCopy_Click(object sender, EventArgs e)
        {
            mdiParentRefresh();
            if (isMenuItemAvailable(menuItemEditCopy))
            {
                TextBox findTextBox = getFindTextBox();
                if (findTextBox != null)
                {
                    if (findTextBox.Focused)
                    {
                        findTextBox.Copy();
                    }
                    else
                    {
                        if (openChartsManager != null)
                        {
                            if (openChartsManager.currentChartView != null)
                            {
                                if (openChartsManager.currentChartView.currentDatagridView != null)
                                {
                                    openChartsManager.currentChartView.currentDatagridView.SetCurrentSelectedRows();
                                    int numSelectedRows = openChartsManager.currentChartView.currentDatagridView.getNumberOfSelectedRows();
                                    int i = 0;

                                    if (numSelectedRows > 0)
                                    {
                                        // The array is sized from the count and filled in the
                                        // order of currentSelectedRowIndexes. For indexes {5, 2},
                                        // slot 0 holds the row at view position 5 and slot 1 the
                                        // row at position 2.
                                        this.clipboardDataRows = new DataRow[numSelectedRows];

                                        foreach (int j in openChartsManager.currentChartView.currentDatagridView.currentSelectedRowIndexes)
                                        {
                                            // Indexes are positions in CurrentDataView, so the
                                            // stored row is the one shown at that position under
                                            // the view's current sort and filter.
                                            this.clipboardDataRows[i] = openChartsManager.currentChartView.currentDatagridView.CurrentDataView[j].Row;
                                            // Set inside the loop, so the flag turns false only
                                            // once at least one row has been stored.
                                            this.isClipboardDataRowsEmpty = false;
                                            ++i;
                                        }
                                    }
                                    else
                                    {
                                        if (moduleEditMenuFunctions != null)
                                        {
                                            moduleEditMenuFunctions.Copy(sender, e);
                                        }

                                        // Clearing after the fallback stops Paste from preferring
                                        // older grid rows over what EditMenuFunctions just copied.
                                        this.ClearClipboardDataRows();
                                    }
                                }
                            }
                        }
                    }
                }
                moduleEnableMenuItems();
            }
        }

        /// <summary>
        /// Prefers stored grid rows and falls back to EditMenuFunctions.Paste only when none are
        /// held. Like Cut and Copy, it acts only when the find box is found.
        /// </summary>
        public override void menuItemEditPaste_Click(object sender, EventArgs e)
        {
            mdiParentRefresh();
            if (isMenuItemAvailable(menuItemEditPaste))
            {
                TextBox findTextBox = getFindTextBox();
                if (findTextBox != null)
                {
                    if (findTextBox.Focused)
                    {
                        findTextBox.Paste();
                    }
                    else
                    {
                        if (openChartsManager != null)
                        {
                            if (openChartsManager.currentChartView != null)
                            {
                                if (!isClipboardDataRowsEmpty)
                                {
                                    // Rows are added one by one in clipboard order. The clipboard
                                    // is kept afterwards, so pasting twice adds the same rows
                                    // twice.
                                    foreach(DataRow dr in this.clipboardDataRows)
                                    {
                                        // Checked for each row; the rows are added only while the
                                        // chart has a data grid view.
                                        if (openChartsManager.currentChartView.currentDatagridView != null)
                                        {
                                            openChartsManager.currentChartView.currentDatagridView.AddRow(dr);
                                        }
                                    }
                                }
                                else
                                {
                                    if (moduleEditMenuFunctions != null)
                                    {
                                        moduleEditMenuFunctions.Paste(sender, e);
                                    }
                                }
                            }
                        }
                    }
                }

                moduleEnableMenuItems();
            }
        }

        public override void menuItemEditPasteSpecial_Click(object sender, EventArgs e)
        {
            mdiParentRefresh();
            if (isMenuItemAvailable(menuItemEditPasteSpecial))
            {
                if (openChartsManager.currentChartView != null)
                {
                }
                moduleEnableMenuItems();
            }
        }

        public override void menuItemEditClear_Click(object sender, EventArgs e)
        {
            mdiParentRefresh();
            if (isMenuItemAvailable(menuItemEditClear))
            {
                if (openChartsManager != null)
                {
                    if (openChartsManager.currentChartView != null)
                    {
                        string message = "Are you sure you want to clear all rows?";
                        // Clearing every row needs confirmation. Any answer other than Yes leaves
                        // the grid unchanged.
                        DialogResult confirmType = msgBox(message, "", MessageBoxButtons.YesNo);

                        if (confirmType == DialogResult.Yes)
                        {
                            if (openChartsManager.currentChartView.currentDatagridView != null)
                            {
                                openChartsManager.currentChartView.currentDatagridView.ClearRows();
                            }
                        }
                    }
                }
                moduleEnableMenuItems();
            }
        }

        public override void menuItemEditSelectAll_Click(object sender, EventArgs e)
        {
            mdiParentRefresh();
            if (isMenuItemAvailable(menuItemEditSelectAll))
            {
                if (openChartsManager != null)
                {
                    if (openChartsManager.currentChartView != null)
                    {
                        if (openChartsManager.currentChartView.currentDatagridView != null)
                        {
                            if (openChartsManager.currentChartView.currentDatagridView.CurrentDataView != null)
                            {
                                // Selects every position in the current data view with one call
                                // each. With a Count of 3, this calls Select(0), Select(1) and
                                // Select(2).
                                for (int i = 0; i < openChartsManager.currentChartView.currentDatagridView.CurrentDataView.Count; i++)
                                {
                                    openChartsManager.currentChartView.currentDatagridView.Select(i);
                                }
                            }
                        }
                    }
                }

                moduleEnableMenuItems();
            }
        }

        /// <summary>
        /// Opens a modeless FindReplaceForm in Find mode when a chart view is open, and otherwise
        /// shows a message. Its re-enable call runs only when openChartsManager is set.
        /// </summary>
        public override void menuItemEditFind_Click(object sender, EventArgs e)
        {
            mdiParentRefresh();
            if (isMenuItemAvailable(menuItemEditFind))
            {
                if (openChartsManager != null)
                {
                    if (openChartsManager.currentChartView != null)
                    {

                        if (findReplace == null)
                        {
                            findReplace = new FindReplaceForm(openChartsManager, mdiParent, currentModule);
                            findReplace.CurrentMode = FindReplaceForm.Mode.Find;
                            findReplace.Show();
                            findReplace.Focus();
                            findReplace.BringToFront();
                            // Cleared right after Show, so this method keeps no reference to the
                            // window it has just opened.
                            findReplace = null;
                        }
                        else
                        {
                            findReplace.Focus();
                            findReplace.BringToFront();
                        }
                    }
                    else
                    {
                        string message = "You must have a chart opened to use Find.";
                        string caption = "Find";
                        msgBox(message, caption, MessageBoxButtons.OK);
                    }
                    moduleEnableMenuItems();
                }
            }
        }

        /// <summary>
        /// Runs modally: ShowDialog blocks until the form closes, and the using block then disposes
        /// it. Replace is allowed with a chart view open or when the current module reports
        /// IsPanelOptionsClick.
        /// </summary>
        public override void menuItemEditReplace_Click(object sender, EventArgs e)
        {
            mdiParentRefresh();
            if (isMenuItemAvailable(menuItemEditReplace))
            {
                if (openChartsManager != null)
                {
                    // With no current module nothing happens, not even the re-enable call at the
                    // end.
                    if (openChartsManager.currentModule != null)
                    {
                        if (openChartsManager.currentModule.IsPanelOptionsClick() || openChartsManager.currentChartView != null)
                        {
                            using (findReplace = new FindReplaceForm(openChartsManager, mdiParent, currentModule))
                            {
                                findReplace.CurrentMode = FindReplaceForm.Mode.Replace;
                                findReplace.ShowDialog();
                            }
                        }
                        else
                        {
                            string message = "You must have a chart opened to use Replace.";
                            string caption = "Replace";
                            msgBox(message, caption, MessageBoxButtons.OK);
                        }

                        moduleEnableMenuItems();
                    }
                }
            }
        }

        public override void menuItemEditGoTo_Click(object sender, EventArgs e)
        {
            mdiParentRefresh();
            if (isMenuItemAvailable(menuItemEditGoTo))
            {
                moduleEnableMenuItems();
            }
        }

        /// <summary>
        /// Maps a button's Tag to the matching menu handler. Tags with no case, such as the
        /// separator keys, are ignored. The menu handlers check isMenuItemAvailable on the menu
        /// items, so a button acts only when its menu counterpart is enabled and visible.
        /// </summary>
        public override void toolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            if (e != null)
            {
                if (e.Button != null)
                {
                    if (e.Button.Tag != null)
                    {
                        switch (e.Button.Tag.ToString())
                        {
                            case "EditUndo":
                                menuItemEditUndo_Click(sender, new EventArgs());
                                break;
                            case "EditRedo":
                                menuItemEditRedo_Click(sender, new EventArgs());
                                break;
                            case "EditCut":
                                menuItemEditCut_Click(sender, new EventArgs());
                                break;
                            case "EditCopy":
                                menuItemEditCopy_Click(sender, new EventArgs());
                                break;
                            case "EditPaste":
                                menuItemEditPaste_Click(sender, new EventArgs());
                                break;
                            case "EditFind":
                                menuItemEditFind_Click(sender, new EventArgs());
                                break;
                        }
                    }
                }
            }
        }
        #endregion
        #endregion

        #region Toolbar Helper Subroutines
        /// <summary>
        /// Applies one flag to each menu item and reuses the same flags for the six toolbar
        /// buttons. Toolbar separators are not toggled, and Paste Special, Clear, Select All,
        /// Replace and Go To have no button. Nothing changes while moduleHandler is null.
        /// </summary>
        public override void EnableMenuItems(bool enableEditUndo, bool enableEditRedo, bool enableEditSeparator1, bool enableEditCut, bool enableEditCopy, bool enableEditPaste, bool enableEditPasteSpecial, bool enableEditSeparator2, bool enableEditClear, bool enableEditSelectAll, bool enableEditSeparator3, bool enableEditFind, bool enableEditReplace, bool enableEditGoTo)
        {
            if (moduleHandler != null)
            {
                moduleHandler.EnableMenuItem(menuItemEditUndo, enableEditUndo);
                moduleHandler.EnableMenuItem(menuItemEditRedo, enableEditRedo);
                moduleHandler.EnableMenuItem(menuItemEditSeparator1, enableEditSeparator1);
                moduleHandler.EnableMenuItem(menuItemEditCut, enableEditCut);
                moduleHandler.EnableMenuItem(menuItemEditCopy, enableEditCopy);
                moduleHandler.EnableMenuItem(menuItemEditPaste, enableEditPaste);
                moduleHandler.EnableMenuItem(menuItemEditPasteSpecial, enableEditPasteSpecial);
                moduleHandler.EnableMenuItem(menuItemEditSeparator2, enableEditSeparator2);
                moduleHandler.EnableMenuItem(menuItemEditClear, enableEditClear);
                moduleHandler.EnableMenuItem(menuItemEditSelectAll, enableEditSelectAll);
                moduleHandler.EnableMenuItem(menuItemEditSeparator3, enableEditSeparator3);
                moduleHandler.EnableMenuItem(menuItemEditFind, enableEditFind);
                moduleHandler.EnableMenuItem(menuItemEditReplace, enableEditReplace);
                moduleHandler.EnableMenuItem(menuItemEditGoTo, enableEditGoTo);

                moduleHandler.EnableToolbarButton(toolBarButtonEditUndo, enableEditUndo);
                moduleHandler.EnableToolbarButton(toolBarButtonEditRedo, enableEditRedo);
                moduleHandler.EnableToolbarButton(toolBarButtonEditCut, enableEditCut);
                moduleHandler.EnableToolbarButton(toolBarButtonEditCopy, enableEditCopy);
                moduleHandler.EnableToolbarButton(toolBarButtonEditPaste, enableEditPaste);
                moduleHandler.EnableToolbarButton(toolBarButtonEditFind, enableEditFind);
            }
        }
        /// <summary>
        /// Finds the available-threads panel inside the MDI parent's panelOptions. The panel is
        /// fetched by the index getControlIndex returns, then each child named IPanel is searched
        /// for a control whose runtime type has the full name below. Returns null when the manager,
        /// module or MDI parent is missing or nothing matches.
        /// </summary>
        private IInfoPanelView getAvailableThreadsPanel()
        {
            IInfoPanelView ipview = null;
            if (openChartsManager != null)
            {
                if (openChartsManager.currentModule != null)
                {
                    if (openChartsManager.currentModule.mdiParent != null)
                    {
                        int index = openChartsManager.currentModule.getControlIndex("panelOptions");
                        // The control at this index must be a Panel, or the cast throws
                        // InvalidCastException.
                        System.Windows.Forms.Panel panelOptions = (System.Windows.Forms.Panel)openChartsManager.currentModule.mdiParent.Controls[index];

                        foreach (System.Windows.Forms.Control c in panelOptions.Controls)
                        {
                            if (c.Name == "IPanel")
                            {
                                foreach (System.Windows.Forms.Control inner in c.Controls)
                                {
                                    if (inner.GetType().FullName == "QuanoLix.easySuite.easyModules.easyThreads.Views.InfoPanelView.AvailableThreadsInfoPanelView")
                                    {
                                        ipview = (IInfoPanelView)inner;
                                        // The break leaves only the inner loop while the outer
                                        // loop goes on. If several IPanel children hold such a
                                        // view, the last one found is returned.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return ipview;
        }

        /// <summary>
        /// Searches the panel's direct children for panelFilteringObjects and, inside it, for a
        /// control named findBox. Returns the first match, or null when the panel or box is absent.
        /// Undo, Redo, Cut, Copy and Paste use this to choose between the find box and the chart.
        /// </summary>
        private TextBox getFindTextBox()
        {
            TextBox top = null;
            IInfoPanelView availableThreads = getAvailableThreadsPanel();
            if (availableThreads != null)
            {
                foreach (Control c in ((Control)availableThreads).Controls)
                {
                    // Once a box has been found, the next child ends the scan, so the first
                    // panelFilteringObjects holding a findBox wins.
                    if (top == null)
                    {
                        if (c.Name == "panelFilteringObjects")
                        {
                            foreach (Control inner in c.Controls)
                            {
                                if (inner.Name == "findBox")
                                {
                                    // A control named findBox must be a TextBox, or this cast
                                    // throws.
                                    top = (TextBox)inner;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            }
            return top;
        }

        /// <summary>
        /// Shows a message through moduleHandler, passing mdiParent, and creates the handler first
        /// if it is null. Returns the user's choice, which Clear compares with Yes.
        /// </summary>
        private DialogResult msgBox(string message, string caption, MessageBoxButtons messageBoxButtons)
        {
            if (moduleHandler == null)
            { // should not be the case, but just fix it anyway.
                moduleHandler = new MenuUtility_Handler(mdiParent, currentModule);
            }
            DialogResult result = moduleHandler.MsgBox(mdiParent, message, caption, messageBoxButtons);

            return result;
        }

        /// <summary>
        /// Refreshes the MDI parent form of the current chart view, when one exists, before each
        /// menu action.
        /// </summary>
        private void mdiParentRefresh()
        {
            if (openChartsManager != null)
            {
                if (openChartsManager.currentChartView != null)
                {
                    if (openChartsManager.currentChartView.mdiParent != null)
                    {
                        openChartsManager.currentChartView.mdiParent.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// Asks the current module to recompute which items are enabled; silently skipped when no
        /// manager or module is set.
        /// </summary>
        private void moduleEnableMenuItems()
        {
            if (openChartsManager != null)
            {
                if (openChartsManager.currentModule != null)
                {
                    openChartsManager.currentModule.EnableMenuItems();
                }
            }
        }
        /// <summary>
        /// An item counts as available only if it exists, is enabled and visible, and mdiParent's
        /// Tag parses to easyThreadsModuleID. For example, Tag "12" with easyThreadsModuleID 12
        /// gives true. A null or empty Tag gives false, and a Tag that is not an integer makes
        /// Convert.ToInt32 throw FormatException.
        /// </summary>
        private bool isMenuItemAvailable(MenuItem menuItem)
        {
            bool available = false;
            if (menuItem != null)
            {
                if (menuItem.Enabled && menuItem.Visible)
                {
                    if (mdiParent != null)
                    {
                        if (mdiParent.Tag != null && mdiParent.Tag.ToString() != "")
                        {
                            if (System.Convert.ToInt32(mdiParent.Tag.ToString()) == easyThreadsModuleID)
                            {
                                available = true;
                            }
                        }
                    }
                }
            }
            return available;
        }
        #endregion
    }
}
