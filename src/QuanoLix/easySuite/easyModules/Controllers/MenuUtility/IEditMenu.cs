using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Resources;

using QuanoLix.easySuite.easyModules.Controllers.UndoRedoManager;
using QuanoLix.easySuite.Controllers.MenuUtility.MenuImageLib;

namespace QuanoLix.easySuite.easyModules.Controllers.MenuUtility
{
	/// <summary>
	/// Base controller for the Edit menu. It looks up existing menu items and toolbar buttons by
	/// caption or tag, wires their clicks, and enables or disables them as a group. Derived module
	/// menus override the virtual methods to supply real behaviour.
	/// </summary>
	public class IEditMenu
	{
		#region Variables

		/// <summary>
		/// Created in InitializeComponent with the components container, so it shares that
		/// container's lifetime and is released when Dispose(true) disposes components.
		/// </summary>
		MenuImage _menuImages;
		/// <summary>
		/// Menu Handler object that handles the easySuite Menu.
		/// </summary>
		public IMenuUtility_Handler handler;

		/// <summary>
		/// MenuItem object corresponding to the Edit menu.
		/// </summary>
		public MenuItem parentMenuItem;

		/// <summary>
		/// ToolBar object corresponding to the main easySuite toolbar
		/// </summary>
		public ToolBar parentToolBar;

		/// <summary>
		/// Array of MenutItem objects that represent the menu items that appear when the 
		/// Edit menu item is clicked.
		/// </summary>
		public MenuItem[] menuItems;

		/// <summary>
		/// Array of MenuItem objects that represent the menu items that appear when the
		/// right button of the mouse is clicked within a usercontrol view class.
		/// </summary>
		public MenuItem[] contextMenuItems;

		/// <summary>
		/// Array of ToolBarButton objects that represent the toolbar buttons that appear
		/// in the easySuite application window.  Note that as of this time the toolbar buttons
		/// are all allocated to appear at the same time.
		/// </summary>
		public ToolBarButton[] toolBarButtons;

		/// <summary>
		/// A EditMenuFunctions object that contains the functions that are required to fill the
		/// easyThreads grid spreadsheet.  For example, the easyThreadsEditMenu.cs Edit Copy method
		/// uses the EditMenuFunctions to implement the copy functionality for all of the items in the
		/// Edit menu.
		/// </summary>
		public EditMenuFunctions editMenuFunctions;

		/// <summary>
		/// The IUndoRedoHandler undoRedoHandler object is used for the Undo/Redo functionality of the Edit menu.
		/// </summary>
		public IUndoRedoHandler undoRedoHandler;

		/// <summary>
		/// Copy to clipboard
		/// </summary>
		public DataRow[] clipboardDataRows;

		/// <summary>
		/// Empty Clipboard
		/// </summary>
		public bool isClipboardDataRowsEmpty = true;

		/// <summary>
		/// The Parent form for this component
		/// </summary>
		public Form mdiParent;

		/// <summary>
		/// Container for the components used by the menu.
		/// </summary>
		public IContainer components;

		/// <summary>
		/// Edit menu items of the easySuite window.
		/// </summary>
		public MenuItem menuItemEditUndo;
		public MenuItem menuItemEditRedo;
		public MenuItem menuItemEditSeparator1;
		public MenuItem menuItemEditCut;
		public MenuItem menuItemEditCopy;
		public MenuItem menuItemEditPaste;
		public MenuItem menuItemEditPasteSpecial;
		public MenuItem menuItemEditSeparator2;
		public MenuItem menuItemEditClear;
		public MenuItem menuItemEditSelectAll;
		public MenuItem menuItemEditSeparator3;
		public MenuItem menuItemEditFind;
		public MenuItem menuItemEditReplace;
		public MenuItem menuItemEditGoTo;
		public MenuItem menuItemEditPicture;

		/// <summary>
		/// Edit toolbar buttons of the easySuite window.
		/// </summary>
		public ToolBarButton toolBarButtonEditUndo;
		public ToolBarButton toolBarButtonEditRedo;
		public ToolBarButton toolBarButtonEditSeparator1;
		public ToolBarButton toolBarButtonEditCut;
		public ToolBarButton toolBarButtonEditCopy;
		public ToolBarButton toolBarButtonEditPaste;
		public ToolBarButton toolBarButtonEditSeparator2;
		public ToolBarButton toolBarButtonEditFind;

		// Easysuite Modules - These variables identify the appropriate form.  The values
		// are hard coded within the code, so there should be no need to change them.

		/// <summary>
		/// The module ID for the easyThreads form that is used by the IModuleCall class and the
		/// easyModules Configuration DAO (Data Access Object) to call easyThreads from the 
		/// easySuite menu.
		/// </summary>
		public int easyThreadsModuleID = 1;

		/// <summary>
		/// The module ID for the easyWebsites form that is used by the IModuleCall class and the
		/// easyModules Configuration DAO (Data Access Object) to call easyWebsites from the 
		/// easySuite menu.
		/// </summary>
		public int easyWebsitesModuleID = 7;

		/// <summary>
		/// The module ID for the easyEmbFile form that is used by the IModuleCall class and the
		/// easyModules Configuration DAO (Data Access Object) to call easyEmbFile from the 
		/// easySuite menu.
		/// </summary>
		public int easyEmbFileModuleID = 2;

		/// <summary>
		/// The module ID for the zalteRex form that is used by the IModuleCall class and the
		/// easySuite Modules Configuration DAO (Data Access Object) to call zalteRex from the 
		/// easySuite menu.
		/// </summary>
		public int zalteRexModuleID = 3;

		/// <summary>
		/// The module ID for the easyPeople form that is used by the IModuleCall class and the
		/// easyModules Configuration DAO (Data Access Object) to call easyPeople from the 
		/// easySuite menu.
		/// </summary>
		public int easyPeopleModuleID = 4;

		/// <summary>
		/// The module ID for the easyFabrics form that is used by the IModuleCall class and the
		/// easyModules Configuration DAO (Data Access Object) to call easyFabrics from the 
		/// easySuite menu.
		/// </summary>
		public int easyFabricsModuleID = 5;

		/// <summary>
		/// The module ID for the easyQUiltPatterns form that is used by the IModuleCall class and the
		/// easyModules Configuration DAO (Data Access Object) to call easyQuiltPatterns from the 
		/// easySuite menu.
		/// </summary>
		public int easyQuiltPatternsModuleID = 6;

		/// <summary>
		/// The module ID for the easyNotions form that is used by the IModuleCall class and the
		/// easyModules Configuration DAO (Data Access Object) to call easyNotions from the 
		/// easySuite menu.
		/// </summary>
		public int easyNotionsModuleID = 7;

		/// <summary>
		/// The module ID for the easyBooks form that is used by the IModuleCall class and the
		/// easyModules Configuration DAO (Data Access Object) to call easyBooks from the 
		/// easySuite menu.
		/// </summary>
		public int easyBooksModuleID = 8;

		/// <summary>
		/// The module ID for the easyMagazines form that is used by the IModuleCall class and the
		/// easyModules Configuration DAO (Data Access Object) to call easyMagazines from the 
		/// easySuite menu.
		/// </summary>
		public int easyMagazinesModuleID = 9;

		/// <summary>
		/// The module ID for the easyNotes form that is used by the IModuleCall class and the
		/// easyModules Configuration DAO (Data Access Object) to call easyNotes from the 
		/// easySuite menu.
		/// </summary>
		public int easyNotesModuleID = 10;

		/// <summary>
		/// The module ID for the easyLists form that is used by the IModuleCall class and the
		/// easyModules Configuration DAO (Data Access Object) to call easyLists from the 
		/// easySuite menu.
		/// </summary>
		public int easyListsModuleID = 11;

		/// <summary>
		/// The module ID for the easyTasks form that is used by the IModuleCall class and the
		/// easyModules Configuration DAO (Data Access Object) to call easyTasks from the 
		/// easySuite menu.
		/// </summary>
		public int easyTasksModuleID = 12;

		/// <summary>
		/// The module ID for the easyPasswords form that is used by the IModuleCall class and the
		/// easyModules Configuration DAO (Data Access Object) to call easyPasswords from the 
		/// easySuite menu.
		/// </summary>
		public int easyPasswordsModuleID = 14;

		/// <summary>
		/// The module ID for the easyRecipes form that is used by the IModuleCall class and the
		/// easyModules Configuration DAO (Data Access Object) to call easyRecipes from the 
		/// easySuite menu.
		/// </summary>
		public int easyRecipesModuleID = 15;

		/// <summary>
		/// The module ID for the easyMeals form that is used by the IModuleCall class and the
		/// easyModules Configuration DAO (Data Access Object) to call easyMeals from the 
		/// easySuite menu.
		/// </summary>
		public int easyMealsModuleID = 16;

		/// <summary>
		/// The module ID for the easyGroceryLists form that is used by the IModuleCall class and the
		/// easyModules Configuration DAO (Data Access Object) to call easyGroceryLists from the 
		/// easySuite menu.
		/// </summary>
		public int easyGroceryListsModuleID = 17;

		/// <summary>
		/// The module ID for the easySewingPatterns form that is used by the IModuleCall class and the
		/// easyModules Configuration DAO (Data Access Object) to call easySewingPatterns from the 
		/// easySuite menu.
		/// </summary>
		public int easySewingPatternsModuleID = 19;

		/// <summary>
		/// Method to muest append methods to be performed after call of defaults
		/// </summary>
		public bool methodsPreviouslyAppended = false;

		#endregion
		#region IEditMenu Methods

		/// <summary>
		/// Default Constructor
		/// </summary>
		public IEditMenu()
		{
			// The handler and the undo/redo handler are created up front so the null guards in the
			// click and enable methods pass. The parent menu and toolbar stay null here and must
			// be assigned before CreateMenuItems or CreateToolBarButtons run.
			handler = new IMenuUtility_Handler();
			undoRedoHandler = new IUndoRedoHandler();
		}

		/// <summary>
		/// Overloaded Constructor
		/// </summary>
		/// <param name="parentMenuItem">Menu Item from the main body of easySuite's menu</param>
		/// <param name="parenttoolbar">Main toolbar of the easySuite window</param>
		public IEditMenu( MenuItem parentMenuItem, ToolBar parenttoolbar)
		{
			// Both parents are stored before any lookup happens. InitializeComponent searches
			// parentMenuItem and parentToolBar for the Edit items and buttons.
			handler = new IMenuUtility_Handler();
			this.parentMenuItem = parentMenuItem;
			parentToolBar = parenttoolbar;
			undoRedoHandler = new IUndoRedoHandler();
		}

		/// <summary>
		///  Raised when Main Window is closed, clean up resources
		/// </summary>
		/// <param name="disposing">True if disposing object, false if not</param>
		protected void Dispose( bool disposing )
		{
			// Components are disposed only on an explicit dispose. The handler reference is
			// dropped in both cases.
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			// With the handler null, EnableMenuItems and the toolbar sizing in
			// CreateToolBarButtons silently do nothing until InitializeHandler is called again.
			handler = null;
		}

		/// <summary>
		/// Initializes the menu components by constructing and adding the components to the menu 
		/// and toolbar properties of the menu.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new ResourceManager(typeof(IEditMenu));

			#region Create Application Window Menu items
			// Edit
			this.menuItemEditUndo = handler.FindMenuItem(parentMenuItem, "&Undo");
			this.menuItemEditRedo = handler.FindMenuItem(parentMenuItem, "&Redo");
			this.menuItemEditSeparator1 = handler.FindMenuItem(parentMenuItem, "-");				
			this.menuItemEditCut = handler.FindMenuItem(parentMenuItem, "Cu&t");
			this.menuItemEditCopy = handler.FindMenuItem(parentMenuItem, "&Copy");
			this.menuItemEditPaste = handler.FindMenuItem(parentMenuItem, "&Paste");
			this.menuItemEditPasteSpecial = handler.FindMenuItem(parentMenuItem, "Paste Special...");
			this.menuItemEditSeparator2 = handler.FindMenuItem(parentMenuItem, "-");
			this.menuItemEditClear = handler.FindMenuItem(parentMenuItem, "Clear");
			this.menuItemEditSelectAll = handler.FindMenuItem(parentMenuItem, "Select &All");
			this.menuItemEditSeparator3 = handler.FindMenuItem(parentMenuItem, "-");
			this.menuItemEditFind = handler.FindMenuItem(parentMenuItem, "&Find...");
			this.menuItemEditReplace = handler.FindMenuItem(parentMenuItem, "R&eplace...");
			this.menuItemEditGoTo = handler.FindMenuItem(parentMenuItem, "&Go to...");
			#endregion

			#region Create ToolBar Buttons
			// Edit
			this.toolBarButtonEditUndo = handler.FindToolBarButton(parentToolBar, "EditUndo");
			this.toolBarButtonEditRedo = handler.FindToolBarButton(parentToolBar, "EditRedo");
			this.toolBarButtonEditSeparator1 = handler.FindToolBarButton(parentToolBar, "-1");
			this.toolBarButtonEditCut = handler.FindToolBarButton(parentToolBar, "EditCut");
			this.toolBarButtonEditCopy = handler.FindToolBarButton(parentToolBar, "EditCopy");
			this.toolBarButtonEditPaste = handler.FindToolBarButton(parentToolBar, "EditPaste");
			this.toolBarButtonEditSeparator2 = handler.FindToolBarButton(parentToolBar, "-2");
			this.toolBarButtonEditFind = handler.FindToolBarButton(parentToolBar , "EditFind");
			#endregion

			// Menu images
			this._menuImages = new MenuImage(this.components);
			this._menuImages.SetImages();
		}

		/// <summary>
		/// Initializes the MenuItem handler.
		/// </summary>
		public virtual void InitializeHandler()
		{
			// Replaces any existing handler. This is the way to restore the handler after Dispose
			// has cleared it.
			handler = new IMenuUtility_Handler();
		} // InitializeHandler()

		/// <summary>
		/// Instantiates the menu components and add them to the application window
		/// </summary>
		public virtual void CreateMenuItems()
		{
			// This must run before SetClickEvents. The Edit fields are filled only by the lookups
			// in InitializeComponent, and until then every null check in SetClickEvents skips its
			// wiring.
			InitializeComponent();
			menuItems = new MenuItem[] { menuItemEditPicture };
			
			// Click handlers are added with +=, so calling CreateMenuItems twice on the same
			// instance subscribes each item twice and one click then runs its action twice.
			SetClickEvents();
		} // method CreateMenuItems()

		/// <summary>
		/// Instantiates the toolbar components and adds them to the toolbar.  The toolbar itself still
		/// needs to be added to the easySuite window.
		/// </summary>
		public virtual void CreateToolBarButtons()
		{
			// Empty in the base class. A derived menu that owns buttons overrides this method to
			// list them.
			toolBarButtons = new ToolBarButton[] { };

			// Sizing is applied only while a handler exists.
			int width = 1;
			int height = 1;
			if( handler != null )
			{
				handler.SetToolBarSize( width, height, parentToolBar );
			}
			if( parentToolBar != null )
			{
				// This subscribes once per call. A second call on the same toolbar makes every
				// button click dispatch twice.
				parentToolBar.ButtonClick += new ToolBarButtonClickEventHandler( toolBar_ButtonClick );
			}
		} // CreateToolBarButtons

		/// <summary>
		/// To be implemented in child class
		/// </summary>
		public virtual void CreateContextMenuItems()
		{
			// An empty array rather than null, so callers can iterate the result before a derived
			// class fills it.
			contextMenuItems = new MenuItem[] { };
		}

		/// <summary>
		/// Sets up the Click events for the EditMenu methods.
		/// </summary>
		public virtual void SetClickEvents()
		{
			#region Menu events for easySuite window
			// Only items the lookup actually assigned get a handler. Separators are never wired
			// because they carry no action.
			if( menuItemEditUndo != null )
			{
				menuItemEditUndo.Click += new EventHandler( menuItemEditUndo_Click );
			}
			if( menuItemEditRedo != null )
			{
				menuItemEditRedo.Click += new EventHandler( menuItemEditRedo_Click );
			}
			if( menuItemEditCut != null )
			{
				menuItemEditCut.Click += new EventHandler( menuItemEditCut_Click );
			}
			if( menuItemEditCopy != null )
			{
				menuItemEditCopy.Click += new EventHandler( menuItemEditCopy_Click );
			}
			if( menuItemEditPaste != null )
			{
				menuItemEditPaste.Click += new EventHandler( menuItemEditPaste_Click );
			}
			if( menuItemEditPasteSpecial != null )
			{
				menuItemEditPasteSpecial.Click += new EventHandler( menuItemEditPasteSpecial_Click );
			}
			if( menuItemEditClear != null )
			{
				menuItemEditClear.Click += new EventHandler( menuItemEditClear_Click );
			}
			if( menuItemEditSelectAll != null )
			{
				menuItemEditSelectAll.Click += new EventHandler( menuItemEditSelectAll_Click );
			}
			if( menuItemEditFind != null )
			{
				menuItemEditFind.Click += new EventHandler( menuItemEditFind_Click );
			}
			if( menuItemEditReplace != null )
			{
				menuItemEditReplace.Click += new EventHandler( menuItemEditReplace_Click );
			}
			if( menuItemEditGoTo != null )
			{
				menuItemEditGoTo.Click += new EventHandler( menuItemEditGoTo_Click );
			}
			#endregion
		} 

		/// <summary>
		/// Invoked when the Undo menu item is clicked.
		/// </summary>
		/// <param name="sender">object that generated the click event.</param>
		/// <param name="e">event argument corresponding to the click event.</param>
		public virtual void menuItemEditUndo_Click( object sender, EventArgs e )
		{
			if( menuItemEditUndo != null )
			{
				// Enabled and Visible are checked here rather than relying on the menu alone. The
				// toolbar dispatch calls these methods directly, so a disabled or hidden menu item
				// also blocks its matching toolbar button.
				if( menuItemEditUndo.Enabled && menuItemEditUndo.Visible )
				{
					if( undoRedoHandler != null )
					{
						// The sender is passed through unchanged, so it is the menu item when
						// clicked from the menu and the toolbar when dispatched from
						// toolBar_ButtonClick.
						undoRedoHandler.Undo( sender, e );
					}
				}
			}
		}

		/// <summary>
		/// Invoked when the Redo menu item is clicked.
		/// </summary>
		/// <param name="sender">object that generated the click event.</param>
		/// <param name="e">event argument corresponding to the click event.</param>
		public virtual void menuItemEditRedo_Click( object sender, EventArgs e )
		{
			if( menuItemEditRedo != null )
			{
				if( menuItemEditRedo.Enabled && menuItemEditRedo.Visible )
				{
					if( undoRedoHandler != null )
					{
						undoRedoHandler.Redo( sender, e );
					}
				}
			}
		}

		/// <summary>
		/// Invoked when the Cut menu button is clicked.
		/// </summary>
		/// <param name="sender">object that generated the click event.</param>
		/// <param name="e">event argument corresponding to the click event.</param>
		public virtual void menuItemEditCut_Click( object sender, EventArgs e )
		{
			if( menuItemEditCut != null )
			{
				if( menuItemEditCut.Enabled && menuItemEditCut.Visible )
				{
					if( editMenuFunctions != null )
					{
						// With no editMenuFunctions assigned the cut itself is skipped, but the
						// row buffer below is still cleared.
						editMenuFunctions.Cut( sender, e );
					}
					// After every cut, the copied DataRow buffer is emptied and marked empty,
					// whether or not a cut was actually performed.
					ClearClipboardDataRows();
				}
			}
		}

		/// <summary>
		/// Invoked when the Copy menu item is clicked.
		/// </summary>
		/// <param name="sender">object that generated the click event.</param>
		/// <param name="e">event argument corresponding to the click event.</param>
		public virtual void menuItemEditCopy_Click( object sender, EventArgs e )
		{
			if( menuItemEditCopy != null )
			{
				if( menuItemEditCopy.Enabled && menuItemEditCopy.Visible )
				{
					if( editMenuFunctions != null )
					{
						editMenuFunctions.Copy( sender, e );
					}
					// Copy clears the row buffer in the same way as Cut, after the copy call
					// returns.
					ClearClipboardDataRows();
				}
			}
		}

		/// <summary>
		/// Invoked when the Paste menu item is clicked.
		/// </summary>
		/// <param name="sender">object that generated the click event.</param>
		/// <param name="e">event argument corresponding to the click event.</param>
		public virtual void menuItemEditPaste_Click( object sender, EventArgs e )
		{
			if( menuItemEditPaste != null )
			{
				if( menuItemEditPaste.Enabled && menuItemEditPaste.Visible )
				{
					if( editMenuFunctions != null )
					{
						// Paste leaves the row buffer and its empty flag untouched, so repeated
						// pastes see the same state.
						editMenuFunctions.Paste( sender, e );
					}
				}
			}
		}

		/// <summary>
		/// Invoked when the Paste Special menu item is clicked.
		/// </summary>
		/// <param name="sender">object that generated the click event.</param>
		/// <param name="e">event argument corresponding to the click event.</param>
		public virtual void menuItemEditPasteSpecial_Click( object sender, EventArgs e )
		{
			if( menuItemEditPasteSpecial != null )
			{
				if( menuItemEditPasteSpecial.Enabled && menuItemEditPasteSpecial.Visible )
				{
				}
			}
		}

		/// <summary>
		/// Invoked when the Clear menu item is clicked.
		/// </summary>
		/// <param name="sender">object that generated the click event.</param>
		/// <param name="e">event argument corresponding to the click event.</param>
		public virtual void menuItemEditClear_Click( object sender, EventArgs e )
		{
			if( menuItemEditClear != null )
			{
				if( menuItemEditClear.Enabled && menuItemEditClear.Visible )
				{
				}
			}
		}

		/// <summary>
		/// Invoked when the Select All menu item is clicked.
		/// </summary>
		/// <param name="sender">object that generated the click event.</param>
		/// <param name="e">event argument corresponding to the click event.</param>
		public virtual  void menuItemEditSelectAll_Click( object sender, EventArgs e )
		{
			if( menuItemEditSelectAll != null )
			{
				if( menuItemEditSelectAll.Enabled && menuItemEditSelectAll.Visible )
				{
				}
			}
		}

		/// <summary>
		/// Invoked when the Find menu item is clicked.
		/// </summary>
		/// <param name="sender">object that generated the click event.</param>
		/// <param name="e">event argument corresponding to the click event.</param>
		public virtual void menuItemEditFind_Click( object sender, EventArgs e )
		{
		}

		/// <summary>
		/// Invoked when the Replace menu item is clicked.
		/// </summary>
		/// <param name="sender">object that generated the click event.</param>
		/// <param name="e">event argument corresponding to the click event.</param>
		public virtual void menuItemEditReplace_Click( object sender, EventArgs e )
		{
		}

		/// <summary>
		/// Invoked when the Goto menu item is clicked.
		/// </summary>
		/// <param name="sender">object that generated the click event.</param>
		/// <param name="e">event argument corresponding to the click event.</param>
		public virtual void menuItemEditGoTo_Click( object sender, EventArgs e )
		{
		}

		/////////////////////////////////////////////////////
		/////////////////// ToolBar Methods
		/////////////////////////////////////////////////////

		/// <summary>
		/// Invoked when the ToolBar button given by the tag "Edit" is clicked
		/// </summary>
		/// <param name="sender">Object that generated the event.</param>
		/// <param name="e">ToolBarButtonClickEvent argument</param>
		public virtual void toolBar_ButtonClick( object sender, ToolBarButtonClickEventArgs e )
		{
			if( e != null )
			{
				if( e.Button != null )
				{
					if( e.Button.Tag != null )
					{
						// The tag is compared as a string. These cases must match the tags used in
						// the FindToolBarButton lookups, so renaming a tag in one place requires
						// renaming it in the other.
						string buttonTag = e.Button.Tag.ToString();
						switch ( buttonTag )
						{
							case "EditUndo":
							{
								// A fresh EventArgs replaces the toolbar's event arguments, so the
								// menu handlers never see which button was pressed. Only the
								// sender still identifies the toolbar.
								menuItemEditUndo_Click( sender, new EventArgs() );
								break;
							}
							case "EditRedo":
							{
								menuItemEditRedo_Click( sender, new EventArgs() );
								break;
							}
							case "EditCut":
							{
								menuItemEditCut_Click( sender, new EventArgs() );
								break;
							}
							case "EditCopy":
							{
								menuItemEditCopy_Click( sender, new EventArgs() );
								break;
							}
							case "EditPaste":
							{
								menuItemEditPaste_Click( sender, new EventArgs() );
								break;
							}
							case "EditFind":
							{
								menuItemEditFind_Click( sender, new EventArgs() );
								break;
							}
							// Separator tags such as "-1" and "-2", and any unknown tag, fall
							// through here and do nothing.
							default:
							{
								break;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Enables specific MenuItems and ToolBar Buttons from the Edit Menu based on boolean parameters.
		/// </summary>
		/// <param name="enableEditUndo">True if the Edit Undo menu item and Toolbar button are to be enabled.</param>
		/// <param name="enableEditRedo">True if the Edit Redo menu item and Toolbar button are to be enabled.</param>
		/// <param name="enableEditSeparator1">True if the Edit Separator1 menu item to be enabled.</param>
		/// <param name="enableEditCut">True if the Edit Cut menu item and Toolbar button are to be enabled.</param>
		/// <param name="enableEditCopy">True if the Edit Copy menu item and Toolbar button are to be enabled.</param>
		/// <param name="enableEditPaste">True if the Edit Paste menu item and Toolbar button are to be enabled.</param>
		/// <param name="enableEditPasteSpecial">True if the Edit Paste Special menu item and Toolbar button are to be enabled.</param>
		/// <param name="enableEditSeparator2">True if the Edit Separator2 menu item to be enabled.</param>
		/// <param name="enableEditClear">True if the Edit Clear menu item and Toolbar button are to be enabled.</param>
		/// <param name="enableEditSelectAll">True if the Edit Select All menu item and Toolbar button are to be enabled.</param>
		/// <param name="enableEditSeparator3">True if the Edit Separator3 menu item to be enabled.</param>
		/// <param name="enableEditFind">True if the Edit Find menu item and Toolbar button are to be enabled.</param>
		/// <param name="enableEditReplace">True if the Edit Replace menu item and Toolbar button are to be enabled.</param>
		/// <param name="enableEditGoTo">True if the Edit Goto menu item and Toolbar button are to be enabled.</param>
		public virtual void EnableMenuItems( bool enableEditUndo, bool enableEditRedo, bool enableEditSeparator1, bool enableEditCut, bool enableEditCopy, 
			bool enableEditPaste, bool enableEditPasteSpecial, bool enableEditSeparator2, bool enableEditClear, bool enableEditSelectAll, 
			bool enableEditSeparator3, bool enableEditFind, bool enableEditReplace, bool enableEditGoTo )
		{
			// Without a handler the whole method is a no-op and no item changes state.
			if( this.handler != null )
			{
				// All fourteen menu items are set, including the three separators. Null fields are
				// passed straight to the handler without a local check.
				this.handler.EnableMenuItem( this.menuItemEditUndo , enableEditUndo);
				this.handler.EnableMenuItem( this.menuItemEditRedo , enableEditRedo );
				this.handler.EnableMenuItem( this.menuItemEditSeparator1 , enableEditSeparator1 );
				this.handler.EnableMenuItem( this.menuItemEditCut , enableEditCut );
				this.handler.EnableMenuItem( this.menuItemEditCopy , enableEditCopy );
				this.handler.EnableMenuItem( this.menuItemEditPaste , enableEditPaste );
				this.handler.EnableMenuItem( this.menuItemEditPasteSpecial , enableEditPasteSpecial );
				this.handler.EnableMenuItem( this.menuItemEditSeparator2 , enableEditSeparator2 );
				this.handler.EnableMenuItem( this.menuItemEditClear , enableEditClear );
				this.handler.EnableMenuItem( this.menuItemEditSelectAll , enableEditSelectAll );
				this.handler.EnableMenuItem( this.menuItemEditSeparator3 , enableEditSeparator3 );
				this.handler.EnableMenuItem( this.menuItemEditFind , enableEditFind );
				this.handler.EnableMenuItem( this.menuItemEditReplace , enableEditReplace );
				this.handler.EnableMenuItem( this.menuItemEditGoTo , enableEditGoTo );
				// Only eight toolbar buttons exist. The Paste Special, Clear, Select All,
				// Separator3, Replace and Go To flags therefore affect the menu alone, while the
				// remaining flags drive both a menu item and its button.
				this.handler.EnableToolbarButton( this.toolBarButtonEditUndo , enableEditUndo );
				this.handler.EnableToolbarButton( this.toolBarButtonEditRedo , enableEditRedo );
				this.handler.EnableToolbarButton( this.toolBarButtonEditSeparator1 , enableEditSeparator1 );
				this.handler.EnableToolbarButton( this.toolBarButtonEditCut , enableEditCut );
				this.handler.EnableToolbarButton( this.toolBarButtonEditCopy , enableEditCopy );
				this.handler.EnableToolbarButton( this.toolBarButtonEditPaste , enableEditPaste );
				this.handler.EnableToolbarButton( this.toolBarButtonEditSeparator2 , enableEditSeparator2 );
				this.handler.EnableToolbarButton( this.toolBarButtonEditFind , enableEditFind );
			}
		}

		/// <summary>
		/// Clear Clipboard data records
		/// </summary>
		public virtual void ClearClipboardDataRows()
		{
			// A null buffer is left null. Only the empty flag is reset in that case.
			if( clipboardDataRows != null )
			{
				// Each slot is set to null, but the array keeps its length. Code that checks
				// Length instead of isClipboardDataRowsEmpty will still see a non-zero count.
				for( int i = 0; i < clipboardDataRows.Length; i++ )
				{
					clipboardDataRows[ i ] = null;
				}
			}
			// This flag is set to true on every call, including when there was no buffer at all.
			isClipboardDataRowsEmpty = true;
		}
		#endregion
	}
}
