// start namespace
namespace QuanoLix.easySuite.Controllers.LinkController
{
	using System;
	using System.Data.SqlClient;
	using System.Windows.Forms;

	using QuanoLix.easySuite.Controllers.Logger;
	using QuanoLix.easySuite.Controllers.CommonFunctions;

	using QuanoLix.easySuite.ConfigDAO;
	using QuanoLix.easySuite.easyModules;

	using QuanoLix.easySuite.Views.StatusBarView;


	// start AssociationsLinkController class declaration
	public class AssociationsLinkController : ILinkController
	{
		// MODULE ID
		private const string MODULENAME = "AssociationsLinkController.cs";




		// CLASS VARIABLE DECLARATIONS
		public string CurrentAssociationName
		{
			// Returns an empty string when no link panel is current; otherwise it returns the
			// current panel's Text passed through FormatStringForDisplay. It reads
			// CurrentLinkPanel, which is a separate panel from CurrentSelectedLinkPanel, the one
			// set on click.
			get
			{
				string currentAssociationName = "";
				if (CurrentLinkPanel != null)
				{
					CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
					currentAssociationName = commonFormatFunctions.FormatStringForDisplay(
						CurrentLinkPanel.Text);
					commonFormatFunctions = null;
				}

				return currentAssociationName;
			}
		}






		// start AssociationsLinkController Constructor
		public AssociationsLinkController(
			SuiteStatusBar suitestatusbar,
			easyModule currentmodule)
		{
			// The implicit base constructor has already built charCommaDelimiter; the status bar
			// and module stored here are what SetStatusBar and the menu methods use, and those
			// methods skip their calls when either is null.
			charCommaDelimiter = commaDelimiter.ToCharArray();
			suiteStatusBar = suitestatusbar;
			this.currentModule = currentmodule;
		}
		// end AssociationsLinkController Constructor




		// start DeleteLinkPanel method
		public override void DeleteLinkPanel(Panel parentPanel)
		{
			// save selected link to undo data
			string undoData = GetUndoDataForSelectedLink();


			// for each panel selected, perform the following steps
			if (CurrentSelectedLinkPanel != null)
			{
				// The selected panel's Tag must hold three comma-separated integers,
				// "associationID,moduleID,moduleItemID", such as "5,2,17". Only the first is used,
				// to pick the row to remove, and a Tag with fewer parts stops here with an
				// exception.
				Associations associations = new Associations();
				string currentActivity = CurrentSelectedLinkPanel.Tag.ToString();
				string[] ids = currentActivity.Split(charCommaDelimiter);
				int associationID = Convert.ToInt32(ids[0]);
				int moduleID = Convert.ToInt32(ids[1]);
				int moduleItemID = Convert.ToInt32(ids[2]);

				// The row is removed from the shared dataTable and written back at once, so the
				// delete is stored before undo is recorded and before the panel disappears.
				associations.Remove(dataTable, associationID);
				associations.Save(dataTable);


				// add to undo list
				if (undoData != "")
				{
					// With a Tag of "5,2,17" the recorded entry is "1;Associations;0;5,2,17", and
					// the same string is passed as redo data.
					undoData = GetUndoMetaData() + undoData;
					string redoData = undoData;
					AddToUndoRedoList(undoRedo_ActionIndex_DeleteRow, undoData, redoData);
				}


				// The previous panel must be found before this one is hidden. FindPreviousPanel
				// skips invisible panels and stops only when it reaches the current one, so hiding
				// it first would make the search run past it and return the last visible panel.
				// Selection then moves to that neighbour (null when the deleted panel was first)
				// and the menus refresh.
				Panel previousPanel = FindPreviousPanel(parentPanel, CurrentSelectedLinkPanel);
				CurrentSelectedLinkPanel.Visible = false;
				CurrentSelectedLinkPanel.Dispose();
				CurrentSelectedLinkPanel = previousPanel;
				EnableMenuItems();
			}
		}
		// end DeleteLinkPanel method




		// start SetStatusBar method
		public override void SetStatusBar()
		{
			// local variable declarations
			string currentChildPanel = CurrentAssociationName;


			// assign values
			if (suiteStatusBar != null)
			{
				// Shows the formatted association name, or an empty string when no link panel is
				// current.
				suiteStatusBar.UpdateCurrentChildPanel(currentChildPanel);
			}
		}
		// end SetStatusBar method




		// start EnableMenuItems_File method
		public override void EnableMenuItems_File()
		{
			// Compared with the base File settings, this disables Save, Select All and Paste for
			// associations.
			bool cancelEnable = true;
			bool undoEnable = false;
			bool redoEnable = true;
			bool saveEnable = false;
			bool cutEnable = true;
			bool deleteEnable = true;
			bool selectAllEnable = false;
			bool selectNoneEnable = true;
			bool pasteEnable = false;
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




		// start EnableMenuItems_Tools method
		public override void EnableMenuItems_Tools()
		{
			// Turns off the database and console entries first, then passes fourteen flags, three
			// more than the base version: status bar and top and bottom panel flags, with Reports
			// and Select Current Row off.
			EnableMenuItems_Tools_SystemTables();

			bool textboxEnable = true;
			bool dateLabelsEnable = true;
			bool colorsEnable = true;
			bool fontsEnable = true;
			bool bulletsEnable = true;
			bool linesEnable = true;
			bool checkboxesEnable = true;
			bool timelogsEnable = true;
			bool imagesEnable = true;
			bool reportsEnable = false;
			bool selectCurrentRowEnable = false;
			bool statusbarEnable = true;
			bool topPanelEnable = true;
			bool bottomPanelEnable = true;
			if (currentModule != null)
			{
				currentModule.EnableMenuItems_Tools(
					textboxEnable,
					dateLabelsEnable,
					colorsEnable,
					fontsEnable,
					bulletsEnable,
					linesEnable,
					checkboxesEnable,
					timelogsEnable,
					imagesEnable,
					reportsEnable,
					selectCurrentRowEnable,
					statusbarEnable,
					topPanelEnable,
					bottomPanelEnable);
			}
		}
		// end EnableMenuItems_Tools method




		// start Save method
		public override bool Save()
		{
			// local vairable declarations
			bool isSuccessful = false;


			// begin saving data
			Associations associations = new Associations();
			// Returns whatever the Associations object reports for writing the shared dataTable.
			isSuccessful = associations.Save(dataTable);
			associations = null;


			return isSuccessful;
		}
		// end Save method




		// start GetDeleteMessage method
		public override string GetDeleteMessage()
		{
			// local variable declarations
			string deleteMessage = "";
			// With no selection the message stays empty.
			if (currentSelectedLinkPanel != null)
			{
				// Each "&&" in the panel text becomes "&", so a panel showing "R&&D" is named
				// "R&D" in the prompt.
				deleteMessage = "Are you sure you want to delete the " + currentSelectedLinkPanel.Text.Replace("&&", "&") + " link?";
			}

			
			return deleteMessage;
		}
		// end GetDeleteMessage method




	}
	// end AssociationsLinkController class declaration
}
// end namespace
