/*
 * Builds the Help menu entries, wires their Click events and toggles them through
 * MenuUtility_Handler; it contributes no toolbar buttons. CreateMenuItems runs
 * InitializeComponent, which creates the items and the MenuImage helper, and then publishes
 * sixteen of them in menuItems. SetClickEvents and EnableMenuItems act on the same fields, so both
 * belong after CreateMenuItems; before it, they find only null fields.
 */
namespace QuanoLix.easySuite.Controllers.MenuUtility
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;

	public class HelpMenu
	{
		#region Private Variables
		
		private QuanoLix.easySuite.easyModules.easyModule currentModule;
		/// <summary>
		/// Created in InitializeComponent and owned by components; here it only supplies menu
		/// icons, since CreateToolBarButtons never assigns an ImageList.
		/// </summary>
		private QuanoLix.easySuite.Controllers.MenuUtility.MenuImageLib.MenuImage _menuImages;
		
		#endregion
		
		public System.Windows.Forms.ToolBar parentToolBar;
		public System.Windows.Forms.MenuItem[] menuItems;
		public System.Windows.Forms.MenuItem[] contextMenuItems;
		public System.Windows.Forms.ToolBarButton[] toolBarButtons;
	
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MenuItem menuItemHelpContents;
		private System.Windows.Forms.MenuItem menuItemHelpSearch;
		private System.Windows.Forms.MenuItem menuItemHelpIndex;
		private System.Windows.Forms.MenuItem menuItemHelpSeparator1;
		private System.Windows.Forms.MenuItem menuItemHelpTipOfTheDay;
		private System.Windows.Forms.MenuItem menuItemHelpSeparator2;
		private System.Windows.Forms.MenuItem menuItemHelpOnTheWeb;
		private System.Windows.Forms.MenuItem menuItemHelpCheckForUpdates;
		private System.Windows.Forms.MenuItem menuItemHelpSeparator3;
		private System.Windows.Forms.MenuItem menuItemHelpSendEmailToSupport;
		private System.Windows.Forms.MenuItem menuItemHelpSeparator4;
		private System.Windows.Forms.MenuItem menuItemHelpUpgradeToStandardEdition;
		private System.Windows.Forms.MenuItem menuItemHelpUpgradeToProEdition;
		private System.Windows.Forms.MenuItem menuItemHelpActivateServiceAgreement;
		private System.Windows.Forms.MenuItem menuItemHelpSeparator5;
		private System.Windows.Forms.MenuItem menuItemHelpAbout;
		private System.Windows.Forms.MenuItem menuItemHelpSeparator6;

		public HelpMenu()
		{
		}

		public HelpMenu(QuanoLix.easySuite.easyModules.easyModule currentmodule)
		{
			currentModule = currentmodule;
		}

		public HelpMenu(ToolBar parenttoolbar)
		{
			parentToolBar = parenttoolbar;
		}

		/// <summary>
		/// Creates all seventeen items, gives Contents the F1 shortcut, and gives icon keys only to
		/// Contents and Tip of the Day. It sets OwnerDraw on each item, so DrawItem and MeasureItem
		/// handlers do the painting. Tip of the Day, Separator2 and Separator6 start hidden.
		/// Calling it again replaces every field, and the new items carry no Click handlers until
		/// SetClickEvents runs again.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(HelpMenu));
			this.menuItemHelpContents = new System.Windows.Forms.MenuItem();
			this.menuItemHelpSearch = new System.Windows.Forms.MenuItem();
			this.menuItemHelpIndex = new System.Windows.Forms.MenuItem();
			this.menuItemHelpSeparator1 = new System.Windows.Forms.MenuItem();
			this.menuItemHelpTipOfTheDay = new System.Windows.Forms.MenuItem();
			this.menuItemHelpSeparator2 = new System.Windows.Forms.MenuItem();
			this.menuItemHelpOnTheWeb = new System.Windows.Forms.MenuItem();
			this.menuItemHelpCheckForUpdates = new System.Windows.Forms.MenuItem();
			this.menuItemHelpSeparator3 = new System.Windows.Forms.MenuItem();
			this.menuItemHelpSendEmailToSupport = new System.Windows.Forms.MenuItem();
			this.menuItemHelpSeparator4 = new System.Windows.Forms.MenuItem();
			this.menuItemHelpUpgradeToStandardEdition = new System.Windows.Forms.MenuItem();
			this.menuItemHelpUpgradeToProEdition = new System.Windows.Forms.MenuItem();
			this.menuItemHelpActivateServiceAgreement = new System.Windows.Forms.MenuItem();
			this.menuItemHelpSeparator5 = new System.Windows.Forms.MenuItem();
			this.menuItemHelpAbout = new System.Windows.Forms.MenuItem();
			this.menuItemHelpSeparator6 = new System.Windows.Forms.MenuItem();

			this._menuImages = new QuanoLix.easySuite.Controllers.MenuUtility.MenuImageLib.MenuImage(this.components);
			this._menuImages.SetImages();

			// menuItemHelpContents
			this.menuItemHelpContents.Index = 0;
			this._menuImages.SetMenuImage(this.menuItemHelpContents,"13");
			this.menuItemHelpContents.OwnerDraw = true;
			this.menuItemHelpContents.Shortcut = System.Windows.Forms.Shortcut.F1;
			this.menuItemHelpContents.Text = "&Contents...";

			// menuItemHelpSearch
			this.menuItemHelpSearch.Index = 1;
			this._menuImages.SetMenuImage(this.menuItemHelpSearch,null);
			this.menuItemHelpSearch.OwnerDraw = true;
			this.menuItemHelpSearch.Text = "&Search...";

			// menuItemHelpIndex
			this.menuItemHelpIndex.Index = 2;
			this._menuImages.SetMenuImage(this.menuItemHelpIndex,null);
			this.menuItemHelpIndex.OwnerDraw = true;
			this.menuItemHelpIndex.Text = "&Index...";

			// menuItemHelpSeparator1
			this.menuItemHelpSeparator1.Index = 3;
			this._menuImages.SetMenuImage(this.menuItemHelpSeparator1,null);
			this.menuItemHelpSeparator1.OwnerDraw = true;
			this.menuItemHelpSeparator1.Text = "-";
			this.menuItemHelpSeparator1.Visible = true;

			// menuItemHelpTipOfTheDay
			this.menuItemHelpTipOfTheDay.Index = 4;
			this._menuImages.SetMenuImage(this.menuItemHelpTipOfTheDay,"14");
			this.menuItemHelpTipOfTheDay.OwnerDraw = true;
			this.menuItemHelpTipOfTheDay.Text = "&Tip of the Day...";
			this.menuItemHelpTipOfTheDay.Visible = false;

			// menuItemHelpSeparator2
			this.menuItemHelpSeparator2.Index = 5;
			this._menuImages.SetMenuImage(this.menuItemHelpSeparator2,null);
			this.menuItemHelpSeparator2.OwnerDraw = true;
			this.menuItemHelpSeparator2.Text = "-";
			this.menuItemHelpSeparator2.Visible = false;
			
			// menuItemHelpOnTheWeb
			this.menuItemHelpOnTheWeb.Index = 6;
			this._menuImages.SetMenuImage(this.menuItemHelpOnTheWeb,null);
			this.menuItemHelpOnTheWeb.OwnerDraw = true;
			this.menuItemHelpOnTheWeb.Text = "on the Web";

			// menuItemHelpCheckForUpdates
			this.menuItemHelpCheckForUpdates.Index = 7;
			this._menuImages.SetMenuImage(this.menuItemHelpCheckForUpdates,null);
			this.menuItemHelpCheckForUpdates.OwnerDraw = true;
			this.menuItemHelpCheckForUpdates.Text = "Check For Updates...";

			// menuItemHelpSeparator3
			this.menuItemHelpSeparator3.Index = 8;
			this._menuImages.SetMenuImage(this.menuItemHelpSeparator3,null);
			this.menuItemHelpSeparator3.OwnerDraw = true;
			this.menuItemHelpSeparator3.Text = "-";
			
			// menuItemHelpSendEmailToSupport
			this.menuItemHelpSendEmailToSupport.Index = 9;
			this._menuImages.SetMenuImage(this.menuItemHelpSendEmailToSupport,null);
			this.menuItemHelpSendEmailToSupport.OwnerDraw = true;
			this.menuItemHelpSendEmailToSupport.Text = "Send Email To Support...";

			// menuItemHelpSeparator4
			this.menuItemHelpSeparator4.Index = 10;
			this._menuImages.SetMenuImage(this.menuItemHelpSeparator4,null);
			this.menuItemHelpSeparator4.OwnerDraw = true;
			this.menuItemHelpSeparator4.Text = "-";

			// menuItemHelpUpgradeToStandardEdition
			this.menuItemHelpUpgradeToStandardEdition.Index = 11;
			this._menuImages.SetMenuImage(this.menuItemHelpUpgradeToStandardEdition,null);
			this.menuItemHelpUpgradeToStandardEdition.OwnerDraw = true;
			this.menuItemHelpUpgradeToStandardEdition.Text = "Upgrade To Standard Edition...";

			// menuItemHelpUpgradeToProEdition
			this.menuItemHelpUpgradeToProEdition.Index = 12;
			this._menuImages.SetMenuImage(this.menuItemHelpUpgradeToProEdition,null);
			this.menuItemHelpUpgradeToProEdition.OwnerDraw = true;
			this.menuItemHelpUpgradeToProEdition.Text = "Upgrade To Pro Edition...";

			// menuItemHelpActivateServiceAgreement
			this.menuItemHelpActivateServiceAgreement.Index = 13;
			this._menuImages.SetMenuImage(this.menuItemHelpActivateServiceAgreement,null);
			this.menuItemHelpActivateServiceAgreement.OwnerDraw = true;
			this.menuItemHelpActivateServiceAgreement.Text = "Activate Service Agreement...";

			// menuItemHelpSeparator5
			this.menuItemHelpSeparator5.Index = 14;
			this._menuImages.SetMenuImage(this.menuItemHelpSeparator5,null);
			this.menuItemHelpSeparator5.OwnerDraw = true;
			this.menuItemHelpSeparator5.Text = "-";

			this.menuItemHelpSeparator5.Visible = true;
			// menuItemHelpAbout
			this.menuItemHelpAbout.Index = 15;
			this._menuImages.SetMenuImage(this.menuItemHelpAbout,null);
			this.menuItemHelpAbout.OwnerDraw = true;
			this.menuItemHelpAbout.Text = "About";
			
			// menuItemHelpSeparator6
			this.menuItemHelpSeparator6.Index = 16;
			this._menuImages.SetMenuImage(this.menuItemHelpSeparator6,null);
			this.menuItemHelpSeparator6.OwnerDraw = true;
			this.menuItemHelpSeparator6.Text = "-";
			this.menuItemHelpSeparator6.Visible = false;
		}

		#region Spawn Items

		public virtual void CreateMenuItems()
		{
			// Every item field is null until this call, so it must come before SetClickEvents and
			// EnableMenuItems.
			this.InitializeComponent();

			// Separator6 is built but left out of this list, so it never reaches the menu through
			// menuItems.
			this.menuItems = new System.Windows.Forms.MenuItem[]
								{
									this.menuItemHelpContents,										
									this.menuItemHelpSearch,
									this.menuItemHelpIndex,
									this.menuItemHelpSeparator1,
									this.menuItemHelpTipOfTheDay,
									this.menuItemHelpSeparator2,
									this.menuItemHelpOnTheWeb,
									this.menuItemHelpCheckForUpdates,
									this.menuItemHelpSeparator3,
									this.menuItemHelpSendEmailToSupport,
									this.menuItemHelpSeparator4,
									this.menuItemHelpUpgradeToStandardEdition,
									this.menuItemHelpUpgradeToProEdition,
									this.menuItemHelpActivateServiceAgreement,
									this.menuItemHelpSeparator5,
									this.menuItemHelpAbout
								};
			
			MenuUtility_Handler menuUtilityHandler = new MenuUtility_Handler();
			// menuItems is replaced by the handler's result, so read it only after this returns.
			this.menuItems = menuUtilityHandler.ClearNullsFromArray_MenuItems(this.menuItems);
			menuUtilityHandler = null;
		}

		/// <summary>
		/// Touches no item field and needs nothing from InitializeComponent, so it can run before
		/// or after CreateMenuItems.
		/// </summary>
		public virtual void CreateToolBarButtons()
		{
			//Create empty toolbar
			this.toolBarButtons = new ToolBarButton[] 
			{  };

			// Zero sizes match the empty array; parentToolBar is passed even when null, as it is
			// under the parameterless or module constructor.
			int buttonWidth = 0;  
			int buttonHeight = 0;
			
			MenuUtility_Handler menuUtilityHandler = new MenuUtility_Handler();
			menuUtilityHandler.SetToolBarSize(buttonWidth, buttonHeight, this.parentToolBar);
			this.toolBarButtons = menuUtilityHandler.ClearNullsFromArray_ToolBarButtons(this.toolBarButtons);
			menuUtilityHandler = null;
		}
		
		public virtual void CreateContextMenuItems()
		{
			// Always leaves an empty, non-null array after this call.
			this.contextMenuItems = new MenuItem[]
								{
								};
		}

		#endregion

		/// <summary>
		/// Separators get no handler, and the null checks mean a call before CreateMenuItems wires
		/// nothing. Each call adds another delegate with +=, so calling it twice makes each click
		/// run its handler twice.
		/// </summary>
		public void SetClickEvents()
		{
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

		#region HelpMenu Click Events
		
		/// <summary>
		/// Wired to Contents, whose F1 shortcut also raises Click.
		/// </summary>
		public void menuItemHelpContents_Click(Object sender, System.EventArgs e)
		{

		}
		
		public void menuItemHelpSearch_Click(Object sender, System.EventArgs e)
		{			
			
		}
		
		public void menuItemHelpIndex_Click(Object sender, System.EventArgs e)
		{
		}

		public void menuItemHelpTipOfTheDay_Click(Object sender, System.EventArgs e)
		{
		}
		
		public void menuItemHelpOnTheWeb_Click(Object sender, System.EventArgs e)
		{
		}

		public void menuItemHelpCheckForUpdates_Click(Object sender, System.EventArgs e)
		{
		}

		public void menuItemHelpSendEmailToSupport_Click(Object sender, System.EventArgs e)
		{
		}

		public void menuItemHelpUpgradeToStandardEdition_Click(Object sender, System.EventArgs e)
		{
		}

		public void menuItemHelpUpgradeToProEdition_Click(Object sender, System.EventArgs e)
		{
		}

		public void menuItemHelpActivateServiceAgreement_Click(Object sender, System.EventArgs e)
		{
		}
		
		public void menuItemHelpAbout_Click(Object sender, System.EventArgs e)
		{
		}

		#endregion

		/// <summary>
		/// Each argument maps to one item, and the Tip of the Day flag also goes to Separator2 so
		/// the two stay consistent. Separators 1, 3, 4 and 5, and the Send Email, upgrade and
		/// activation items, are not touched and keep their current state. Like SetClickEvents, it
		/// needs CreateMenuItems first or the handler receives nulls.
		/// </summary>
		public void EnableMenuItems(bool enableHelpContents, bool enableHelpSearch, bool enableHelpIndex, bool enableHelpTipOfTheDay, bool enableHelpOnTheWeb, bool enableHelpCheckForUpdates, bool enableHelpAbout)
		{
			MenuUtility_Handler menuUtilityHandler = new MenuUtility_Handler();


			{
				menuUtilityHandler.EnableMenuItem(this.menuItemHelpContents, enableHelpContents);
				menuUtilityHandler.EnableMenuItem(this.menuItemHelpSearch, enableHelpSearch);
				menuUtilityHandler.EnableMenuItem(this.menuItemHelpIndex, enableHelpIndex);

				menuUtilityHandler.EnableMenuItem(this.menuItemHelpTipOfTheDay, enableHelpTipOfTheDay);
				menuUtilityHandler.EnableMenuItem(this.menuItemHelpSeparator2, enableHelpTipOfTheDay);
				menuUtilityHandler.EnableMenuItem(this.menuItemHelpOnTheWeb, enableHelpOnTheWeb);
				
				menuUtilityHandler.EnableMenuItem(this.menuItemHelpCheckForUpdates, enableHelpCheckForUpdates);

				menuUtilityHandler.EnableMenuItem(this.menuItemHelpAbout, enableHelpAbout);
			}

			menuUtilityHandler = null;
		
		}
	}
}
