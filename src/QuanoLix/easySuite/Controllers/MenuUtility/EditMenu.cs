/*
 * Builds the Edit menu's fourteen menu items and eight toolbar buttons, exposes them through the
 * public menuItems, toolBarButtons and contextMenuItems arrays for a host to attach, and enables
 * or disables them together. CreateMenuItems has to run first, because its call to
 * InitializeComponent is where the controls and the image list are created. CreateToolBarButtons,
 * SetClickEvents and EnableMenuItems read those fields afterwards. Images come from a MenuImage
 * built on this instance's component container. Array trimming, toolbar sizing and enabling go
 * through a MenuUtility_Handler created for each call.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.Controllers.MenuUtility.MenuImageLib;

namespace QuanoLix.easySuite.Controllers.MenuUtility
{
	public class EditMenu
	{
		private easyModule					currentModule;
		private MenuImage					_menuImages;

		/// <summary>
		/// Set only by the ToolBar constructor. With the other constructors it stays null, so
		/// InitializeComponent leaves the toolbar's image list alone and CreateToolBarButtons
		/// passes null to SetToolBarSize.
		/// </summary>
		public ToolBar					parentToolBar;
		/// <summary>
		/// Built by CreateMenuItems in the same order as each item's Index property, 0 to 13.
		/// </summary>
		public MenuItem[]				menuItems;
		public MenuItem[]				contextMenuItems;
		/// <summary>
		/// Filled by CreateToolBarButtons from the buttons InitializeComponent created.
		/// </summary>
		public ToolBarButton[]			toolBarButtons;

		#region Menu Controls Declaration
		private System.ComponentModel.IContainer components;
		private MenuItem		menuItemEditUndo;
		private MenuItem		menuItemEditRedo;
		private MenuItem		menuItemEditSeparator1;
		private MenuItem		menuItemEditCut;
		private MenuItem		menuItemEditCopy;
		private MenuItem		menuItemEditPaste;
		private MenuItem		menuItemEditPasteSpecial;
		private MenuItem		menuItemEditSeparator2;
		private MenuItem		menuItemEditClear;
		private MenuItem		menuItemEditSelectAll;
		private MenuItem		menuItemEditSeparator3;
		private MenuItem		menuItemEditFind;
		private MenuItem		menuItemEditReplace;
		private MenuItem		menuItemEditGoTo;

		private ToolBarButton		toolBarButtonEditUndo;
		private ToolBarButton		toolBarButtonEditRedo;
		private ToolBarButton		toolBarButtonEditSeparator1;
		private ToolBarButton		toolBarButtonEditCut;
		private ToolBarButton		toolBarButtonEditCopy;
		private ToolBarButton		toolBarButtonEditPaste;
		private ToolBarButton		toolBarButtonEditSeparator2;
		private ToolBarButton		toolBarButtonEditFind;	
		#endregion

		#region Constructors
		public EditMenu()
		{
		}

		public EditMenu(easyModule currentmodule)
		{
			currentModule = currentmodule;
		}
        
		public EditMenu(ToolBar parenttoolbar)
		{
			parentToolBar = parenttoolbar;
		}
		#endregion

		#region Create Menu Items
		/// <summary>
		/// Every item is OwnerDraw and gets a SetMenuImage call, with null for items that have no
		/// picture. Menu separators are ordinary items whose Text is "-". Paste Special is created
		/// hidden and disabled. The toolbar buttons' ImageIndex values 7 to 12 are the same numbers
		/// passed as keys to SetMenuImage for the matching menu items. The two toolbar separators
		/// use Style Separator and get distinct Tags.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager	resources = new System.Resources.ResourceManager(typeof(EditMenu));
			menuItemEditUndo = new System.Windows.Forms.MenuItem();
			menuItemEditRedo = new System.Windows.Forms.MenuItem();
			menuItemEditSeparator1 = new System.Windows.Forms.MenuItem();
			menuItemEditCut = new System.Windows.Forms.MenuItem();
			menuItemEditCopy = new System.Windows.Forms.MenuItem();
			menuItemEditPaste = new System.Windows.Forms.MenuItem();
			menuItemEditPasteSpecial = new System.Windows.Forms.MenuItem();
			menuItemEditSeparator2 = new System.Windows.Forms.MenuItem();
			menuItemEditClear = new System.Windows.Forms.MenuItem();
			menuItemEditSelectAll = new System.Windows.Forms.MenuItem();
			menuItemEditSeparator3 = new System.Windows.Forms.MenuItem();
			menuItemEditFind = new System.Windows.Forms.MenuItem();
			menuItemEditReplace = new System.Windows.Forms.MenuItem();
			menuItemEditGoTo = new System.Windows.Forms.MenuItem();

			toolBarButtonEditUndo = new System.Windows.Forms.ToolBarButton();
			toolBarButtonEditRedo = new System.Windows.Forms.ToolBarButton();
			toolBarButtonEditSeparator1 = new System.Windows.Forms.ToolBarButton();
			toolBarButtonEditCut = new System.Windows.Forms.ToolBarButton();
			toolBarButtonEditCopy= new System.Windows.Forms.ToolBarButton();
			toolBarButtonEditPaste = new System.Windows.Forms.ToolBarButton();
			toolBarButtonEditSeparator2 = new System.Windows.Forms.ToolBarButton();
			toolBarButtonEditFind = new System.Windows.Forms.ToolBarButton();

			_menuImages = new MenuImage(components);
			_menuImages.SetImages();
			
			if (parentToolBar != null)
			{
				parentToolBar.ImageList = _menuImages.ImageListToolbars;
			}

			// 
			// menuItemEditUndo
			// 
			menuItemEditUndo.Index = 0;
			_menuImages.SetMenuImage(menuItemEditUndo, "7");
			menuItemEditUndo.OwnerDraw = true;
			menuItemEditUndo.Shortcut = Shortcut.CtrlZ;
			menuItemEditUndo.Text = "&Undo";
			// 
			// menuItemEditRedo
			// 
			menuItemEditRedo.Index = 1;
			_menuImages.SetMenuImage(menuItemEditRedo, "8");
			menuItemEditRedo.OwnerDraw = true;
			menuItemEditRedo.Shortcut = Shortcut.CtrlY;
			menuItemEditRedo.Text = "&Redo";
			// 
			// menuItemEditSeparator1
			// 
			menuItemEditSeparator1.Index = 2;
			_menuImages.SetMenuImage(menuItemEditSeparator1, null);
			menuItemEditSeparator1.OwnerDraw = true;
			menuItemEditSeparator1.Text = "-";
			// 
			// menuItemEditCut
			// 
			menuItemEditCut.Index = 3;
			_menuImages.SetMenuImage(menuItemEditCut, "9");
			menuItemEditCut.OwnerDraw = true;
			menuItemEditCut.Shortcut = Shortcut.CtrlX;
			menuItemEditCut.Text = "Cu&t";
			// 
			// menuItemEditCopy
			// 
			menuItemEditCopy.Index = 4;
			_menuImages.SetMenuImage(menuItemEditCopy, "10");
			menuItemEditCopy.OwnerDraw = true;
			menuItemEditCopy.Shortcut = Shortcut.CtrlC;
			menuItemEditCopy.Text = "&Copy";
			// 
			// menuItemEditPaste
			// 
			menuItemEditPaste.Index = 5;
			_menuImages.SetMenuImage(menuItemEditPaste, "11");
			menuItemEditPaste.OwnerDraw = true;
			menuItemEditPaste.Shortcut = Shortcut.CtrlV;
			menuItemEditPaste.Text = "&Paste";
			// 
			// menuItemEditPasteSpecial
			// 
			menuItemEditPasteSpecial.Index = 6;
			_menuImages.SetMenuImage(menuItemEditPasteSpecial, null);
			menuItemEditPasteSpecial.OwnerDraw = true;
			menuItemEditPasteSpecial.Text = "Paste Special...";
			menuItemEditPasteSpecial.Visible = false; 
			menuItemEditPasteSpecial.Enabled = false;
			// 
			// menuItemEditSeparator2
			// 
			menuItemEditSeparator2.Index = 7;
			_menuImages.SetMenuImage(menuItemEditSeparator2, null);
			menuItemEditSeparator2.OwnerDraw = true;
			menuItemEditSeparator2.Text = "-";
			// 
			// menuItemEditClear
			// 
			menuItemEditClear.Index = 8;
			_menuImages.SetMenuImage(menuItemEditClear, null);
			menuItemEditClear.OwnerDraw = true;
			menuItemEditClear.Text = "Clear";
			// 
			// menuItemEditSelectAll
			// 
			menuItemEditSelectAll.Index = 9;
			_menuImages.SetMenuImage(menuItemEditSelectAll, null);
			menuItemEditSelectAll.OwnerDraw = true;
			menuItemEditSelectAll.Shortcut = Shortcut.CtrlA;
			menuItemEditSelectAll.Text = "Select &All";
			// 
			// menuItemEditSeparator3
			// 
			menuItemEditSeparator3.Index = 10;
			_menuImages.SetMenuImage(menuItemEditSeparator3, null);
			menuItemEditSeparator3.OwnerDraw = true;
			menuItemEditSeparator3.Text = "-";
			// 
			// menuItemEditFind
			// 
			menuItemEditFind.Index = 11;
			_menuImages.SetMenuImage(menuItemEditFind, "12");
			menuItemEditFind.OwnerDraw = true;
			menuItemEditFind.Shortcut = Shortcut.CtrlF;
			menuItemEditFind.Text = "&Find...";
			// 
			// menuItemEditReplace
			// 
			menuItemEditReplace.Index = 12;
			_menuImages.SetMenuImage(menuItemEditReplace, null);
			menuItemEditReplace.OwnerDraw = true;
			menuItemEditReplace.Shortcut = Shortcut.CtrlH;
			menuItemEditReplace.Text = "R&eplace...";
			// 
			// menuItemEditGoTo
			// 
			menuItemEditGoTo.Index = 13;
			_menuImages.SetMenuImage(menuItemEditGoTo, null);
			menuItemEditGoTo.OwnerDraw = true;
			menuItemEditGoTo.Shortcut = Shortcut.CtrlG;
			menuItemEditGoTo.Text = "&Go to...";
			// 
			// toolBarButtonEditUndo
			// 
			toolBarButtonEditUndo.ImageIndex = 7;
			toolBarButtonEditUndo.Tag = "EditUndo";
			toolBarButtonEditUndo.ToolTipText = "Undo";
			// 
			// toolBarButtonEditRedo
			// 
			toolBarButtonEditRedo.ImageIndex = 8;
			toolBarButtonEditRedo.Tag = "EditRedo";
			toolBarButtonEditRedo.ToolTipText = "Redo";
			// 
			// toolBarButtonEditSeparator1
			// 
			toolBarButtonEditSeparator1.ImageIndex = 20;
			toolBarButtonEditSeparator1.Tag = "-1";
			toolBarButtonEditSeparator1.Style = ToolBarButtonStyle.Separator;
			// 
			// toolBarButtonEditCut
			// 
			toolBarButtonEditCut.ImageIndex = 9;
			toolBarButtonEditCut.Tag = "EditCut";
			toolBarButtonEditCut.ToolTipText = "Cut";
			// 
			// toolBarButtonEditCopy
			// 
			toolBarButtonEditCopy.ImageIndex = 10;
			toolBarButtonEditCopy.Tag = "EditCopy";
			toolBarButtonEditCopy.ToolTipText = "Copy";
			// 
			// toolBarButtonEditPaste
			// 
			toolBarButtonEditPaste.ImageIndex = 11;
			toolBarButtonEditPaste.Tag = "EditPaste";
			toolBarButtonEditPaste.ToolTipText = "Paste";
			// 
			// toolBarButtonEditSeparator2
			// 
			toolBarButtonEditSeparator2.ImageIndex = 20;
			toolBarButtonEditSeparator2.Tag = "-2";
			toolBarButtonEditSeparator2.Style = ToolBarButtonStyle.Separator;
			// 
			// toolBarButtonEditFind
			// 
			toolBarButtonEditFind.ImageIndex = 12;
			toolBarButtonEditFind.Tag = "EditFind";
			toolBarButtonEditFind.ToolTipText = "Find";
		}

		public virtual void CreateMenuItems()
		{
			// Runs on every call, so calling CreateMenuItems again replaces all controls, the
			// component container and the MenuImage. Any controls a host already attached, and
			// their event subscriptions, stay with the old objects.
			InitializeComponent();

			this.menuItems = new MenuItem[]{
											this.menuItemEditUndo, 
											this.menuItemEditRedo,
											this.menuItemEditSeparator1, 
											this.menuItemEditCut, 
											this.menuItemEditCopy, 
											this.menuItemEditPaste, 
											this.menuItemEditPasteSpecial, 
											this.menuItemEditSeparator2,
											this.menuItemEditClear,
											this.menuItemEditSelectAll, 
											this.menuItemEditSeparator3,
											this.menuItemEditFind, 
											this.menuItemEditReplace, 
											this.menuItemEditGoTo
										};

			// ClearNullsFromArray_MenuItems returns the array that replaces menuItems.
			MenuUtility_Handler	handler = new MenuUtility_Handler();
			//
			// Dynamically remove extraneous elements from array
			//
			menuItems = handler.ClearNullsFromArray_MenuItems(menuItems);
			handler = null;
		}

		public virtual void CreateToolBarButtons()
		{
			// These are the fields InitializeComponent set. If CreateMenuItems has not run yet,
			// every entry here is null.
			this.toolBarButtons = new ToolBarButton[]{
														this.toolBarButtonEditUndo, 
                                                        this.toolBarButtonEditRedo, 
                                                        this.toolBarButtonEditSeparator1, 
                                                        this.toolBarButtonEditCut, 
                                                        this.toolBarButtonEditCopy, 
                                                        this.toolBarButtonEditPaste, 
                                                        this.toolBarButtonEditSeparator2, 
                                                        this.toolBarButtonEditFind
													 };

			//
			// Change toolbar button size
			//
			int			buttonWidth = 6;
			int			buttonHeight = 2;
			MenuUtility_Handler		handler = new MenuUtility_Handler();
			// The sizes 6 and 2 go to SetToolBarSize together with parentToolBar.
			handler.SetToolBarSize(buttonWidth, buttonHeight, parentToolBar);
			//
			// Dynamically remove extraneous elements from array
			//
			toolBarButtons = handler.ClearNullsFromArray_ToolBarButtons(toolBarButtons);
			handler = null;
		}

		public virtual void CreateContextMenuItems()
		{
			// Always an empty array here. Being virtual, a subclass can override it to supply
			// entries.
			this.contextMenuItems = new MenuItem[]{};
		}

		/// <summary>
		/// Attaches one handler to each non-null item and skips the three separators. The null
		/// checks let it run before CreateMenuItems without throwing, in which case nothing is
		/// attached. Each call adds the handlers again, so calling it twice makes each click run
		/// its handler twice.
		/// </summary>
		public void SetClickEvents()
		{
			if (menuItemEditUndo == null) 
			{
			}
			else 
			{
				menuItemEditUndo.Click += new EventHandler(this.menuItemEditUndo_Click);
			}
			if (menuItemEditRedo == null) 
			{
			}
			else 
			{
				menuItemEditRedo.Click += new EventHandler(this.menuItemEditRedo_Click);
			}
			if (menuItemEditCut == null) 
			{
			}
			else 
			{
				menuItemEditCut.Click += new EventHandler(this.menuItemEditCut_Click);
			}
			if (menuItemEditCopy == null) 
			{
			}
			else 
			{
				menuItemEditCopy.Click += new EventHandler(this.menuItemEditCopy_Click);
			}
			if (menuItemEditPaste == null) 
			{
			}
			else 
			{
				menuItemEditPaste.Click += new EventHandler(this.menuItemEditPaste_Click);
			}
			if (menuItemEditPasteSpecial == null) 
			{
			}
			else 
			{
				menuItemEditPasteSpecial.Click += new EventHandler(this.menuItemEditPasteSpecial_Click);
			}
			if (menuItemEditClear == null) 
			{
			}
			else 
			{
				menuItemEditClear.Click += new EventHandler(this.menuItemEditClear_Click);
			}
			if (menuItemEditSelectAll == null) 
			{
			}
			else 
			{
				menuItemEditSelectAll.Click += new EventHandler(this.menuItemEditSelectAll_Click);
			}
			if (menuItemEditFind == null) 
			{
			}
			else 
			{
				menuItemEditFind.Click += new EventHandler(this.menuItemEditFind_Click);
			}
			if (menuItemEditReplace == null) 
			{
			}
			else 
			{
				menuItemEditReplace.Click += new EventHandler(this.menuItemEditReplace_Click);
			}
			if (menuItemEditGoTo == null) 
			{
			}
			else 
			{
				menuItemEditGoTo.Click += new EventHandler(this.menuItemEditGoTo_Click);
			}
		}

		#endregion

		#region Click Events
		public void menuItemEditUndo_Click(object sender, System.EventArgs e)
		{
		}

		public void menuItemEditRedo_Click(object sender, System.EventArgs e)
		{
		}

		public void menuItemEditCut_Click(object sender, System.EventArgs e)
		{
		}

		public void menuItemEditCopy_Click(object sender, System.EventArgs e)
		{
		}

		public void menuItemEditPaste_Click(object sender, System.EventArgs e)
		{
		}

		public void menuItemEditPasteSpecial_Click(object sender, System.EventArgs e)
		{
		}

		public void menuItemEditClear_Click(object sender, System.EventArgs e)
		{
		}

		public void menuItemEditSelectAll_Click(object sender, System.EventArgs e)
		{
		}

		public void menuItemEditFind_Click(object sender, System.EventArgs e)
		{
		}

		public void menuItemEditReplace_Click(object sender, System.EventArgs e)
		{
		}

		public void menuItemEditGoTo_Click(object sender, System.EventArgs e)
		{
		}

		#endregion

		#region Enable Methods
		/// <summary>
		/// One flag drives both a menu item and its toolbar button. Paste Special, Clear, Select
		/// All, Replace and Go To have no button, so their flags affect only the menu.
		/// </summary>
		public void EnableMenuItems (bool enableEditUndo, 
										bool enableEditRedo,
										bool enableEditCut,
										bool enableEditCopy,
										bool enableEditPaste,
										bool enableEditPasteSpecial,
										bool enableEditClear,
										bool enableEditSelectAll,
										bool enableEditFind,
										bool enableEditReplace,
										bool enableEditGoTo)
		{
			MenuUtility_Handler	handler = new MenuUtility_Handler();
			handler.EnableMenuItem(menuItemEditUndo, enableEditUndo);
			handler.EnableMenuItem(menuItemEditRedo, enableEditRedo);
			handler.EnableMenuItem(menuItemEditCut, enableEditCut);
			handler.EnableMenuItem(menuItemEditCopy, enableEditCopy);
			handler.EnableMenuItem(menuItemEditPaste, enableEditPaste);
			handler.EnableMenuItem(menuItemEditPasteSpecial, enableEditPasteSpecial);
			handler.EnableMenuItem(menuItemEditClear, enableEditClear);
			handler.EnableMenuItem(menuItemEditSelectAll, enableEditSelectAll);
			handler.EnableMenuItem(menuItemEditFind, enableEditFind);
			handler.EnableMenuItem(menuItemEditReplace, enableEditReplace);
			handler.EnableMenuItem(menuItemEditGoTo, enableEditGoTo);

			handler.EnableToolbarButton ( toolBarButtonEditUndo, enableEditUndo );
			handler.EnableToolbarButton ( toolBarButtonEditRedo, enableEditRedo );
			handler.EnableToolbarButton ( toolBarButtonEditCut, enableEditCut );
			handler.EnableToolbarButton ( toolBarButtonEditCopy, enableEditCopy );
			handler.EnableToolbarButton ( toolBarButtonEditPaste, enableEditPaste );
			handler.EnableToolbarButton ( toolBarButtonEditFind, enableEditFind );
			
			handler = null;
		}
		#endregion
	}
}
