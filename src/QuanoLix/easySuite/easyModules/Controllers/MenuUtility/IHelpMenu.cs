/*
 * Binds the Help menu entries that already exist under a parent menu item to fields, finding them
 * by exact caption, by caption suffix or by separator position, and runs the help, web,
 * update-check and activation actions for one module. A caller builds it with the parent menu,
 * toolbar, MDI parent form and module context, then calls CreateMenuItems, which runs
 * InitializeComponent to bind the fields and then attaches click handlers unless
 * methodsPreviouslyAppended is true. The wizard handlers act only when their item is enabled and
 * visible and the MDI parent's Tag matches currentModuleID. EnableMenuItems sets the fixed items
 * from its arguments and sets the three licensing items from the module's license row. It and the
 * toolbar sizing go through the handler field, which InitializeComponent sets back to null, so
 * InitializeHandler must run again before either has any effect.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using QuanoLix.easySuite.ConfigDAO;
using QuanoLix.easySuite.Views.ActivationWizard;
using QuanoLix.easySuite.Views.CheckForUpdatesWizard;
using QuanoLix.easySuite.Controllers.MenuUtility.MenuImageLib;
using QuanoLix.easySuite.UpdateDAO;


namespace QuanoLix.easySuite.easyModules.Controllers.MenuUtility
{
	/// <summary>
	/// Adds no menu entries of its own: each item field is bound to an entry already present under
	/// parentMenuItem, and the Create methods set menuItems, toolBarButtons and contextMenuItems to
	/// empty arrays.
	/// </summary>
	public class IHelpMenu
	{
        // member variables ---------------------------------------------------

		public MenuImage _menuImages;
        /// <summary>
        /// Used for caption lookup, enabling items and toolbar sizing. It is null after
        /// InitializeComponent and after Dispose, so each use outside InitializeComponent tests it
        /// first.
        /// </summary>
        public IMenuUtility_Handler handler;
        /// <summary>
        /// The menu whose direct children are searched. When it is null, FindSeparator and
        /// FindOnTheWebMenuItem return null.
        /// </summary>
        public MenuItem parentMenuItem = null;
        public ToolBar parentToolBar = null;
        public MenuItem[] menuItems;
        public MenuItem[] contextMenuItems;
        public ToolBarButton[] toolBarButtons;
        /// <summary>
        /// Owner of the help windows and dialogs. Its Tag, compared as a string with
        /// currentModuleID, decides whether this instance's wizard handlers act.
        /// </summary>
        public Form mdiParent = null;
        /// <summary>
        /// Assigned inside a using block, so the form is disposed when ShowDialog returns but the
        /// field still refers to it afterwards.
        /// </summary>
        public CheckForUpdatesWizardForm checkForUpdatesWizard = null;
        /// <summary>
        /// Each activation field is non-null only while its modal dialog is open and is set back to
        /// null once ShowDialog returns. A click that finds it non-null refocuses that form instead
        /// of creating another.
        /// </summary>
        public ActivationWizardForm activationWizard_Welcome = null;
        public ActivationWizardForm activationWizard_EditionUpgrade = null;
        public ActivationWizardForm activationWizard_ServiceAgreement = null;
        /// <summary>
        /// Stays 0 unless a constructor with a module id is used. It is passed to the wizards and
        /// to Licenses.Find, and it is compared with mdiParent.Tag.
        /// </summary>
        public int currentModuleID = 0;
        /// <summary>
        /// The three tables are passed only to the service-agreement wizard.
        /// </summary>
        public DataTable modulesDataTable = null;
        public DataTable licensesDataTable = null;
        public DataTable usersDataTable = null;
        public int easyThreadsModuleID = 1;
        public int easyWebsitesModuleID = 7;
        public int easyEmbFileModuleID = 2;
        public int zalteRexModuleID = 3;
        public int easyPeopleModuleID = 4;
        public int easyFabricsModuleID = 5;
        public int easyQuiltPatternsModuleID = 6;
        public int easyNotionsModuleID = 7;
        public int easyBooksModuleID = 8;
        public int easyMagazinesModuleID = 9;
        public int easyNotesModuleID = 10;
        public int easyListsModuleID = 11;
        public int easyTasksModuleID = 12;
        public int easyPasswordsModuleID = 14;
        public int easyRecipesModuleID = 15;
        public int easyMealsModuleID = 16;
        public int easyGroceryListsModuleID = 17;
        public int easySewingPatternsModuleID = 19;

        // variables to control creation of menu items, context menu items and toolbar buttons
        public bool methodsPreviouslyAppended = false;
        /// <summary>
        /// A new container is created by each InitializeComponent call and handed to MenuImage;
        /// Dispose(true) disposes the current one.
        /// </summary>
        public IContainer components;

          /// <summary>
          /// Bound by InitializeComponent. Any of these may stay null when no entry with the
          /// expected caption or position exists, which is why every use tests for null.
          /// </summary>
          public MenuItem menuItemHelpContents;
          public MenuItem menuItemHelpSearch;
          public MenuItem menuItemHelpIndex;
          /// <summary>
          /// Separators are bound by position alone: Separator1 is the first "-" child of
          /// parentMenuItem, Separator2 the second, and so on, whatever items lie between them.
          /// </summary>
          public MenuItem menuItemHelpSeparator1;
          public MenuItem menuItemHelpTipOfTheDay;
          public MenuItem menuItemHelpSeparator2;
          public MenuItem menuItemHelpOnTheWeb;
          public MenuItem menuItemHelpCheckForUpdates;
          public MenuItem menuItemHelpSeparator3;
          public MenuItem menuItemHelpSendEmailToSupport;
          public MenuItem menuItemHelpSeparator4;
          public MenuItem menuItemHelpUpgradeToStandardEdition;
          public MenuItem menuItemHelpUpgradeToProEdition;
          public MenuItem menuItemHelpActivateServiceAgreement;
          public MenuItem menuItemHelpSeparator5;
          public MenuItem menuItemHelpAbout;
          public MenuItem menuItemHelpSeparator6;

		// methods ------------------------------------------------------------

        public IHelpMenu()
		{
            // With no parent menu, a later InitializeComponent finds no separators and no "on the
            // Web" entry.
            handler = new IMenuUtility_Handler();
        }

        /// <summary>
        /// currentModuleID stays 0 here, so isModuleOpen is true only when mdiParent.Tag reads as
        /// "0".
        /// </summary>
        public IHelpMenu(MenuItem parentMenuItem,
						 ToolBar parenttoolbar,
						 Form mdiparent)
		{
            this.parentMenuItem = parentMenuItem;
            this.parentToolBar = parenttoolbar;
			this.mdiParent = mdiparent;
            handler = new IMenuUtility_Handler();
        }

        public IHelpMenu(MenuItem parentMenuItem,
						 ToolBar parenttoolbar,
						 Form mdiparent,
						 int currentmoduleid)
		{
            this.parentMenuItem = parentMenuItem;
            this.parentToolBar = parenttoolbar;
			this.mdiParent = mdiparent;
			this.currentModuleID = currentmoduleid;
            handler = new IMenuUtility_Handler();
        }

        public IHelpMenu(MenuItem parentMenuItem,
						 ToolBar parenttoolbar,
						 Form mdiparent,
						 int currentmoduleid,
						 DataTable modulesdatatable,
						 DataTable licensesdatatable,
						 DataTable usersdatatable)
		{
            this.parentMenuItem = parentMenuItem;
            this.parentToolBar = parenttoolbar;
			this.mdiParent = mdiparent;
            // InitializeHandler is virtual and called from the constructor, so a subclass override
            // runs before that subclass's own constructor body.
            InitializeHandler();
			this.currentModuleID = currentmoduleid;
			this.modulesDataTable = modulesdatatable;
			this.licensesDataTable = licensesdatatable;
			this.usersDataTable = usersdatatable;
		}

        /// <param name="disposing">True if Disposing</param>
        protected void Dispose( bool disposing )
		{
			// components is disposed only when disposing is true, but handler is cleared in either
			// case.
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
            handler = null;
		}

        /// <summary>
        /// This binds the fields to entries that already exist under parentMenuItem, looked up by
        /// their exact captions, including the &amp; accelerator markers (the "on the Web" item by its
        /// end, FindOnTheWebMenuItem). A caption that differs
        /// leaves the field null, and every later use checks for that.
        /// </summary>
        public virtual void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.Resources.ResourceManager Resources = new System.Resources.ResourceManager(typeof(IHelpMenu));

            if (this.handler == null)
            {
                this.InitializeHandler();
            }

			// initialize each menu item in this menu ---------------------
            this.menuItemHelpContents = this.handler.FindMenuItem(this.parentMenuItem, "&Contents...");
            this.menuItemHelpSearch = this.handler.FindMenuItem(this.parentMenuItem, "&Search...");
            this.menuItemHelpIndex = this.handler.FindMenuItem(this.parentMenuItem, "&Index...");
            this.menuItemHelpSeparator1 = this.FindSeparator(1);
            this.menuItemHelpTipOfTheDay = this.handler.FindMenuItem(this.parentMenuItem, "&Tip of the Day...");
            this.menuItemHelpSeparator2 = this.FindSeparator(2);
            this.menuItemHelpOnTheWeb = this.FindOnTheWebMenuItem();
            this.menuItemHelpCheckForUpdates = this.handler.FindMenuItem(this.parentMenuItem, "Check For Updates...");
            this.menuItemHelpSeparator3 = this.FindSeparator(3);
            this.menuItemHelpSendEmailToSupport = this.handler.FindMenuItem(this.parentMenuItem, "Send Email To Support...");
            this.menuItemHelpSeparator4 = this.FindSeparator(4);
            this.menuItemHelpUpgradeToStandardEdition = this.handler.FindMenuItem(this.parentMenuItem, "Upgrade To Standard Edition...");
            this.menuItemHelpUpgradeToProEdition = this.handler.FindMenuItem(this.parentMenuItem, "Upgrade To Pro Edition...");
            this.menuItemHelpActivateServiceAgreement = this.handler.FindMenuItem(this.parentMenuItem, "Activate Service Agreement...");
            this.menuItemHelpSeparator5 = this.FindSeparator(5);
            this.menuItemHelpAbout = this.handler.FindMenuItem(this.parentMenuItem, "About");
            this.menuItemHelpSeparator6 = this.FindSeparator(6);

			// lastly, initialize the menu images control ------------------
			// this MUST go after initializing the menu items
			// because it uses the menu bar from this class
			_menuImages = new MenuImage(components);
			_menuImages.SetImages();

            // null out the handler
            this.handler = null;
        }

        /// <summary>
        /// Called by the full constructor and by InitializeComponent when handler is null. Because
        /// InitializeComponent nulls handler again, a further call is needed before EnableMenuItems
        /// or CreateToolBarButtons do anything.
        /// </summary>
        public virtual void InitializeHandler()
        {
            this.handler = new IMenuUtility_Handler();
        }

        /// <summary>
        /// Counts children whose Text is exactly "-" in menu order and returns the one at the
        /// 1-based occurrence. For example, with Contents, Search, -, Tip, -, on the Web,
        /// occurrence 2 returns the second "-". Occurrence 0, or any number past the count, gives
        /// null.
        /// </summary>
        private MenuItem FindSeparator(int occurrence)
        {
            if (this.parentMenuItem == null)
            {
                return null;
            }
            int count = 0;
            foreach (MenuItem item in this.parentMenuItem.MenuItems)
            {
                // Only direct children are examined; submenus are not entered.
                if (item.Text == "-")
                {
                    count++;
                    if (count == occurrence)
                    {
                        return item;
                    }
                }
            }
            return null;
        }

		/// <summary>
		/// Runs InitializeComponent on every call, so the fields are rebound and components and
		/// _menuImages are replaced each time. Nothing here sets methodsPreviouslyAppended, so
		/// every call made while it is false attaches the click handlers again on top of earlier
		/// ones.
		/// </summary>
		public virtual void CreateMenuItems()
		{
			InitializeComponent();

			// Nothing new is created; the Help entries in use are the existing ones bound by
			// InitializeComponent.
			this.menuItems = new MenuItem[0];

			if (this.menuItemHelpOnTheWeb != null)
			{
				// The suite's own caption, without the name another module put in front of it.
				this.menuItemHelpOnTheWeb.Text = "on the Web";
			}

			// add event handlers for buttons (a closed module's are taken off the suite's items: easyModule.RemoveMenuClickEvents)
			if (!this.methodsPreviouslyAppended)
			{
				this.SetClickEvents();
			}
		}

		/// <summary>
		/// Adds no buttons. It passes zero divider and zero spacing for parentToolBar, but only
		/// while handler is non-null, and that holds after InitializeComponent only if
		/// InitializeHandler has run since.
		/// </summary>
		public virtual void CreateToolBarButtons()
		{
			this.toolBarButtons = new ToolBarButton[0];
			int buttonDivider = 0;
			int spaceBetweenButtons = 0;
			if (this.handler != null)
			{
				this.handler.SetToolBarSize(buttonDivider, spaceBetweenButtons, this.parentToolBar);
			}
		}

		/// <summary>
		/// Help contributes no context menu entries.
		/// </summary>
		public virtual void CreateContextMenuItems()
		{
            this.contextMenuItems = new MenuItem[0];
        }

		/// <summary>
		/// Each += adds another delegate, so if this runs twice a single click runs the handler
		/// twice. Unbound items are skipped, and separators get no handler.
		/// </summary>
		public virtual void SetClickEvents()
		{
			// add event handlers for buttons
			if (this.menuItemHelpContents != null)
			{
				this.menuItemHelpContents.Click += new System.EventHandler(this.menuItemHelpContents_Click);
			}
			if (this.menuItemHelpSearch != null)
			{
				this.menuItemHelpSearch.Click += new System.EventHandler(this.menuItemHelpSearch_Click);
			}
			if (this.menuItemHelpIndex != null)
			{
				this.menuItemHelpIndex.Click += new System.EventHandler(this.menuItemHelpIndex_Click);
			}
			if (this.menuItemHelpTipOfTheDay != null)
			{
				this.menuItemHelpTipOfTheDay.Click += new System.EventHandler(this.menuItemHelpTipOfTheDay_Click);
			}
			if (this.menuItemHelpOnTheWeb != null)
			{
				this.menuItemHelpOnTheWeb.Click += new System.EventHandler(this.menuItemHelpOnTheWeb_Click);
			}
			if (this.menuItemHelpCheckForUpdates != null)
			{
				this.menuItemHelpCheckForUpdates.Click += new System.EventHandler(this.menuItemHelpCheckForUpdates_Click);
			}
			if (this.menuItemHelpSendEmailToSupport != null)
			{
				this.menuItemHelpSendEmailToSupport.Click += new System.EventHandler(this.menuItemHelpSendEmailToSupport_Click);
			}
			if (this.menuItemHelpUpgradeToStandardEdition != null)
			{
				this.menuItemHelpUpgradeToStandardEdition.Click += new System.EventHandler(this.menuItemHelpUpgradeToStandardEdition_Click);
			}
			if (this.menuItemHelpUpgradeToProEdition != null)
			{
				this.menuItemHelpUpgradeToProEdition.Click += new System.EventHandler(this.menuItemHelpUpgradeToProEdition_Click);
			}
			if (this.menuItemHelpActivateServiceAgreement != null)
			{
				this.menuItemHelpActivateServiceAgreement.Click += new System.EventHandler(this.menuItemHelpActivateServiceAgreement_Click);
			}
			if (this.menuItemHelpAbout != null)
			{
				this.menuItemHelpAbout.Click += new System.EventHandler(this.menuItemHelpAbout_Click);
			}
		}

        /// <summary>
        /// Loads the system configuration on each click and builds the help path by plain
        /// concatenation, so Directory_Program must end with its path separator for the file name
        /// to join correctly. The help file opens on its contents tab with mdiParent as parent.
        /// </summary>
        public virtual void menuItemHelpContents_Click(Object sender, System.EventArgs e)
		{
            Config_System sysConfig = new Config_System();
            bool blnLoaded = sysConfig.Load();
            string strHelpFile = sysConfig.Directory_Program + sysConfig.File_Help;
            Help.ShowHelp(this.mdiParent, strHelpFile, HelpNavigator.TableOfContents);
            sysConfig = null;
        }

        /// <summary>
        /// Builds the same help path as the Contents handler and opens the file on its search
        /// (Find) tab.
        /// </summary>
        public virtual void menuItemHelpSearch_Click(Object sender, System.EventArgs e)
		{
            Config_System sysConfig = new Config_System();
            bool blnLoaded = sysConfig.Load();
            string strHelpFile = sysConfig.Directory_Program + sysConfig.File_Help;
            Help.ShowHelp(this.mdiParent, strHelpFile, HelpNavigator.Find);
            sysConfig = null;
        }

        /// <summary>
        /// Builds the same help path as the Contents handler and opens the file on its index tab.
        /// </summary>
        public virtual void menuItemHelpIndex_Click(Object sender, System.EventArgs e)
		{
            Config_System sysConfig = new Config_System();
            bool blnLoaded = sysConfig.Load();
            string strHelpFile = sysConfig.Directory_Program + sysConfig.File_Help;
            Help.ShowHelp(this.mdiParent, strHelpFile, HelpNavigator.Index);
            sysConfig = null;
        }

        public virtual void menuItemHelpTipOfTheDay_Click(Object sender, System.EventArgs e)
		{
        }

        /// <summary>
        /// Process.Start hands the configured Website_Home string to the shell, which opens it with
        /// the default handler for that address.
        /// </summary>
        public virtual void menuItemHelpOnTheWeb_Click(Object sender, System.EventArgs e)
		{
            Config_System sysConfig = new Config_System();
            bool blnLoaded = sysConfig.Load();
            System.Diagnostics.Process.Start(sysConfig.Website_Home);
            sysConfig = null;
        }

        /// <summary>
        /// Unlike the activation handlers, it never refocuses an earlier form: each accepted click
        /// creates a new wizard, which is disposed when the modal dialog closes.
        /// </summary>
        public virtual void menuItemHelpCheckForUpdates_Click(Object sender, System.EventArgs e)
		{
            if (this.menuItemHelpCheckForUpdates != null)
            {
                // Enabled and Visible are checked inside the handler as well, so a click reaching
                // a hidden or disabled item does nothing. isModuleOpen stops the handler when
                // another module is the one open.
                if (this.menuItemHelpCheckForUpdates.Enabled && this.menuItemHelpCheckForUpdates.Visible && this.isModuleOpen())
                {
                    using (checkForUpdatesWizard = new CheckForUpdatesWizardForm(this.currentModuleID, this.mdiParent))
                    {
                        checkForUpdatesWizard.ShowDialog(this.mdiParent);
                    }
                }
            }
        }

        public virtual void menuItemHelpSendEmailToSupport_Click(Object sender, System.EventArgs e)
		{
        }

        /// <summary>
        /// Shows the wizard with form type ActivationWizard_EditionUpgradeForm and holds it in
        /// activationWizard_Welcome. The dialog result does not change any menu state.
        /// </summary>
        public virtual void menuItemHelpUpgradeToStandardEdition_Click(Object sender, System.EventArgs e)
		{
            if (this.menuItemHelpUpgradeToStandardEdition != null)
            {
                if (this.menuItemHelpUpgradeToStandardEdition.Enabled && this.menuItemHelpUpgradeToStandardEdition.Visible && this.isModuleOpen())
                {
                    // ShowDialog is modal, so the field is non-null only while the dialog runs.
                    // The else branch refocuses that form if this handler is entered again
                    // meanwhile.
                    if (activationWizard_Welcome == null)
                    {
                        activationWizard_Welcome = new ActivationWizardForm(this.currentModuleID, IActivationWizard.ActivationWizardFormType.ActivationWizard_EditionUpgradeForm);
                        DialogResult rslt = activationWizard_Welcome.ShowDialog(this.mdiParent);
                        if (rslt == DialogResult.OK)
                        {
                        }
                        activationWizard_Welcome = null;
                    }
                    else
                    {
                        activationWizard_Welcome.Focus();
                        activationWizard_Welcome.BringToFront();
                    }
                }
            }
        }

        /// <summary>
        /// Same flow as the Standard handler, with form type ActivationWizard_EditionForm held in
        /// activationWizard_EditionUpgrade.
        /// </summary>
        public virtual void menuItemHelpUpgradeToProEdition_Click(Object sender, System.EventArgs e)
		{
            if (this.menuItemHelpUpgradeToProEdition != null)
            {
                if (this.menuItemHelpUpgradeToProEdition.Enabled && this.menuItemHelpUpgradeToProEdition.Visible && this.isModuleOpen())
                {
                    if (activationWizard_EditionUpgrade == null)
                    {
                        activationWizard_EditionUpgrade = new ActivationWizardForm(this.currentModuleID, IActivationWizard.ActivationWizardFormType.ActivationWizard_EditionForm);
                        DialogResult rslt = activationWizard_EditionUpgrade.ShowDialog(this.mdiParent);
                        if (rslt == DialogResult.OK)
                        {
                        }
                        activationWizard_EditionUpgrade = null;
                    }
                    else
                    {
                        activationWizard_EditionUpgrade.Focus();
                        activationWizard_EditionUpgrade.BringToFront();
                    }
                }
            }
        }

        /// <summary>
        /// Only this wizard receives the MDI parent and the three DataTables. On OK the item is
        /// disabled and hidden, so it cannot be chosen again until EnableMenuItems shows it.
        /// </summary>
        public virtual void menuItemHelpActivateServiceAgreement_Click(Object sender, System.EventArgs e)
		{
            if (this.menuItemHelpActivateServiceAgreement != null)
            {
                if (this.menuItemHelpActivateServiceAgreement.Enabled && this.menuItemHelpActivateServiceAgreement.Visible && this.isModuleOpen())
                {
                    if (activationWizard_ServiceAgreement == null)
                    {
                        activationWizard_ServiceAgreement = new ActivationWizardForm(this.currentModuleID,
                                                                                     this.mdiParent,
                                                                                     IActivationWizard.ActivationWizardFormType.ActivationWizard_ServiceAgreementForm,
                                                                                     this.modulesDataTable,
                                                                                     this.licensesDataTable,
                                                                                     this.usersDataTable);
                        DialogResult rslt = activationWizard_ServiceAgreement.ShowDialog(this.mdiParent);
                        if (rslt == DialogResult.OK)
                        {
                            this.menuItemHelpActivateServiceAgreement.Enabled = false;
                            this.menuItemHelpActivateServiceAgreement.Visible = false;
                        }
                        activationWizard_ServiceAgreement = null;
                    }
                    else
                    {
                        activationWizard_ServiceAgreement.Focus();
                        activationWizard_ServiceAgreement.BringToFront();
                    }
                    // Passing each fixed item's current Enabled leaves those items as they are, so
                    // the call in effect recomputes the three licensing items from the license
                    // row. It runs only when all eight fixed items are bound, and it does nothing
                    // while handler is null.
                    if (this.menuItemHelpContents != null &&
                        this.menuItemHelpSearch != null &&
                        this.menuItemHelpIndex != null &&
                        this.menuItemHelpTipOfTheDay != null &&
                        this.menuItemHelpOnTheWeb != null &&
                        this.menuItemHelpCheckForUpdates != null &&
                        this.menuItemHelpSendEmailToSupport != null &&
                        this.menuItemHelpAbout != null)
                    {
                        this.EnableMenuItems(this.menuItemHelpContents.Enabled,
                                             this.menuItemHelpSearch.Enabled,
                                             this.menuItemHelpIndex.Enabled,
                                             this.menuItemHelpTipOfTheDay.Enabled,
                                             this.menuItemHelpOnTheWeb.Enabled,
                                             this.menuItemHelpCheckForUpdates.Enabled,
                                             this.menuItemHelpSendEmailToSupport.Enabled,
                                             this.menuItemHelpAbout.Enabled
                                             );
                    }
                }
            }
        }

        public virtual void menuItemHelpAbout_Click(Object sender, System.EventArgs e)
		{
        }

        /// <summary>
        /// The suite's one "on the Web" item: a module opened before may have put its own name in front of it.
        /// </summary>
        protected MenuItem FindOnTheWebMenuItem()
        {
            // The loop does not stop at a match, so with several matching children the last one
            // wins. For example, "X on the Web" followed by "on the Web" returns the second. The
            // null test in the loop condition makes a null parent return null.
            MenuItem found = null;
            for (int i = 0; (this.parentMenuItem != null) && (i < this.parentMenuItem.MenuItems.Count); i++)
            {
                // EndsWith(string) compares case-sensitively using the current culture, so "On The
                // Web" does not match.
                if (this.parentMenuItem.MenuItems[i].Text.EndsWith("on the Web"))
                {
                    found = this.parentMenuItem.MenuItems[i];
                }
            }
            return found;
        }

        /// <summary>
        /// The Help items are the suite's own, shared by the modules: a handler acts only while its
        /// module is the one open.
        /// </summary>
        private bool isModuleOpen()
        {
            // Tag is compared through ToString, so with currentModuleID 3 both an int Tag of 3 and
            // a string Tag "3" match. A null form or a null Tag counts as not open.
            return this.mdiParent != null && this.mdiParent.Tag != null && this.mdiParent.Tag.ToString() == this.currentModuleID.ToString();
        }

        /// <summary>
        /// MergeOrder decides where each entry lands when this menu is merged with another. The
        /// numbering puts Index before Search and the second separator before Tip of the Day,
        /// unlike the order InitializeComponent looks them up in. Separator6 gets no value.
        /// </summary>
        public virtual void SetMergeOrder()
	    {
	        if (this.menuItemHelpContents != null)
	    	    this.menuItemHelpContents.MergeOrder = 0;
	        if (this.menuItemHelpIndex != null)
	    	    this.menuItemHelpIndex.MergeOrder = 1;
	        if (this.menuItemHelpSearch != null)
	    	    this.menuItemHelpSearch.MergeOrder = 2;
	        if (this.menuItemHelpSeparator1 != null)
	    	    this.menuItemHelpSeparator1.MergeOrder = 3;
	        if (this.menuItemHelpOnTheWeb != null)
	    	    this.menuItemHelpOnTheWeb.MergeOrder = 4;
	        if (this.menuItemHelpCheckForUpdates != null)
	    	    this.menuItemHelpCheckForUpdates.MergeOrder = 5;
	        if (this.menuItemHelpSeparator2 != null)
	    	    this.menuItemHelpSeparator2.MergeOrder = 6;
	        if (this.menuItemHelpTipOfTheDay != null)
	    	    this.menuItemHelpTipOfTheDay.MergeOrder = 7;
	        if (this.menuItemHelpSeparator3 != null)
	    	    this.menuItemHelpSeparator3.MergeOrder = 8;
	        if (this.menuItemHelpSendEmailToSupport != null)
	    	    this.menuItemHelpSendEmailToSupport.MergeOrder = 9;
	        if (this.menuItemHelpSeparator4 != null)
	    	    this.menuItemHelpSeparator4.MergeOrder = 10;
	        if (this.menuItemHelpUpgradeToStandardEdition != null)
	    	    this.menuItemHelpUpgradeToStandardEdition.MergeOrder = 11;
	        if (this.menuItemHelpUpgradeToProEdition != null)
	    	    this.menuItemHelpUpgradeToProEdition.MergeOrder = 12;
	        if (this.menuItemHelpActivateServiceAgreement != null)
	    	    this.menuItemHelpActivateServiceAgreement.MergeOrder = 13;
	        if (this.menuItemHelpSeparator5 != null)
	    	    this.menuItemHelpSeparator5.MergeOrder = 14;
	        if (this.menuItemHelpAbout != null)
	    	    this.menuItemHelpAbout.MergeOrder = 15;
	    }

        /// <summary>
        /// Does nothing while handler is null. The arguments cover only the fixed items. The three
        /// licensing items ignore them and are derived from the license row for currentModuleID.
        /// </summary>
        public virtual void EnableMenuItems(
                                            bool enableHelpContents,
                                            bool enableHelpSearch,
                                            bool enableHelpIndex,
											bool enableHelpTipOfTheDay,
											bool enableHelpOnTheWeb,
											bool enableHelpCheckForUpdates,
											bool enableHelpSendEmailToSupport,
                                            bool enableHelpAbout
                                            )
		{
			if (this.handler != null)
			{
				this.handler.EnableMenuItem(this.menuItemHelpContents, enableHelpContents);
				this.handler.EnableMenuItem(this.menuItemHelpSearch, enableHelpSearch);
				this.handler.EnableMenuItem(this.menuItemHelpIndex, enableHelpIndex);
				this.handler.EnableMenuItem(this.menuItemHelpTipOfTheDay, enableHelpTipOfTheDay);
				// The separator follows the Tip of the Day flag, so disabling Tip also disables
				// the separator bound as the second "-".
				this.handler.EnableMenuItem(this.menuItemHelpSeparator2, enableHelpTipOfTheDay);
				this.handler.EnableMenuItem(this.menuItemHelpOnTheWeb, enableHelpOnTheWeb);
				this.handler.EnableMenuItem(this.menuItemHelpCheckForUpdates, enableHelpCheckForUpdates);
				this.handler.EnableMenuItem(this.menuItemHelpSendEmailToSupport, enableHelpSendEmailToSupport);
				this.handler.EnableMenuItem(this.menuItemHelpAbout, enableHelpAbout);
                // The license row is looked up again on every call.
                Licenses licensesDAO = new Licenses();
                DataRow dr_License = licensesDAO.Find(this.currentModuleID);
                // With no row for the module, the three licensing items keep whatever state they
                // had.
                if (dr_License != null)
                {
                    // Upgrade To Standard Edition
                    this.handler.EnableMenuItem(this.menuItemHelpUpgradeToStandardEdition, false);
                    // Each licensing item is first disabled and hidden, then shown only if its
                    // condition holds, so its final state depends only on the current row.
                    if (this.menuItemHelpUpgradeToStandardEdition != null)
                    {
                        this.menuItemHelpUpgradeToStandardEdition.Visible = false;
                    }
                    // DBNull reads as "" through ToString. The Standard upgrade is shown only when
                    // both the special-edition name and the ID list are non-empty; a name with an
                    // empty ID list leaves it hidden and disabled.
                    if (dr_License[licensesDAO.FIELD_LICENSESPECIALEDITIONNAME].ToString() != "" 
                        && dr_License[licensesDAO.FIELD_LICENSESPECIALEDITIONIDLIST].ToString() != "")
                    {
                        this.handler.EnableMenuItem(this.menuItemHelpUpgradeToStandardEdition, true);
                        if (this.menuItemHelpUpgradeToStandardEdition != null)
                        {
                            this.menuItemHelpUpgradeToStandardEdition.Visible = true;
                        }
                    }
                    // Upgrade To Pro Edition
                    this.handler.EnableMenuItem(this.menuItemHelpUpgradeToProEdition, false);
                    if (this.menuItemHelpUpgradeToProEdition != null)
                    {
                        this.menuItemHelpUpgradeToProEdition.Visible = false;
                    }
                    // The Pro upgrade is shown only when neither the edition key nor the
                    // edition-upgrade key is set. Either key alone keeps it hidden.
                    if (dr_License[licensesDAO.FIELD_LICENSEEDITIONACTIVATIONKEY].ToString() == ""
                        && dr_License[licensesDAO.FIELD_LICENSEEDITIONUPGRADEACTIVATIONKEY].ToString() == "")
                    {
                        this.handler.EnableMenuItem(this.menuItemHelpUpgradeToProEdition, true);
                        if (this.menuItemHelpUpgradeToProEdition != null)
                        {
                            this.menuItemHelpUpgradeToProEdition.Visible = true;
                        }
                    }
                    // Activate Service Agreement
                    this.handler.EnableMenuItem(this.menuItemHelpActivateServiceAgreement, false);
                    if (this.menuItemHelpActivateServiceAgreement != null)
                    {
                        this.menuItemHelpActivateServiceAgreement.Visible = false;
                    }
                    // With no product, edition or edition-upgrade key, the item stays hidden, and
                    // this branch only repeats the earlier hiding. With any of those keys present,
                    // it is shown and enabled only while the service-agreement key is still empty.
                    // For example, a product key with an empty service-agreement key shows the
                    // item.
                    if (dr_License[licensesDAO.FIELD_LICENSEPRODUCTACTIVATIONKEY].ToString() == ""
                        && dr_License[licensesDAO.FIELD_LICENSEEDITIONACTIVATIONKEY].ToString() == ""
                        && dr_License[licensesDAO.FIELD_LICENSEEDITIONUPGRADEACTIVATIONKEY].ToString() == "")
                    {
                        if (this.menuItemHelpActivateServiceAgreement != null)
                        {
                            this.menuItemHelpActivateServiceAgreement.Visible = false;
                        }
                    }
                    else
                    {
                        if (dr_License[licensesDAO.FIELD_LICENSESERVICEAGREEMENTACTIVATIONKEY].ToString() == "")
                        {
                            this.handler.EnableMenuItem(this.menuItemHelpActivateServiceAgreement, true);
                            if (this.menuItemHelpActivateServiceAgreement != null)
                            {
                                this.menuItemHelpActivateServiceAgreement.Visible = true;
                            }
                        }
                    }

                }
                // The local references are cleared here, but the field values set above remain.
                licensesDAO = null;
                dr_License = null;
            }
        }

	}
}
