/*
 * Drives the Help menu of the easyThreads module. It looks up Help items that already exist under
 * a parent menu through moduleHandler.FindMenuItem by caption, with separators looked up by "-"
 * plus an index argument. It then gives the items merge orders, wires their Click events, and
 * shows or hides the upgrade and service-agreement entries based on the module's license row. The
 * expected order is construction, which creates the menu handler, then CreateMenuItems, which runs
 * InitializeComponent, SetMergeOrder and SetClickEvents. Each Click handler refreshes the MDI
 * parent and acts only if isMenuItemAvailable passes. Afterwards it asks the module held by
 * openChartsManager to re-evaluate its menus.
 */
using QuanoLix.easySuite.Controllers.MenuUtility.MenuImageLib;
using Licenses = QuanoLix.easySuite.UpdateDAO.Licenses;
using Config_System = QuanoLix.easySuite.UpdateDAO.Config_System;
namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.MenuUtility
{
using System;
using System.Data;
using System.ComponentModel;
using System.Diagnostics;
using Microsoft.Win32;
using System.Windows.Forms;
using QuanoLix.easySuite;
using QuanoLix.easySuite.ConfigDAO;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.easyThreads;
using QuanoLix.easySuite.easyModules.easyThreads.ConfigDAO;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.Controllers.MenuUtility;
using QuanoLix.easySuite.easyModules.ConfigDAO;
using QuanoLix.easySuite.Views.ActivationWizard;
using QuanoLix.easySuite.Views.CheckForUpdatesWizard;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Views.AboutView;
using QuanoLix.easySuite.Views.SendEmailView;
/// <summary>
/// Holds the found Help items and the modules, licenses and users tables that the click handlers
/// pass on to the wizards and dialogs.
/// </summary>
public class HelpMenu : IHelpMenu
{
	/// <summary>
	/// Source name passed to errorLogger, so errors logged from EnableMenuItems identify this
	/// class.
	/// </summary>
	private const string MODULENAME = "HelpMenu.cs";

	/// <summary>
	/// Menu image set built in InitializeComponent on the components container.
	/// </summary>
	public MenuImage _moduleMenuImages;
	/// <summary>
	/// Created by InitializeHandler in the constructor; lookups, enabling and null-clearing all go
	/// through it, and several methods skip that work while it is null.
	/// </summary>
	public MenuUtility_Handler moduleHandler;
	public easyModule currentModule;

	/// <summary>
	/// Link to the open chart views; mdiParentRefresh and moduleEnableMenuItems read it and do
	/// nothing while it is null.
	/// </summary>
	public OpenChartsManager openChartsManager;

	/// <summary>
	/// Each of these three holds its dialog only for the length of a using block in a click
	/// handler, which disposes it after ShowDialog returns.
	/// </summary>
	public CheckForUpdatesWizardForm checkForUpdatesWizard;
	public SendEmailForm sendEmailForm;
	public AboutForm aboutForm;

	/// <summary>
	/// Receives exceptions caught in EnableMenuItems; nothing is rethrown.
	/// </summary>
	public ErrorLogger errorLogger = new ErrorLogger();

	/// <summary>
	/// currentmodule must not be null, since its currentModuleID is read at once.
	/// </summary>
	public HelpMenu(MenuItem parentMenuItem,
					ToolBar parenttoolbar,
					Form mdiparent,
					easyModule currentmodule,
					DataTable modulesdatatable,
					DataTable licensesdatatable,
					DataTable usersdatatable)
	{
		this.parentMenuItem		= parentMenuItem;
		this.parentToolBar		= parenttoolbar;
		this.mdiParent			= mdiparent;
		this.currentModule		= currentmodule;
		this.currentModuleID	= currentModule.currentModuleID;

		// The handler is created here, before any menu work, because InitializeComponent and
		// EnableMenuItems call through it.
		InitializeHandler	();
		currentModuleID		= currentModule.currentModuleID;
		modulesDataTable	= modulesdatatable;
		licensesDataTable	= licensesdatatable;
		usersDataTable		= usersdatatable;

		// Cleared so that the first SetClickEvents call attaches the Click handlers.
		methodsPreviouslyAppended = false;
	}

	/// <summary>
	/// Each Help item is looked up by its exact caption, including the ampersand accelerator marks.
	/// The separators all share the caption "-", so each one is told apart by the extra index
	/// argument. Later steps null-check these items, so a lookup that yields null leaves that entry
	/// without merge order or handler.
	/// </summary>
	public override void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();

		System.Resources.ResourceManager resources =
			new System.Resources.ResourceManager(typeof(IHelpMenu));

		//
		// Find Help menu items.
		//

		menuItemHelpContents						= moduleHandler.FindMenuItem(
														this.parentMenuItem
														, "&Contents...");
		menuItemHelpSearch							= moduleHandler.FindMenuItem(
														this.parentMenuItem
														, "&Search...");
		menuItemHelpIndex							= moduleHandler.FindMenuItem(
														this.parentMenuItem
														, "&Index...");
		menuItemHelpSeparator1						= moduleHandler.FindMenuItem(
														this.parentMenuItem
														, "-"
														, 3);

		menuItemHelpTipOfTheDay						= moduleHandler.FindMenuItem(
														this.parentMenuItem
														, "&Tip of the Day...");
		menuItemHelpSeparator2						= moduleHandler.FindMenuItem(
														this.parentMenuItem
														, "-"
														, 5);

		menuItemHelpOnTheWeb						= FindOnTheWebMenuItem();
		menuItemHelpCheckForUpdates					= moduleHandler.FindMenuItem(
														this.parentMenuItem
														, "Check For Updates...");
		menuItemHelpSeparator3						= moduleHandler.FindMenuItem(
														this.parentMenuItem
														, "-"
														, 8);

		menuItemHelpSendEmailToSupport				= moduleHandler.FindMenuItem(
														this.parentMenuItem
														, "Send Email To Support...");
		menuItemHelpSeparator4						= moduleHandler.FindMenuItem(
														this.parentMenuItem
														, "-"
														, 10);

		menuItemHelpUpgradeToStandardEdition		= moduleHandler.FindMenuItem(
														this.parentMenuItem
														, "Upgrade To Standard Edition...");
		menuItemHelpUpgradeToProEdition				= moduleHandler.FindMenuItem(
														this.parentMenuItem
														, "Upgrade To Pro Edition...");
		menuItemHelpActivateServiceAgreement		= moduleHandler.FindMenuItem(
														this.parentMenuItem
														, "Activate Service Agreement...");
		menuItemHelpSeparator5						= moduleHandler.FindMenuItem(
														this.parentMenuItem
														, "-"
														, 14);

		menuItemHelpAbout							= moduleHandler.FindMenuItem(
														this.parentMenuItem
														, "About");
		menuItemHelpSeparator6						= moduleHandler.FindMenuItem(
														this.parentMenuItem
														, "-"
														, 16);

		_moduleMenuImages							= new MenuImage(this.components);
		_moduleMenuImages.SetImages					();
	}

	public override void InitializeHandler		()
	{
		moduleHandler			= new MenuUtility_Handler();
	}

	/// <summary>
	/// Must run after the constructor, since InitializeComponent needs moduleHandler. The Help
	/// items stay in the parent menu, so menuItems is left empty and is only null-cleared.
	/// </summary>
	public override void CreateMenuItems()
	{
		InitializeComponent		();
		SetMergeOrder			();

		// Supplies the program name used in the On the Web caption below.
		Config_Module_easyThreads config_Module	= new Config_Module_easyThreads();
		bool loaded = ((Config_Module)config_Module).Load		();

		menuItems								= new MenuItem[]
		{
		};

		if (menuItemHelpOnTheWeb != null)
		{
			// The caption is set anew, so no other module's name is left in it.
			menuItemHelpOnTheWeb.Text			=	((Config_Module)config_Module).ProgramName + " on the Web";
		}

		SetClickEvents							();

		if (moduleHandler != null)
		{
			menuItems							= moduleHandler.ClearNullsFromArray_MenuItems(menuItems);
		}

		this.handler							= null;
		config_Module							= null;
	}

	/// <summary>
	/// Help adds no toolbar buttons: the array stays empty, and toolbar sizing is called with both
	/// start indexes at zero.
	/// </summary>
	public override void CreateToolBarButtons()
	{
		toolBarButtons							= new ToolBarButton[]
		{
		};

		int toolBarButtonsStartIndex			= 0;
		int toolBarImageIndexStart				= 0;

		if (moduleHandler != null)
		{
			moduleHandler.SetToolBarSize		(toolBarButtonsStartIndex,
												 toolBarImageIndexStart,
												 this.parentToolBar);
			toolBarButtons						= moduleHandler.ClearNullsFromArray_ToolBarButtons(toolBarButtons);
		}
	}

	public override void CreateContextMenuItems()
	{
		//
		// Since easyModules is the parent, we don't need a contextMenu.
		//

		contextMenuItems						= new MenuItem[]
		{
		};
	}

	/// <summary>
	/// Handlers are attached only while methodsPreviouslyAppended is false. Each item that is null
	/// is skipped, so its entry gets no action.
	/// </summary>
	public override void SetClickEvents			()
	{
		if (!(methodsPreviouslyAppended))
		{
			if (menuItemHelpContents != null)
			{
				menuItemHelpContents.Click += new System.EventHandler(this.menuItemHelpContents_Click);
			}

			if (menuItemHelpSearch != null)
			{
				menuItemHelpSearch.Click += new System.EventHandler(this.menuItemHelpSearch_Click);
			}

			if (menuItemHelpIndex != null)
			{
				menuItemHelpIndex.Click += new System.EventHandler(this.menuItemHelpIndex_Click);
			}

			if (menuItemHelpTipOfTheDay != null)
			{
				menuItemHelpTipOfTheDay.Click		+= new System.EventHandler(this.menuItemHelpTipOfTheDay_Click);
			}

			if (menuItemHelpOnTheWeb != null)
			{
				menuItemHelpOnTheWeb.Click			+= new System.EventHandler(this.menuItemHelpOnTheWeb_Click);
			}

			if (menuItemHelpCheckForUpdates != null)
			{
				menuItemHelpCheckForUpdates.Click	+= new System.EventHandler(this.menuItemHelpCheckForUpdates_Click);
			}

			if (menuItemHelpSendEmailToSupport != null)
			{
				menuItemHelpSendEmailToSupport.Click+= new System.EventHandler(this.menuItemHelpSendEmailToSupport_Click);
			}

			if (menuItemHelpUpgradeToStandardEdition != null)
			{
				menuItemHelpUpgradeToStandardEdition.Click			+= new System.EventHandler(this.menuItemHelpUpgradeToStandardEdition_Click);
			}
			if (menuItemHelpUpgradeToProEdition != null)
			{
				menuItemHelpUpgradeToProEdition.Click				+= new System.EventHandler(this.menuItemHelpUpgradeToProEdition_Click);
			}
			if (menuItemHelpActivateServiceAgreement != null)
			{
				menuItemHelpActivateServiceAgreement.Click			+= new System.EventHandler(this.menuItemHelpActivateServiceAgreement_Click);
			}

			if (menuItemHelpAbout != null)
			{
				menuItemHelpAbout.Click+= new System.EventHandler(this.menuItemHelpAbout_Click);
			}
		}
	}

	#region MenuItem Click Event Handlers
	/// <summary>
	/// Every click handler follows the same order: refresh the MDI parent, check
	/// isMenuItemAvailable, act, then re-run the module's EnableMenuItems. A click on a disabled,
	/// hidden or foreign-module item does nothing beyond the refresh.
	/// </summary>
	public override void menuItemHelpContents_Click(object sender, System.EventArgs e)
	{
		mdiParentRefresh				();
		if (isMenuItemAvailable(menuItemHelpContents))
		{
			string				helpFile		= getHelpFileURL();
			// Opens the help file from getHelpFileURL at its table of contents; Search and Index
			// open the same file with Find and Index.
			Help.ShowHelp		(mdiParent
								, helpFile
								, HelpNavigator.TableOfContents);
			moduleEnableMenuItems();
		}
	}

	public override void menuItemHelpSearch_Click(object sender, System.EventArgs e)
	{
		mdiParentRefresh				();
		if (isMenuItemAvailable(menuItemHelpSearch))
		{
			string				helpFile		= getHelpFileURL();
			Help.ShowHelp		(mdiParent
								, helpFile
								, HelpNavigator.Find);
			moduleEnableMenuItems();
		}
	}

	public override void menuItemHelpIndex_Click(object sender, System.EventArgs e)
	{
		mdiParentRefresh				();
		if (isMenuItemAvailable(menuItemHelpIndex))
		{
			string				helpFile		= getHelpFileURL();
			Help.ShowHelp		(mdiParent
								, helpFile
								, HelpNavigator.Index);
			moduleEnableMenuItems();
		}
	}

	/// <summary>
	/// Has no action of its own beyond the shared refresh and menu re-enable steps.
	/// </summary>
	public override void menuItemHelpTipOfTheDay_Click(object sender, System.EventArgs e)
	{
		mdiParentRefresh				();
		if (isMenuItemAvailable(menuItemHelpTipOfTheDay))
		{
			moduleEnableMenuItems		();
		}
	}

	public override void menuItemHelpSendEmailToSupport_Click(object sender, System.EventArgs e)
	{
		mdiParentRefresh				();
		if (isMenuItemAvailable(menuItemHelpSendEmailToSupport))
		{
			// The dialog is modal and is disposed when the using block ends.
			using(sendEmailForm = new SendEmailForm(this.currentModule
												, this.mdiParent))
			{
				sendEmailForm.ShowDialog		();
			}

			moduleEnableMenuItems		();
		}
	}

	/// <summary>
	/// Opens a Welcome-type wizard marked as upgrading. On OK the module is switched to Standard
	/// mode, setting both the enum and its integer value, and its menus are re-enabled.
	/// </summary>
	public override void menuItemHelpUpgradeToStandardEdition_Click(object sender, System.EventArgs e)
	{
		mdiParentRefresh				();

		DialogResult res;
		if (isMenuItemAvailable(menuItemHelpUpgradeToStandardEdition))
		{
			// If a wizard is still held in the field, it is focused and brought forward instead of
			// a second one being opened.
			if (activationWizard_Welcome == null)
			{
				activationWizard_Welcome = new ActivationWizardForm(this.currentModuleID
																		, this.mdiParent
																		, IActivationWizard.ActivationWizardFormType.Welcome
																		, modulesDataTable
																		, licensesDataTable
																		, usersDataTable);
				activationWizard_Welcome.isUpgrading = true;
				res								=	activationWizard_Welcome.ShowDialog(this.mdiParent);
				if (res							==	DialogResult.OK)
				{
					if (currentModule != null)
					{
						currentModule.currentMode		= easyModule.Mode.Standard;
						// currentModeNumber holds the integer value of the same enum member as
						// currentMode.
						currentModule.currentModeNumber	= Convert.ToInt32(easyModule.Mode.Standard);
						currentModule.EnableMenuItems	();
					}
				}
				// Cleared after the dialog closes, so the next click builds a fresh wizard.
				activationWizard_Welcome		= null;
			}
			else
			{
				activationWizard_Welcome.Focus	();
				activationWizard_Welcome.BringToFront();
			}
			moduleEnableMenuItems		();
		}
	}
	public override void menuItemHelpUpgradeToProEdition_Click(object sender, System.EventArgs e)
	{
		mdiParentRefresh				();

		DialogResult res;
		if (isMenuItemAvailable(menuItemHelpUpgradeToProEdition))
		{
			// With no current module, neither wizard opens and the menus are not re-enabled.
			if (currentModule != null)
			{
				// Demo installs get the plain licensing wizard; any other mode gets the
				// edition-upgrade wizard. Both end in Pro mode on OK.
				if (currentModule.currentMode == easyModule.Mode.Demo)
				{
					if (activationWizard_Welcome == null)
					{
						activationWizard_Welcome = new ActivationWizardForm(this.currentModuleID
																				, this.mdiParent
																				, IActivationWizard.ActivationWizardFormType.Welcome
																				, modulesDataTable
																				, licensesDataTable
																				, usersDataTable);
						res										=	activationWizard_Welcome.ShowDialog(this.mdiParent);
						if (res									==	DialogResult.OK)
						{
							currentModule.currentMode				= easyModule.Mode.Pro;
							currentModule.currentModeNumber			= Convert.ToInt32(easyModule.Mode.Pro);
							currentModule.EnableMenuItems			();
						}
						activationWizard_Welcome				= null;
					}
					else
					{
						activationWizard_Welcome.Focus			();
						activationWizard_Welcome.BringToFront	();
					}
				}
				else
				{
					if (activationWizard_EditionUpgrade == null)
					{
						activationWizard_EditionUpgrade = new ActivationWizardForm(this.currentModuleID
																						, this.mdiParent
																						, IActivationWizard.ActivationWizardFormType.EditionUpgrade
																						, modulesDataTable
																						, licensesDataTable
																						, usersDataTable);
						res										=	activationWizard_EditionUpgrade.ShowDialog(this.mdiParent);
						if (res									==	DialogResult.OK)
						{
							currentModule.currentMode				= easyModule.Mode.Pro;
							currentModule.currentModeNumber			= Convert.ToInt32(easyModule.Mode.Pro);
							currentModule.EnableMenuItems			();
						}
						activationWizard_EditionUpgrade			= null;
					}
					else
					{
						activationWizard_EditionUpgrade.Focus	();
						activationWizard_EditionUpgrade.BringToFront();
					}
				}

				moduleEnableMenuItems		();
			}
		}
	}
	public override void menuItemHelpOnTheWeb_Click(object sender, System.EventArgs e)
	{
		mdiParentRefresh				();
		if (isMenuItemAvailable(menuItemHelpOnTheWeb))
		{
			// The home page address comes from the system configuration, and Process.Start hands
			// it to the shell, which opens it with the default handler for that address.
			Config_System					config_System = new Config_System();
			config_System.Load				();

			System.Diagnostics.Process.Start(config_System.Website_Home);

			config_System			= null;
			moduleEnableMenuItems	();
		}
	}
	public override void menuItemHelpCheckForUpdates_Click(object sender, System.EventArgs e)
	{
		mdiParentRefresh				();
		if (isMenuItemAvailable(menuItemHelpCheckForUpdates))
		{
			// The update manager receives the module's system configuration, its preference and
			// all three tables before the modal dialog is shown.
			using (checkForUpdatesWizard = new CheckForUpdatesWizardForm(currentModuleID, this.mdiParent))
			{
				checkForUpdatesWizard.checkForUpdatesManager.config_System			= this.currentModule.systemConfig_System;
				checkForUpdatesWizard.checkForUpdatesManager.systemPreference		= this.currentModule.systemPreference;
				checkForUpdatesWizard.checkForUpdatesManager.usersDataTable			= usersDataTable;
				checkForUpdatesWizard.checkForUpdatesManager.licensesDataTable		= licensesDataTable;
				checkForUpdatesWizard.checkForUpdatesManager.modulesDataTable		= modulesDataTable;
				checkForUpdatesWizard.ShowDialog	(this.mdiParent);
			}

			moduleEnableMenuItems				();
		}
	}
	public override void menuItemHelpAbout_Click(object sender, System.EventArgs e)
	{
		mdiParentRefresh();
		if (isMenuItemAvailable(menuItemHelpAbout))
		{
			// The About dialog also receives the three tables before ShowDialog.
			using(aboutForm = new AboutForm(this.currentModule, this.mdiParent))
			{
				aboutForm.usersDataTable		= usersDataTable;
				aboutForm.licensesDataTable		= licensesDataTable;
				aboutForm.modulesDataTable		= modulesDataTable;
				aboutForm.ShowDialog();
			}

			moduleEnableMenuItems();
		}
	}
	#endregion

	/// <summary>
	/// Merge orders 0 to 15 set each item's place when menus are merged. They do not follow the
	/// lookup order: for example, Index gets 1 and Search gets 2, and On the Web and Check For
	/// Updates come before Tip of the Day. menuItemHelpSeparator6 gets no merge order here.
	/// </summary>
	public override void SetMergeOrder()
	{
		if (menuItemHelpContents != null) {menuItemHelpContents.MergeOrder = 0;}
		if (menuItemHelpIndex != null) {menuItemHelpIndex.MergeOrder = 1;}
		if (menuItemHelpSearch != null) {menuItemHelpSearch.MergeOrder = 2;}
		if (menuItemHelpSeparator1 != null) {menuItemHelpSeparator1.MergeOrder = 3;}
		if (menuItemHelpOnTheWeb != null) {menuItemHelpOnTheWeb.MergeOrder = 4;}
		if (menuItemHelpCheckForUpdates != null) {menuItemHelpCheckForUpdates.MergeOrder = 5;}
		if (menuItemHelpSeparator2 != null) {menuItemHelpSeparator2.MergeOrder = 6;}
		if (menuItemHelpTipOfTheDay != null) {menuItemHelpTipOfTheDay.MergeOrder = 7;}
		if (menuItemHelpSeparator3 != null) {menuItemHelpSeparator3.MergeOrder = 8;}
		if (menuItemHelpSendEmailToSupport != null) {menuItemHelpSendEmailToSupport.MergeOrder = 9;}
		if (menuItemHelpSeparator4 != null) {menuItemHelpSeparator4.MergeOrder = 10;}
		if (menuItemHelpUpgradeToStandardEdition != null) {menuItemHelpUpgradeToStandardEdition.MergeOrder = 11;}
		if (menuItemHelpUpgradeToProEdition != null) {menuItemHelpUpgradeToProEdition.MergeOrder = 12;}
		if (menuItemHelpActivateServiceAgreement != null) {menuItemHelpActivateServiceAgreement.MergeOrder = 13;}
		if (menuItemHelpSeparator5 != null) {menuItemHelpSeparator5.MergeOrder = 14;}
		if (menuItemHelpAbout != null) {menuItemHelpAbout.MergeOrder = 15;}
	}

	/// <summary>
	/// The flags control only the basic items. The two upgrade items, the service-agreement item
	/// and separator 5 are decided from the license row of currentModuleID.
	/// </summary>
	public override void EnableMenuItems(	bool enableHelpContents
											, bool enableHelpSearch
											, bool enableHelpIndex
											, bool enableHelpTipOfTheDay
											, bool enableHelpOnTheWeb
											, bool enableHelpCheckForUpdates
											, bool enableHelpSendEmailToSupport
											, bool enableHelpAbout
											)
	{
		try
		{
			if (moduleHandler != null)
			{
				moduleHandler.EnableMenuItem(menuItemHelpContents		, enableHelpContents);
				moduleHandler.EnableMenuItem(menuItemHelpSearch			, enableHelpSearch);
				moduleHandler.EnableMenuItem(menuItemHelpIndex			, enableHelpIndex);
				moduleHandler.EnableMenuItem(menuItemHelpTipOfTheDay	, enableHelpTipOfTheDay);
				// Separator 2 follows the Tip of the Day flag.
				moduleHandler.EnableMenuItem(menuItemHelpSeparator2		, enableHelpTipOfTheDay);

				if (menuItemHelpOnTheWeb != null)
				{
					moduleHandler.EnableMenuItem(menuItemHelpOnTheWeb		, enableHelpOnTheWeb);
				}
				moduleHandler.EnableMenuItem(menuItemHelpCheckForUpdates		, enableHelpCheckForUpdates);
				moduleHandler.EnableMenuItem(menuItemHelpSendEmailToSupport	, enableHelpSendEmailToSupport);
				moduleHandler.EnableMenuItem(menuItemHelpAbout					, enableHelpAbout);

				// These are the defaults before the license row is read: both upgrade items shown
				// and enabled, and the service agreement hidden and disabled. If no row matches
				// currentModuleID, these defaults stand, which makes separator 5 visible.
				moduleHandler.EnableMenuItem(menuItemHelpUpgradeToStandardEdition		, true);	if (menuItemHelpUpgradeToStandardEdition		!= null)	{menuItemHelpUpgradeToStandardEdition.Visible		= true;}
				moduleHandler.EnableMenuItem(menuItemHelpUpgradeToProEdition			, true);	if (menuItemHelpUpgradeToProEdition				!= null)	{menuItemHelpUpgradeToProEdition.Visible			= true;}
				moduleHandler.EnableMenuItem(menuItemHelpActivateServiceAgreement		, false);	if (menuItemHelpActivateServiceAgreement		!= null)	{menuItemHelpActivateServiceAgreement.Visible		= false;}

				Licenses				licensesConfig		= new Licenses();
				DataRow					licensesDataRow		= licensesConfig.FindByModule(licensesDataTable, currentModuleID);
				if (licensesDataRow != null)
				{
					if (	(licensesDataRow[licensesConfig.FIELD_LICENSESPECIALEDITIONNAME].ToString()		!= "")
							&&
							(licensesDataRow[licensesConfig.FIELD_LICENSESPECIALEDITIONIDLIST].ToString()	!= "")
					)
					{
						moduleHandler.EnableMenuItem(menuItemHelpUpgradeToStandardEdition		, true);	if (menuItemHelpUpgradeToStandardEdition		!= null)	{menuItemHelpUpgradeToStandardEdition.Visible		= true;}
					}

					// The Standard upgrade is offered only while the module has no product
					// activation key; this if/else sets its final state whenever a row exists.
					if (licensesDataRow[licensesConfig.FIELD_LICENSEPRODUCTACTIVATIONKEY].ToString() == "")
					{
						moduleHandler.EnableMenuItem(menuItemHelpUpgradeToStandardEdition		, true);	if (menuItemHelpUpgradeToStandardEdition		!= null)	{menuItemHelpUpgradeToStandardEdition.Visible		= true;}
					}
					else
					{
						moduleHandler.EnableMenuItem(menuItemHelpUpgradeToStandardEdition		, false);	if (menuItemHelpUpgradeToStandardEdition		!= null)	{menuItemHelpUpgradeToStandardEdition.Visible		= false;}
					}

					// The Pro upgrade is offered only while both the edition key and the
					// edition-upgrade key are empty.
					if (	(licensesDataRow[licensesConfig.FIELD_LICENSEEDITIONACTIVATIONKEY].ToString()		== "")
							&&
							(licensesDataRow[licensesConfig.FIELD_LICENSEEDITIONUPGRADEACTIVATIONKEY].ToString()		== "")
					)
					{
						moduleHandler.EnableMenuItem(menuItemHelpUpgradeToProEdition			, true);	if (menuItemHelpUpgradeToProEdition				!= null)	{menuItemHelpUpgradeToProEdition.Visible			= true;}
					}
					else
					{
						moduleHandler.EnableMenuItem(menuItemHelpUpgradeToProEdition			, false);	if (menuItemHelpUpgradeToProEdition				!= null)	{menuItemHelpUpgradeToProEdition.Visible			= false;}
					}

					// The service-agreement key is taken from the first row in the whole table
					// that has one, not only from this module's row, so an agreement on any module
					// counts.
					string licenseServiceAgreementKey = "";
					if (licensesDataTable != null)
					{
						foreach(DataRow row in licensesDataTable.Rows)
						{
							if (!(string.IsNullOrEmpty(row[licensesConfig.FIELD_LICENSESERVICEAGREEMENTACTIVATIONKEY].ToString())))
							{
								licenseServiceAgreementKey = row[licensesConfig.FIELD_LICENSESERVICEAGREEMENTACTIVATIONKEY].ToString();
								break;
							}
						}
					}

					// Example: no row has an agreement key, and this row has only a product key
					// set, so the item is enabled and shown. With all three keys empty, it stays
					// hidden and disabled.
					if (string.IsNullOrEmpty(licenseServiceAgreementKey))
					{
						if (		(licensesDataRow[licensesConfig.FIELD_LICENSEPRODUCTACTIVATIONKEY].ToString()		== "")
								&&	(licensesDataRow[licensesConfig.FIELD_LICENSEEDITIONACTIVATIONKEY].ToString()		== "")
								&&	(licensesDataRow[licensesConfig.FIELD_LICENSEEDITIONUPGRADEACTIVATIONKEY].ToString()		== "")
						)
						{
							if (menuItemHelpActivateServiceAgreement				!= null)	{menuItemHelpActivateServiceAgreement.Visible		= false;}
						}
						else
						{
							moduleHandler.EnableMenuItem(menuItemHelpActivateServiceAgreement		, true);	if (menuItemHelpActivateServiceAgreement		!= null)	{menuItemHelpActivateServiceAgreement.Visible		= true;}
						}
					}
					else
					{
						// The agreement counts as expired unless the row has a license id, in
						// which case licensesConfig.IsExpired decides. Convert.ToInt32 throws on a
						// non-numeric id, and the catch below logs that. An unexpired agreement
						// leaves the item hidden and disabled from the defaults.
						bool agreementExpired				= true;
						if (!(string.IsNullOrEmpty(licensesDataRow[licensesConfig.FIELD_LICENSEID].ToString())))
						{
							agreementExpired				= licensesConfig.IsExpired(Convert.ToInt32(licensesDataRow[licensesConfig.FIELD_LICENSEID].ToString()));
						}
						if (agreementExpired)
						{
							moduleHandler.EnableMenuItem(menuItemHelpActivateServiceAgreement		, true);	if (menuItemHelpActivateServiceAgreement		!= null)	{menuItemHelpActivateServiceAgreement.Visible		= true;}
						}
					}
				}

				// Separator 5 is shown only when at least one of the three items above it is
				// visible, and this is decided only when all four items were found.
				if (	(menuItemHelpUpgradeToStandardEdition				!= null)
						&&
						(menuItemHelpUpgradeToProEdition					!= null)
						&&
						(menuItemHelpActivateServiceAgreement				!= null)
						&&
						(menuItemHelpSeparator5								!= null)
				)
				{
					if (		menuItemHelpUpgradeToStandardEdition.Visible
							||	menuItemHelpUpgradeToProEdition.Visible
							||	menuItemHelpActivateServiceAgreement.Visible
					)
					{
						moduleHandler.EnableMenuItem(menuItemHelpSeparator5				, true);	if (menuItemHelpSeparator5 != null)	{menuItemHelpSeparator5.Visible				= true;}
					}
					else
					{
						moduleHandler.EnableMenuItem(menuItemHelpSeparator5				, false);	if (menuItemHelpSeparator5 != null)	{menuItemHelpSeparator5.Visible				= false;}
					}
				}
				licensesConfig		= null;
				licensesDataRow		= null;
			}
		}
		catch(Exception exc)
		{
			// The exception is logged and swallowed, so the menu keeps whatever states were set
			// before the failure.
			errorLogger.LogError(MODULENAME
								, "EnableMenuItems(bool enableHelpContents, bool enableHelpSearch, bool enableHelpIndex, bool enableHelpTipOfTheDay, bool enableHelpOnTheWeb, bool enableHelpCheckForUpdates, bool enableHelpSendEmailToSupport, bool enableHelpAbout)"
								, exc.Message
								, exc.StackTrace
								, exc);
		}
	}

	/// <summary>
	/// Joins Directory_Program and File_Help directly; the empty verbatim string adds nothing, so
	/// no path separator is inserted between them.
	/// </summary>
	private string getHelpFileURL	()
	{
		Config_System config_System	= new Config_System();
		bool loaded					= config_System.Load();

		string helpFile				= config_System.Directory_Program + @"" + config_System.File_Help;

		config_System				= null;

		return helpFile;
	}
	/// <summary>
	/// Refreshes the MDI parent of the current chart view. A null openChartsManager, chart view or
	/// view parent makes it a no-op.
	/// </summary>
	private void mdiParentRefresh	()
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
	/// Re-runs menu enabling on the module held by openChartsManager, not on the currentModule
	/// field, and does nothing if either link is null.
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
	/// Returns true only when the item exists, is enabled and visible, and the MDI parent's Tag
	/// parses to an integer equal to easyThreadsModuleID. For example, a Tag of "5" passes only if
	/// easyThreadsModuleID is 5. The conditions short-circuit, so the Tag is parsed only after the
	/// earlier checks pass, and a non-numeric Tag then makes Convert.ToInt32 throw.
	/// </summary>
	private bool isMenuItemAvailable(MenuItem menuItem)
	{
		bool menuItemIsAvailable	= false;
		if (	(menuItem != null)
				&&
				(menuItem.Enabled == true)
				&&
				(menuItem.Visible == true)
				&&
				(this.mdiParent != null)
				&&
				(this.mdiParent.Tag != null)
				&&
				(!string.IsNullOrEmpty(this.mdiParent.Tag.ToString()))
				&&
				(	Convert.ToInt32(this.mdiParent.Tag.ToString())
					==
					easyThreadsModuleID
				)
		)
		{
			menuItemIsAvailable		= true;
		}

		return menuItemIsAvailable;
	}
} // End Class
} // End namespace
