/*
 * Wires up the Help menu of the quilt-patterns module. It finds the Help entries already under a
 * parent menu item, gives them merge positions, attaches click handlers and decides which
 * licensing entries to show. A caller builds it, then CreateMenuItems does the lookups, merge
 * ordering and handler wiring in that order, because the later steps act on the items the lookups
 * found. Each click handler refreshes the current chart's MDI parent and acts only if
 * isMenuItemAvailable passes; it opens help, a browser or a modal dialog, then asks the open
 * charts manager's module to re-enable its menus. EnableMenuItems reads the license table passed
 * in at construction to show or hide the upgrade and service agreement entries.
 */
namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.Controllers.MenuUtility
{
    using QuanoLix.easySuite.easyModules.Controllers.MenuUtility;
    using QuanoLix.easySuite.Controllers.MenuUtility.MenuImageLib;

    /// <summary>
    /// The menu item fields, parent references and flags used below are not declared here; they
    /// come through IHelpMenu, whose virtual members this class overrides.
    /// </summary>
    public class HelpMenu : IHelpMenu
    {
        /// <summary>
        /// Created in InitializeComponent on the component container, then filled by SetImages.
        /// </summary>
        public MenuImage _moduleMenuImages;

        /// <summary>
        /// Built by InitializeHandler from currentModule and used to find, enable and size menu
        /// items; InitializeComponent needs it, so it must exist before that runs.
        /// </summary>
        public MenuUtility_Handler moduleHandler;

        public easyModule currentModule;

        /// <summary>
        /// Left null by the first constructor, in which case mdiParentRefresh and
        /// moduleEnableMenuItems do nothing.
        /// </summary>
        public OpenChartsController.OpenChartsManager openChartsManager;

        /// <summary>
        /// Points to the dialog made by the latest click on its item, assigned inside the using
        /// block that disposes that dialog.
        /// </summary>
        public easySuite.Views.SendEmailView.SendEmailForm sendEmailForm;

        public easySuite.Views.AboutView.AboutForm aboutForm;

        /// <summary>
        /// These three tables are handed to the activation wizards and the About form, and
        /// EnableMenuItems reads licensesDataTable to choose which licensing items show.
        /// </summary>
        public System.Data.DataTable modulesDataTable;

        public System.Data.DataTable licensesDataTable;

        public System.Data.DataTable usersDataTable;

        /// <summary>
        /// InitializeHandler must run after currentModule is assigned, since the handler is built
        /// from it; with a null module, currentModuleID is not set here.
        /// </summary>
        public HelpMenu(System.Windows.Forms.MenuItem parentMenuItem, System.Windows.Forms.ToolBar parenttoolbar, System.Windows.Forms.Form mdiparent, easyModule currentmodule, System.Data.DataTable modulesdatatable, System.Data.DataTable licensesdatatable, System.Data.DataTable usersdatatable)
        {
            this.parentMenuItem = parentMenuItem;
            parentToolBar = parenttoolbar;
            mdiParent = mdiparent;
            currentModule = currentmodule;
            InitializeHandler();
            if (currentModule != null)
                currentModuleID = currentModule.currentModuleID;
            modulesDataTable = modulesdatatable;
            licensesDataTable = licensesdatatable;
            usersDataTable = usersdatatable;
            // Cleared so that the first SetClickEvents call attaches the handlers.
            methodsPreviouslyAppended = false;
        }

        /// <summary>
        /// Same as the first constructor, but also keeps the open charts manager that the click
        /// handlers use to refresh the chart window and re-enable module menus.
        /// </summary>
        public HelpMenu(System.Windows.Forms.MenuItem parentMenuItem, System.Windows.Forms.ToolBar parenttoolbar, System.Windows.Forms.Form mdiparent, easyModule currentmodule, OpenChartsController.OpenChartsManager openchartsmanager, System.Data.DataTable modulesdatatable, System.Data.DataTable licensesdatatable, System.Data.DataTable usersdatatable)
        {
            this.parentMenuItem = parentMenuItem;
            parentToolBar = parenttoolbar;
            mdiParent = mdiparent;
            currentModule = currentmodule;
            openChartsManager = openchartsmanager;
            InitializeHandler();
            if (currentModule != null)
                currentModuleID = currentModule.currentModuleID;
            modulesDataTable = modulesdatatable;
            licensesDataTable = licensesdatatable;
            usersDataTable = usersdatatable;
            methodsPreviouslyAppended = false;
        }

        /// <summary>
        /// Looks up each Help entry by its text under parentMenuItem. The separators all share the
        /// text "-", so each of those lookups also passes a number that tells them apart. An entry
        /// that is not found stays null and later steps skip it. The On the Web entry has its own
        /// lookup, because CreateMenuItems rewrites its text to name the module.
        /// </summary>
        public override void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IHelpMenu));

            menuItemHelpContents = moduleHandler.FindMenuItem(parentMenuItem, "&Contents...");
            menuItemHelpSearch = moduleHandler.FindMenuItem(parentMenuItem, "&Search...");
            menuItemHelpIndex = moduleHandler.FindMenuItem(parentMenuItem, "&Index...");
            menuItemHelpSeparator1 = moduleHandler.FindMenuItem(parentMenuItem, "-", 3);
            menuItemHelpTipOfTheDay = moduleHandler.FindMenuItem(parentMenuItem, "&Tip of the Day...");
            menuItemHelpSeparator2 = moduleHandler.FindMenuItem(parentMenuItem, "-", 5);
            menuItemHelpOnTheWeb = FindOnTheWebMenuItem();
            menuItemHelpCheckForUpdates = moduleHandler.FindMenuItem(parentMenuItem, "Check For Updates...");
            menuItemHelpSeparator3 = moduleHandler.FindMenuItem(parentMenuItem, "-", 8);
            menuItemHelpSendEmailToSupport = moduleHandler.FindMenuItem(parentMenuItem, "Send Email To Support...");
            menuItemHelpSeparator4 = moduleHandler.FindMenuItem(parentMenuItem, "-", 10);
            menuItemHelpUpgradeToStandardEdition = moduleHandler.FindMenuItem(parentMenuItem, "Upgrade To Standard Edition...");
            menuItemHelpUpgradeToProEdition = moduleHandler.FindMenuItem(parentMenuItem, "Upgrade To Pro Edition...");
            menuItemHelpActivateServiceAgreement = moduleHandler.FindMenuItem(parentMenuItem, "Activate Service Agreement...");
            menuItemHelpSeparator5 = moduleHandler.FindMenuItem(parentMenuItem, "-", 14);
            menuItemHelpAbout = moduleHandler.FindMenuItem(parentMenuItem, "About");
            menuItemHelpSeparator6 = moduleHandler.FindMenuItem(parentMenuItem, "-", 16);

            _moduleMenuImages = new MenuImage(components);

            _moduleMenuImages.SetImages();
        }

        /// <summary>
        /// Both constructors call this right after currentModule is set.
        /// </summary>
        public override void InitializeHandler()
        {
            moduleHandler = new MenuUtility_Handler(currentModule);
        }

        /// <summary>
        /// InitializeComponent must come first, because SetMergeOrder and SetClickEvents work on
        /// the fields it fills.
        /// </summary>
        public override void CreateMenuItems()
        {
            InitializeComponent();
            SetMergeOrder();
            if (currentModule != null)
            {
                if (currentModule.moduleConfig_Module != null)
                {
                    // Only when the module has its module configuration is the item list cleared
                    // and the web entry renamed; e.g. a ProgramName of Quilts gives "Quilts on the
                    // Web".
                    menuItems = new System.Windows.Forms.MenuItem[0];
                    if (menuItemHelpOnTheWeb != null)
                    {
                        // The item names this module, whichever module named it before.
                        menuItemHelpOnTheWeb.Text = currentModule.moduleConfig_Module.ProgramName + " on the Web";
                    }
                }
            }
            SetClickEvents();
        }

        /// <summary>
        /// Both limits are 0, so the help menu adds no toolbar buttons, though SetToolBarSize is
        /// still called with the parent toolbar.
        /// </summary>
        public override void CreateToolBarButtons()
        {
            toolBarButtons = new System.Windows.Forms.ToolBarButton[0];

            int toolBarMaximumButtons = 0;
            int toolBarMinimumButtons = 0;

            if (moduleHandler != null)
            {
                moduleHandler.SetToolBarSize(toolBarMaximumButtons, toolBarMinimumButtons, parentToolBar);
            }
        }

        /// <summary>
        /// The help menu adds no context menu items.
        /// </summary>
        public override void CreateContextMenuItems()
        {
            contextMenuItems = new System.Windows.Forms.MenuItem[0];
        }

        /// <summary>
        /// Handlers are added only while methodsPreviouslyAppended is false, and each null item is
        /// skipped. The separators get no handler.
        /// </summary>
        public override void SetClickEvents()
        {
            if (methodsPreviouslyAppended == false)
            {
                if (menuItemHelpContents != null)
                {
                    menuItemHelpContents.Click += new System.EventHandler(menuItemHelpContents_Click);
                }
                if (menuItemHelpSearch != null)
                {
                    menuItemHelpSearch.Click += new System.EventHandler(menuItemHelpSearch_Click);
                }
                if (menuItemHelpIndex != null)
                {
                    menuItemHelpIndex.Click += new System.EventHandler(menuItemHelpIndex_Click);
                }
                if (menuItemHelpTipOfTheDay != null)
                {
                    menuItemHelpTipOfTheDay.Click += new System.EventHandler(menuItemHelpTipOfTheDay_Click);
                }
                if (menuItemHelpOnTheWeb != null)
                {
                    menuItemHelpOnTheWeb.Click += new System.EventHandler(menuItemHelpOnTheWeb_Click);
                }
                if (menuItemHelpCheckForUpdates != null)
                {
                    menuItemHelpCheckForUpdates.Click += new System.EventHandler(menuItemHelpCheckForUpdates_Click);
                }
                if (menuItemHelpSendEmailToSupport != null)
                {
                    menuItemHelpSendEmailToSupport.Click += new System.EventHandler(menuItemHelpSendEmailToSupport_Click);
                }
                if (menuItemHelpUpgradeToStandardEdition != null)
                {
                    menuItemHelpUpgradeToStandardEdition.Click += new System.EventHandler(menuItemHelpUpgradeToStandardEdition_Click);
                }
                if (menuItemHelpUpgradeToProEdition != null)
                {
                    menuItemHelpUpgradeToProEdition.Click += new System.EventHandler(menuItemHelpUpgradeToProEdition_Click);
                }
                if (menuItemHelpActivateServiceAgreement != null)
                {
                    menuItemHelpActivateServiceAgreement.Click += new System.EventHandler(menuItemHelpActivateServiceAgreement_Click);
                }
                if (menuItemHelpAbout != null)
                {
                    menuItemHelpAbout.Click += new System.EventHandler(menuItemHelpAbout_Click);
                }
            }
        }

        /// <summary>
        /// Opens the help file at its table of contents. Like every handler below, it refreshes the
        /// chart's parent window first and does nothing more unless isMenuItemAvailable passes for
        /// its own item.
        /// </summary>
        public override void menuItemHelpContents_Click(object sender, System.EventArgs e)
        {
            mdiParentRefresh();

            if (isMenuItemAvailable(menuItemHelpContents))
            {
                // Empty when the module or its system configuration is null.
                string tmphelpfilepath = getHelpFileURL();
                System.Windows.Forms.Help.ShowHelp(mdiParent, tmphelpfilepath, System.Windows.Forms.HelpNavigator.TableOfContents);

                moduleEnableMenuItems();
            }
        }

        /// <summary>
        /// Same flow as Contents, but opens the help file's search view.
        /// </summary>
        public override void menuItemHelpSearch_Click(object sender, System.EventArgs e)
        {
            mdiParentRefresh();

            if (isMenuItemAvailable(menuItemHelpSearch))
            {
                string tmphelpfilepath = getHelpFileURL();
                System.Windows.Forms.Help.ShowHelp(mdiParent, tmphelpfilepath, System.Windows.Forms.HelpNavigator.Find);

                moduleEnableMenuItems();
            }
        }

        /// <summary>
        /// Same flow as Contents, but opens the help file's index.
        /// </summary>
        public override void menuItemHelpIndex_Click(object sender, System.EventArgs e)
        {
            mdiParentRefresh();

            if (isMenuItemAvailable(menuItemHelpIndex))
            {
                string tmphelpfilepath = getHelpFileURL();
                System.Windows.Forms.Help.ShowHelp(mdiParent, tmphelpfilepath, System.Windows.Forms.HelpNavigator.Index);

                moduleEnableMenuItems();
            }
        }

        /// <summary>
        /// Only refreshes and re-enables menus; no tip view is opened here.
        /// </summary>
        public override void menuItemHelpTipOfTheDay_Click(object sender, System.EventArgs e)
        {
            mdiParentRefresh();

            if (isMenuItemAvailable(menuItemHelpTipOfTheDay))
            {
                moduleEnableMenuItems();
            }
        }

        /// <summary>
        /// The form is shown modally and disposed when the using block ends, after which the menus
        /// are re-enabled.
        /// </summary>
        public override void menuItemHelpSendEmailToSupport_Click(object sender, System.EventArgs e)
        {
            mdiParentRefresh();

            if (isMenuItemAvailable(menuItemHelpSendEmailToSupport))
            {
                using (easySuite.Views.SendEmailView.SendEmailForm sendEmailform = new easySuite.Views.SendEmailView.SendEmailForm(currentModule, mdiParent))
                {
                    sendEmailForm = sendEmailform;
                    sendEmailForm.ShowDialog();
                }
                moduleEnableMenuItems();
            }
        }

        /// <summary>
        /// Opens the activation wizard as an order form flagged as upgrading. On OK the module
        /// switches to AdministratorMode, its numeric mode is set to the enum's underlying value,
        /// and its own menus are re-enabled. With a null currentModule the wizard still runs, but
        /// no mode changes.
        /// </summary>
        public override void menuItemHelpUpgradeToStandardEdition_Click(object sender, System.EventArgs e)
        {
            mdiParentRefresh();

            System.Windows.Forms.DialogResult dialog;

            if (isMenuItemAvailable(menuItemHelpUpgradeToStandardEdition))
            {
                using (easySuite.Views.ActivationWizard.ActivationWizardForm activationwizard_welcome = new easySuite.Views.ActivationWizard.ActivationWizardForm(currentModuleID, mdiParent, easySuite.Views.ActivationWizard.IActivationWizard.ActivationWizardFormType.OrderForm, modulesDataTable, licensesDataTable, usersDataTable))
                {
                    this.activationWizard_Welcome = activationwizard_welcome;
                    activationWizard_Welcome.isUpgrading = true;
                    // Passing mdiParent as owner makes the wizard modal to the main window.
                    dialog = activationWizard_Welcome.ShowDialog(mdiParent);
                    if (dialog == System.Windows.Forms.DialogResult.OK)
                    {
                        if (currentModule != null)
                        {
                            currentModule.currentMode = easyModule.Mode.AdministratorMode;
                            currentModule.currentModeNumber = System.Convert.ToInt32(easyModule.Mode.AdministratorMode);
                            currentModule.EnableMenuItems();
                        }
                    }
                }
                // Runs whether or not the wizard returned OK.
                moduleEnableMenuItems();
            }
        }

        /// <summary>
        /// A wizard runs only when currentModule is set; otherwise the click just re-enables menus.
        /// </summary>
        public override void menuItemHelpUpgradeToProEdition_Click(object sender, System.EventArgs e)
        {
            mdiParentRefresh();

            System.Windows.Forms.DialogResult dialog;

            if (isMenuItemAvailable(menuItemHelpUpgradeToProEdition))
            {
                if (currentModule != null)
                {
                    // A module in DemonstrationMode gets the order form and any other mode gets
                    // the edition upgrade form; in both cases an OK result moves the module to
                    // ProfessionalMode and refreshes its menus.
                    if (currentModule.currentMode == easyModule.Mode.DemonstrationMode)
                    {
                        using (easySuite.Views.ActivationWizard.ActivationWizardForm activationwizard_welcome = new easySuite.Views.ActivationWizard.ActivationWizardForm(currentModuleID, mdiParent, easySuite.Views.ActivationWizard.IActivationWizard.ActivationWizardFormType.OrderForm, modulesDataTable, licensesDataTable, usersDataTable))
                        {
                            this.activationWizard_Welcome = activationwizard_welcome;
                            dialog = activationWizard_Welcome.ShowDialog(mdiParent);
                            if (dialog == System.Windows.Forms.DialogResult.OK)
                            {
                                currentModule.currentMode = easyModule.Mode.ProfessionalMode;
                                currentModule.currentModeNumber = System.Convert.ToInt32(easyModule.Mode.ProfessionalMode);
                                currentModule.EnableMenuItems();
                            }
                        }
                    }
                    else
                    {
                        using (easySuite.Views.ActivationWizard.ActivationWizardForm activationwizard_editionupgrade = new easySuite.Views.ActivationWizard.ActivationWizardForm(currentModuleID, mdiParent, easySuite.Views.ActivationWizard.IActivationWizard.ActivationWizardFormType.EditionUpgradeForm, modulesDataTable, licensesDataTable, usersDataTable))
                        {
                            this.activationWizard_EditionUpgrade = activationwizard_editionupgrade;
                            dialog = activationWizard_EditionUpgrade.ShowDialog(mdiParent);
                            if (dialog == System.Windows.Forms.DialogResult.OK)
                            {
                                currentModule.currentMode = easyModule.Mode.ProfessionalMode;
                                currentModule.currentModeNumber = System.Convert.ToInt32(easyModule.Mode.ProfessionalMode);
                                currentModule.EnableMenuItems();
                            }
                        }
                    }
                }
                moduleEnableMenuItems();
            }
        }

        /// <summary>
        /// Opens the configured home website through Process.Start. Nothing opens when the module
        /// or its system configuration is null, but menus are still re-enabled.
        /// </summary>
        public override void menuItemHelpOnTheWeb_Click(object sender, System.EventArgs e)
        {
            mdiParentRefresh();

            if (isMenuItemAvailable(menuItemHelpOnTheWeb))
            {
                if (currentModule != null)
                {
                    if (currentModule.systemConfig_System != null)
                    {
                        System.Diagnostics.Process.Start(currentModule.systemConfig_System.Website_Home);
                    }
                }
                moduleEnableMenuItems();
            }
        }

        /// <summary>
        /// The wizard is disposed and reset to null right after its modal ShowDialog returns, so
        /// each later click builds a fresh one.
        /// </summary>
        public override void menuItemHelpCheckForUpdates_Click(object sender, System.EventArgs e)
        {
            mdiParentRefresh();

            if (isMenuItemAvailable(menuItemHelpCheckForUpdates))
            {
                // When the field is already set, the existing wizard is focused and brought to the
                // front instead of making a second one.
                if (checkForUpdatesWizard == null)
                {
                    checkForUpdatesWizard = new easySuite.Views.CheckForUpdatesWizard.CheckForUpdatesWizardForm(currentModuleID, mdiParent);
                    checkForUpdatesWizard.ShowDialog(mdiParent);
                    checkForUpdatesWizard.Dispose();
                    checkForUpdatesWizard = null;
                }
                else
                {
                    checkForUpdatesWizard.Focus();
                    checkForUpdatesWizard.BringToFront();
                }
                moduleEnableMenuItems();
            }
        }

        /// <summary>
        /// Shows the About form modally, then re-enables menus.
        /// </summary>
        public override void menuItemHelpAbout_Click(object sender, System.EventArgs e)
        {
            mdiParentRefresh();

            if (isMenuItemAvailable(menuItemHelpAbout))
            {
                using (easySuite.Views.AboutView.AboutForm aboutform = new easySuite.Views.AboutView.AboutForm(currentModule, mdiParent))
                {
                    aboutForm = aboutform;
                    // The three tables are set on the form before it is shown.
                    aboutForm.usersDataTable = usersDataTable;
                    aboutForm.licensesDataTable = licensesDataTable;
                    aboutForm.modulesDataTable = modulesDataTable;
                    aboutForm.ShowDialog();
                }
                moduleEnableMenuItems();
            }
        }

        /// <summary>
        /// MergeOrder sets each item's position when WinForms merges menus. These values, 0 to 15,
        /// put Index before Search and On the Web before Tip of the Day, which differs from the
        /// lookup order in InitializeComponent. Separator6 gets no merge order here.
        /// </summary>
        public override void SetMergeOrder()
        {
            if (menuItemHelpContents != null)
            {
                menuItemHelpContents.MergeOrder = 0;
            }

            if (menuItemHelpIndex != null)
            {
                menuItemHelpIndex.MergeOrder = 1;
            }

            if (menuItemHelpSearch != null)
            {
                menuItemHelpSearch.MergeOrder = 2;
            }

            if (menuItemHelpSeparator1 != null)
            {
                menuItemHelpSeparator1.MergeOrder = 3;
            }

            if (menuItemHelpOnTheWeb != null)
            {
                menuItemHelpOnTheWeb.MergeOrder = 4;
            }

            if (menuItemHelpCheckForUpdates != null)
            {
                menuItemHelpCheckForUpdates.MergeOrder = 5;
            }

            if (menuItemHelpSeparator2 != null)
            {
                menuItemHelpSeparator2.MergeOrder = 6;
            }

            if (menuItemHelpTipOfTheDay != null)
            {
                menuItemHelpTipOfTheDay.MergeOrder = 7;
            }

            if (menuItemHelpSeparator3 != null)
            {
                menuItemHelpSeparator3.MergeOrder = 8;
            }

            if (menuItemHelpSendEmailToSupport != null)
            {
                menuItemHelpSendEmailToSupport.MergeOrder = 9;
            }

            if (menuItemHelpSeparator4 != null)
            {
                menuItemHelpSeparator4.MergeOrder = 10;
            }

            if (menuItemHelpUpgradeToStandardEdition != null)
            {
                menuItemHelpUpgradeToStandardEdition.MergeOrder = 11;
            }

            if (menuItemHelpUpgradeToProEdition != null)
            {
                menuItemHelpUpgradeToProEdition.MergeOrder = 12;
            }

            if (menuItemHelpActivateServiceAgreement != null)
            {
                menuItemHelpActivateServiceAgreement.MergeOrder = 13;
            }

            if (menuItemHelpSeparator5 != null)
            {
                menuItemHelpSeparator5.MergeOrder = 14;
            }

            if (menuItemHelpAbout != null)
            {
                menuItemHelpAbout.MergeOrder = 15;
            }
        }

        /// <summary>
        /// Applies the caller's flags to the fixed items, then sets the licensing items from the
        /// license row for currentModuleID. Each licensing item is first disabled and hidden, then
        /// shown only when its rule passes, so nothing carries over from an earlier call. Through
        /// ToString, DBNull and empty columns both read as "".
        /// </summary>
        public override void EnableMenuItems(bool enableHelpContents, bool enableHelpSearch, bool enableHelpIndex, bool enableHelpTipOfTheDay, bool enableHelpOnTheWeb, bool enableHelpCheckForUpdates, bool enableHelpSendEmailToSupport, bool enableHelpAbout)
        {
            if (moduleHandler != null)
            {
                moduleHandler.EnableMenuItem(menuItemHelpContents, enableHelpContents);
                moduleHandler.EnableMenuItem(menuItemHelpSearch, enableHelpSearch);
                moduleHandler.EnableMenuItem(menuItemHelpIndex, enableHelpIndex);
                moduleHandler.EnableMenuItem(menuItemHelpTipOfTheDay, enableHelpTipOfTheDay);
                // Separator2 follows the Tip of the Day flag, not a flag of its own.
                moduleHandler.EnableMenuItem(menuItemHelpSeparator2, enableHelpTipOfTheDay);
                if (menuItemHelpOnTheWeb != null)
                {
                    moduleHandler.EnableMenuItem(menuItemHelpOnTheWeb, enableHelpOnTheWeb);
                }
                moduleHandler.EnableMenuItem(menuItemHelpCheckForUpdates, enableHelpCheckForUpdates);
                moduleHandler.EnableMenuItem(menuItemHelpSendEmailToSupport, enableHelpSendEmailToSupport);
                moduleHandler.EnableMenuItem(menuItemHelpAbout, enableHelpAbout);

                QuanoLix.easySuite.UpdateDAO.Licenses licensesDAO_Licenses = new QuanoLix.easySuite.UpdateDAO.Licenses();
                // The code reads a null row as no license for this module, and that shows both
                // upgrade items.
                System.Data.DataRow licensedatarow = licensesDAO_Licenses.FindByModule(licensesDataTable, currentModuleID);

                if (moduleHandler != null)
                {
                    moduleHandler.EnableMenuItem(menuItemHelpUpgradeToStandardEdition, false);
                    if (menuItemHelpUpgradeToStandardEdition != null)
                    {
                        menuItemHelpUpgradeToStandardEdition.Visible = false;
                    }
                    // Standard shows when the row has both a special edition name and an ID list,
                    // or else when it has no product activation key. E.g. an empty name with
                    // product key K leaves it hidden.
                    if (licensedatarow != null)
                    {
                        if (licensedatarow[licensesDAO_Licenses.FIELD_LICENSESPECIALEDITIONNAME].ToString() != "" && licensedatarow[licensesDAO_Licenses.FIELD_LICENSESPECIALEDITIONIDLIST].ToString() != "")
                        {
                            moduleHandler.EnableMenuItem(menuItemHelpUpgradeToStandardEdition, true);
                            if (menuItemHelpUpgradeToStandardEdition != null)
                            {
                                menuItemHelpUpgradeToStandardEdition.Visible = true;
                            }
                        }
                        else if (licensedatarow[licensesDAO_Licenses.FIELD_LICENSEPRODUCTACTIVATIONKEY].ToString() == "")
                        {
                            moduleHandler.EnableMenuItem(menuItemHelpUpgradeToStandardEdition, true);
                            if (menuItemHelpUpgradeToStandardEdition != null)
                            {
                                menuItemHelpUpgradeToStandardEdition.Visible = true;
                            }
                        }
                    }
                    else
                    {
                        moduleHandler.EnableMenuItem(menuItemHelpUpgradeToStandardEdition, true);
                        if (menuItemHelpUpgradeToStandardEdition != null)
                        {
                            menuItemHelpUpgradeToStandardEdition.Visible = true;
                        }
                    }

                    moduleHandler.EnableMenuItem(menuItemHelpUpgradeToProEdition, false);
                    if (menuItemHelpUpgradeToProEdition != null)
                    {
                        menuItemHelpUpgradeToProEdition.Visible = false;
                    }
                    // Pro shows only when the edition key and the edition upgrade key are both
                    // empty.
                    if (licensedatarow != null)
                    {
                        if (licensedatarow[licensesDAO_Licenses.FIELD_LICENSEEDITIONACTIVATIONKEY].ToString() == "" && licensedatarow[licensesDAO_Licenses.FIELD_LICENSEEDITIONUPGRADEACTIVATIONKEY].ToString() == "")
                        {
                            moduleHandler.EnableMenuItem(menuItemHelpUpgradeToProEdition, true);
                            if (menuItemHelpUpgradeToProEdition != null)
                            {
                                menuItemHelpUpgradeToProEdition.Visible = true;
                            }
                        }
                    }
                    else
                    {
                        moduleHandler.EnableMenuItem(menuItemHelpUpgradeToProEdition, true);
                        if (menuItemHelpUpgradeToProEdition != null)
                        {
                            menuItemHelpUpgradeToProEdition.Visible = true;
                        }
                    }

                    moduleHandler.EnableMenuItem(menuItemHelpActivateServiceAgreement, false);
                    if (menuItemHelpActivateServiceAgreement != null)
                    {
                        menuItemHelpActivateServiceAgreement.Visible = false;
                    }
                    // The first non-empty service agreement key in any row of the table counts,
                    // not only a key in this module's row.
                    string serviceagreementkey = "";
                    if (licensesDataTable != null)
                    {
                        foreach (System.Data.DataRow datarow in licensesDataTable.Rows)
                        {
                            if (!(string.IsNullOrEmpty(datarow[licensesDAO_Licenses.FIELD_LICENSESERVICEAGREEMENTACTIVATIONKEY].ToString())))
                            {
                                serviceagreementkey = datarow[licensesDAO_Licenses.FIELD_LICENSESERVICEAGREEMENTACTIVATIONKEY].ToString();
                                break;
                            }
                        }
                    }
                    // When no key exists anywhere, the item shows only if this module's row has at
                    // least one of the product, edition or edition upgrade keys; with no row it
                    // stays hidden.
                    if (string.IsNullOrEmpty(serviceagreementkey))
                    {
                        if (licensedatarow != null)
                        {
                            if (licensedatarow[licensesDAO_Licenses.FIELD_LICENSEPRODUCTACTIVATIONKEY].ToString() == "" && licensedatarow[licensesDAO_Licenses.FIELD_LICENSEEDITIONACTIVATIONKEY].ToString() == "" && licensedatarow[licensesDAO_Licenses.FIELD_LICENSEEDITIONUPGRADEACTIVATIONKEY].ToString() == "")
                            {
                                if (menuItemHelpActivateServiceAgreement != null)
                                {
                                    menuItemHelpActivateServiceAgreement.Visible = false;
                                }
                            }
                            else
                            {
                                moduleHandler.EnableMenuItem(menuItemHelpActivateServiceAgreement, true);
                                if (menuItemHelpActivateServiceAgreement != null)
                                {
                                    menuItemHelpActivateServiceAgreement.Visible = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        // The agreement counts as expired unless this module's row has a license
                        // ID, in which case IsExpired decides. An expired or unknown agreement
                        // shows the item. A non-numeric ID makes Convert.ToInt32 throw.
                        bool isexpiredserviceagreement = true;
                        if (licensedatarow != null)
                        {
                            if (!string.IsNullOrEmpty(licensedatarow[licensesDAO_Licenses.FIELD_LICENSEID].ToString()))
                            {
                                isexpiredserviceagreement = licensesDAO_Licenses.IsExpired(System.Convert.ToInt32(licensedatarow[licensesDAO_Licenses.FIELD_LICENSEID].ToString()));
                            }
                        }
                        if (isexpiredserviceagreement == true)
                        {
                            moduleHandler.EnableMenuItem(menuItemHelpActivateServiceAgreement, true);
                            if (menuItemHelpActivateServiceAgreement != null)
                            {
                                menuItemHelpActivateServiceAgreement.Visible = true;
                            }
                        }
                    }

                    // Separator5 shows when any of the three licensing items shows and hides when
                    // none does; if any of the four items is null, its state is left as is. Trace:
                    // product key K, all other keys empty, no service key in the table gives
                    // Standard hidden, Pro shown, service agreement shown, so the separator shows.
                    if (menuItemHelpUpgradeToStandardEdition != null && menuItemHelpUpgradeToProEdition != null && menuItemHelpActivateServiceAgreement != null && menuItemHelpSeparator5 != null)
                    {
                        if (menuItemHelpUpgradeToStandardEdition.Visible == true || menuItemHelpUpgradeToProEdition.Visible == true || menuItemHelpActivateServiceAgreement.Visible == true)
                        {
                            moduleHandler.EnableMenuItem(menuItemHelpSeparator5, true);
                            if (menuItemHelpSeparator5 != null)
                            {
                                menuItemHelpSeparator5.Visible = true;
                            }
                        }
                        else
                        {
                            moduleHandler.EnableMenuItem(menuItemHelpSeparator5, false);
                            if (menuItemHelpSeparator5 != null)
                            {
                                menuItemHelpSeparator5.Visible = false;
                            }
                        }
                    }
                }
                licensesDAO_Licenses = null;
                licensedatarow = null;
            }
        }

        /// <summary>
        /// Joins the program directory and help file name with no separator between them, so the
        /// directory value must end with one; e.g. dir\ plus help.chm gives dir\help.chm.
        /// </summary>
        private string getHelpFileURL()
        {
            string tmphelpfilepath = "";
            if (currentModule != null)
            {
                if (currentModule.systemConfig_System != null)
                {
                    tmphelpfilepath = currentModule.systemConfig_System.Directory_Program + currentModule.systemConfig_System.File_Help;
                }
            }
            return tmphelpfilepath;
        }

        /// <summary>
        /// Refreshes the MDI parent of the chart the charts manager marks as current. Any null link
        /// in that chain makes this a no-op.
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
        /// Re-enables menus through the module held by the charts manager, which need not be
        /// currentModule; it does nothing when either is null.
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
        /// True only for a non-null, enabled, visible item while the MDI parent's Tag parses to
        /// easyQuiltPatternsModuleID, so handlers act only when the parent window carries this
        /// module's ID. E.g. Tag "12" with an ID of 12 gives true, and a null or empty Tag gives
        /// false. A non-numeric Tag makes Convert.ToInt32 throw.
        /// </summary>
        private bool isMenuItemAvailable(System.Windows.Forms.MenuItem menuItem)
        {
            bool isMenuItemAvailable = false;
            if (menuItem != null)
            {
                if (menuItem.Enabled == true && menuItem.Visible == true)
                {
                    if (mdiParent != null)
                    {
                        if (mdiParent.Tag != null && mdiParent.Tag.ToString() != "")
                        {
                            if (System.Convert.ToInt32(mdiParent.Tag.ToString()) == easyQuiltPatternsModuleID)
                            {
                                isMenuItemAvailable = true;
                            }
                        }
                    }
                }
            }
            return isMenuItemAvailable;
        }
    }
}
