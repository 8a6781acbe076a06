/*
 * Binds a module's File menu and toolbar to items that already exist under a parent menu and
 * toolbar, then hands their clicks to virtual handlers that are empty here and are overridden per
 * module. Callers must assign parentMenuItem and parentToolBar first, then call CreateMenuItems,
 * which runs InitializeComponent, SetMergeOrder, InitializeMRUMenuItems, extendMenuItems and
 * SetClickEvents in that order. Every item is looked up through the shared IMenuUtility_Handler,
 * and each later step skips any item that was not found. The printing helpers build the page
 * setup, preview and print dialogs, reading margins and orientation from the stored suite
 * preferences.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Printing;
using System.ComponentModel;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.IOFunctions;

using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.Controllers.MenuUtility.MenuImageLib;

namespace QuanoLix.easySuite.easyModules.Controllers.MenuUtility
{
	public class IFileMenu
	{
		#region Private/Protected Variables
		/// <summary>
		/// Backing field for SelectedTabName; nothing in this class reads it.
		/// </summary>
		private string selectedTabName;
		/// <summary>
		/// One generator is shared by all instances, so every call to GetTempFileName draws from a
		/// single sequence instead of seeding a fresh Random each time.
		/// </summary>
		private static System.Random tempFileRandom = new System.Random();

		#endregion

		#region Public Variables
		/// <summary>
		/// Set by the constructor and by InitializeHandler, and cleared by Dispose;
		/// InitializeComponent uses it without a null check, so it must be set before that runs.
		/// </summary>
		public IMenuUtility_Handler handler;

		/// <summary>
		/// Every menu lookup in InitializeComponent searches the children of this item, and
		/// CreateToolBarButtons hooks ButtonClick on the toolbar only when it is not null.
		/// </summary>
		public MenuItem parentMenuItem;
		public ToolBar parentToolBar;

		/// <summary>
		/// Each of these arrays is reset to an empty array by its matching Create method.
		/// </summary>
		public MenuItem[] menuItems;
		public MenuItem[] contextMenuItems;
		public ToolBarButton[] toolBarButtons;

		public Form mdiParent;
		public SuiteStatusBar suiteStatusBar;
		public PageSetupDialog pageSetupDialog;
		public PrintPreviewDialog printPreviewDialog;
		public PrintDialog printDialog;
		public PrinterSettings printerSettings;
		/// <summary>
		/// Replaced by InitializeTempDirectory; GetTempFileName joins it to the file name with a
		/// backslash.
		/// </summary>
		public string tempDirectory = @"C:\TEMP";
		public string defaultWindowLocation = "";
		public string defaultWindowSize = "";
		public string defaultWindowState = "";
		public int maxMRUMenuItems = 4;

        /// <summary>
        /// Created at the end of InitializeComponent; CreateMRUMenuItem checks it for null because
        /// it may be called before that.
        /// </summary>
        public MenuImage _menuImages;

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
		
		public bool isAutoSaving = false;
		public bool methodsPreviouslyAppended = false;
		#endregion

		#region Properties
		public string SelectedTabName
		{
			get 
			{
				return selectedTabName;
			}
			set 
			{
				selectedTabName = value;
			}
		}
		#endregion

		#region Component Designer generated variables
		/// <summary>
		/// Created in InitializeComponent, passed to MenuImage, and disposed by Dispose(true).
		/// </summary>
		public System.ComponentModel.IContainer components;
		#endregion

		#region File Menu Items
		/// <summary>
		/// Each field stays null when the handler finds no matching item, which is why every later
		/// use checks for null.
		/// </summary>
		public MenuItem menuItemFileNew;
		public MenuItem menuItemFileOpen;
		public MenuItem menuItemFileClose;	
		public MenuItem menuItemFileSeparator1;
		public MenuItem menuItemFileSave;
		public MenuItem menuItemFileSaveAll;
		public MenuItem menuItemFileSaveAs;
		public MenuItem menuItemFileSeparator2;
		public MenuItem menuItemFileImport;
		public MenuItem menuItemFileExport;
		public MenuItem menuItemFileSeparator3;
		public MenuItem menuItemFilePageSetup;
		public MenuItem menuItemFilePrintPreview;
		public MenuItem menuItemFilePrint;
		public MenuItem menuItemFileSeparator4;
		public MenuItem menuItemFilePreferences;
		public MenuItem menuItemFileSeparator5;
		public MenuItem menuItemFileExit;
		#endregion

		#region File ToolBar Buttons
		public ToolBarButton toolBarButtonFileNew;
		public ToolBarButton toolBarButtonFileOpen;
		public ToolBarButton toolBarButtonFileClose;		
		public ToolBarButton toolBarButtonFileSeparator1;		
		public ToolBarButton toolBarButtonFileSave;		
		public ToolBarButton toolBarButtonFileSeparator2;		
		public ToolBarButton toolBarButtonFilePrintPreview;		
		public ToolBarButton toolBarButtonFilePrint;		
		#endregion

		#region Constructors and Destructors


		public IFileMenu() 
		{
			//	Initialize our Handler
			handler = new IMenuUtility_Handler();
		}

		/// <summary>
		/// Components are released only when disposing is true, but the handler reference is
		/// cleared in both cases, so InitializeHandler must run before the handler is used again.
		/// </summary>
		protected void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}

			//	Cleanup our Handler
			handler = null;
		}

		#endregion

		#region InitializeComponent

			/// <summary>
			/// The first separator is the first "-" item found; each later one is searched for from
			/// one past the previous separator's Index. For example, with separators at 3 and 7,
			/// the search for the second starts at index 4. If one separator is missing, none of
			/// the later ones are looked up, and they stay null.
			/// </summary>
			public virtual void InitializeComponent()
			{
				components = new System.ComponentModel.Container();
				System.Resources.ResourceManager resourceManager = new System.Resources.ResourceManager(typeof(IFileMenu));

				//	File Menu items
				menuItemFileNew				= handler.FindMenuItem(parentMenuItem, "&New");
				menuItemFileOpen			= handler.FindMenuItem(parentMenuItem, "&Open");
				menuItemFileClose			= handler.FindMenuItem(parentMenuItem, "&Close");	
				menuItemFileSeparator1		= handler.FindMenuItem(parentMenuItem, "-");

				menuItemFileSave			= handler.FindMenuItem(parentMenuItem, "&Save");
				menuItemFileSaveAll			= handler.FindMenuItem(parentMenuItem, "Save All");
				menuItemFileSaveAs			= handler.FindMenuItem(parentMenuItem, "Save &As...");

				if (menuItemFileSeparator1 != null)
				{
					menuItemFileSeparator2	= handler.FindNextMenuItem(menuItemFileSeparator1.Index+1, parentMenuItem, "-");
				}

				menuItemFileImport			= handler.FindMenuItem(parentMenuItem, "&Import");
				menuItemFileExport			= handler.FindMenuItem(parentMenuItem, "&Export...");

				if (menuItemFileSeparator2 != null)
				{
					menuItemFileSeparator3	= handler.FindNextMenuItem(menuItemFileSeparator2.Index+1, parentMenuItem, "-");
				}

				menuItemFilePageSetup		= handler.FindMenuItem(parentMenuItem, "Page Set&up...");
				menuItemFilePrintPreview	= handler.FindMenuItem(parentMenuItem, "Print Preview");
				menuItemFilePrint			= handler.FindMenuItem(parentMenuItem, "&Print");

				if (menuItemFileSeparator3 != null)
				{
					menuItemFileSeparator4	= handler.FindNextMenuItem(menuItemFileSeparator3.Index+1, parentMenuItem, "-");
				}

				menuItemFilePreferences		= handler.FindMenuItem(parentMenuItem, "Preferences...");

				if (menuItemFileSeparator4 != null)
				{
					menuItemFileSeparator5	= handler.FindNextMenuItem(menuItemFileSeparator4.Index+1, parentMenuItem, "-");
				}

				menuItemFileExit			= handler.FindMenuItem(parentMenuItem, "Exit");

				//	tool bar buttons
				toolBarButtonFileNew		= handler.FindToolBarButton(parentToolBar, "FileNew");
				toolBarButtonFileOpen		= handler.FindToolBarButton(parentToolBar, "FileOpen");
				toolBarButtonFileClose		= handler.FindToolBarButton(parentToolBar, "FileClose");		
				toolBarButtonFileSeparator1	= handler.FindToolBarButton(parentToolBar, "-1");
				toolBarButtonFileSave		= handler.FindToolBarButton(parentToolBar, "FileSave");		
				toolBarButtonFileSeparator2	= handler.FindToolBarButton(parentToolBar, "-2");
				toolBarButtonFilePrintPreview= handler.FindToolBarButton(parentToolBar, "FilePrintPreview");		
				toolBarButtonFilePrint		= handler.FindToolBarButton(parentToolBar, "FilePrint");		
			    
                _menuImages = new MenuImage(components);
                _menuImages.SetImages();
			}

			/// <summary>
			/// Gives the object a new handler, for example after Dispose has set it to null.
			/// </summary>
			public virtual void InitializeHandler()
			{
				handler = new IMenuUtility_Handler();
			}

		#endregion
		
		#region Initialization Methods
			public virtual void SetDefaultWindowSettings()
			{
			}
		
			/// <summary>
			/// Builds the temp folder from the easyThreads chart directory preference. For example,
			/// "/My Documents/Charts" becomes the user's Personal folder, then "\Charts\temp\". If
			/// the folder is missing, it tries to create it.
			/// </summary>
			public virtual void InitializeTempDirectory()
			{
				//	Open our Preferences
				easySuite.easyModules.easyThreads.ConfigDAO.Preference pref = new QuanoLix.easySuite.easyModules.easyThreads.ConfigDAO.Preference();
				bool preferencesLoaded = pref.Load();

				// A stored "/My Documents/..." value stands for the user's documents folder, as
				// ModuleManager.CheckUserDirectories reads it.
				tempDirectory = pref.DefaultThreadChartsDirectory.Replace("/My Documents/", Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\") + "\\temp\\";

				//	Is directory None?
				FolderFunctions fFunc = new FolderFunctions();

				//--	Directory does not exist, so either create or error out
				if (fFunc.IsExistingDirectory(tempDirectory) == false)
				{
					// A failed create is only reported to the user; tempDirectory keeps the
					// computed path anyway.
					try
					{
						fFunc.CreateDirectory(tempDirectory);
					}
					catch (Exception errException)
					{
						string msg = "The easyThreads temp directory (" + tempDirectory + ") was missing.  " +
							"The system attempted to add the missing directory, however, it " +
							"encountered a problem.";

						msg += System.Environment.NewLine + "ERROR: " + errException.Message;
						msg += System.Environment.NewLine + "STACK TRACE: " + errException.StackTrace;
						msg += System.Environment.NewLine;

						MessageBox.Show(msg, "easyThreads", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}

				fFunc = null;
			}
		#endregion
	

		#region Create Methods
		
			/// <summary>
			/// InitializeComponent must come first because SetMergeOrder and SetClickEvents work on
			/// the fields it fills. menuItems is emptied before the MRU step so subclass code
			/// starts from an empty array. Calling this twice attaches each Click handler again, so
			/// one click would run its handler twice.
			/// </summary>
			public virtual void CreateMenuItems()
			{
				
				InitializeComponent();
				SetMergeOrder();

				menuItems = new MenuItem[0];

				InitializeMRUMenuItems();

				extendMenuItems();		
				SetClickEvents();		
			}

			/// <summary>
			/// The toolbar buttons themselves are found in InitializeComponent, not here. Each call
			/// adds another ButtonClick subscription.
			/// </summary>
			public virtual void CreateToolBarButtons()
			{
				toolBarButtons = new ToolBarButton[0];

				int w=0;
				int h=0;

				if (handler!=null)
				{
					handler.SetToolBarSize(w, h, parentToolBar);
				}

				if (parentToolBar!=null)
				{
					parentToolBar.ButtonClick += new ToolBarButtonClickEventHandler(toolBar_ButtonClick);
				}
			}

			public virtual void CreateContextMenuItems()
			{
				contextMenuItems = new MenuItem[0];
			}

			public virtual void extendMenuItems()
			{
			}
		#endregion
		
		#region Set Methods
		
		/// <summary>
		/// When MDI menus merge, items with a lower MergeOrder come first, so these values keep the
		/// File items in this sequence. Items that were not found, and Exit, keep whatever
		/// MergeOrder they already had.
		/// </summary>
		public virtual void  SetMergeOrder()
		{
			if (menuItemFileNew!=null)								menuItemFileNew.MergeOrder				= 0;							
			if (menuItemFileOpen!=null)								menuItemFileOpen.MergeOrder				= 1;
			if (menuItemFileClose!=null)							menuItemFileClose.MergeOrder			= 2;		
			if (menuItemFileSeparator1!=null)						menuItemFileSeparator1.MergeOrder		= 3;						
			if (menuItemFileSave!=null)								menuItemFileSave.MergeOrder				= 4;							
			if (menuItemFileSaveAll!=null)							menuItemFileSaveAll.MergeOrder			= 5;					
			if (menuItemFileSaveAs!=null)							menuItemFileSaveAs.MergeOrder			= 6;					
			if (menuItemFileSeparator2!=null)						menuItemFileSeparator2.MergeOrder		= 7;					
			if (menuItemFileImport!=null)							menuItemFileImport.MergeOrder			= 8;					
			if (menuItemFileExport!=null)							menuItemFileExport.MergeOrder			= 9;					
			if (menuItemFileSeparator3!=null)						menuItemFileSeparator3.MergeOrder		= 10;	
			if (menuItemFilePageSetup!=null)						menuItemFilePageSetup.MergeOrder		= 11;				
			if (menuItemFilePrintPreview!=null)						menuItemFilePrintPreview.MergeOrder		= 12;			
			if (menuItemFilePrint!=null)							menuItemFilePrint.MergeOrder			= 13;					
			if (menuItemFileSeparator4!=null)						menuItemFileSeparator4.MergeOrder		= 14;	
			if (menuItemFilePreferences!=null)						menuItemFilePreferences.MergeOrder		= 16;			
			if (menuItemFileSeparator5!=null)						menuItemFileSeparator5.MergeOrder		= 17;		
		}

		/// <summary>
		/// Import and Exit are not attached here, so their handlers run only if a subclass wires
		/// them.
		/// </summary>
		public virtual void  SetClickEvents()
		{
			if (menuItemFileNew!=null)
				menuItemFileNew.Click			+= new EventHandler(menuItemFileNew_Click);

			if (menuItemFileOpen!=null)
				menuItemFileOpen.Click			+= new EventHandler(menuItemFileOpen_Click);

			if (menuItemFileClose!=null)
				menuItemFileClose.Click			+= new EventHandler(menuItemFileClose_Click);

			if (menuItemFileSave!=null)
				menuItemFileSave.Click			+= new EventHandler(menuItemFileSave_Click);

			if (menuItemFileSaveAll!=null)
				menuItemFileSaveAll.Click		+= new EventHandler(menuItemFileSaveAll_Click);

			if (menuItemFileSaveAs!=null)
				menuItemFileSaveAs.Click		+= new EventHandler(menuItemFileSaveAs_Click);

			if (menuItemFileExport!=null)
				menuItemFileExport.Click		+= new EventHandler(menuItemFileExport_Click);

			if (menuItemFilePageSetup!=null)
				menuItemFilePageSetup.Click		+= new EventHandler(menuItemFilePageSetup_Click);

			if (menuItemFilePrintPreview!=null)
				menuItemFilePrintPreview.Click	+= new EventHandler(menuItemFilePrintPreview_Click);

			if (menuItemFilePrint!=null)
				menuItemFilePrint.Click			+= new EventHandler(menuItemFilePrint_Click);

			if (menuItemFilePreferences!=null)
				menuItemFilePreferences.Click	+= new EventHandler(menuItemFilePreferences_Click);
		}
		
		#endregion

		#region Event Handlers

		/// <summary>
		/// The handlers below do nothing in this class; each module overrides the ones it supports.
		/// </summary>
		public virtual void menuItemFileNew_Click(object sender, System.EventArgs e)
		{
		}

		public virtual void menuItemFileOpen_Click(object sender, System.EventArgs e) 
		{
		} // end menuItemFileOpen_Click

		public virtual void menuItemFileClose_Click(object sender, System.EventArgs e)
			{
		} // end menuItemFileClose_Click

		public virtual void menuItemFileSave_Click(object sender, System.EventArgs e) 
		{

		} // end menuItemFileSave_Click

		public virtual void menuItemFileSaveAll_Click(object sender, System.EventArgs e) 
		{

		} // end menuItemFileSaveAll_Click

		public virtual void menuItemFileSaveAs_Click(object sender, System.EventArgs e) 
		{
		}// end menuItemFileSaveAs_Click

		public virtual void menuItemFileImport_Click(object sender, System.EventArgs e) 
		{
		}// end menuItemFileImport_Click

		public virtual void menuItemFileExport_Click(object sender, System.EventArgs e)
		{
			//	This is being handled in the individual module FileMenus.cs code that extends this "template".  The code access rights tables from this module, 
			//	but icons, export types, and directories are different, therefore it didn't seem worthwhile to try and attempt to simplify the logic through the use
			//	of a master function.
		} // end menuItemFileExport_Click

		public virtual void menuItemFilePageSetup_Click(object sender, System.EventArgs e) 
		{
		} // end menuItemFilePageSetup_Click

		public virtual void menuItemFilePrintPreview_Click(object sender, System.EventArgs e) 
		{
		} // end menuItemFilePrintPreview_Click

		public virtual void menuItemFilePrint_Click(object sender, System.EventArgs e) 
		{
		} // end menuItemFilePrint_Click

	
		public virtual void menuItemFilePreferences_Click(object sender, System.EventArgs e) 
		{
		} // end menuItemFilePreferences_Click

		/// <summary>
		/// Attached to every item built by CreateMRUMenuItem.
		/// </summary>
		public virtual void menuItemFileMRUOpenFile_Click(object sender, System.EventArgs e) 
		{
		} // end menuItemFileMRUOpenFile_Click

		public virtual void menuItemFileExit_Click(object sender, System.EventArgs e)
		{
		} // end menuItemFileExit_Click
		#endregion

		#region Toolbar Events
		/// <summary>
		/// Dispatches on the button's Tag text, not on the button object. Each matching tag calls
		/// the corresponding menu handler with fresh EventArgs. A null argument, button or tag, or
		/// an unknown tag, does nothing.
		/// </summary>
		public virtual void toolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{

			//--	Return null if any null objects
			if (e != null)
			{
				if (e.Button != null)
				{
					if (e.Button.Tag != null)
					{
						switch (e.Button.Tag.ToString())
						{
							case "FileNew":							menuItemFileNew_Click(sender, new System.EventArgs());					break;
							case "FileOpen":						menuItemFileOpen_Click(sender, new System.EventArgs());					break;
							case "FileClose":						menuItemFileClose_Click(sender, new System.EventArgs());				break;
							case "FileSave":						menuItemFileSave_Click(sender, new System.EventArgs());					break;
							case "FileSaveAll":						menuItemFileSaveAll_Click(sender, new System.EventArgs());				break;
							case "FilePrintPreview":				menuItemFilePrintPreview_Click(sender, new System.EventArgs());			break;
							case "FilePrint":						menuItemFilePrint_Click(sender, new System.EventArgs());				break;
										
							default: break;
						}
					}
				}
			}
		} // end toolBar_ButtonClick
		#endregion


		#region Enable/Disable

		/// <summary>
		/// Page Setup and Preferences are always enabled. Only four toolbar buttons are toggled
		/// here; New and Open are left as they are.
		/// </summary>
		public virtual void EnableMenuItems(bool enableFileClose, bool enableFileSave, bool enableFileSaveAll, bool enableFileSaveAs,
			bool enableFilePrintPreview, bool enableFilePrint, bool enableFileInformation, bool enableFileImport, bool enableFileExport)
		{
			bool enablePageSetup	= true;
			bool enablePreferences	= true;
		
			if (handler != null)
			{
				handler.EnableMenuItem(menuItemFileClose,				enableFileClose);
				handler.EnableMenuItem(menuItemFileSave,				enableFileSave);
				handler.EnableMenuItem(menuItemFileSaveAll,				enableFileSaveAll);
				handler.EnableMenuItem(menuItemFileSaveAs,				enableFileSaveAs);
				handler.EnableMenuItem(menuItemFilePageSetup,			enablePageSetup);
				handler.EnableMenuItem(menuItemFilePrintPreview,		enableFilePrintPreview);
				handler.EnableMenuItem(menuItemFilePrint,				enableFilePrint);
				handler.EnableMenuItem(menuItemFileImport,				enableFileImport);
				handler.EnableMenuItem(menuItemFileExport,				enableFileExport);
				handler.EnableMenuItem(menuItemFilePreferences,			enablePreferences);

				
				handler.EnableToolbarButton(toolBarButtonFileClose,				enableFileClose);
				handler.EnableToolbarButton(toolBarButtonFileSave,				enableFileSave);
				handler.EnableToolbarButton(toolBarButtonFilePrintPreview,		enableFilePrintPreview);
				handler.EnableToolbarButton(toolBarButtonFilePrint,				enableFilePrint);
			}
		}


		#endregion

		#region MRU Methods
			/// <summary>
			/// Each module overrides this and the following MRU methods to keep its own recent-file
			/// list.
			/// </summary>
			public virtual void InitializeMRUMenuItems()
			{
				//	Override this with each module
			} // end InitializeMRUMenuItems

			public virtual void AddToMRU(string newFileName, int chartTypeID)
			{
			}
		
			public virtual void AddMRUMenuItem(string mruFileName)
			{
			}
			public virtual void AddMRUMenuItem(string mruFileName, string mruMenuName, int mruChartTypeID)
			{
			}

			/// <summary>
			/// Places the new item just after the fifth separator. If that separator is at index
			/// 16, both Index and MergeOrder become 17. When that separator was not found, both
			/// keep their defaults.
			/// </summary>
			public virtual MenuItem CreateMRUMenuItem(string mrumenuname)
			{
				//--	Build MRU MenuItem
				MenuItem insertMenuItem = new MenuItem();
				if (menuItemFileSeparator5 != null)
				{
					insertMenuItem.Index		= menuItemFileSeparator5.Index + 1;
				}
				insertMenuItem.Shortcut			= Shortcut.None;
				insertMenuItem.Text				= mrumenuname;
				insertMenuItem.Click			+= new EventHandler(this.menuItemFileMRUOpenFile_Click);
				// With OwnerDraw set, the item is drawn by its MeasureItem and DrawItem handlers
				// instead of by the system; it is handed to _menuImages when that exists.
				insertMenuItem.OwnerDraw		= true;

				if (menuItemFileSeparator5 != null)
				{
					insertMenuItem.MergeOrder = menuItemFileSeparator5.Index + 1;
				}

				if (_menuImages != null)
				{
                    _menuImages.SetMenuImage(insertMenuItem, null);
				}

				return insertMenuItem;
			}

			public virtual void RemoveFromMRU(string mruFileName)
			{
			} // end RemoveFromMRU

			public virtual void RemoveMRUMenuItem(string mruFileName)
			{
			} // end RemoveMRUMenuItem

			/// <summary>
			/// In this class it returns a new empty item, never null, and the methods below return
			/// fixed values: true, 0 and an empty string.
			/// </summary>
			public virtual MenuItem FindMRUMenuItem(string mruMenuName)
			{
				MenuItem foundMenuItem = new MenuItem();

				return foundMenuItem;
			} // end FindMRUMenuItem

			public virtual bool MRUExists(string mruFileName)
			{
				bool MRUExists = true;
				return MRUExists;
			} // end MRUExists
		
			public virtual int GetNextMRUNumber()
			{
			return 0;
			} // end GetNextMRUNumber

			public virtual string GetMRUMenuName(string mruFileName)
			{
			return "";
			}// end GetMRUMenuName

			public virtual void SetMRUMenuItems()
			{
			}

			#endregion

		#region Printer Methods

		public virtual void SetPrinterSettings()
		{
		}
		/// <summary>
		/// Each call replaces PageSettings and PrinterSettings with new objects, so earlier choices
		/// in the dialog are discarded. The dialog is created before SetMargins runs, so SetMargins
		/// finds it non-null and does not call back into this method.
		/// </summary>
		public virtual void InitializePageSetupDialog()
		{
			if (pageSetupDialog == null)
				pageSetupDialog = new PageSetupDialog();

			//	Set default settings
			pageSetupDialog.PageSettings			= new PageSettings();
			pageSetupDialog.PrinterSettings			= new PrinterSettings();
			pageSetupDialog.ShowNetwork				= false;
			pageSetupDialog.AllowMargins			= true;
			pageSetupDialog.AllowOrientation		= true;
			pageSetupDialog.AllowPaper				= true;
			pageSetupDialog.AllowPrinter			= true;

			//	Set our Margins
			SetMargins();

			pageSetupDialog.PageSettings.Landscape	= isLandscape();
		}

		/// <summary>
		/// The dialog is built only once; later calls keep its current size and position.
		/// </summary>
		public virtual void InitializePrintPreviewDialog()
		{
			if (printPreviewDialog == null)
			{
				printPreviewDialog				= new PrintPreviewDialog();
				printPreviewDialog.ClientSize	= new System.Drawing.Size(800, 600);
				printPreviewDialog.Location		= new System.Drawing.Point(29, 29);
				printPreviewDialog.Name			= "printPreviewDialog";
				printPreviewDialog.MinimumSize	= new System.Drawing.Size(375,250);
				printPreviewDialog.UseAntiAlias = true;
			}
		}

		/// <summary>
		/// A new dialog is created on every call, with the page range starting at 1 to 1.
		/// </summary>
		public virtual void InitializePrintDialog()
		{
			//	Set default settings
			printDialog						= new PrintDialog();
			printDialog.PrinterSettings		= new PrinterSettings();
			printDialog.ShowNetwork			= false;
			printDialog.AllowSelection		= true;
			printDialog.AllowCurrentPage	= true;
			printDialog.AllowSomePages		= true;
			printDialog.AllowPrintToFile	= true;

			printDialog.PrinterSettings.FromPage = 1;
			printDialog.PrinterSettings.ToPage = 1;
		}

		/// <summary>
		/// Runs the same steps as InitializePageSetupDialog; it does not touch the printerSettings
		/// field.
		/// </summary>
		public virtual void InitializePrinterSettings()
		{
			if (pageSetupDialog == null)
				pageSetupDialog = new PageSetupDialog();

			//	Set default settings
			pageSetupDialog.PageSettings			= new PageSettings();
			pageSetupDialog.PrinterSettings			= new PrinterSettings();
			pageSetupDialog.ShowNetwork				= false;
			pageSetupDialog.AllowMargins			= true;
			pageSetupDialog.AllowOrientation		= true;
			pageSetupDialog.AllowPaper				= true;
			pageSetupDialog.AllowPrinter			= true;

			//	Set our Margins
			SetMargins();

			pageSetupDialog.PageSettings.Landscape	= isLandscape();
		}

		#endregion

		#region Print Methods
		/// <summary>
		/// Expects the text that Margins.ToString produces, such as "[Margins Left=100 Right=100
		/// Top=100 Bottom=100]". Splitting on spaces gives "[Margins" at index 0, which is skipped,
		/// and "Left=100" at index 1, which becomes 100. For Bottom, the trailing "]" is also
		/// removed. Values are in hundredths of an inch. Fewer than five parts throws
		/// IndexOutOfRangeException, and extra spaces shift the positions.
		/// </summary>
		public virtual void SetMargins()
		{
			string delimiters = " ";
			char[] delimiter = delimiters.ToCharArray();

			if (pageSetupDialog == null)
				InitializePageSetupDialog();

			string sMargins = getMargins();

			string[] split = sMargins.Split(delimiter);

			//-- Set Margins
			//--	Left
			int iLeft		= System.Convert.ToInt32(split[1].Replace("Left=", "").Trim());

			//--	Right
			int iRight		= System.Convert.ToInt32(split[2].Replace("Right=", "").Trim());

			//--	Top
			int iTop		= System.Convert.ToInt32(split[3].Replace("Top=", "").Trim());

			//--	Bottom
			int iBottom	= System.Convert.ToInt32(split[4].Replace("Bottom=", "").Replace("]", "").Trim());

			System.Drawing.Printing.Margins theMargins = new Margins();

			theMargins.Left		= iLeft;
			theMargins.Right	= iRight;
			theMargins.Top		= iTop;
			theMargins.Bottom	= iBottom;
			
			if (pageSetupDialog != null)
				pageSetupDialog.PageSettings.Margins = theMargins;

			theMargins = null;
		}


		/// <summary>
		/// The number is between 0 and 9999999, and no check is made for an existing file. With
		/// "C:\TEMP" and 42, the result is "C:\TEMP\42." followed by the configured chart
		/// extension.
		/// </summary>
		public virtual string GetTempFileName()
		{
			int nextNumber = tempFileRandom.Next(10000000);

			//--	Get the Filename extension
            QuanoLix.easySuite.easyModules.easyThreads.ConfigDAO.Config_Module_easyThreads c = new QuanoLix.easySuite.easyModules.easyThreads.ConfigDAO.Config_Module_easyThreads();
			bool isLoaded = c.Load();

            string retVal = tempDirectory + "\\" + nextNumber.ToString() + "." + c.Extension_ThreadCharts;
			return retVal;
		}
		#endregion
		#region Private Methods

		/// <summary>
		/// Loads the suite-wide preferences on every call, not the easyThreads ones that
		/// InitializeTempDirectory uses.
		/// </summary>
		private bool isLandscape()
		{
			bool isLandscape = false;
			QuanoLix.easySuite.ConfigDAO.Preference Pref = new QuanoLix.easySuite.ConfigDAO.Preference();
			bool prefLoaded = Pref.Load();
	
			isLandscape = Pref.Landscape;
		
			Pref = null;

			return isLandscape;
		
		}

		/// <summary>
		/// Returns the stored margin text unchanged; SetMargins parses it.
		/// </summary>
		private string getMargins()
		{
			string margins = "";
			QuanoLix.easySuite.ConfigDAO.Preference Pref = new QuanoLix.easySuite.ConfigDAO.Preference();
			bool prefLoaded = Pref.Load();
	
			margins = Pref.Margins;
		
			Pref = null;

			return margins;
		}
		#endregion
	}
}
