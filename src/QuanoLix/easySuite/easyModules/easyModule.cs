/*
 * Serves as the base form for the suite's modules. It holds the state a module works with: mode,
 * module and session ids, system and module preferences and config, the menu utility objects, the
 * undo/redo handler and a print document. Most members are virtual hooks that do nothing or return
 * a fixed default until a derived module overrides them. Activation and MDI-child activation call
 * EnableMenuItems, which calls the no-argument File, Edit and Tools enable methods, and four Tools
 * overloads pass flags on to toolsMenuUtility. Concrete helpers fill and clear menus and toolbars,
 * copy the parent's menus into a maximized chart's menus, route shortcuts, strip the module's
 * click handlers by reflection when it closes, and restart the program through the "runas" verb.
 */
using System;
using System.Threading;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Security.Principal;
using System.Data;
using System.Reflection;
using QuanoLix.easySuite.easyModules.Controllers.MenuUtility;

namespace QuanoLix.easySuite.easyModules
{
    /// <summary>
    /// A derived module changes behaviour by overriding the virtual members. In this class those
    /// members either have an empty body or return a constant such as true, false, 0, null or an
    /// empty string, so calling one on a module that does not override it changes no state.
    /// </summary>
    public class easyModule : System.Windows.Forms.Form
    {
        /// <summary>
        /// Passed as the source name in every errorLogger call in this class, so each logged entry
        /// can be traced back here.
        /// </summary>
        private const string MODULENAME = "easyModules.cs";
		
        /// <summary>
        /// Module numbers, as the modules table has them.
        /// </summary>
        public enum Modules
        {
            /// <summary>
            /// This numbering is separate from the zero-based moduleIndex_ fields below: both use
            /// the number 2, but for different names.
            /// </summary>
            easyEMBFile=2,
        }

        /// <summary>
        /// Many names share one underlying value, so Enum.ToString or a debugger may show any alias
        /// for a value, and a switch cannot list two aliases of one value as separate case labels.
        /// Compare modes by value, not by name.
        /// </summary>
        public enum Mode
        {
            Trial=0,
            Standard=1,
            Pro=2,
            Demo=3,
            /// <summary>
            /// ProUpgrade (4) and TrialExpired (6) have no aliases, so theirs are the only names
            /// those values carry.
            /// </summary>
            ProUpgrade=4,
            Special=5,
            TrialExpired=6,
            // The names the module manager and the menus set the mode under
            FreeTrial=Trial,
            Personal=Standard,
            /// <summary>
            /// Professional and ProfessionalMode are both 2, the same as Pro.
            /// </summary>
            Professional=Pro,
            ProfessionalMode=Pro,
            /// <summary>
            /// AdministratorMode is 1, the same as Standard and Personal, not a separate level.
            /// </summary>
            AdministratorMode=Standard,
            DemonstrationMode=Demo,
            SpecialEdition=Special,
            // The working modes some modules' menus test for: the trial runs with all of them
            Normal=Trial,
            Edit=Trial,
            easyModuleController=Trial,
            Admin=Trial,
        }

        /// <summary>
        /// Zero-based positions 0 to 15, one for each module. Each pairs by its suffix with a
        /// moduleName_ field below. They are instance fields rather than constants, so every module
        /// object has its own copy and any code can change them.
        /// </summary>
        public int moduleIndex_easyThreads=0;
        public int moduleIndex_easyDesigns=1;
        public int moduleIndex_easyPeople=2;
        public int moduleIndex_zalteRex=3;
        public int moduleIndex_easyFabrics=4;
        public int moduleIndex_easyPatterns=5;
        public int moduleIndex_easyQuiltPatterns=6;
        public int moduleIndex_easyNotions=7;
        public int moduleIndex_easyBooks=8;
        public int moduleIndex_easyMagazines=9;
        public int moduleIndex_easyNotes=10;
        public int moduleIndex_easyLists=11;
        public int moduleIndex_easyTasks=12;
        public int moduleIndex_easyWebsites=13;
        public int moduleIndex_easyPasswords=14;
        public int moduleIndex_easyRecipes=15;

        /// <summary>
        /// Each string equals the suffix of its field name and of the matching moduleIndex_ field.
        /// </summary>
        public string moduleName_easyThreads="easyThreads";
        public string moduleName_easyDesigns="easyDesigns";
        public string moduleName_easyPeople="easyPeople";
        public string moduleName_zalteRex="zalteRex";
        public string moduleName_easyFabrics="easyFabrics";
        public string moduleName_easyPatterns="easyPatterns";
        public string moduleName_easyQuiltPatterns="easyQuiltPatterns";
        public string moduleName_easyNotions="easyNotions";
        public string moduleName_easyBooks="easyBooks";
        public string moduleName_easyMagazines="easyMagazines";
        public string moduleName_easyNotes="easyNotes";
        public string moduleName_easyLists="easyLists";
        public string moduleName_easyTasks="easyTasks";
        public string moduleName_easyWebsites="easyWebsites";
        public string moduleName_easyPasswords="easyPasswords";
        public string moduleName_easyRecipes="easyRecipes";

        /// <summary>
        /// Not created in this class; it stays null until a module assigns it.
        /// </summary>
        public System.Windows.Forms.OpenFileDialog openFileDialog;
        /// <summary>
        /// Each module object has its own logger. The lifecycle handlers and
        /// ReopenWithAdministratorPrivileges write to it.
        /// </summary>
        private QuanoLix.easySuite.Controllers.Logger.ErrorLogger errorLogger=new QuanoLix.easySuite.Controllers.Logger.ErrorLogger();

        /// <summary>
        /// Created on first use by AddToUndoRedoList when still null, so it can be null before any
        /// action is recorded.
        /// </summary>
        public QuanoLix.easySuite.easyModules.Controllers.UndoRedoManager.IUndoRedoHandler undoRedoHandler; // Controller for Undo and Redo Functionality
        /// <summary>
        /// Created together with the form and released in Dispose(true).
        /// </summary>
        public System.Drawing.Printing.PrintDocument printDocument = new System.Drawing.Printing.PrintDocument(); // For Print Preview Functionality

        /// <summary>
        /// Distinct from the Form.MdiParent property; SetMdiParent in this class does not set it.
        /// RenewMaximizedMenuCopies, the shortcut routing, IsPanelOptionsClick and
        /// ReopenWithAdministratorPrivileges all read it and do nothing, or return false, when it
        /// is null.
        /// </summary>
        public Form mdiParent;

        public Mode currentMode;
        /// <summary>
        /// Held apart from currentMode; no code here keeps the two in step.
        /// </summary>
        public int currentModeNumber;
        public int currentModuleID;
        public int currentSessionID;
        public int autoSaveMinutes;

        /// <summary>
        /// System-wide preferences. A different Preference type from the module-level one below,
        /// from another namespace.
        /// </summary>
        public QuanoLix.easySuite.ConfigDAO.Preference systemPreference;
        /// <summary>
        /// Supplies the program directory and file name read by GetProgramDirectory and
        /// GetProgramFileName. When it is null both of those return empty strings.
        /// </summary>
        public QuanoLix.easySuite.UpdateDAO.Config_System systemConfig_System;

        /// <summary>
        /// Per-module preferences and config. These are separate from the system-wide objects
        /// above.
        /// </summary>
        public QuanoLix.easySuite.easyModules.ConfigDAO.Preference modulePreference;
        public QuanoLix.easySuite.easyModules.ConfigDAO.Config_Module moduleConfig_Module;

        public D7DiscIO.clsDiscIO embroideryDesignConverter;

        public bool modulePreviouslyOpened=false;

        public System.Data.DataTable categoriesDataTable;
        public System.Data.DataTable associationsDataTable;

        // Menu Controller/Utility Objects
        public IFileMenu fileMenuUtility;
        /// <summary>
        /// RemoveMenuClickEvents finds these fields because the namespace of their declared type
        /// ends in .MenuUtility. toolsMenuUtility is the object the forwarding Tools overloads
        /// call; when it is null those calls do nothing.
        /// </summary>
        public IEditMenu editMenuUtility;
        public IViewMenu viewMenuUtility;
        public IToolsMenu toolsMenuUtility;
        public IWindowMenu windowMenuUtility;
        public IHelpMenu helpMenuUtility;

        //Required designer variable.
        private System.ComponentModel.Container components = null;
        public DateTime m_objTimerStart;

        public easyModule()
        {
        }

        /// <summary>
        /// Sets the size and takes the icon from the form's resources. It wires eight form events
        /// to the virtual handlers below, so a derived module reacts by overriding a handler rather
        /// than subscribing again. Form_Load is not wired here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(easyModule));
            this.SuspendLayout();
            // 
            // easyModule
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(292, 273);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "easyModule";
            this.Activated += new System.EventHandler(this.Form_Activate);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Form_Closing);
            this.Deactivate += new System.EventHandler(this.Form_Deactivated);
            this.MdiChildActivate += new System.EventHandler(this.Form_MdiChildActivate);
            this.HandleDestroyed += new System.EventHandler(this.Form_HandleDestroyed);
            this.Leave += new System.EventHandler(this.Form_Leave);
            this.LostFocus += new System.EventHandler(this.Form_LostFocus);
            this.Resize += new System.EventHandler(this.Form_Resize);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Disposes components and the print document, then calls base.Dispose from this override.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Owned objects are released only when disposing is true. On the finalizer path
            // (false), only the base runs, because the other objects may already be finalized.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
                // printDocument is created with the form, so it is normally set. The check covers
                // a derived module that replaced it with null.
                if (printDocument != null)
                {
                    printDocument.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        public virtual void Form_Load(object sender, System.EventArgs e)
        {
            // The base body is empty; a derived module puts its loading work in an override.
            try
            {
            }
            catch(Exception error)
            {
                errorLogger.LogError(MODULENAME, "Form_Load()", error.Message, error.StackTrace, error);
                // A bare throw rethrows the same exception with its original stack trace, so the
                // caller sees the failure after it has been logged under this method's name.
                throw;
            }
        }// Form Load

        public virtual void Form_Activate(System.Object sender,System.EventArgs e) 
        { 
            try
            {
                // Each time the form is activated, the menus are brought to this module's state.
                this.EnableMenuItems();
            }
            catch(Exception error)
            {
                errorLogger.LogError(MODULENAME, "Form_Activate()", error.Message, error.StackTrace, error);
                throw;
            }
        }// Form Activate

        public virtual void Form_Resize (System.Object sender, System.EventArgs e)
        {
            try
            {
            }
            catch(Exception error)
            {
                errorLogger.LogError(MODULENAME, "Form_Resize()", error.Message, error.StackTrace, error);
                throw;
            }
        }//Form Resize

        /// <summary>
        /// Runs when the active MDI child changes. It first sets the menu state, then activates the
        /// new child so the child's own activation handling runs.
        /// </summary>
        public virtual void Form_MdiChildActivate(object sender, System.EventArgs e)
        {
            try
            {
                // Enable/Disable the appropriate menu items based on the active window
                this.EnableMenuItems();

                // ActiveMdiChild is null when no child is open or the form is not an MDI
                // container, so the call is skipped.
                if(this.ActiveMdiChild != null)
                {
                    this.ActiveMdiChild.Activate();
                }
            }
            catch(Exception error)
            {
                errorLogger.LogError(MODULENAME, "Form_MdiChildActivate()", error.Message, error.StackTrace, error);
                throw;
            }
        }

        /// <summary>
        /// Resize hooks for the options and associations panels; the base bodies are empty.
        /// </summary>
        public virtual void panelOptions_Resize(object sender, System.EventArgs e)
        {
        }

        public virtual void panelAssociations_Resize(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// The base leaves e.Cancel unchanged, so closing goes ahead. An override sets e.Cancel to
        /// true to keep the form open.
        /// </summary>
        public virtual void Form_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        public virtual void Form_Deactivated(object sender, System.EventArgs e)
        {
        }

        public virtual void Form_HandleDestroyed(object sender, System.EventArgs e)
        {
        }

        public virtual void Form_LostFocus(object sender, System.EventArgs e)
        {
        }

        public virtual void Form_Leave(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// InitializeData and LoadData are empty defaults. LoadData reports success so that callers
        /// go on.
        /// </summary>
        public virtual void InitializeData()
        {
        }

        public virtual bool LoadData()
        {
            return true;
        }

        /// <summary>
        /// The Load… hooks below return false in the base, meaning nothing was loaded until a
        /// module overrides them.
        /// </summary>
        public virtual bool LoadOptionPanel()
        {
            bool success = false;
            return success;
        }

        public virtual bool LoadAssociationsPanel()
        {
            bool success = false;
            return success;
        }

        public virtual bool LoadOpenChartsManager()
        {
            bool success = false;
            return success;
        }

        public virtual bool LoadModuleStartOptions()
        {
            bool success = false;
            return success;
        }

        public virtual void SetMdiParent(System.Windows.Forms.Form mdiparent)
        {
        }

        /// <summary>
        /// Returns 0 by default, so in the base IsPanelOptionsClick tests mdiParent.Controls[0].
        /// </summary>
        public virtual int getControlIndex(string controlName)
        {
            int index = 0;
            return index;
        }

        /// <summary>
        /// Returns null when not overridden; callers must check the result before using it.
        /// </summary>
        public virtual MenuItem getMenuItem(string menuItemName)
        {
            MenuItem menuItem = null;
            return menuItem;
        }

        public virtual void SetCurrentMdiChild(int index)
        {
        }

        /// <summary>
        /// Two CloseCurrentMdiChild overloads: one takes only the index, the other also takes the
        /// previous index.
        /// </summary>
        public virtual void CloseCurrentMdiChild(int index)
        {
        }

        public virtual void CloseCurrentMdiChild(int index, int previousIndex)
        {
        }

        public virtual void ClearOpenedChartsItem(int index)
        {
        }

        /// <summary>
        /// Opening and closing module items is left to the derived module; both bodies are empty
        /// here.
        /// </summary>
        public virtual void OpenModule(int moduleID, int moduleItemID)
        {
        }

        public virtual void CloseModule()
        {
        }

        /// <summary>
        /// The menu items and toolbars the module's menu classes hook are mostly the suite's own, and stay when the
        /// module closes: the closed module's handlers are taken off them, so that the module opened next (this
        /// module opened again is a new object) acts alone on them.
        /// </summary>
        public void RemoveMenuClickEvents()
        {
            // Walks from the runtime type up to, but not including, Form, so fields declared at
            // every level of the module, this class included, are visited. With DeclaredOnly, each
            // level gives only its own fields, so none is read twice.
            for (Type moduleType = GetType(); moduleType != typeof(Form); moduleType = moduleType.BaseType)
            {
                foreach (FieldInfo menuField in moduleType.GetFields(DECLAREDMEMBERS))
                {
                    object menu = menuField.GetValue(this);
                    // A field whose value is null is skipped. Its declared type's namespace must
                    // end in .MenuUtility. A type in the global namespace has a null Namespace,
                    // which is replaced by "" so EndsWith does not throw.
                    if (menu != null && (menuField.FieldType.Namespace ?? "").EndsWith(".MenuUtility"))
                    {
                        // Walks the menu object's own type chain up to object and passes every
                        // field value on. A value that is not a Component becomes null through as;
                        // RemoveClickEvents then does nothing with it, because null is neither a
                        // MenuItem nor a ToolBar.
                        for (Type menuType = menu.GetType(); menuType != typeof(object); menuType = menuType.BaseType)
                        {
                            foreach (FieldInfo itemField in menuType.GetFields(DECLAREDMEMBERS))
                            {
                                RemoveClickEvents(menu, itemField.GetValue(menu) as Component);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A maximized chart shows the suite's menus as copies made when it was maximized (Mono); each copy but
        /// the Window menu is brought up to date with its menu when it opens, and a shortcut the copy still has
        /// grey goes to the suite's menu item.
        /// </summary>
        protected void RenewMaximizedMenuCopies()
        {
            // Removing each handler before adding it means repeated calls leave exactly one
            // handler per item. Removing a handler that was never added does nothing.
            if (mdiParent != null && mdiParent.Menu != null)
            {
                foreach (MenuItem mainMenuItem in mdiParent.Menu.MenuItems)
                {
                    mainMenuItem.Popup -= new EventHandler(this.mainMenuItem_Popup);
                    mainMenuItem.Popup += new EventHandler(this.mainMenuItem_Popup);
                }
                // KeyPreview makes the parent form receive KeyDown before the focused control, so
                // shortcuts reach mdiParent_KeyDown even while a chart has focus.
                mdiParent.KeyPreview = true;
                mdiParent.KeyDown -= new KeyEventHandler(this.mdiParent_KeyDown);
                mdiParent.KeyDown += new KeyEventHandler(this.mdiParent_KeyDown);
            }
        }

        private void mdiParent_KeyDown(object sender, KeyEventArgs e)
        {
            // Acts only when no one has handled the key yet and the active child is maximized.
            if (!e.Handled && mdiParent.ActiveMdiChild != null && mdiParent.ActiveMdiChild.WindowState == FormWindowState.Maximized)
            {
                foreach (MenuItem mainMenuItem in mdiParent.Menu.MenuItems)
                {
                    foreach (MenuItem menuItem in mainMenuItem.MenuItems)
                    {
                        // KeyData holds the key and its modifiers in one value, which matches the
                        // Shortcut numbering. For example, Ctrl+S is Keys.Control (0x20000) plus
                        // Keys.S (0x53), giving 0x20053 = 131155, which is Shortcut.CtrlS. Only
                        // the direct children of each top-level menu are searched, not nested
                        // submenus.
                        if (menuItem.Shortcut == (Shortcut)e.KeyData && menuItem.Enabled && menuItem.Visible)
                        {
                            // The first enabled and visible match is clicked and the search stops,
                            // so one key press clicks at most one item.
                            e.Handled = true;
                            menuItem.PerformClick();
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the items of a copied main menu item with fresh copies of the items of the suite's own menu
        /// item of that text, so their state is the current one. The Window menu's copy is left alone: Mono lists
        /// the charts in it itself, and activates only the chart of an item of its own list.
        /// </summary>
        private void mainMenuItem_Popup(object sender, EventArgs e)
        {
            // sender is the menu item being shown. The original is found among the parent's
            // top-level items by equal Text.
            MenuItem shownMenuItem = sender as MenuItem;
            if (shownMenuItem != null && mdiParent != null && mdiParent.Menu != null)
            {
                foreach (MenuItem mainMenuItem in mdiParent.Menu.MenuItems)
                {
                    if (mainMenuItem.Text == shownMenuItem.Text)
                    {
                        // When the shown item is the original itself, no copy is involved and
                        // nothing is replaced.
                        if (mainMenuItem != shownMenuItem && !mainMenuItem.MdiList)
                        {
                            // Clearing first stops items from piling up across repeated popups;
                            // each popup rebuilds the list from the original's current items.
                            shownMenuItem.MenuItems.Clear();
                            foreach (MenuItem menuItem in mainMenuItem.MenuItems)
                            {
                                shownMenuItem.MenuItems.Add(menuItem.CloneMenu());
                            }
                        }
                        // Only the first top-level item with matching text is used, even if a
                        // later one has the same text.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// DeclaredOnly returns only the members declared on the type itself, which is why the
        /// callers walk BaseType. Public and non-public members are both included, so private
        /// handlers are found too; static members are left out.
        /// </summary>
        private const BindingFlags DECLAREDMEMBERS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>Takes each of the menu object's click handlers off the menu item or toolbar.</summary>
        private static void RemoveClickEvents(object menu, Component item)
        {
            // The loop runs only for a MenuItem or a ToolBar; any other value, or null, makes it
            // run zero times. It goes through every level of the menu object's type chain.
            for (Type type = menu.GetType(); (item is MenuItem || item is ToolBar) && type != typeof(object); type = type.BaseType)
            {
                foreach (MethodInfo method in type.GetMethods(DECLAREDMEMBERS))
                {
                    // Every instance method with a matching signature is tried, not only the
                    // subscribed ones. With throwOnBindFailure false, a method whose signature
                    // does not fit gives null, and removing null does nothing. A fitting method
                    // gives a delegate equal to one that was added with the same target and
                    // method. For example, a menuItemFileSave_Click(object, EventArgs) hooked to
                    // that item's Click is taken off, while one that was never hooked leaves the
                    // event unchanged.
                    if (item is MenuItem)
                    {
                        ((MenuItem)item).Click -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), menu, method, false);
                    }
                    else
                    {
                        ((ToolBar)item).ButtonClick -= (ToolBarButtonClickEventHandler)Delegate.CreateDelegate(typeof(ToolBarButtonClickEventHandler), menu, method, false);
                    }
                }
            }
        }

        public virtual void EnableEditButtons()
        {

        }

        /// <summary>
        /// Only File, Edit and Tools are refreshed here; View, Window and Help are not. All three
        /// no-argument overloads have empty bodies in the base, so nothing changes unless a module
        /// overrides them.
        /// </summary>
        public virtual void EnableMenuItems()
        {

            //Enable/Disable File Menu Items
            this.EnableMenuItems_File();

            //Enable/Disable Edit Menu Items
            this.EnableMenuItems_Edit();

            //Enable/Disable Tools Menu Items
            this.EnableMenuItems_Tools();
        }

        public virtual void EnableMenuItems_File()
        {
        }

        /// <summary>
        /// The flag overloads for File, Edit and View have empty bodies in the base. A module
        /// overrides the one matching its menu to set each item.
        /// </summary>
        public virtual void EnableMenuItems_File(bool enableFileClose, bool enableFileSave, bool enableFileSaveAll, bool enableFileSaveAs,
            bool enableFilePrintPreview, bool enableFilePrint, bool enableFileInformation, bool enableFileImport, bool enableFileExport)
        {
        }

        public virtual void EnableMenuItems_Edit()
        {

        }

        public virtual void EnableMenuItems_Edit(bool enableUndo, bool enableRedo, bool enableSeparator1, bool enableCut, bool enableCopy, bool enablePaste,
            bool enablePasteSpecial, bool enableSeparator2, bool enableClear, bool enableSelectAll, bool enableSeparator3, bool enableFind, 
            bool enableReplace, bool enableGoTo)
        {
        }

        public virtual void EnableMenuItems_View()
        {
        }

        public virtual void EnableMenuItems_View(bool enableViewLeftPanel, bool enableToolsViewInventory, bool enableToolsViewFavorites,
            bool enableViewErrorLog, bool enableViewToolbars)
        {

        }

        public virtual void SetCheckedStatus(string menuItemText, bool isChecked)
        {
        }

        public virtual void EnableMenuItems_Tools()
        {
        }

        /// <summary>
        /// Every Tools overload takes only bools and each has a different count, so the number of
        /// flags passed selects the overload. Only the one-, two-, four- and eleven-flag overloads
        /// pass the flags on to toolsMenuUtility; the others do nothing in the base.
        /// </summary>
        public virtual void EnableMenuItems_Tools(bool enableToolsConvert, bool enableToolsShowMatches, bool enableToolsViewSwatches, 
            bool enableToolsAccept, bool enableToolsRemoveMatch, bool enableToolsDeleteRow, bool enableToolsReorderColorStops, 
            bool enableToolsMoveThreads, bool enableToolsCustomizeColumns, bool enableToolsHideColumn, bool enableToolsSort,
            bool enableToolsSystemTablesManufacturers, bool enableToolsSystemTablesThreadBrands, bool enableToolsSystemTablesThreadSets,
            bool enableToolsSystemTablesThreadSetThreads, bool enableToolsSystemTablesCategories, bool enableToolsSystemTablesCategoryItems, 
            bool enableToolsSystemTablesColumns)
        {
        }

        public virtual void EnableMenuItems_Tools(bool enableToolsSystemTablesManufacturers, bool enableToolsSystemTablesThreadBrands,
            bool enableToolsSystemTablesThreadSets, bool enableToolsSystemTablesThreadSetThreads,
            bool enableToolsSystemTablesCategories, bool enableToolsSystemTablesCategoryItems, bool enableToolsSystemTablesColumns)
        {
        }

        public virtual void EnableMenuItems_Tools(
            bool enableToolsSystemTablesCategoryItems, 
            bool enableToolsSystemTablesColumns)
        {
            // With no Tools menu object set, the flags are dropped and no menu item changes.
            if(this.toolsMenuUtility!=null)
            {
                this.toolsMenuUtility.EnableMenuItems(
                    enableToolsSystemTablesCategoryItems,
                    enableToolsSystemTablesColumns);
            }
        }

        public virtual void EnableMenuItems_Tools(bool enableToolsSystemTablesCategoryItems)
        {
            if(this.toolsMenuUtility!=null)
            {
                this.toolsMenuUtility.EnableMenuItems(
                    enableToolsSystemTablesCategoryItems);
            }
        }

        public virtual void EnableMenuItems_Tools(bool enableToolsConvert, bool enableToolsShowMatches, bool enableToolsViewSwatches,
            bool enableToolsAccept, bool enableToolsRemoveMatch, bool enableToolsDeleteRow, bool enableToolsReorderColorStops, 
            bool enableToolsMoveThreads, bool enableToolsCustomizeColumns, bool enableToolsHideColumn, bool enableToolsSort)
        {
            // Passes all eleven flags in the same order to the matching EnableMenuItems call on
            // the Tools menu object.
            if(this.toolsMenuUtility!=null)
            {
                this.toolsMenuUtility.EnableMenuItems(
                    enableToolsConvert, enableToolsShowMatches, enableToolsViewSwatches,
                    enableToolsAccept, enableToolsRemoveMatch, enableToolsDeleteRow, enableToolsReorderColorStops, 
                    enableToolsMoveThreads, enableToolsCustomizeColumns, enableToolsHideColumn, enableToolsSort);

            }
        }

        public virtual void EnableMenuItems_Tools(bool enableToolsConvert, 
            bool enableToolsAddCategory, bool enableToolsEditCategory, bool enableToolsDeleteCategory,
            bool enableToolsAddEmbroideryDesign, bool enableToolsEditEmbroideryDesign,
            bool enableToolsDeleteEmbroideryDesign, bool enableToolsViewCategoryItemDesigns,
            bool enableToolsViewKeywordDesigns,
            bool enableToolsDeleteRow, bool enableToolsReorderColorStops, bool enableToolsMoveThreads, 
            bool enableToolsCustomizeColumns, bool enableToolsHideColumn, bool enableToolsSort)
        {
        }

        public virtual void EnableMenuItems_Tools(
            bool enableToolsDeleteRow, bool enableToolsReorderColorStops, bool enableToolsMoveThreads, 
            bool enableToolsCustomizeColumns, bool enableToolsHideColumn, bool enableToolsSort)
        {
        }

        public virtual void EnableMenuItems_Tools(
            bool enableToolsDeleteRow, 
            bool enableToolsCustomizeColumns, bool enableToolsHideColumn, bool enableToolsSort)
        {
            // Passes the four flags in the same order to the Tools menu object.
            if(this.toolsMenuUtility!=null)
            {
                this.toolsMenuUtility.EnableMenuItems(
                    enableToolsDeleteRow, 
                    enableToolsCustomizeColumns, enableToolsHideColumn, enableToolsSort);
            }
        }

        public virtual void EnableMenuItems_Tools(bool enableToolsAddCategory, bool enableToolsEditCategory, bool enableToolsDeleteCategory,
            bool enableToolsAddWebsite, bool enableToolsEditWebsite, bool enableToolsDeleteWebsite, 
            bool enableToolsViewCategoryItemWebsites, bool enableToolsViewKeywordmWebsites,
            bool enableToolsDeleteRow, bool enableToolsReorderColorStops, bool enableToolsMoveThreads, 
            bool enableToolsCustomizeColumns, bool enableToolsHideColumn, bool enableToolsSort)
        {
        }

        public virtual void EnableMenuItems_Tools(bool enableToolsConvert, 
            bool enableToolsAddCategory, bool enableToolsEditCategory, bool enableToolsDeleteCategory,
            bool enableToolsAddWebsite, bool enableToolsEditWebsite, bool enableToolsDeleteWebsite, 
            bool enableToolsViewCategoryItemWebsites, bool enableToolsViewKeywordWebsites,
            bool enableToolsDeleteRow, bool enableToolsReorderColorStops, bool enableToolsMoveThreads, 
            bool enableToolsCustomizeColumns, bool enableToolsHideColumn, bool enableToolsSort,
            bool enableToolsSystemTablesCategoryItems, bool enableToolsSystemTablesKeywords, bool enableToolsSystemTablesRatings, 
            bool enableToolsSystemTablesColumns)
        {
        }

        public virtual void EnableMenuItems_Tools(bool enableToolsConvert, 
            bool enableToolsAddCategory, bool enableToolsEditCategory, bool enableToolsDeleteCategory,
            bool enableToolsAddFabric, bool enableToolsEditFabric, bool enableToolsDeleteFabric, 
            bool enableToolsViewCategoryItemFabrics, bool enableToolsViewKeywordFabrics,
            bool enableToolsDeleteRow, bool enableToolsReorderColorStops, bool enableToolsMoveThreads, 
            bool enableToolsCustomizeColumns, bool enableToolsHideColumn, bool enableToolsSort,
            bool enableToolsSystemTablesCategoryItems, bool enableToolsSystemTablesKeywords, bool enableToolsSystemTablesRatings, 
            bool enableToolsSystemTablesColumns,
            bool enableToolsSystemTablesManufacturers, bool enableToolsSystemTablesLines, bool enableToolsSystemTablesFabrics)
        {
        }

        public virtual void EnableMenuItems_Tools(
            bool enableToolsAddCategory, bool enableToolsEditCategory, bool enableToolsDeleteCategory,
            bool enableToolsAddFabric, bool enableToolsEditFabric, bool enableToolsDeleteFabric, 
            bool enableToolsViewCategoryItemFabrics, bool enableToolsViewKeywordFabrics,
            bool enableToolsDeleteRow, bool enableToolsReorderColorStops, bool enableToolsMoveThreads, 
            bool enableToolsCustomizeColumns, bool enableToolsHideColumn, bool enableToolsSort,
            bool enableToolsSystemTablesCategoryItems, bool enableToolsSystemTablesKeywords, bool enableToolsSystemTablesRatings, 
            bool enableToolsSystemTablesColumns,
            bool enableToolsSystemTablesManufacturers, bool enableToolsSystemTablesLines, bool enableToolsSystemTablesFabrics)
        {
        }

        public virtual void EnableMenuItems_Tools(bool enableToolsAddCategory, bool enableToolsEditCategory, bool enableToolsDeleteCategory,
            bool enableToolsAddQuiltPattern, bool enableToolsEditQuiltPattern, bool enableToolsDeleteQuiltPattern, 
            bool enableToolsViewCategoryItemQuiltPatterns, bool enableToolsViewKeywordQuiltPatterns,
            bool enableToolsDeleteRow, bool enableToolsReorderColorStops, bool enableToolsMoveThreads, 
            bool enableToolsCustomizeColumns, bool enableToolsHideColumn, bool enableToolsSort,
            bool enableToolsSystemTablesCategoryItems, bool enableToolsSystemTablesKeywords, bool enableToolsSystemTablesRatings, 
            bool enableToolsSystemTablesColumns,
            bool enableToolsSystemTablesManufacturers, bool enableToolsSystemTablesQuiltPatterns)
        {
        }

        public virtual void EnableMenuItems_Tools(bool enableToolsSystemTablesCategoryItems, bool enableToolsSystemTablesKeywords,
            bool enableToolsSystemTablesRatings)
        {
        }

        /// <summary>
        /// The Window and Help enable methods are empty in the base, and EnableMenuItems does not
        /// call them.
        /// </summary>
        public virtual void EnableMenuItems_Window()
        {
        }

        public virtual void EnableMenuItems_Window(bool enableWindowNewWindow, bool enableWindowTileHorizontal, bool enableWindowTileVertical, 
            bool enableWindowCascade, bool enableWindowArrangeIcons)
        {
        }

        public virtual void EnableMenuItems_Help()
        {
        }

        public virtual void EnableMenuItems_Help(bool enableHelpContents, bool enableHelpSearch, bool enableHelpIndex, 
            bool enableHelpTipOfTheDay, bool enableHelpOnTheWeb, bool enableHelpCheckForUpdates, bool enableHelpSendEmailToSupport, 
            bool enableHelpAbout)
        {
        }

        public virtual void EnableMenuItems_Tools(bool enableToolsSystemTablesCategoryItems, 
            bool enableToolsSystemTablesKeywords, bool enableToolsSystemTablesRatings, 
            bool enableToolsSystemTablesManufacturers, bool enableToolsSystemTablesQuiltPatterns)
        {
        }

        /// <summary>
        /// By default the options panel buttons count as enabled, and no open chart qualifies for
        /// find and replace.
        /// </summary>
        public virtual bool EnableOptionsPanelButtons()
        {
            return true;
        }

        public virtual bool findReplaceEligibleOpenCharts()
        {
            return false;
        }

        public virtual void CheckMenuItem(string menuItemName, bool isChecked)
        {
        }
        public virtual void menuItemToolsViewSwatches_Click(System.Object sender, System.EventArgs e)
        {
        }

        public virtual void menuItemFileNew_Click(System.Object sender, System.EventArgs e)
        {
        }
        /// <summary>
        /// Thread.Sleep blocks the calling thread. Called from a UI handler, it stops the window
        /// from repainting or taking input for pauseTime milliseconds.
        /// </summary>
        private void pause(Int32 pauseTime)
        {
            Thread.Sleep(pauseTime);
        }

        public bool AddMenuItems(MenuItem menuMenuItem, MenuItem[] menuItems)
        {
            bool success = false;

            // Returns false only when the target menu or the array is null. Otherwise it returns
            // true, even for an empty array or one holding only nulls.
            if (menuMenuItem != null && menuItems != null)
            {
                foreach (MenuItem menuItem in menuItems)
                {
                    // Null entries are skipped. For example, [a, null, b] appends a then b, in
                    // order, and the call returns true.
                    if (menuItem != null)
                    {
                        menuMenuItem.MenuItems.Add(menuItem);
                    }
                }

                success = true;
            }
            return success;
        }

        public bool AddMenuItems(ToolBar toolBar, ToolBarButton[] toolBarButtons)
        {
            bool success = false;

            // Same rules as the menu version: null buttons are skipped, and the result is false
            // only when the toolbar or the array is null.
            if (toolBar != null && toolBarButtons != null)
            {
                foreach (ToolBarButton toolBarButton in toolBarButtons)
                {
                    if (toolBarButton != null)
                    {
                        toolBar.Buttons.Add(toolBarButton);
                    }
                }

                success = true;
            }
            return success;
        }

        public bool AddMenuItems(ContextMenu contextMenu, MenuItem[] menuItems)
        {
            bool success = false;

            // Same rules for a context menu: entries are appended in array order, and null entries
            // are skipped.
            if (contextMenu != null && menuItems != null)
            {
                foreach(MenuItem menuItem in menuItems)
                {
                    if(menuItem!=null)
                    {
                        contextMenu.MenuItems.Add(menuItem);
                    }
                }

                success=true;
            }
            return success;
        }

        /// <summary>
        /// A null menu or item collection is ignored, so these clear methods can be called before
        /// the menus exist.
        /// </summary>
        public virtual void ClearContextMenu(ContextMenu contextMenu)
        {
            if(contextMenu!=null)
            {
                if (contextMenu.MenuItems != null)
                {
                    contextMenu.MenuItems.Clear();
                }
            }
        }

        public virtual void ClearMenu(MenuItem menuItem)
        {
            if (menuItem != null)
            {
                if (menuItem.MenuItems != null)
                {
                    menuItem.MenuItems.Clear();
                }
            }
        }

        public virtual void ClearToolBar(ToolBar toolBar)
        {
            if (toolBar != null)
            {
                if (toolBar.Buttons != null)
                {
                    toolBar.Buttons.Clear();
                }

                // The width is set to 0 whenever the toolbar is not null, even when Buttons was
                // null and nothing was cleared.
                toolBar.Width = 0;
            }
        }

        public virtual void AddToUndoRedoList(int actionTypeNumber, string undoData, string redoData)
        {
            // The number is turned into its decimal string and parsed back into ActionType. For
            // example, 3 gives "3", which gives the ActionType with value 3. Enum.Parse accepts
            // any numeric string, so a number with no named member still yields a value without an
            // error.
            QuanoLix.easySuite.easyModules.Controllers.UndoRedoManager.IUndoRedoHandler.ActionType action =
                (QuanoLix.easySuite.easyModules.Controllers.UndoRedoManager.IUndoRedoHandler.ActionType)Enum.Parse(
                typeof(QuanoLix.easySuite.easyModules.Controllers.UndoRedoManager.IUndoRedoHandler.ActionType), actionTypeNumber.ToString());

            // The handler is created on the first recorded action and reused after that.
            if (this.undoRedoHandler == null)
            {
                this.undoRedoHandler = new QuanoLix.easySuite.easyModules.Controllers.UndoRedoManager.IUndoRedoHandler();
            }

            // The same action is recorded on both lists, the undo data first and then the redo
            // data.
            this.undoRedoHandler.AddToUndoList(action, undoData);
            this.undoRedoHandler.AddToRedoList(action, redoData);
        }

        /// <summary>
        /// Empty in the base, so nothing is added to the recent-files list unless a module
        /// overrides it.
        /// </summary>
        public virtual void addMRUMenuItem(string mruFileName, int mruChartTypeID)
        {

        }

        /// <summary>
        /// Treats a click as inside the options panel when the cursor's X, converted to that
        /// panel's client coordinates, is less than the panel's width.
        /// </summary>
        public virtual bool IsPanelOptionsClick()
        {
            bool panelOptionClicked=false;
            int xpos=System.Windows.Forms.Control.MousePosition.X;
            int ypos=System.Windows.Forms.Control.MousePosition.Y;
            // The panel's position in the parent's controls comes from the overridable
            // getControlIndex, which returns 0 in the base.
            int panelOptionIndex=this.getControlIndex("panelOptions");

            // Without a parent, or when the index is not below the parent's control count, the
            // result stays false.
            if(mdiParent!=null)
            {
                if(mdiParent.Controls.Count>panelOptionIndex)
                {
                    // Only the X coordinate is tested. For example, a screen point that maps to
                    // client X 150 on a panel 200 wide gives true; client X 250 gives false.
                    if(mdiParent.Controls[panelOptionIndex].PointToClient(new Point(xpos, ypos)).X<mdiParent.Controls[panelOptionIndex].Width)
                    {
                        panelOptionClicked=true;
                    }
                    else
                    {
                        panelOptionClicked=false;
                    }
                }
            }

            return panelOptionClicked;
        }

        public virtual string GetDefaultDirectory()
        {
            string directory="";
            return directory;
        }

        public virtual void SetDragIDs(int parentDragID, int dragID)
        {

        }

        /// <summary>
        /// This default reports success, whereas most panel and chart update stubs below report
        /// failure. A caller that checks results sees different outcomes depending on which hook it
        /// calls.
        /// </summary>
        public virtual bool UpdateInventoryInOpenCharts(System.Data.DataRow dataRow, bool addToInventory)
        {
            return true;
        }

        /// <summary>
        /// Like the other available-panel hooks, this returns false in the base, so callers see
        /// failure until a module supplies the work.
        /// </summary>
        public virtual bool UpdateOpenCharts()
        {
            bool success = false;
            return success;
        }

        public virtual bool CloseDeletedCharts(int websiteID)
        {
            bool success = false;
            return success;
        }

        public virtual bool AddToAvailablePanel(int chartTypeID, int id)
        {
            bool success = false;
            return success;
        }

        public virtual bool AddToAvailablePanel(System.Data.DataRow dataRow, int chartTypeID, int id)
        {
            bool success = false;
            return success;
        }

        public virtual bool ClearAvailablePanelTables()
        {
            bool success = false;
            return success;
        }

        public virtual bool UpdateAvailablePanel()
        {
            bool success = false;
            return success;
        }

        public virtual bool UpdateAvailablePanel(int chartTypeID, int id)
        {
            bool success = false;
            return success;
        }

        public virtual bool UpdateAvailablePanel(int chartTypeID, string tableName, int id)
        {
            bool success = false;
            return success;
        }

        public virtual bool UpdateAvailablePanel(System.Data.DataRow dataRow, int chartTypeID, int id)
        {
            bool success = false;
            return success;
        }

        public virtual bool DeleteFromAvailablePanel(string tableName, int id)
        {
            bool success = false;
            return success;
        }

        public virtual bool ExpandTreeNodes(string[] names)
        {
            bool success = false;
            return success;
        }

        /// <summary>
        /// Expand the tree nodes for a specific tree node.
        /// Optionally select this tree node.
        /// </summary>
        /// <param name="treeNodeName">Tree node name.</param>
        /// <param name="isSelected">Indicates whether or not to select the current tree node.</param>
        /// <returns>Indicates success or failure in expanding the tree nodes.</returns>
        public virtual bool ExpandTreeNodes(string treeNodeName, bool isSelected)
        {
            //Default Return
            bool success = false;

            //Return
            return success;
        }

        public virtual bool SelectAvailablePanelNode(int id)
        {
            bool success = false;
            return success;
        }

        public virtual bool SelectAvailablePanelNode(int id, int parentID)
        {
            bool success = false;
            return success;
        }

        public virtual bool SelectAvailablePanelNode(string tableName, int id, int parentID)
        {
            bool success = false;
            return success;
        }

        public virtual bool HighlightAvailablePanelNode(int moduleItemID)
        {
            bool success = false;
            return success;
        }

        public virtual bool UpdateAssociationsPanel(int moduleItemID)
        {
            bool success = false;
            return success;
        }

        public virtual bool UpdateInventoryInAvailableThreads(System.Data.DataRow dataRow, bool addToInventory)
        {
            bool success = false;
            return success;
        }

        public virtual void UpdateTitles(string newTitle)
        {
        }

        /// <summary>
        /// The unsaved-data hooks report success by default, so a caller that saves or closes goes
        /// ahead when a module has nothing unsaved to handle.
        /// </summary>
        public virtual bool UpdateUnsavedDataInChart(int chartTypeID)
        {
            return true;
        }

        public virtual bool UpdateUnsavedDataInOpenCharts(int chartTypeID)
        {
            return true;
        }

        public virtual bool UpdateUnsavedDataInOpenCharts(int chartTypeID, int categoryID)
        {
            return true;
        }

        public virtual bool UpdateUnsavedData(int chartTypeID, System.Data.DataTable dataTable)
        {
            return true;
        }

        /// <summary>
        /// The thread and manufacturer unsaved-data hooks always return true in the base.
        /// </summary>
        public virtual bool UpdateUnsavedThreads()
        {
            bool success = false;
            success = true;
            return success;
        }

        public virtual bool UpdateUnsavedThreads(int charttypeid, int brandid)
        {
            bool success = false;
            success = true;
            return success;
        }

        public virtual bool UpdateUnsavedManufacturers()
        {
            bool success = false;

            success=true;
            return success;
        }

        public virtual bool UpdateUnsavedManufacturers(int charttypeid)
        {
            bool success = false;

            success = true;
            return success;
        }

        /// <summary>
        /// The thread add and update hooks return true without changing any chart.
        /// </summary>
        public virtual bool AddThreadToOpenCharts(int brandid, int threadid, string threadname, string threadcolor, 
            string threadswatch, int colorfamilyid, bool isvariegated, bool isininventory, int inventoryamount, string inventorylocation, 
            string inventorynotes)
        {
            bool success = false;
            success = true;
            return success;
        }

        public virtual bool AddThreadToOpenCharts(int charttypeid, int brandid, int threadid, string threadname, string threadcolor, 
            string threadswatch, int colorfamilyid, bool isvariegated, bool isininventory, int inventoryamount, string inventorylocation,
            string inventorynotes)
        {
            bool success=false;
            success=true;
            return success;
        }

        public virtual bool UpdateThreadInOpenCharts(int brandid, int threadid, string threadname, string threadcolor, 
            string threadswatch, int colorfamilyid, bool isvariegated, bool isininventory, int inventoryamount, string inventorylocation, 
            string inventorynotes)
        {
            bool success = false;
            success = true;
            return success;
        }

        public virtual bool UpdateThreadInOpenCharts(int charttypeid, int brandid, int threadid, string threadname, string threadcolor, 
            string threadswatch, int colorfamilyid, bool isvariegated, bool isininventory, int inventoryamount, string inventorylocation, 
            string inventorynotes)
        {
            bool success = false;
            success = true;
            return success;
        }

        public virtual bool DeleteThreadInOpenCharts(int brandid, int threadid, bool isininventory, int inventorythreadid, int inventoryid)
        {
            bool success = false;
            // Passes 999 as the chart type id to the six-argument overload. A module that
            // overrides only that overload receives 999 for calls made without a chart type.
            success = this.DeleteThreadInOpenCharts(999, brandid, threadid, isininventory, inventorythreadid, inventoryid);
            return success;
        }

        public virtual bool DeleteThreadInOpenCharts(int charttypeid, int brandid, int threadid, bool isininventory, 
            int inventorythreadid, int inventoryid)
        {
            bool success = false;
            success = true;
            return success;
        }

        public virtual bool AddManufacturerToOpenCharts(int charttypeid, int manufacturerid, string manufacturername, 
            string manufacturerdescription, string manufacturerurl)
        {
            // The manufacturer hooks return true in the base without touching any chart.
            bool success = true;
            return success;
        }

        public virtual bool UpdateManufacturerInOpenCharts(int charttypeid, int manufacturerid, string manufacturername, 
            string manufacturerurl, string manufacturerdescription)
        {
            bool success = true;
            return success;
        }

        public virtual bool DeleteManufacturerInOpenCharts(int manufacturerid)
        {
            bool success = false;
            // Passes 999 as the chart type id to the two-argument overload, which returns true in
            // the base.
            success = this.DeleteManufacturerInOpenCharts(999, manufacturerid);
            return success;
        }

        public virtual bool DeleteManufacturerInOpenCharts(int charttypeid, int manufacturerid)
        {
            bool success = true;
            return success;
        }

        /// <summary>
        /// With no override, there is no inventory table (null), inventory counts as closed, and
        /// its id is 0.
        /// </summary>
        public virtual System.Data.DataTable GetInventoryDataTable()
        {
            System.Data.DataTable dataTable = null;
            return dataTable;
        }

        public virtual bool IsInventoryOpen()
        {
            bool isOpen = false;
            return isOpen;
        }

        public virtual int GetInventoryID()
        {
            int id = 0;
            return id;
        }

        public virtual void RefreshInventory()
        {
        }

        public virtual void AddBrandToAvailableThreads(string brandName)
        {
        }

        /// <summary>
        /// The OpenChart, CloseCurrentChart and CloseChart overloads are empty in the base. A
        /// module overrides those that fit how it identifies a chart: by id, by type and id, by
        /// index, or by type and title.
        /// </summary>
        public virtual void OpenChart(int id)
        {
        }

        public virtual void OpenChart(int charttypeid, int id)
        {
        }

        public virtual void OpenChart(int charttypeid, int id, int categoryItemID)
        {
        }

        public virtual void CloseCurrentChart()
        {
        }

        public virtual void CloseCurrentChart(bool closeChart)
        {
        }

        public virtual void CloseCurrentChart(bool closeChart, bool isDeleting)
        {
        }

        public virtual void CloseChart(int chartIndex)
        {
        }

        public virtual void CloseChart(int chartIndex, bool closeChart)
        {
        }

        public virtual void CloseChart(int chartTypeID, string chartTitle)
        {
        }

        public virtual void CloseChart(int chartTypeID, string chartTitle, bool closeChart)
        {
        }

        public virtual void CloseChart(int chartTypeID, string chartTitle, bool closeChart, bool isDeleting)
        {
        }

        /// <summary>
        /// The reload hooks are empty in the base. Each overload that takes a DataView lets a
        /// module reload from a view it already has, not from a fresh query.
        /// </summary>
        public virtual void ReloadAvailablePanel()
        {
        }

        public virtual void ReloadCategoryItemsInOpenCharts()
        {
        }

        public virtual void ReloadCategoryItemsInOpenCharts(DataView currentDataView)
        {
        }

        public virtual void ReloadKeywordsInOpenCharts()
        {
        }

        public virtual void ReloadKeywordsInOpenCharts(DataView currentDataView)
        {
        }

        public virtual void ReloadRatingsInOpenCharts()
        {
        }

        public virtual void ReloadRatingsInOpenCharts(DataView currentDataView)
        {
        }

        public virtual void ReloadLinesInOpenCharts()
        {
        }

        public virtual void ReloadLinesInOpenCharts(DataView currentDataView)
        {
        }

        public virtual void ReloadFabricsInOpenCharts()
        {
        }

        public virtual void ReloadFabricsInOpenCharts(DataView currentDataView)
        {
        }

        public virtual void ReloadQuiltPatternsInOpenCharts()
        {
        }

        public virtual void ReloadQuiltPatternsInOpenCharts(DataView currentDataView)
        {
        }

        public virtual void ReloadProjectsInOpenCharts()
        {
        }

        public virtual void ReloadProjectsInOpenCharts(DataView currentDataView)
        {
        }

        public virtual void ReloadSewingPatternsInOpenCharts()
        {
        }

        public virtual void ReloadSewingPatternsInOpenCharts(DataView currentDataView)
        {
        }

        /// <summary>
        /// Returns 0 when not overridden, meaning no selection as far as this class reports.
        /// </summary>
        public virtual int GetAvailablePanelSelectedID()
        {
            int id = 0;
            return id;
        }

        public void setCursor(System.Windows.Forms.Cursor cursor)
        {
            // Sets only this form's cursor, not the parent's or the application's.
            this.Cursor = cursor;
        }

        /// <summary>
        /// Empty in the base: neither the cursor nor the process text changes unless a module
        /// overrides it.
        /// </summary>
        public virtual void setCursor(System.Windows.Forms.Cursor cursor, string currentProcessText)
        {
        }

        public bool isNumber(string numberText)
        {
            try
            {
                // Convert.ToInt32 parses with the current culture and integer style. "12", "-5"
                // and " 7 " give true; "12.5", "" and "3000000000" throw and give false. A null
                // string converts to 0 without throwing, so null gives true.
                Convert.ToInt32(numberText);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public virtual void InitializeImage()
        {
        }

        public virtual void InitializeImage(bool makeReallyTransparent)
        {
        }

        public virtual void ChangeCurrentImageColor(int oldRed, int oldGreen, int oldBlue, int newRed, int newGreen, int newBlue)
        {
        }

        /// <summary>
        /// Returns the given path unchanged when not overridden.
        /// </summary>
        public virtual string GetChartCurrentFilePath(string currentFilePath, string currentChartType)
        {
            return currentFilePath;
        }

        public virtual string GetUserDataDirectory()
        {
            string directory = "";
            return directory;
        }

        public virtual int GetNextDesignChartID(int currentDesignChartID)
        {
            int chartid = 0;
            return chartid;
        }

        /// <summary>
        /// Both loaders return false in the base, so the module's preferences and config stay as
        /// they were unless a module overrides these.
        /// </summary>
        public virtual bool LoadModulePreferences(int moduleID)
        {
            bool success = false;
            return success;
        }

        public virtual bool LoadModuleConfig(int moduleID)
        {
            bool success = false;
            return success;
        }

        /// <summary>
        /// Starts a new process with the "runas" verb so Windows shows its elevation prompt, then
        /// closes the parent window; this process does not exit here, so the caller
        /// decides what happens after the new instance starts.
        /// </summary>
        public void ReopenWithAdministratorPrivileges()
        {
            // The two parts are joined directly, so the directory must end with a path separator
            // or the file name runs into the folder name. If systemConfig_System is null both
            // parts are empty; Process.Start then throws InvalidOperationException, which the
            // Win32Exception catch below does not take, so it reaches the caller.
            string programDirectory = this.GetProgramDirectory();
            string programFileName = this.GetProgramFileName();

            Process process = new Process();
            process.StartInfo.FileName = programDirectory + programFileName;

            //Log the call
            this.errorLogger.LogInfo(MODULENAME, "ReopenWithAdministratorPrivileges()", "Restarting Easy Organizer Suite with administrator privileges.",
                "process.StartInfo.FileName = " + process.StartInfo.FileName);

            //Relaunch the Application as an Administrator
            process.StartInfo.Verb = "runas";
            // Start with a verb needs UseShellExecute, which is the default on .NET Framework; if
            // the user declines the elevation prompt, Start throws a Win32Exception, and this
            // window stays open.
            try
            {
                process.Start();
            }
            catch (System.ComponentModel.Win32Exception Excep)
            {
                // After a failed start, the error is logged and the method returns without closing
                // anything, so the running suite stays as it was.
                this.errorLogger.LogError(MODULENAME, "ReopenWithAdministratorPrivileges()", Excep.Message, Excep.StackTrace, Excep);
                return;
            }

            //Close This Window
            if (this.mdiParent != null)
            {
                // Closing the parent also closes its MDI children, this module included, so their
                // Closing handlers run; a module whose Form_Closing override sets e.Cancel can
                // stop the parent from closing.
                this.mdiParent.Close();
            }
        }

        public string GetProgramDirectory()
        {
            string programDirectory = "";

            // With no system config loaded, both getters return "" rather than null.
            if (this.systemConfig_System != null)
            {
                programDirectory = this.systemConfig_System.Directory_Program;
            }

            return programDirectory;
        }

        public string GetProgramFileName()
        {
            string programFileName = "";

            if (this.systemConfig_System != null)
            {
                programFileName = this.systemConfig_System.File_Program;
            }

            return programFileName;
        }
    } // Class

} // Namespace
