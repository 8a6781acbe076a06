// start namespace
namespace QuanoLix.easySuite.Controllers.LinkController
{
	using System;
	using System.Drawing;
	using System.Data;
	using System.Drawing.Imaging;
	using System.Windows.Forms;

	using QuanoLix.easySuite.Controllers.CommonFunctions;
	using QuanoLix.easySuite.Controllers.Logger;

	using QuanoLix.easySuite.Views.StatusBarView;

	using QuanoLix.easySuite.ConfigDAO;
	using QuanoLix.easySuite.easyModules;
	using QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView;
	using QuanoLix.easySuite.easyModules.easyEmbFile.Views.ChartView;
	using QuanoLix.easySuite.easyModules.zalteRex.Views.ChartView;
	using QuanoLix.easySuite.easyModules.easyWebsites.Views.ChartView;


	// start ILinkController class declaration
	public class ILinkController
	{

		// MODULE ID
		private const string MODULENAME = "ILinkController.cs";


		// CLASS VARIABLE DECLARATIONS
		public DataSet dataSet;
		/// <summary>
		/// Working table shared with subclasses for filtering, deleting and saving; GetDataView
		/// replaces it on every call.
		/// </summary>
		public DataTable dataTable;
		/// <summary>
		/// When set before GetDataView, this preloaded table is used instead of loading
		/// associations from storage.
		/// </summary>
		public DataTable associationsDataTable;
		/// <summary>
		/// Only setMouseButton assigns this, and it always sets either Right or Left.
		/// </summary>
		public MouseButtons currentMouseButton;
		/// <summary>
		/// Owner passed to MsgBox and the form whose cursor SetCursor changes; SetCursor leaves it
		/// alone when null.
		/// </summary>
		public Form mdiParent;
		public easyModule currentModule;
		public String currentEmbeddedImage;
		/// <summary>
		/// SetCurrentIDs fills these three IDs from the selected panel's Tag; GetDataView and
		/// GetCurrentLinkPanel read the module and item IDs.
		/// </summary>
		public int currentAssociationID;
		public int currentModuleID;
		public int currentModuleItemID;
		private string rowFilter;
		private string sort;
		public SuiteStatusBar suiteStatusBar;
		private int currentID;
		private int currentParentID;
		private string currentParentDisplayName;
		/// <summary>
		/// Backs CurrentSelectedLinkPanel: the panel chosen by click or hit test, distinct from
		/// currentLinkPanel.
		/// </summary>
		public Panel currentSelectedLinkPanel;
		private DataView currentDataView;
		/// <summary>
		/// Backs CurrentLinkPanel, which the associations controller reads for the status bar name;
		/// this class only assigns it through the property setter.
		/// </summary>
		private Panel currentLinkPanel;


		// CLASS PROPERTIES
		public int CurrentID
		{
			get { return currentID; }
			set { currentID = value; }
		}

		public int CurrentParentID
		{
			get { return currentParentID; }
			set { currentParentID = value; }
		}

		public string CurrentParentDisplayName
		{
			get { return currentParentDisplayName; }
			set { currentParentDisplayName = value; }
		}

		public DataView CurrentDataView
		{
			get { return currentDataView; }
			set { currentDataView = value; }
		}

		public Panel CurrentLinkPanel
		{
			get { return currentLinkPanel; }
			set { currentLinkPanel = value; }
		}

		public int CurrentModuleID
		{
			get { return currentModuleID; }
			set { currentModuleID = value; }
		}

		public int CurrentModuleItemID
		{
			get { return currentModuleItemID; }
			set { currentModuleItemID = value; }
		}

		public string RowFilter
		{
			get { return rowFilter; }
			set { rowFilter = value; }
		}

		public string Sort
		{
			get { return sort; }
			set { sort = value; }
		}

		/// <summary>
		/// The setter changes only commaDelimiter; charCommaDelimiter keeps the array built in the
		/// constructor, so Split calls still use the old character.
		/// </summary>
		protected string Delimiter
		{
			get { return commaDelimiter; }
			set { commaDelimiter = value; }
		}

		public Panel CurrentSelectedLinkPanel
		{
			get { return currentSelectedLinkPanel; }
			set { currentSelectedLinkPanel = value; }
		}


		// CLASS ERROR LOGGER
		public ErrorLogger errorLogger = new ErrorLogger();
		public string programDirectory = "";
		public int spacerLeft = 0;
		public CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();


		// COMMON PANEL FIELD NAMES
		public string COLUMNNAME_ROWID = "ROWID";
		public string COLUMNNAME_ROWNUMBER = "ROWNUMBER";
		public string COLUMNNAME_ASSOCIATIONID = "ASSOCIATIONID";
		public string COLUMNNAME_ASSOCIATIONPARENTMODULEID = "ASSOCIATIONPARENTMODULEID";
		public string COLUMNNAME_ASSOCIATIONPARENTMODULEITEMID = "ASSOCIATIONPARENTMODULEITEMID";
		public string COLUMNNAME_ASSOCIATIONPARENTMODULEITEMNAME = "ASSOCIATIONPARENTMODULEITEMNAME";
		public string COLUMNNAME_ASSOCIATIONPARENTMODULEITEMIMAGEFILENAME = "ASSOCIATIONPARENTMODULEITEMIMAGEFILENAME";
		public string COLUMNNAME_ASSOCIATIONPARENTMODULEITEMEMBEDDEDIMAGE = "ASSOCIATIONPARENTMODULEITEMEMBEDDEDIMAGE";
		public string COLUMNNAME_ASSOCIATIONCHILDMODULEID = "ASSOCIATIONCHILDMODULEID";
		public string COLUMNNAME_ASSOCIATIONCHILDMODULEITEMID = "ASSOCIATIONCHILDMODULEITEMID";
		public string COLUMNNAME_ASSOCIATIONCHILDMODULEITEMNAME = "ASSOCIATIONCHILDMODULEITEMNAME";
		public string COLUMNNAME_ASSOCIATIONCHILDMODULEITEMIMAGEFILENAME = "ASSOCIATIONCHILDMODULEITEMIMAGEFILENAME";
		public string COLUMNNAME_ASSOCIATIONCHILDMODULEITEMEMBEDDEDIMAGE = "ASSOCIATIONCHILDMODULEITEMEMBEDDEDIMAGE";
		public string COLUMNNAME_ASSOCIATIONLASTUPDATED = "ASSOCIATIONLASTUPDATED";
		public string COLUMNNAME_ASSOCIATIONISDELETED = "ASSOCIATIONTYPEISDELETED";
		public string COLUMNNAME_ID = "ASSOCIATIONID";
		public string COLUMNNAME_NAME = "ASSOCIATIONNAME";
		public string COLUMNNAME_IMAGEFILENAME = "ASSOCIATIONIMAGEFILENAME";
		public string COLUMNNAME_EMBEDDEDIMAGE = "ASSOCIATIONEMBEDDEDIMAGE";
		public string COLUMNNAME_LASTUPDATED = "ASSOCIATIONLASTUPDATED";
		public string COLUMNNAME_ISDELETED = "ASSOCIATIONISDELETED";


		// COMMON DELIMITERS
		public int undoRedo_ActionIndex_Text = 0;
		public int undoRedo_ActionIndex_AddRow = 1;
		public int undoRedo_ActionIndex_DeleteRow = 3;
		public int undoRedo_ActionIndex_ClearRows = 6;
		/// <summary>
		/// Separates IDs inside panel Tags, as in "2,17"; charCommaDelimiter is its char array form
		/// for Split.
		/// </summary>
		public string commaDelimiter = ",";
		public char[] charCommaDelimiter;
		/// <summary>
		/// Separates the fields of undo entries built by GetUndoMetaData.
		/// </summary>
		public string undoRedoDelimiter = ";";




		// start ILinkController constructors
		public ILinkController()
		{
			// Split takes a char array, so it is built once here from commaDelimiter.
			charCommaDelimiter = commaDelimiter.ToCharArray();
		}


		// start ILinkController constructor
		public ILinkController(easyModule currentmodule)
		{
			charCommaDelimiter = commaDelimiter.ToCharArray();
			currentModule = currentmodule;
		}
		// end ILinkController constructor
		// end ILinkController constructors




		// start GetDataView method
		public virtual DataView GetDataView()
		{
			// local variable declarations
			Associations associations = new Associations();
			easySuiteConfigDAO_Handler configDAO_Handler = new easySuiteConfigDAO_Handler();
			DataView dataView;


			// 1. get table data
			if (associationsDataTable != null)
			{
				// A preloaded table takes priority; otherwise the Associations table is loaded.
				// Either way it becomes the shared dataTable.
				dataTable = associationsDataTable;
			}
			else
			{
				dataTable = associations.Load();
			}

			// Builds a filter that keeps rows where the current module and item appear as either
			// the parent pair or the child pair and the deleted flag is false. The filter is
			// joined with the configuration handler's parenthesis, AND and OR tokens. With module
			// 2 and item 17, both pairs are compared against 2 and 17.
			RowFilter = configDAO_Handler.SQLSCRIPT_LEFT_PAREN +
				configDAO_Handler.SQLSCRIPT_LEFT_PAREN +
				associations.FIELD_ASSOCIATIONPARENTMODULEID +
				" = " +
				CurrentModuleID +
				configDAO_Handler.SQLSCRIPT_AND + 
				associations.FIELD_ASSOCIATIONPARENTMODULEITEMID +
				" = " +
				CurrentModuleItemID +
				configDAO_Handler.SQLSCRIPT_RIGHT_PAREN + 
				configDAO_Handler.SQLSCRIPT_OR +
				configDAO_Handler.SQLSCRIPT_LEFT_PAREN +
				associations.FIELD_ASSOCIATIONCHILDMODULEID +
				" = " +
				CurrentModuleID +
				configDAO_Handler.SQLSCRIPT_AND + 
				associations.FIELD_ASSOCIATIONCHILDMODULEITEMID +
				" = " +
				CurrentModuleItemID +
				configDAO_Handler.SQLSCRIPT_RIGHT_PAREN +
				configDAO_Handler.SQLSCRIPT_RIGHT_PAREN +
				configDAO_Handler.SQLSCRIPT_AND +
				associations.FIELD_ASSOCIATIONISDELETED +
				" = false";
			// Sorts by parent module ID, then by child module ID, as "<parent field>, <child
			// field>".
			Sort = associations.FIELD_ASSOCIATIONPARENTMODULEID +
				commaDelimiter +
				" " +
				associations.FIELD_ASSOCIATIONCHILDMODULEID;


			// 2. convert to dataView
			dataView = new DataView();
			// If the table lacks the parent module column, for instance when it is empty, an
			// unbound empty DataView is returned and no filter that names a missing column is
			// applied.
			if (dataTable.Columns.Contains(associations.FIELD_ASSOCIATIONPARENTMODULEID))
			{
				dataView = new DataView(dataTable, RowFilter, Sort, DataViewRowState.CurrentRows);
			}


			return dataView;
		}
		// end GetDataView method




		// start ClearPanel method
		public void ClearPanel(Panel parentPanel)
		{
			// The loop walks backwards because disposing a child removes it from Controls, which
			// would shift later indices under a forward loop. Only controls whose exact type is
			// Panel are removed; subclasses of Panel and other controls stay.
			for (int i = parentPanel.Controls.Count - 1; i >= 0; i--)
			{
				if (parentPanel.Controls[i].GetType() == typeof(System.Windows.Forms.Panel))
				{
					parentPanel.Controls[i].Dispose();
				}
			}
		}
		// end ClearPanel method




		// start GetImage method
		public virtual Image GetImage(int moduleID, string imageFileName, string embeddedImage)
		{
			// local variable declaration
			Image image = null;


			// determine image source
			if (embeddedImage != "")
			{
				// CASE 1: embedded image
				CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
				// A non-empty embedded string wins over the file name and is decoded by the form
				// helper.
				image = commonFormFunctions.GetDecodedImage(embeddedImage);
				commonFormFunctions = null;
			}
			else if (imageFileName.Trim() != "")
			{
				// CASE 2: pre-defined image

				// determine path (absolute or relative)
				string path = "";
				// A leading "/" marks a name relative to the program directory, and the slash is
				// kept here: "/img/a.png" becomes the program directory followed by "/img/a.png".
				// Any other name is used as given.
				if (imageFileName.StartsWith(@"/"))
				{
					path = GetProgramDirectory();
				}

				// retrieve the image
				image = System.Drawing.Image.FromFile(path + imageFileName);
			}


			// assign default image if no image found
			if (image == null)
			{
				// Reached when neither source was given or decoding produced null.
				image = GetDefaultImage(moduleID);
			}


			return image;
		}
		// end GetImage method




		// start GetDefaultImage method
		public virtual Image GetDefaultImage(int moduleID)
		{
			// local variable declaration
			Image image = null;


			// retrieve image file name
			string imageFileName = "";
			// Threads, Projects and Websites all take the current module's configured
			// DefaultImage, whichever module the link points to. Attachments and any other ID
			// leave the name empty, so null is returned.
			switch (moduleID)
			{
				case (int)(easySuiteObjects.Threads):
					if (currentModule != null)
					{
						if (currentModule.moduleConfig_Module != null)
						{
							imageFileName = currentModule.moduleConfig_Module.DefaultImage;
						}
					}
					break;

				case (int)(easySuiteObjects.Projects):
					if (currentModule != null)
					{
						if (currentModule.moduleConfig_Module != null)
						{
							imageFileName = currentModule.moduleConfig_Module.DefaultImage;
						}
					}
					break;

				case (int)(easySuiteObjects.Websites):
					if (currentModule != null)
					{
						if (currentModule.moduleConfig_Module != null)
						{
							imageFileName = currentModule.moduleConfig_Module.DefaultImage;
						}
					}
					break;

				case (int)(easySuiteObjects.Attachments):
					break;
			}


			// load image
			if (imageFileName != "")
			{
				// determine path (absolute or relative)
				string path = "";
				// Only names starting with "/" get the program directory prefix.
				if (imageFileName.StartsWith(@"/"))
				{
					path = GetProgramDirectory();
				}
				// Slashes become backslashes and the first character is dropped whatever it is;
				// one more leading separator is then stripped. With "/images/t.png" and a program
				// directory of "C:\App\", the path is "C:\App\images\t.png"; "//t.png" ends as
				// "t.png".
				imageFileName = imageFileName.Replace("/", @"\").Substring(1);
				if (imageFileName.StartsWith(@"/") || imageFileName.StartsWith(@"\"))
				{
					imageFileName = imageFileName.Substring(1);
				}

				// retrieve the image
				try
				{
					// A load failure is logged with the full path and leaves image null instead of
					// propagating.
					image = System.Drawing.Image.FromFile(path + imageFileName);
				}
				catch (Exception oException)
				{
					errorLogger.LogError(
						MODULENAME,
						"GetDefaultImage()",
						oException.Message,
						"IMAGE FILE PATH: " + path + imageFileName + System.Environment.NewLine + oException.StackTrace,
						oException);
				}
			}


			return image;
		}
		// end GetDefaultImage method




		// start InitializeVariables method
		public virtual void InitializeVariables()
		{
			// Caches the program directory, which is empty when the module or its system
			// configuration is missing.
			programDirectory = GetProgramDirectory();
		}
		// end InitializeVariables method




		// start InitializeDataTable method
		public void InitializeDataTable()
		{
			// An existing table is kept, so repeated calls do not discard loaded rows.
			if (dataTable == null)
			{
				dataTable = new DataTable();
			}
		}
		// end InitializeDataTable method




		// start InitializeDataSet method
		public void InitializeDataSet()
		{
			// Each call makes a new DataSet. dataTable must not already belong to another DataSet,
			// because Tables.Add rejects a table owned elsewhere.
			dataSet = new DataSet();

			if (dataTable != null)
			{
				dataSet.Tables.Add(dataTable);
			}
		}
		// end InitializeDataSet method




		// start GetCurrentLinkPanel method
		public Panel GetCurrentLinkPanel(Panel parentPanel)
		{
			// local variable declarations
			Panel currentLinkPanel = null;
			// The key is "moduleID,moduleItemID", such as "2,17". Only panels tagged with exactly
			// this two-part string match, so three-part association tags never do. The method
			// returns the first match in Controls order, or null.
			string currentActivity = CurrentModuleID + commaDelimiter + CurrentModuleItemID;


			// find panel
			foreach (Control control in parentPanel.Controls)
			{
				if (control.GetType() == typeof(System.Windows.Forms.Panel))
				{
					Panel currentPanel = (Panel)control;
					// Every child Panel needs a non-null Tag here, since ToString is called on it
					// directly.
					if (currentPanel.Tag.ToString() == currentActivity)
					{
						currentLinkPanel = currentPanel;
						break;
					}
				}
			}


			return currentLinkPanel;
		}
		// end GetCurrentLinkPanel method




		// start setMouseButton method
		public void setMouseButton(MouseEventArgs e)
		{
			// Any press that includes the right button counts as Right; a left, middle or other
			// button press is recorded as Left.
			if ((e.Button & MouseButtons.Right) == MouseButtons.Right)
			{
				currentMouseButton = MouseButtons.Right;
			}
			else
			{
				currentMouseButton = MouseButtons.Left;
			}
		}
		// end setMouseButton method




		// start DeleteLinkPanel method
		public virtual void DeleteLinkPanel(Panel parentPanel)
		{
		}
		// end DeleteLinkPanel method




		// start FindPreviousPanel method
		public Panel FindPreviousPanel(Panel parentPanel, Panel currentPanel)
		{
			// local variable declarations
			Panel previousPanel = null;


			// Returns the last visible Panel before currentPanel in Controls order. It returns
			// null when currentPanel is the first visible panel, and the last visible panel when
			// currentPanel is hidden or not among the children.
			foreach (Control control in parentPanel.Controls)
			{
				if (control.GetType() == typeof(System.Windows.Forms.Panel))
				{
					if (control.Visible == true)
					{
						Panel panel = (Panel)control;
						if (panel == currentPanel)
						{
							break;
						}
						previousPanel = panel;
					}
				}
			}


			return previousPanel;
		}
		// end FindPreviousPanel method




		// start AddToUndoRedoList method
		public void AddToUndoRedoList(int actionTypeNumber, string undoData, string redoData)
		{
			if (currentModule != null)
			{
				// With no module, the undo entry is dropped without notice.
				currentModule.AddToUndoRedoList(actionTypeNumber, undoData, redoData);
			}
		}
		// end AddToUndoRedoList method




		// start GetUndoMetaData method
		public virtual string GetUndoMetaData()
		{
			// local variable declarations
			string undoMetaData = "1" +
				undoRedoDelimiter +
				"Associations" +
				undoRedoDelimiter +
				"0" +
				undoRedoDelimiter;


			// Produces the prefix "1;Associations;0;", which callers put in front of the panel
			// data.
			return undoMetaData;
		}
		// end GetUndoMetaData method




		// start GetUndoDataForSelectedLink method
		public virtual string GetUndoDataForSelectedLink()
		{
			// local variable declarations
			string undoData = "";


			// save selected link to undo data
			if (CurrentSelectedLinkPanel != null)
			{
				// The undo data is the panel's raw Tag text, or "" when nothing is selected or the
				// Tag is null; deletion records undo only when this is non-empty.
				undoData = GetDataFromPanel(CurrentSelectedLinkPanel);
			}


			return undoData;
		}
		// end GetUndoDataForSelectedLink method




		// start GetDataFromPanel method
		public string GetDataFromPanel()
		{
			// Gives the same result as passing CurrentSelectedLinkPanel to the overload.
			string data = GetDataFromPanel(CurrentSelectedLinkPanel);
			return data;
		}
		// end GetDataFromPanel method




		// start GetDataFromPanel method
		public string GetDataFromPanel(Panel panel)
		{
			// NOTE: overloaded GetDataFromPanel method
			// local variable declarations
			string data = "";


			// save data from panel
			if (panel != null)
			{
				if (panel.Tag != null)
				{
					data = panel.Tag.ToString();
				}
			}


			return data;
		}
		// end GetDataFromPanel method




		// start SetCurrentPanel method
		public void SetCurrentPanel(Panel parentPanel, Point clientPoint)
		{
			// Hit test with inclusive edges in parentPanel's coordinates. The first child Panel in
			// Controls order that contains the point is selected, and visibility is not checked. A
			// panel at Left 10 with Width 100 accepts X from 10 to 110. If no panel contains the
			// point, nothing changes.
			foreach (Control control in parentPanel.Controls)
			{
				if (control.GetType() == typeof(System.Windows.Forms.Panel))
				{
					int topLeft = control.Left;
					int bottomRight = control.Left + control.Width;
					int topTop = control.Top;
					int topBottom = control.Top + control.Height;
					if (clientPoint.X >= topLeft && clientPoint.X <= bottomRight)
					{
						if (clientPoint.Y >= topTop && clientPoint.Y <= topBottom)
						{
							// set current panel
							SetCurrentPanel((Panel)control);
                            break;
						}
					}
				}
			}
		}
		// end SetCurrentPanel method




		// start SetCurrentPanel method (overloaded)
		public void SetCurrentPanel(Panel panel)
		{
			// NOTE: overloaded SetCurrentPanel method
			// update current panel if not null
			if (panel != null)
			{
				// A null panel keeps the earlier selection, but IDs, edit buttons and menus are
				// still refreshed from it.
				CurrentSelectedLinkPanel = panel;
			}


			// update current IDs (based on current row ex, moduleID and moduleItemID)
			SetCurrentIDs();


			// determine if edit buttons should be enabled
			if (currentModule != null)
			{
				// The IDs are already updated from the Tag when the module enables edit buttons,
				// and the menus refresh after that.
				currentModule.EnableEditButtons();
			}


			// determine which menu items should be enabled
			EnableMenuItems();
		}
		// end SetCurrentPanel method




		// start SetCurrentIDs method
		public void SetCurrentIDs()
		{
			if (CurrentSelectedLinkPanel != null)
			{
				if (CurrentSelectedLinkPanel.Tag != null)
				{
					string tempString = CurrentSelectedLinkPanel.Tag.ToString();
					// Two-part tags are "moduleID,moduleItemID". Three-part tags are
					// "associationID,moduleID,moduleItemID". Any other count leaves all IDs as they
					// are but still updates the status bar.
					string[] ids = tempString.Split(charCommaDelimiter);

					if (ids.Length == 2)
					{
						currentModuleID = Convert.ToInt32(ids[0]);
						currentModuleItemID = Convert.ToInt32(ids[1]);
					}
					else if (ids.Length == 3)
					{
						currentAssociationID = Convert.ToInt32(ids[0]);
						currentModuleID = Convert.ToInt32(ids[1]);
						currentModuleItemID = Convert.ToInt32(ids[2]);
					}

					// update current panel name and parent name
					SetStatusBar();
				}
			}
		}
		// end SetCurrentIDs method




		// start GetEditableFont method
		public Font GetEditableFont()
		{
			// local variable declarations
			Font font = null;
			// Size and style are computed first; without a module or preference the font is null.
			float fontSize = GetEditableFontSize();
			FontStyle fontStyle = GetEditableFontStyle();
			if (currentModule != null)
			{
				if (currentModule.systemPreference != null)
				{
					font = new Font(currentModule.systemPreference.EditableFontName, fontSize, fontStyle);
				}
			}


			return font;
		}
		// end GetEditableFont method




		// start GetEditableFontSize method
		public float GetEditableFontSize()
		{
			// local variable declaration
			float fontSize = 0;
			if (currentModule != null)
			{
				if (currentModule.systemPreference != null)
				{
					// A non-positive size gives 0, and a positive one is converted through decimal
					// to float, so 9.5 becomes 9.5f.
					if (currentModule.systemPreference.EditableFontSize <= 0)
					{
						fontSize = 0;
					}
					else if ((float)currentModule.systemPreference.EditableFontSize > float.MaxValue)
					{
						fontSize = float.MaxValue;
					}
					else
					{
						fontSize = (float)Convert.ToDecimal(currentModule.systemPreference.EditableFontSize);
					}
				}
			}


			return fontSize;
		}
		// end GetEditableFontSize method




		// start GetEditableFontStyle method
		public FontStyle GetEditableFontStyle()
		{
			// local variable declarations
			FontStyle fontStyle = FontStyle.Regular;
			if (currentModule != null)
			{
				if (currentModule.systemPreference != null)
				{
					// A null style maps to Regular; any other value is converted by CFontStyle.
					if (currentModule.systemPreference.EditableFontStyle == null)
					{
						fontStyle = FontStyle.Regular;
					}
					else
					{
						fontStyle = this.commonFormatFunctions.CFontStyle(currentModule.systemPreference.EditableFontStyle);
					}
				}
			}


			return fontStyle;
		}
		// end GetEditableFontStyle method




		// start GetUneditableFont method
		public Font GetUneditableFont()
		{
			// local variable declarations
			Font font = null;
			// Mirrors GetEditableFont, using the uneditable name, size and style preferences.
			float fontSize = GetUneditableFontSize();
			FontStyle fontStyle = GetUneditableFontStyle();
			if (currentModule != null)
			{
				if (currentModule.systemPreference != null)
				{
					font = new Font(currentModule.systemPreference.UneditableFontName, fontSize, fontStyle);
				}
			}


			return font;
		}
		// end GetUneditableFont method




		// start GetUneditableFontSize method
		public float GetUneditableFontSize()
		{
			// local variable declaration
			float fontSize = 0;
			if (currentModule != null)
			{
				if (currentModule.systemPreference != null)
				{
					// Same rule as the editable size: a non-positive value gives 0, and any other
					// value is converted through decimal.
					if (currentModule.systemPreference.UneditableFontSize <= 0)
					{
						fontSize = 0;
					}
					else if ((float)currentModule.systemPreference.UneditableFontSize > float.MaxValue)
					{
						fontSize = float.MaxValue;
					}
					else
					{
						fontSize = (float)Convert.ToDecimal(currentModule.systemPreference.UneditableFontSize);
					}
				}
			}


			return fontSize;
		}
		// end GetUneditableFontSize method




		// start GetUneditableFontStyle method
		public FontStyle GetUneditableFontStyle()
		{
			// local variable declarations
			FontStyle fontStyle = FontStyle.Regular;
			if (currentModule != null)
			{
				if (currentModule.systemPreference != null)
				{
					// A null style maps to Regular, as for editable text.
					if (currentModule.systemPreference.UneditableFontStyle == null)
					{
						fontStyle = FontStyle.Regular;
					}
					else
					{
						fontStyle = this.commonFormatFunctions.CFontStyle(currentModule.systemPreference.UneditableFontStyle);
					}
				}
			}


			return fontStyle;
		}
		// end GetUneditableFontStyle method




		// start GetEditableFontColor method
		public Color GetEditableFontColor()
		{
			// local variable declarations
			Color foreColor = new Color();
			// Without a module or preference the result is Color.Empty.
			if (currentModule != null)
			{
				if (currentModule.systemPreference != null)
				{
					foreColor = this.commonFormatFunctions.CFontColor(currentModule.systemPreference.EditableFontColor);
				}
			}


			return foreColor;
		}
		// end GetEditableFontColor method




		// start GetUneditableFontColor method
		public Color GetUneditableFontColor()
		{
			// local variable declarations
			Color foreColor = new Color();
			// Without a module or preference the result is Color.Empty, as for editable text.
			if (currentModule != null)
			{
				if (currentModule.systemPreference != null)
				{
					foreColor = this.commonFormatFunctions.CFontColor(currentModule.systemPreference.UneditableFontColor);
				}
			}


			return foreColor;
		}
		// end GetUneditableFontColor method




		// start SetStatusBar method
		public virtual void SetStatusBar()
		{
		}
		// end SetStatusBar method




		// start EnableMenuItems method
		public virtual void EnableMenuItems()
		{
			// File, Edit and Tools run in that order. Each is virtual, so a subclass that
			// overrides File and Tools still gets the base Edit settings through this call.
			EnableMenuItems_File();
			EnableMenuItems_Edit();
			EnableMenuItems_Tools();
		}
		// end EnableMenuItems method




		// start EnableMenuItems_File method
		public virtual void EnableMenuItems_File()
		{
			// Default for generic links: every File entry is enabled except Undo.
			bool cancelEnable = true;
			bool undoEnable = false;
			bool redoEnable = true;
			bool saveEnable = true;
			bool cutEnable = true;
			bool deleteEnable = true;
			bool selectAllEnable = true;
			bool selectNoneEnable = true;
			bool pasteEnable = true;
			if (currentModule != null)
			{
				currentModule.EnableMenuItems_File(
					cancelEnable,
					undoEnable,
					redoEnable,
					saveEnable,
					cutEnable,
					deleteEnable,
					selectAllEnable,
					selectNoneEnable,
					pasteEnable);
			}
		}
		// end EnableMenuItems_File method




		// start EnableMenuItems_Edit method
		public virtual void EnableMenuItems_Edit()
		{
			// Align Left and Show Incompleted Items are the only Edit entries turned off.
			bool promoteEnable = true;
			bool demoteEnable = true;
			bool moveUpEnable = true;
			bool moveDownEnable = true;
			bool spacerLeftEnable = true;
			bool spacerRightEnable = true;
			bool alignLeftEnable = false;
			bool centerOnMarginEnable = true;
			bool alignRightEnable = true;
			bool sortEnable = true;
			bool markAsCompleteEnable = true;
			bool markAsIncompleteEnable = true;
			bool showCompletedItemsEnable = true;
			bool showIncompletedItemsEnable = false;
			if (currentModule != null)
			{
				currentModule.EnableMenuItems_Edit(
					promoteEnable,
					demoteEnable,
					moveUpEnable,
					moveDownEnable,
					spacerLeftEnable,
					spacerRightEnable,
					alignLeftEnable,
					centerOnMarginEnable,
					alignRightEnable,
					sortEnable,
					markAsCompleteEnable,
					markAsIncompleteEnable,
					showCompletedItemsEnable,
					showIncompletedItemsEnable);
			}
		}
		// end EnableMenuItems_Edit method




		// start EnableMenuItems_Tools method
		public virtual void EnableMenuItems_Tools()
		{
			// System-table entries are set first; this base version then passes eleven flags,
			// ending with Select Current Row.
			EnableMenuItems_Tools_SystemTables();
			bool textboxesEnable = true;
			bool dateLabelsEnable = true;
			bool colorsEnable = true;
			bool fontsEnable = true;
			bool bulletsEnable = true;
			bool linesEnable = true;
			bool checkboxesEnable = true;
			bool timelogsEnable = true;
			bool imagesEnable = true;
			bool reportsEnable = true;
			bool selectCurrentRowEnable = true;
			if (currentModule != null)
			{
				currentModule.EnableMenuItems_Tools(
					textboxesEnable,
					dateLabelsEnable,
					colorsEnable,
					fontsEnable,
					bulletsEnable,
					linesEnable,
					checkboxesEnable,
					timelogsEnable,
					imagesEnable,
					reportsEnable,
					selectCurrentRowEnable);
			}
		}
		// end EnableMenuItems_Tools method




		// start EnableMenuItems_Tools_SystemTables method
		public virtual void EnableMenuItems_Tools_SystemTables()
		{
			// The database and console entries are always off for link views.
			bool showDatabaseEnable = false;
			bool showConsoleEnable = false;
			if (currentModule != null)
			{
				currentModule.EnableMenuItems_Tools(showDatabaseEnable, showConsoleEnable);
			}
		}
		// end EnableMenuItems_Tools_SystemTables method




		// start MsgBox method
		public DialogResult MsgBox(string message, string caption, MessageBoxButtons buttons)
		{
			CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
			// The dialog is parented to mdiParent.
			DialogResult result = commonFormFunctions.MsgBox(mdiParent, message, caption, buttons);
			commonFormFunctions = null;
			return result;
		}
		// end MsgBox method




		// start IsNumber method
		public bool IsNumber(string numberText)
		{
			// attempt to do something that will cause an exception to be thrown
			try
			{
				// Returns true only when the text converts to an Int32. A null string converts to
				// 0 and so counts as a number; empty, non-numeric or out-of-range text returns
				// false.
				int i = Convert.ToInt32(numberText);
				return true;
			}
			catch
			{
				return false;
			}
		}
		// end IsNumber method




		// start Save method
		public virtual bool Save()
		{
			// local vairable declarations
			bool isSuccessful = false;


			// Base links have nothing to save and report false.
			return isSuccessful;
		}
		// end Save method




		// start GetDeleteMessage method
		public virtual string GetDeleteMessage()
		{
			// local vairable declarations
			string message = "";


			// Base links supply an empty delete prompt.
			return message;
		}
		// end GetDeleteMessage method




		// start SetCursor method
		public void SetCursor(Cursor cursor)
		{
			if (mdiParent != null)
			{
				// Changes only the cursor; the overload below also updates the status bar's
				// process panel.
				mdiParent.Cursor = cursor;
			}
		}
		// end SetCursor method




		// start SetCursor method
		public void SetCursor(Cursor cursor, string currentProcessText)
		{
			// NOTE: overloaded SetCursor method

			if (mdiParent != null)
			{
				mdiParent.Cursor = cursor;
			}

			if (suiteStatusBar != null)
			{
				// The process text is shown even when there is no parent form.
				suiteStatusBar.UpdateCurrentProcessPanel(currentProcessText);
			}
		}
		// end SetCursor method




		// start GetProgramDirectory method
		public string GetProgramDirectory()
		{
			// local variable declaration
			string directory = "";
			if (currentModule != null) 
			{
				if (currentModule.systemConfig_System != null)
				{
					// Empty when the module or its system configuration is missing; image names
					// starting with "/" are then used without a prefix.
					directory = currentModule.systemConfig_System.Directory_Program;
				}
			}

			return directory;
		}
		// end GetProgramDirectory method




		// start OpenModule method
		public bool OpenModule(int moduleID, int moduleItemID)
		{
			bool success = false;

			// With no module the old ID is 0, so any nonzero request takes the module-switch path.
			int oldModuleID = 0;
			if (currentModule != null)
			{
				oldModuleID = currentModule.currentModuleID;
			}

			if (oldModuleID != moduleID)
			{
				string moduleName = "";
				Modules modules = new Modules();
				// The first row's module name selects the menu item whose click switches modules.
				// With no row or no matching item nothing happens, and moduleItemID is not used on
				// this path.
				DataTable modulesTable = modules.Load(moduleID);

				if (modulesTable != null)
				{
					if (modulesTable.Rows.Count > 0)
					{
						moduleName = modulesTable.Rows[0][modules.FIELD_MODULENAME].ToString();
					}
				}

				if (currentModule != null)
				{
					MenuItem selectedMenuItem = currentModule.getMenuItem(moduleName);
					if (selectedMenuItem != null)
					{
						selectedMenuItem.PerformClick();
					}
				}
			}
			else
			{
				if (currentModule != null)
				{
					// In the same module, the chart type is that module's chart enum value;
					// parsing the value's own name returns that same value. IDs not listed leave
					// 0.
					int chartTypeID = 0;
					switch(moduleID)
					{
						case (int)(easySuiteObjects.Threads):
							chartTypeID = (int)(QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView.ChartTypes)
								Enum.Parse(typeof(QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView.ChartTypes), QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView.ChartTypes.DesignChart.ToString());
							break;

						case (int)(easySuiteObjects.Attachments):
							chartTypeID = (int)(QuanoLix.easySuite.easyModules.easyEmbFile.Views.ChartView.IChartView.ChartTypes)
								Enum.Parse(typeof(QuanoLix.easySuite.easyModules.easyEmbFile.Views.ChartView.IChartView.ChartTypes), QuanoLix.easySuite.easyModules.easyEmbFile.Views.ChartView.IChartView.ChartTypes.EmbroideryDesignChart.ToString());
							break;

						case (int)(easySuiteObjects.Projects):
							chartTypeID = (int)(QuanoLix.easySuite.easyModules.zalteRex.Views.ChartView.IChartView.ChartTypes)
								Enum.Parse(typeof(QuanoLix.easySuite.easyModules.zalteRex.Views.ChartView.IChartView.ChartTypes), QuanoLix.easySuite.easyModules.zalteRex.Views.ChartView.IChartView.ChartTypes.Project.ToString());
							break;

						case (int)(easySuiteObjects.Websites):
							chartTypeID = (int)(QuanoLix.easySuite.easyModules.easyWebsites.Views.ChartView.IChartView.ChartTypes)
								Enum.Parse(typeof(QuanoLix.easySuite.easyModules.easyWebsites.Views.ChartView.IChartView.ChartTypes), QuanoLix.easySuite.easyModules.easyWebsites.Views.ChartView.IChartView.ChartTypes.WebsiteChart.ToString());
							break;
					}

					// Opens the chart for the requested item inside the current module.
					currentModule.OpenChart(chartTypeID, moduleItemID);
				}
			}


			// True on every path, including when no menu item was found.
			success = true;
			return success;
		}
		// end OpenModule method




		// start FormatStringForDisplay method
		public string FormatStringForDisplay(string text)
		{
			// local variable declarations
			string formattedText = "";


			CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
			// Delegates to a fresh CommonFormatFunctions instance and returns its text unchanged.
			formattedText = commonFormatFunctions.FormatStringForDisplay(text);
			commonFormatFunctions = null;


			return formattedText;
		}
		// end FormatStringForDisplay method




	}
	// end ILinkController class declaration
}
// end namespace
