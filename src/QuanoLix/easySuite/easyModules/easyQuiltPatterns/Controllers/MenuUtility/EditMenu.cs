/*
 * Connects an Edit menu and toolbar that already exist under a parent menu item and toolbar to the
 * quilt-patterns charts held by an OpenChartsManager. Construction stores the parent controls and
 * manager, then CreateMenuItems looks up the items by their text and attaches click handlers, and
 * CreateToolBarButtons routes toolbar clicks to those same handlers by button tag. Each handler
 * refreshes the chart's MDI parent, checks that the item is usable and that the MDI parent's tag
 * matches this module, and acts on whatever has focus. Focus can be the info panel's find box, the
 * current chart's grid, the add/edit form's three text boxes, or otherwise EditMenuFunctions. Cut,
 * Copy and Paste share clipboardDataRows and isClipboardDataRowsEmpty between calls, and every
 * handler ends by having the current module update its menu items.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using QuanoLix.easySuite;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.Controllers;
using QuanoLix.easySuite.easyModules.Controllers.MenuUtility;
using QuanoLix.easySuite.Controllers.MenuUtility.MenuImageLib;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Controllers.UndoRedoManager;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.FindReplaceView;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.InfoPanelView;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.AddEditFormView;
using IUndoRedoHandler = QuanoLix.easySuite.easyModules.Controllers.UndoRedoManager.IUndoRedoHandler;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.Controllers.MenuUtility
{
    public class EditMenu : IEditMenu
    {
        /// <summary>
        /// Created in InitializeComponent on the components container, so each CreateMenuItems call
        /// replaces it with a new MenuImage.
        /// </summary>
        public MenuImage _moduleMenuImages;
        /// <summary>
        /// Finds, sizes and enables the menu items and toolbar buttons. Each public use checks it
        /// for null first.
        /// </summary>
        public MenuUtility_Handler moduleHandler;
        /// <summary>
        /// Copied from the manager in the constructors, and passed to the handler and to every
        /// FindReplaceForm this class opens.
        /// </summary>
        public easyModule currentModule;
        /// <summary>
        /// Supplies the current chart, grid, form and module to every handler. When it is null,
        /// most handlers do nothing except refresh the menus.
        /// </summary>
        public OpenChartsManager openChartsManager;
        /// <summary>
        /// Fallback for Cut, Copy and Paste when no grid data row control is current.
        /// SetCurrentControl on it decides whether a grid row is the target.
        /// </summary>
        public EditMenuFunctions moduleEditMenuFunctions;
        /// <summary>
        /// Undo and Redo are called on this through the IUndoRedoHandler interface alias declared
        /// above the namespace.
        /// </summary>
        public UndoRedoHandler moduleUndoRedoHandler;
        /// <summary>
        /// Holds the most recent Find or Replace form, so that the next Replace can carry over its
        /// search and replace lists.
        /// </summary>
        public FindReplaceForm findReplace;

        #region EditMenu
        /// <summary>
        /// Builds the handler and helpers from the values the fields hold at this point, since none
        /// are assigned before these calls.
        /// </summary>
        public EditMenu()
        {
            InitializeHandler();
            moduleEditMenuFunctions = new EditMenuFunctions(this, new ToolsMenu(parentMenuItem, parentToolBar, openChartsManager), openChartsManager);
            moduleUndoRedoHandler = new UndoRedoHandler(openChartsManager);
            methodsPreviouslyAppended = false;
        }

        /// <summary>
        /// Stores the parent menu, toolbar and manager. When the manager is null, the edit
        /// functions and undo/redo handler are not created and stay null.
        /// </summary>
        public EditMenu(MenuItem parentMenuItem, ToolBar parenttoolbar, OpenChartsManager openchartsmanager)
        {
            // The handler is created here, before currentModule is read from the manager below, so
            // it gets the value currentModule holds at this moment.
            InitializeHandler();
            this.parentMenuItem = parentMenuItem;
            this.parentToolBar = parenttoolbar;
            this.openChartsManager = openchartsmanager;

            if (this.openChartsManager != null)
            {
                this.currentModule = openChartsManager.currentModule;
                moduleEditMenuFunctions = new EditMenuFunctions(this, new ToolsMenu(this.parentMenuItem, parentToolBar, openChartsManager), openChartsManager);
                moduleUndoRedoHandler = new UndoRedoHandler(openChartsManager);
            }
            // SetClickEvents attaches click handlers only while this flag is false.
            methodsPreviouslyAppended = false;
        }

        /// <summary>
        /// Takes an existing undo/redo handler instead of creating one. The edit functions are
        /// always created, even with a null manager.
        /// </summary>
        public EditMenu(MenuItem parentMenuItem, ToolBar parenttoolbar, OpenChartsManager openchartsmanager, UndoRedoHandler moduleundoredohandler)
        {
            this.parentMenuItem = parentMenuItem;
            this.parentToolBar = parenttoolbar;
            this.openChartsManager = openchartsmanager;
            this.moduleEditMenuFunctions = new EditMenuFunctions(this, new ToolsMenu(this.parentMenuItem, parentToolBar, openChartsManager), openChartsManager);
            this.moduleUndoRedoHandler = moduleundoredohandler;

            if (this.openChartsManager != null)
            {
                this.currentModule = openChartsManager.currentModule;
            }
            // Runs after currentModule has been read from the manager, so the handler is built for
            // that module.
            InitializeHandler();
            methodsPreviouslyAppended = false;
        }

        /// <summary>
        /// Same as the previous constructor, but also keeps the MDI parent form. Availability
        /// checks, message boxes and the find/replace forms all use that form.
        /// </summary>
        public EditMenu(MenuItem parentMenuItem, ToolBar parenttoolbar, OpenChartsManager openchartsmanager, UndoRedoHandler moduleundoredohandler, Form mdiparent)
        {
            this.parentMenuItem = parentMenuItem;
            this.parentToolBar = parenttoolbar;
            this.openChartsManager = openchartsmanager;
            this.moduleEditMenuFunctions = new EditMenuFunctions(this, new ToolsMenu(this.parentMenuItem, parentToolBar, openChartsManager), openChartsManager);
            this.moduleUndoRedoHandler = moduleundoredohandler;
            // isMenuItemAvailable returns false while mdiParent is null, so every handler needs
            // this constructor or mdiParent set by other means.
            this.mdiParent = mdiparent;

            if (this.openChartsManager != null)
            {
                this.currentModule = openChartsManager.currentModule;
            }
            // Placed after currentModule is assigned, for the same reason as in the previous
            // constructor.
            InitializeHandler();
            methodsPreviouslyAppended = false;
        }

        /// <summary>
        /// This method initializes the all the menu items and the toolbar buttons.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(EditMenu));

            if (moduleHandler != null)
            {
                this.menuItemEditUndo = moduleHandler.FindMenuItem(parentMenuItem, "&Undo");
                this.menuItemEditRedo = moduleHandler.FindMenuItem(parentMenuItem, "&Redo");
                this.menuItemEditSeparator1 = moduleHandler.FindMenuItem(parentMenuItem, "-");
                this.menuItemEditCut = moduleHandler.FindMenuItem(parentMenuItem, "Cu&t");
                this.menuItemEditCopy = moduleHandler.FindMenuItem(parentMenuItem, "&Copy");
                this.menuItemEditPaste = moduleHandler.FindMenuItem(parentMenuItem, "&Paste");
                this.menuItemEditPasteSpecial = moduleHandler.FindMenuItem(parentMenuItem, "Paste Special...");
                this.menuItemEditSeparator2 = moduleHandler.FindMenuItem(parentMenuItem, "-");
                this.menuItemEditClear = moduleHandler.FindMenuItem(parentMenuItem, "Clear");
                this.menuItemEditSelectAll = moduleHandler.FindMenuItem(parentMenuItem, "Select &All");
                this.menuItemEditSeparator3 = moduleHandler.FindMenuItem(parentMenuItem, "-");                
                this.menuItemEditFind = moduleHandler.FindMenuItem(parentMenuItem, "&Find...");
                this.menuItemEditReplace = moduleHandler.FindMenuItem(parentMenuItem, "R&eplace...");
                this.menuItemEditGoTo = moduleHandler.FindMenuItem(parentMenuItem, "&Go to...");

                this.toolBarButtonEditUndo = moduleHandler.FindToolBarButton(parentToolBar, "EditUndo");
                this.toolBarButtonEditRedo = moduleHandler.FindToolBarButton(parentToolBar, "EditRedo");
                this.toolBarButtonEditSeparator1 = moduleHandler.FindToolBarButton(parentToolBar, "-1");
                this.toolBarButtonEditCut = moduleHandler.FindToolBarButton(parentToolBar, "EditCut");
                this.toolBarButtonEditCopy = moduleHandler.FindToolBarButton(parentToolBar, "EditCopy");
                this.toolBarButtonEditPaste = moduleHandler.FindToolBarButton(parentToolBar, "EditPaste");
                this.toolBarButtonEditSeparator2 = moduleHandler.FindToolBarButton(parentToolBar, "-2");
                this.toolBarButtonEditFind = moduleHandler.FindToolBarButton(parentToolBar, "EditFind");
            }

            _moduleMenuImages = new MenuImage(components);
            this._moduleMenuImages.SetImages();
        }

        /// <summary>
        /// Initializes the menu handler.
        /// </summary>
        public override void InitializeHandler()
        {
            // Replaces any earlier handler. It uses currentModule as it stands at the call, so
            // calling it before currentModule is set gives a handler with that unset value.
            moduleHandler = new MenuUtility_Handler(currentModule);
        }

        /// <summary>
        /// Looks up the existing menu items and sets their click events.
        /// </summary>
        public override void CreateMenuItems()
        {
            // Must run before SetClickEvents, because that method wires only the item fields this
            // lookup fills. An item not found stays null and gets no handler.
            InitializeComponent();
            // Left empty because this menu reuses existing items found by text instead of adding
            // new ones.
            this.menuItems = new MenuItem[]
		        {
		        };

            //set the events of the all the menu items
            SetClickEvents();
        }

        /// <summary>
        /// Adds no buttons of its own. It only sizes the parent toolbar through the handler and
        /// subscribes to its button clicks.
        /// </summary>
        public override void CreateToolBarButtons()
        {
            this.toolBarButtons = new ToolBarButton[]
		        {
		        };

            int buttonHeight, buttonWidth;
            // Both sizes are set to 1 by the chained assignment before being passed to
            // SetToolBarSize.
            buttonHeight = buttonWidth = 1;

            if (moduleHandler != null)
            {
                moduleHandler.SetToolBarSize(buttonHeight, buttonWidth, this.parentToolBar);
            }

            if (this.parentToolBar != null)
            {
                // Each call adds one more subscription. Calling it twice on the same toolbar would
                // run toolBar_ButtonClick twice per click.
                this.parentToolBar.ButtonClick += new ToolBarButtonClickEventHandler(toolBar_ButtonClick);
            }

        }

        /// <summary>
        /// Creates the context mmenu items.
        /// </summary>
        public override void CreateContextMenuItems()
        {
            // This menu contributes no context menu items.
            this.contextMenuItems = new MenuItem[]
		        {
		        };
        }

        /// <summary>
        /// Sets the click events of all the menuItems.
        /// </summary>
        public override void SetClickEvents()
        {
            // Guards against wiring the same handlers twice. A second subscription would run each
            // command twice per click.
            if (!methodsPreviouslyAppended)
            {
                // Eleven items are wired here. The three separators get no handler.
                if (menuItemEditUndo != null)
                {
                    this.menuItemEditUndo.Click += new System.EventHandler(this.menuItemEditUndo_Click);
                }

                if (menuItemEditRedo != null)
                {
                    this.menuItemEditRedo.Click += new System.EventHandler(this.menuItemEditRedo_Click);
                }

                if (menuItemEditCut != null)
                {
                    this.menuItemEditCut.Click += new System.EventHandler(this.menuItemEditCut_Click);
                }

                if (menuItemEditCopy != null)
                {
                    this.menuItemEditCopy.Click += new System.EventHandler(this.menuItemEditCopy_Click);
                }

                if (menuItemEditPaste != null)
                {
                    this.menuItemEditPaste.Click += new System.EventHandler(this.menuItemEditPaste_Click);
                }

                if (menuItemEditPasteSpecial != null)
                {
                    this.menuItemEditPasteSpecial.Click += new System.EventHandler(this.menuItemEditPasteSpecial_Click);
                }

                if (menuItemEditClear != null)
                {
                    this.menuItemEditClear.Click += new System.EventHandler(this.menuItemEditClear_Click);
                }

                if (menuItemEditSelectAll != null)
                {
                    this.menuItemEditSelectAll.Click += new System.EventHandler(this.menuItemEditSelectAll_Click);
                }

                if (menuItemEditFind != null)
                {
                    this.menuItemEditFind.Click += new System.EventHandler(this.menuItemEditFind_Click);
                }

                if (menuItemEditReplace != null)
                {
                    this.menuItemEditReplace.Click += new System.EventHandler(this.menuItemEditReplace_Click);
                }

                if (menuItemEditGoTo != null)
                {
                    this.menuItemEditGoTo.Click += new System.EventHandler(this.menuItemEditGoTo_Click);
                }
            }
        }

        #endregion

        #region Edit Menu
        /// <summary>
        /// When the find box has focus, undo goes to the info panel as a Ctrl+Z key-up with the
        /// find box as sender. Otherwise it goes to the undo/redo handler, but only while a chart
        /// is open.
        /// </summary>
        public override void menuItemEditUndo_Click(object sender, EventArgs e)
        {
            mdiParentRefresh();
            if (isMenuItemAvailable(menuItemEditUndo))
            {
                TextBox findTextBox = getFindTextBox();

                // This check alone picks the branch. The inner Focused test repeats it and is
                // always true when reached.
                if (findTextBox != null && findTextBox.Focused == true)
                {
                    if (findTextBox.Focused == true)
                    {
                        IInfoPanelView availableQuiltPatternsPanel = getAvailableQuiltPatternsPanel();

                        if (availableQuiltPatternsPanel != null)
                        {
                            // Keys.Z combined with Keys.Control builds the key data the panel's
                            // FindBox_KeyUp receives, as if the user had pressed Ctrl+Z.
                            KeyEventArgs keyEventArgs = new KeyEventArgs(Keys.Z | Keys.Control);
                            availableQuiltPatternsPanel.FindBox_KeyUp(findTextBox, keyEventArgs);
                        }
                    }
                }
                else if (openChartsManager != null)
                {
                    if (openChartsManager.currentChart != null)
                    {
                        if (moduleUndoRedoHandler != null)
                        {
                            ((IUndoRedoHandler)moduleUndoRedoHandler).Undo(sender, e);
                        }
                    }
                }
                moduleEnableMenuItems();
            }
        }

        /// <summary>
        /// Works like Undo with Ctrl+Y. Here the key-up is sent with a new plain object as sender,
        /// and the undo/redo handler is called without checking for an open chart.
        /// </summary>
        public override void menuItemEditRedo_Click(object sender, EventArgs e)
        {
            mdiParentRefresh();
            if (isMenuItemAvailable(menuItemEditRedo))
            {
                TextBox findTextBox = getFindTextBox();

                if (findTextBox != null && findTextBox.Focused == true)
                {
                    if (findTextBox.Focused == true)
                    {
                        IInfoPanelView availableQuiltPatternsPanel = getAvailableQuiltPatternsPanel();

                        if (availableQuiltPatternsPanel != null)
                        {
                            KeyEventArgs keyEventArgs = new KeyEventArgs(Keys.Y | Keys.Control);
                            availableQuiltPatternsPanel.FindBox_KeyUp(new Object(), keyEventArgs);
                        }
                    }
                }
                else if (moduleUndoRedoHandler != null)
                {
                    ((IUndoRedoHandler)moduleUndoRedoHandler).Redo(sender, e);
                }
                // Runs only when the item was available, so menu state is not touched when the
                // availability check fails.
                moduleEnableMenuItems();
            }
        }

        /// <summary>
        /// Uses the check without the Enabled/Visible test, so a cut is attempted even while the
        /// menu item is disabled or hidden, provided the MDI parent's tag matches this module.
        /// </summary>
        public override void menuItemEditCut_Click(object sender, EventArgs e)
        {
            mdiParentRefresh();
            if (isMenuItemAvailable(menuItemEditCut, false))
            {
                TextBox findTextBox = getFindTextBox();

                // Text in the find box takes priority over every chart target.
                if (findTextBox != null && findTextBox.Focused == true)
                {
                    findTextBox.Cut();
                }
                else if (openChartsManager != null)
                {
                    if (openChartsManager.currentChart != null)
                    {
                        if (openChartsManager.currentChart != null)
                        {
                            if (openChartsManager.currentChart.currentGrid != null)
                            {
                                if (moduleEditMenuFunctions != null)
                                {
                                    // Must run before currentControl_DataRow is read. It decides
                                    // whether the grid's data row control is the target or the
                                    // text cut of EditMenuFunctions should be used.
                                    moduleEditMenuFunctions.SetCurrentControl();

                                    if (moduleEditMenuFunctions.currentControl_DataRow != null)
                                    {
                                        IDatagridView currentDataGrid = openChartsManager.currentChart.currentGrid;
                                        currentDataGrid.SetCurrentSelectedRows();

                                        int numberOfSelectedRows = currentDataGrid.getNumberOfSelectedRows();

                                        // With no selected rows nothing is cut or deleted,
                                        // although menu state is still refreshed below.
                                        if (numberOfSelectedRows > 0)
                                        {
                                            // Runs the whole Copy handler first, so the selected
                                            // rows are in clipboardDataRows before they are
                                            // deleted. The Copy handler also refreshes menu state
                                            // on its own.
                                            menuItemEditCopy_Click(sender, e);

                                            // The rows go one at a time, the highest first, each
                                            // highlighted alone. This branch runs only when at
                                            // least one row is selected.
                                            currentDataGrid.DeleteSelectedRows();
                                        }
                                    }
                                    else
                                    {
                                        // A grid is open but its data row control is not current,
                                        // so the cut goes to the edit functions.
                                        moduleEditMenuFunctions.Cut(sender, e);
                                    }
                                }
                            }
                            else if (openChartsManager.currentChart.currentForm != null)
                            {
                                IAddEditFormView addEditForm = openChartsManager.currentChart.currentForm;

                                // The cut is done only when all three text boxes exist. It goes to
                                // whichever one has focus, and does nothing if none has focus.
                                if (addEditForm.textBoxName != null && addEditForm.textBoxUrl != null && addEditForm.textBoxDescription != null)
                                {
                                    if (addEditForm.textBoxName.Focused == true)
                                    {
                                        addEditForm.textBoxName.Cut();
                                    }
                                    else if (addEditForm.textBoxUrl.Focused == true)
                                    {
                                        addEditForm.textBoxUrl.Cut();
                                    }
                                    else if (addEditForm.textBoxDescription.Focused == true)
                                    {
                                        addEditForm.textBoxDescription.Cut();
                                    }
                                }
                            }
                            else if (moduleEditMenuFunctions != null)
                            {
                                // No grid and no add/edit form is open in the chart, so the edit
                                // functions handle the cut.
                                moduleEditMenuFunctions.Cut(sender, e);
                            }
                        }
                    }
               }

                // The module's EnableMenuItems is called here and again through
                // moduleEnableMenuItems just after.
                if (openChartsManager != null)
                {
                    if (openChartsManager.currentModule != null)
                    {
                        openChartsManager.currentModule.EnableMenuItems();
                    }
                }
                moduleEnableMenuItems();
             }
        }

        /// <summary>
        /// Copies text from the find box or a focused form text box, or stores the selected grid
        /// rows in clipboardDataRows for a later Paste. Other cases go to EditMenuFunctions.
        /// </summary>
        public override void menuItemEditCopy_Click(object sender, EventArgs e)
        {
            mdiParentRefresh();
            // Skips the Enabled/Visible test, as Cut does, so Cut can call this handler whatever
            // state the Copy item is in.
            if (isMenuItemAvailable(menuItemEditCopy, false))
            {
                TextBox findTextBox = getFindTextBox();

                // Every branch is inside this check. When the find box is not found, nothing is
                // copied from the grid, the form or the edit functions.
                if (findTextBox != null)
                {
                    if (findTextBox.Focused == true)
                    {
                        findTextBox.Copy();
                    }
                    else if (openChartsManager != null)
                    {
                        if (openChartsManager.currentChart != null)
                        {
                            if (openChartsManager.currentChart.currentGrid != null)
                            {
                                if (openChartsManager.currentChart.currentGrid != null)
                                {
                                    if (moduleEditMenuFunctions != null)
                                    {
                                        moduleEditMenuFunctions.SetCurrentControl();

                                        // A non-null data row control means whole rows are copied.
                                        // Otherwise the copy goes to the edit functions.
                                        if (moduleEditMenuFunctions.currentControl_DataRow != null)
                                        {
                                            IDatagridView currentDataGrid = openChartsManager.currentChart.currentGrid;
                                            currentDataGrid.SetCurrentSelectedRows();

                                            int numberOfSelectedRows = currentDataGrid.getNumberOfSelectedRows();
                                            int clipboardRowCounter = 0;

                                            if (numberOfSelectedRows > 0)
                                            {
                                                // Replaces any earlier clipboard contents with an
                                                // array sized to the selection.
                                                clipboardDataRows = new DataRow[numberOfSelectedRows];
                                                foreach (int selectedRowIndex in currentDataGrid.currentSelectedRowIndexes)
                                                {
                                                    if (currentDataGrid.CurrentDataView != null)
                                                    {
                                                        // Indexes are positions in the grid's DataView, not
                                                        // in its table. DataRowView.Row gives the table's
                                                        // own DataRow, so the clipboard holds the live rows.
                                                        // For example, with view positions 2, 5 and 7
                                                        // selected, slots 0, 1 and 2 hold the rows shown at
                                                        // those positions.
                                                        clipboardDataRows[clipboardRowCounter] = currentDataGrid.CurrentDataView[selectedRowIndex].Row;
                                                    }
                                                    // Set once per selected row, so the clipboard counts
                                                    // as filled as soon as one row is stored.
                                                    isClipboardDataRowsEmpty = false;
                                                    clipboardRowCounter++;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (moduleEditMenuFunctions != null)
                                            {
                                                moduleEditMenuFunctions.Copy(sender, e);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    if (moduleEditMenuFunctions != null)
                                    {
                                        moduleEditMenuFunctions.Copy(sender, e);
                                    }
                                }
                            }
                            else if (openChartsManager.currentChart.currentForm != null)
                            {
                                // Unlike Cut, the form text boxes are not checked for null here
                                // before Focused is read.
                                IAddEditFormView addEditForm = openChartsManager.currentChart.currentForm;
                            
                                if (addEditForm.textBoxName.Focused == true)
                                {
                                    addEditForm.textBoxName.Copy();
                                }
                                else if (addEditForm.textBoxUrl.Focused == true)
                                {
                                    addEditForm.textBoxUrl.Copy();
                                }
                                else if (addEditForm.textBoxDescription.Focused == true)
                                {
                                    addEditForm.textBoxDescription.Copy();
                                }
                            }
                            else
                            {
                                if (moduleEditMenuFunctions != null)
                                {
                                    moduleEditMenuFunctions.Copy(sender, e);
                                }
                            }                           
                          }
                    }
               }
                if (openChartsManager != null)
                {
                    if (openChartsManager.currentModule != null)
                    {
                        openChartsManager.currentModule.EnableMenuItems();
                    }
                }
                moduleEnableMenuItems();
            }
        }

        /// <summary>
        /// Paste goes to the find box when it has focus. Otherwise, when rows are on the clipboard,
        /// they are restored or added into the current grid. Only when the clipboard is empty does
        /// it fall to the form's focused text box or to EditMenuFunctions.
        /// </summary>
        public override void menuItemEditPaste_Click(object sender, EventArgs e)
        {
            mdiParentRefresh();
            if (isMenuItemAvailable(menuItemEditPaste, false))
            {
                TextBox findTextBox = getFindTextBox();

                // As in Copy, nothing is pasted anywhere unless the find box is found.
                if (findTextBox != null)
                {
                    if (findTextBox.Focused == true)
                    {
                        findTextBox.Paste();
                    }
                    else if (openChartsManager != null)
                    {
                        if (openChartsManager.currentChart != null)
                        {
                            // Clipboard rows take priority over the add/edit form, so a form text
                            // box gets no paste while rows are waiting.
                            if (isClipboardDataRowsEmpty == false)
                            {
                                // The filter below tests only whether the row's table has a column
                                // named like the current grid's deleted-flag column, not whether
                                // it is the same table. Convert.ToBoolean on the flag's text
                                // accepts only "True" or "False", ignoring case, and throws
                                // FormatException on any other text.
                                foreach (DataRow clipboardDataRow in clipboardDataRows)
                                {
                                    // Rows cut or copied from another table are not pasted.
                                    if (openChartsManager.currentChart.currentGrid != null && clipboardDataRow.Table.Columns.Contains(openChartsManager.currentChart.currentGrid.COLUMNNAME_ISDELETED))
                                    {
                                        // The deleted flag is read as text and converted to a
                                        // boolean. A cut row is still in the grid's table, flagged
                                        // deleted: clearing the flag puts it back, to be saved. A
                                        // row copied is added anew.
                                        if ((Convert.ToBoolean(clipboardDataRow[openChartsManager.currentChart.currentGrid.COLUMNNAME_ISDELETED].ToString()))==true)
                                        {
                                            // The row object is the one Copy took from the grid's
                                            // view, so changing the flag restores it in place.
                                            clipboardDataRow[openChartsManager.currentChart.currentGrid.COLUMNNAME_ISDELETED] = false;
                                            // Marks the grid as changed so the restored row is
                                            // treated as unsaved.
                                            openChartsManager.currentChart.currentGrid.IsDirty = true;
                                        }
                                        else
                                        {
                                            // A row whose flag is already false was copied, not
                                            // cut, so it is passed to AddRow as a new row.
                                            openChartsManager.currentChart.currentGrid.AddRow(clipboardDataRow);
                                        }
                                    }
                                }
                                // Clearing the clipboard means each cut or copy pastes once. A
                                // second Paste with, say, 3 rows copied finds it empty and falls
                                // to the form or edit-function branches.
                                clipboardDataRows = null;
                                isClipboardDataRowsEmpty = true;

                                if (moduleEditMenuFunctions != null)
                                {
                                    // Resets the edit functions' current controls after a grid
                                    // paste, so the next command's SetCurrentControl starts fresh.
                                    moduleEditMenuFunctions.clearCurrentControls();
                                }
                            }
                            else if (openChartsManager.currentChart.currentForm != null)
                            {
                                IAddEditFormView addEditForm = openChartsManager.currentChart.currentForm;
                                
                                    if (addEditForm.textBoxName.Focused == true)
                                    {
                                        addEditForm.textBoxName.Paste();
                                    }
                                    else if (addEditForm.textBoxUrl.Focused == true)
                                    {
                                        addEditForm.textBoxUrl.Paste();
                                    }
                                    else if (addEditForm.textBoxDescription.Focused == true)
                                    {
                                        addEditForm.textBoxDescription.Paste();
                                    }
                              
                                }
                            else
                            {
                                // No clipboard rows and no add/edit form, so the edit functions
                                // handle the paste.
                                if (moduleEditMenuFunctions != null)
                                {
                                    moduleEditMenuFunctions.Paste(sender, e);
                                }
                            }
                        }
                    }
                }
                if (openChartsManager != null)
                {
                    if (openChartsManager.currentModule != null)
                    {
                        openChartsManager.currentModule.EnableMenuItems();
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
                if (openChartsManager.currentChart != null)
                {
                }
                moduleEnableMenuItems();
            }
        }

        /// <summary>
        /// Asks for confirmation and, on Yes, clears every row of the current chart's grid. Without
        /// a grid, nothing is cleared even after Yes.
        /// </summary>
        public override void menuItemEditClear_Click(object sender, EventArgs e)
        {
            mdiParentRefresh();
            if (isMenuItemAvailable(menuItemEditClear))
            {
                if (openChartsManager != null)
                {
                    if (openChartsManager.currentChart != null)
                    {
                        string message = "Are you sure you want to clear all rows?";
                        QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormFunctions commonFunctions = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormFunctions();
                        // Passes a null owner and an empty caption, and offers only Yes and No.
                        // Any answer other than Yes leaves the rows untouched.
                        DialogResult messageBoxResult = commonFunctions.MsgBox(null, message, "", MessageBoxButtons.YesNo);
                        commonFunctions = null;

                        if (messageBoxResult == DialogResult.Yes)
                        {
                            if (openChartsManager.currentChart.currentGrid != null)
                            {
                                 openChartsManager.currentChart.currentGrid.ClearRows();                               
                            }
                        }                        
                    }
                }
                moduleEnableMenuItems();
            }
        }

        /// <summary>
        /// Selects every row of the current grid by position in its DataView.
        /// </summary>
        public override void menuItemEditSelectAll_Click(object sender, EventArgs e)
        {
            mdiParentRefresh();
            if (isMenuItemAvailable(menuItemEditSelectAll))
            {
                if (openChartsManager != null)
                {
                    if (openChartsManager.currentChart != null)
                    {
                        if (openChartsManager.currentChart.currentGrid != null)
                        {
                            if (openChartsManager.currentChart.currentGrid.CurrentDataView != null)
                            {
                                // Loops over view positions 0 to Count-1. For example, a view of 4
                                // rows calls DataGrid.Select with 0, 1, 2 and 3. The grid must
                                // actually be a WinForms DataGrid, since the call goes through an
                                // as-cast.
                                for (int ctr = 0; ctr < openChartsManager.currentChart.currentGrid.CurrentDataView.Count; ctr++)
                                {
                                    (openChartsManager.currentChart.currentGrid as DataGrid).Select(ctr);
                                }
                            }
                        }
                    }
                }
                moduleEnableMenuItems();
            }
        }

        /// <summary>
        /// Opens a new modeless Find form for the open chart, or shows a message when no chart is
        /// open. A null manager does neither.
        /// </summary>
        public override void menuItemEditFind_Click(object sender, EventArgs e)
        {
            mdiParentRefresh();
            if (isMenuItemAvailable(menuItemEditFind))
            {
                if (openChartsManager != null)
                {
                    if (openChartsManager.currentChart != null)
                    {
                        // The new form replaces findReplace, so a later Replace reads its search
                        // and replace lists from this form.
                        findReplace = new FindReplaceForm(openChartsManager, mdiParent, currentModule);

                        findReplace.CurrentMode = FindReplaceForm.Mode.FindMode;
                        // Show rather than ShowDialog, so this handler returns at once and the
                        // menu state is updated while the form stays open.
                        findReplace.Show();
                        findReplace.Focus();
                        findReplace.BringToFront();
                    }
                    else
                    {
                        string message = "You must have a chart opened to use Find.";
                        string caption = "Find";
                        // Goes through msgBox, so the message box is owned by mdiParent.
                        msgBox(message, caption, MessageBoxButtons.OK);
                    }
                }
                moduleEnableMenuItems();
            }
        }

        /// <summary>
        /// Opens a modal Replace form for the open chart. It carries over the search and replace
        /// lists of the previous Find or Replace form, when that form's search list is not empty.
        /// </summary>
        public override void menuItemEditReplace_Click(object sender, EventArgs e)
        {
            mdiParentRefresh();
            if (isMenuItemAvailable(menuItemEditReplace))
            {
                if (openChartsManager != null)
                {
                    if (openChartsManager.currentModule != null)
                    {
                        bool isPanelOptionsClick = openChartsManager.currentModule.IsPanelOptionsClick();

                        if (openChartsManager.currentChart != null)
                        {
                            if (isPanelOptionsClick == true || openChartsManager.currentChart != null)
                            {
                                string[] currentSearchTexts = new string[0];
                                string[] currentReplaceTexts = new string[0];

                                // Read before findReplace is overwritten below, since the new form
                                // would otherwise replace the only reference to the old lists.
                                if (findReplace != null)
                                {
                                    if (findReplace.findReplaceFormController != null)
                                    {
                                        currentSearchTexts = findReplace.findReplaceFormController.currentSearchTextList;
                                        currentReplaceTexts = findReplace.findReplaceFormController.currentReplaceTextList;
                                        // Dropped only when its controller exists. The using
                                        // statement below overwrites the field in either case.
                                        findReplace = null;
                                    }
                                }

                                // The using statement disposes the form once ShowDialog returns.
                                // The field still refers to it afterwards, so the next Replace
                                // reads its lists from this disposed form.
                                using (findReplace = new FindReplaceForm(openChartsManager, mdiParent, currentModule))
                                {
                                    findReplace.CurrentMode = FindReplaceForm.Mode.ReplaceMode;

                                    // Both lists are copied only when there is at least one search
                                    // text. The replace list is copied as it is, even if null or
                                    // of another length.
                                    if (currentSearchTexts != null && currentSearchTexts.Length > 0)
                                    {
                                        if (findReplace.findReplaceFormController != null)
                                        {
                                            findReplace.findReplaceFormController.currentSearchTextList = currentSearchTexts;
                                            findReplace.findReplaceFormController.currentReplaceTextList = currentReplaceTexts;
                                        }
                                    }
                                    // Modal, so the form is disposed and the menu state is updated
                                    // only after the user closes it.
                                    findReplace.ShowDialog();
                                }
                            }
                            else
                            {
                                string message = "You must have a chart opened to use Replace.";
                                string caption = "Replace";
                                msgBox(message, caption, MessageBoxButtons.OK);
                            }
                        }
                    }
                }
                moduleEnableMenuItems();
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
        #endregion

        /// <summary>
        /// Maps the tag of the clicked button to the matching Edit handler. The six tags are the
        /// same strings InitializeComponent looks buttons up by, and any other tag, including those
        /// of buttons from other menus on the same toolbar, is ignored.
        /// </summary>
        public override void toolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            if (e != null)
            {
                if (e.Button != null)
                {
                    if (e.Button.Tag != null)
                    {
                        // The handlers get the toolbar as sender and a new EventArgs. Undo, Redo
                        // and Find still require their menu items to be enabled and visible, while
                        // Cut, Copy and Paste do not.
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

        /// <summary>
        /// Sets the state of all 14 Edit menu items from the 14 flags in order. The six toolbar
        /// buttons reuse their menu item's flag, and toolbar separators are left as they are.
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

                // Toolbar buttons follow the same flag as their menu item, so a button and its
                // item always match.
                moduleHandler.EnableToolbarButton(toolBarButtonEditUndo, enableEditUndo);
                moduleHandler.EnableToolbarButton(toolBarButtonEditRedo, enableEditRedo);
                moduleHandler.EnableToolbarButton(toolBarButtonEditCut, enableEditCut);
                moduleHandler.EnableToolbarButton(toolBarButtonEditCopy, enableEditCopy);
                moduleHandler.EnableToolbarButton(toolBarButtonEditPaste, enableEditPaste);
                moduleHandler.EnableToolbarButton(toolBarButtonEditFind, enableEditFind);
            }
        }

        #region private methods
        /// <summary>
        /// Finds the available-quilt-patterns info panel. It looks up the module's "panelOptions"
        /// control by index in the MDI parent, then searches each child named "IPanel" for a
        /// control whose runtime type name matches exactly.
        /// </summary>
        private IInfoPanelView getAvailableQuiltPatternsPanel()
        {
            IInfoPanelView retval = null;

            if (openChartsManager != null)
            {
                if (openChartsManager.currentModule != null)
                {
                    // The index is read from the module before mdiParent is checked, and used to
                    // pick the control directly from mdiParent.Controls.
                    int controlIndex = openChartsManager.currentModule.getControlIndex("panelOptions");

                    if (openChartsManager.currentModule.mdiParent != null)
                    {
                        Panel panelOptions = (Panel)openChartsManager.currentModule.mdiParent.Controls[controlIndex];
                        foreach (Control control in panelOptions.Controls)
                        {
                            if (control != null)
                            {
                                if (control.Name == "IPanel")
                                {
                                    foreach (Control c in control.Controls)
                                    {
                                        // The comparison uses the full type name, so a subclass of
                                        // that view has a different name and is not matched.
                                        if (c.GetType().FullName == "QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.InfoPanelView.AvailableQuiltPatternsInfoPanelView")
                                        {
                                            // The break leaves only the inner loop. If more than
                                            // one IPanel holds a match, the last one found is
                                            // returned.
                                            retval = (IInfoPanelView)c;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return retval;
        }

        /// <summary>
        /// Returns the TextBox named "findBox" inside the info panel's "panelFilteringObjects"
        /// child, or null when the panel or box is not found. The search stops at the first match.
        /// </summary>
        private TextBox getFindTextBox()
        {
            TextBox retval = null;

            IInfoPanelView quiltPatternsInfoPanel = getAvailableQuiltPatternsPanel();
            if (quiltPatternsInfoPanel != null)
            {
                foreach (Control control in ((Control)quiltPatternsInfoPanel).Controls)
                {
                    // Once the box is found, the remaining panel children are skipped.
                    if (retval == null)
                    {
                        if (control.Name == "panelFilteringObjects")
                        {
                            foreach (Control c in control.Controls)
                            {
                                if (c.Name == "findBox")
                                {
                                    retval = (TextBox)c;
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

            return retval;
        }

        /// <summary>
        /// Shows a message owned by mdiParent through the shared handler field and returns the
        /// user's answer.
        /// </summary>
        private DialogResult msgBox(string message, string caption, MessageBoxButtons messageBoxButtons)
        {
            DialogResult retval;

            // The handler is created once, with the mdiParent and currentModule values of that
            // moment, and reused by later calls.
            if (handler == null)
            {
                handler = new MenuUtility_Handler(mdiParent, currentModule);
            }
            retval = handler.MsgBox(mdiParent, message, caption, messageBoxButtons);

            return retval;
        }

        /// <summary>
        /// Forces the open chart's MDI parent to repaint before a handler acts. It does nothing
        /// when no chart or MDI parent is open.
        /// </summary>
        private void mdiParentRefresh()
        {
            if (openChartsManager != null)
            {
                if (openChartsManager.currentChart != null)
                {
                    if (openChartsManager.currentChart.mdiParent != null)
                    {
                        openChartsManager.currentChart.mdiParent.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// Each Edit handler ends here, letting the current module update its menu items. It is
        /// skipped when there is no manager or module.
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
        /// Short form that also requires the item to be enabled and visible.
        /// </summary>
        private bool isMenuItemAvailable(MenuItem menuItem)
        {
            bool retval = false;

            retval = isMenuItemAvailable(menuItem, true);

            return retval;
        }

        /// <summary>
        /// Returns true only when the MDI parent's tag holds this module's ID. When checkIsEnabled
        /// is true, the item must also be non-null, enabled and visible. For example, tag "7" with
        /// ID 7 gives true; a null mdiParent, a null tag or empty tag text gives false.
        /// </summary>
        private bool isMenuItemAvailable(MenuItem menuItem, bool checkIsEnabled)
        {
            bool retval = false;
            bool availableToCheckForCurrentModule = false;

            // With checkIsEnabled false, the item is not inspected at all and may even be null.
            if (checkIsEnabled == true)
            {
                if (menuItem != null)
                {
                    if (menuItem.Enabled == true && menuItem.Visible == true)
                    {
                        availableToCheckForCurrentModule = true;
                    }
                }
            }
            else
            {
                availableToCheckForCurrentModule = true;
            }

            if (availableToCheckForCurrentModule == true)
            {
                if (this.mdiParent != null)
                {
                    if (this.mdiParent.Tag != null && this.mdiParent.Tag.ToString() != "")
                    {
                        // Convert.ToInt32 on the tag's text throws FormatException for non-numeric
                        // text and OverflowException for a number outside the int range.
                        if (Convert.ToInt32(this.mdiParent.Tag.ToString()) == easyQuiltPatternsModuleID)
                        {
                            retval = true;
                        }
                    }
                }
            }

            return retval;
        }
        #endregion
    }
}
