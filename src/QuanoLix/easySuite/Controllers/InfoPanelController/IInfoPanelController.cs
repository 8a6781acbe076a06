/*
 * Holds shared state and default behaviour for info panel controllers: cursor and status-bar
 * updates, menu enabling passed to the current module, and the load-edit-save cycle for
 * associations between module items. OpenAssociatesAddEditItemForm loads the parent item's
 * associations into associationsDataTable and shows the edit dialog. On OK it calls
 * SaveAssociations, which clears matching rows, re-adds the dialog's picks and writes the table
 * once. ClearAssociations and AddAssociation only change the in-memory table, so
 * SaveAssociations() must follow them, while DeleteAssociation works on its own table and saves at
 * once.
 */
using System;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.ConfigDAO;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.Views.AddEditItemView;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.Views.LinkView;


namespace QuanoLix.easySuite.Controllers.InfoPanelController
{
	public class IInfoPanelController
	{
		private const string MODULENAME = "IInfoPanelController.cs";

		/// <summary>
		/// Built from delimiter in both constructors; field initializers run before the constructor
		/// body, so with the default "," it holds one element, ','.
		/// </summary>
		public char[] charDelimiter;
		public SuiteStatusBar suiteStatusBar;
		public DataTable parentDataTable;

		public DataTable currentDataTable;
		public DataRow currentDataRow;
		/// <summary>
		/// Shared association table: filled by OpenAssociatesAddEditItemForm or loaded by module in
		/// ClearAssociations and AddAssociation when null, edited in memory, and written by
		/// SaveAssociations().
		/// </summary>
		public DataTable associationsDataTable;

		public int currentID = 0;
		public int previousID = 0;
		public int currentChartIndex = 0;
		public int currentChartNumber = 0;

		public ILinkView currentLinkView;
		public easyModule currentModule;
		/// <summary>
		/// Set by OpenAssociatesAddEditItemForm; SaveAssociations reads its picks, so it must be
		/// set before that call.
		/// </summary>
		public IAddEditItemView addEditItem;

		public string currentFilePath;

		public Form mdiParent;

		private ErrorLogger errorLogger = new ErrorLogger();

		public string delimiter = ",";
		public string COLUMNNAME_SORT = "SORT";

		public int widthMargin = 10;
		public int heightMargin = 2;

		public int panelToolBarHeight = 30;

		/// <summary>
		/// Reads and writes the public isDirty field, so setting either one changes what
		/// EnableMenuItems sends to EnableMenuItems_File.
		/// </summary>
		public bool IsDirty
		{
			get
			{
				return this.isDirty;
			}
			set
			{
				this.isDirty = value;
			}
		}
		public bool isDirty = false;

		public IInfoPanelController()
		{
			this.charDelimiter = this.delimiter.ToCharArray();
		}

		public IInfoPanelController(Form mdiparent)
		{
			this.charDelimiter = this.delimiter.ToCharArray();
			this.mdiParent = mdiparent;
		}

		public virtual void InitializeVariables()
		{

		}

		public virtual void InitializeCurrentID()
		{

		}

		/// <summary>
		/// Sends an empty string, clearing the parent panel text when a status bar is set.
		/// </summary>
		public virtual void SetStatusBar()
		{
			string currentParentPanelText = "";
			if (this.suiteStatusBar != null)
			{
				this.suiteStatusBar.UpdateCurrentParentPanel(currentParentPanelText);
			}
		}

		public void SetCursor(Cursor cursor)
		{
			if (this.mdiParent != null)
			{
				this.mdiParent.Cursor = cursor;
			}
		}

		/// <summary>
		/// Falls back to the link view's own parent form only when mdiParent is null; the process
		/// text is shown whenever a status bar is set, even if no cursor was changed.
		/// </summary>
		public void SetCursor(Cursor cursor, string currentProcessText)
		{
			if (this.mdiParent != null)
			{
				this.mdiParent.Cursor = cursor;
			}
			else if (this.currentLinkView != null)
			{
				if (this.currentLinkView.mdiParent != null)
				{
					this.currentLinkView.mdiParent.Cursor = cursor;
				}
			}

			if (this.suiteStatusBar != null)
			{
				this.suiteStatusBar.UpdateCurrentProcessPanel(currentProcessText);
			}
		}

		//#################################################################
		// Control Menu Items

		public virtual void EnableMenuItems()
		{
			EnableMenuItems_File(this.IsDirty);
			EnableMenuItems_Edit();
			EnableMenuItems_Tools();
		}

		public virtual void EnableMenuItems(bool isDirty)
		{
			EnableMenuItems_File(this.IsDirty);
			EnableMenuItems_Edit();
			EnableMenuItems_Tools();
		}

		/// <summary>
		/// Sends a fixed set of flags to the module, with only the second taken from isDirty;
		/// nothing happens when no module is set.
		/// </summary>
		public virtual void EnableMenuItems_File(bool isDirty)
		{
			bool new_inactive = true;
			bool save_items_inactive = isDirty;
			bool print_active = true;
			bool print_preview_active = true;
			bool export_active = true;
			bool export_all_active = true;
			bool exit_active = true;
			bool export_progress_disable = false;
			bool print_specific_report_active = false;

			if (this.currentModule != null)
			{
				currentModule.EnableMenuItems_File(new_inactive,
					save_items_inactive, print_active, print_preview_active,
					export_active, export_all_active, exit_active,
					export_progress_disable, print_specific_report_active);
			}
		}

		public virtual void EnableMenuItems_Edit()
		{
			bool new_item_button_active = true;
			bool edit_item_button_active = true;
			bool delete_item_button_active = true;
			bool new_record_button_active = false;
			bool delete_record_button_active = false;
			bool cut_button_active = false;
			bool copy_button_active = false;
			bool paste_button_active = true;
			bool paste_special_button_active = true;
			bool find_button_active = true;
			bool find_next_button_active = true;
			bool find_next_direction_button_active = true;
			bool find_all_active = true;
			bool replace_active = false;

			if (this.currentModule != null)
			{
				currentModule.EnableMenuItems_Edit(new_item_button_active,
					edit_item_button_active,
					delete_item_button_active,
					new_record_button_active,
					delete_record_button_active,
					cut_button_active,
					copy_button_active,
					paste_button_active,
					paste_special_button_active,
					find_button_active,
					find_next_button_active,
					find_next_direction_button_active,
					find_all_active,
					replace_active);
			}
		}

		public virtual void EnableMenuItems_Tools()
		{
			// Runs first, so the module receives the seven false system-table flags and then the
			// eleven-flag call below with them all true; swapping the order changes which call the
			// module gets last.
			this.EnableMenuItems_Tools_SystemTables();

			bool all_table_editors_active = true;
			bool table_editor_office_active = true;
			bool table_editor_department_active = true;
			bool table_editor_machine_type_active = true;
			bool table_editor_job_type_active = true;
			bool table_editor_job_state_active = true;
			bool table_editor_job_priority_active = true;
			bool table_editor_system_drawing_type_active = true;
			bool table_editor_link_type_active = true;
			bool import_excel_spreadsheet_active = true;
			bool associations_active = true;

			if (this.currentModule != null)
			{
				currentModule.EnableMenuItems_Tools(all_table_editors_active, table_editor_office_active, table_editor_department_active, table_editor_machine_type_active,
					table_editor_job_type_active, table_editor_job_state_active, table_editor_job_priority_active,
					table_editor_system_drawing_type_active, table_editor_link_type_active,
					import_excel_spreadsheet_active, associations_active);
			}
		}

		public virtual void EnableMenuItems_Tools_SystemTables()
		{
			bool table_editor_office_active = false;
			bool table_editor_department_active = false;
			bool table_editor_machine_type_active = false;
			bool table_editor_job_type_active = false;
			bool table_editor_job_state_active = false;
			bool table_editor_job_priority_active = false;
			bool table_editor_system_drawing_type_active = false;

			if (this.currentModule != null)
			{
				currentModule.EnableMenuItems_Tools(table_editor_office_active, table_editor_department_active, table_editor_machine_type_active,
					table_editor_job_type_active, table_editor_job_state_active, table_editor_job_priority_active,
					table_editor_system_drawing_type_active);
			}
		}

		/// <summary>
		/// Shows an OK-only box through CommonFormFunctions with a null owner and returns the
		/// button pressed.
		/// </summary>
		public DialogResult DisplayMessage(string message, string caption)
		{
			CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
			DialogResult dialogResult = commonFormFunctions.MsgBox(null, message, caption, MessageBoxButtons.OK);
			commonFormFunctions = null;
			return dialogResult;
		}

		/// <summary>
		/// Example: a current link panel titled "Drawing" gives "Are you sure you want to delete
		/// the Drawing Link?"; with no link view or panel the item text is empty, leaving two
		/// spaces before "Link".
		/// </summary>
		public virtual string GetDeleteMessage()
		{
			string currentItemTypeText = "";
			string deleteMessageText = " Link";
			string message;

			if (this.currentLinkView != null)
			{
				if (this.currentLinkView.CurrentLinkPanel != null)
				{
					currentItemTypeText = this.currentLinkView.CurrentLinkPanel.Text;
				}
			}

			message = "Are you sure you want to delete the " + currentItemTypeText + deleteMessageText + "?";
			return message;
		}

		/// <summary>
		/// Returns true only when the dialog is confirmed and the links are saved, so callers can use
		/// the result to tell whether links were saved.
		/// </summary>
		public bool OpenAssociatesAddEditItemForm(Form mdiParent, int parentModuleID, int parentModuleItemID)
		{
			bool returnValue = false;

			Associations associations = new Associations();
			// Replaces any table held from an earlier call; the dialog gets this same table, and
			// SaveAssociations later clears, refills and saves it.
			this.associationsDataTable = associations.LoadByModuleAndModuleItem(parentModuleID, parentModuleItemID);
			associations = null;

			this.addEditItem = new AssociationAddEditItemView(mdiParent, parentModuleID, parentModuleItemID, currentModule, associationsDataTable);

			// The dialog is disposed when this block ends, after the save and reload, so its picks
			// can still be read while SaveAssociations runs.
			using (IAddEditItemView aei = addEditItem) 
			{
				if (((Form)addEditItem).ShowDialog() == DialogResult.OK)
				{
					if (this.currentLinkView != null)
					{
						this.currentLinkView.SetCursor(Cursors.WaitCursor, "Loading Links . . . ");
					}

					returnValue = this.SaveAssociations(parentModuleID, parentModuleItemID);

					if (this.currentLinkView != null)
					{
						// Reload runs before ApplyFilter, so the filter for the parent item is
						// applied after the view is refreshed.
						this.currentLinkView.Reload();
						this.currentLinkView.ApplyFilter(parentModuleID, parentModuleItemID);	
					}

					if (this.currentLinkView != null)
					{
						this.currentLinkView.SetCursor(Cursors.Default, "");
					}
				}

			}

			return returnValue;
		}

		/// <summary>
		/// Clears every link for the parent and then re-adds the dialog's picks, so a pick missing
		/// from the list is deleted; the result is false when the save fails and otherwise reflects
		/// the last add, or the clear when nothing is added.
		/// </summary>
		public bool SaveAssociations(int parentModuleID, int parentModuleItemID)
		{
			bool returnValue = false;
			returnValue = ClearAssociations(parentModuleID, parentModuleItemID);

			// Split is called on this string, so addEditItem and its pick string must both be set
			// before this method runs.
			string childModuleItemIDsListString = this.addEditItem.currentChildModuleItemIDs;
			// Entries take the form moduleID-moduleItemID; empty entries from leading, trailing or
			// doubled commas are skipped below.
			string[] childModuleItemIDsList = childModuleItemIDsListString.Split(new char[] { ',' });

			string listSeparator = ",";
			string moduleItemSeparator = "-";
			string associationText = "";

			foreach (string moduleItemIDs in childModuleItemIDsList) 
			{
				if (!string.IsNullOrEmpty(moduleItemIDs))
				{
					string[] moduleItemsArray = moduleItemIDs.Split(new char[] { '-' });
					int moduleID = 0;
					int moduleItemID = 0;

					// Convert.ToInt32 throws on non-numeric text; an entry with no '-', such as
					// "4", leaves moduleItemID at 0 and is dropped by the next check.
					if (moduleItemsArray.Length >= 1) moduleID = Convert.ToInt32(moduleItemsArray[0]);
					if (moduleItemsArray.Length >= 2) moduleItemID = Convert.ToInt32(moduleItemsArray[1]);

					if ((moduleID != 0) && (moduleItemID != 0))
					{
						// Wrapping each pair in commas keeps matches exact: for "3-17,3-17,5-2"
						// the second 3-17 is found in ",3-17," and skipped, so two rows are added,
						// while 3-1 would not match ",3-17,".
						if (!associationText.Contains(listSeparator + moduleID + moduleItemSeparator + moduleItemID + listSeparator))
						{
							returnValue = AddAssociation(parentModuleID, parentModuleItemID, moduleID, Convert.ToInt32(moduleItemID));
							associationText = associationText + listSeparator + moduleID + moduleItemSeparator + moduleItemID + listSeparator;
						}
					}
				}
			}

			// The && keeps a failed clear or last add from being hidden by a successful table
			// save.
			returnValue = SaveAssociations() && returnValue;
			return returnValue;
		}

		public bool SaveAssociations()
		{
			bool returnvalue = false;
			Associations associations = new Associations();

			returnvalue = associations.Save(this.associationsDataTable);

			associations = null;

			return returnvalue;
		}

		// this function cycles through every link that appears in the association attached to the given module and item and deletes it
		//     this is so that we can save the list associated with the part panel (Edit Association Dialog) 
		//     without having to do a bunch of lookups.  It's much easier to just clear them all and add the correct ones back in
		public bool ClearAssociations(int parentModuleID, int parentModuleItemID)
		{
			bool returnValue = false;

			Associations associations = new Associations();

			// With no table loaded yet, all associations for the parent module are loaded, so the
			// later adds and the final save work on that table.
			if (this.associationsDataTable == null)
			{
				this.associationsDataTable = associations.LoadByModule(parentModuleID);
			}


			// Matches rows where the item is either parent or child, so links from other items
			// that point to it are removed too; each column is cast to Int32 before it is compared
			// with the ids.
			DataRow[] associationRows = this.associationsDataTable.Select("(Convert(" + associations.FIELD_ASSOCIATIONPARENTMODULEID + ", 'System.Int32') = " + parentModuleID + "And Convert(" + associations.FIELD_ASSOCIATIONPARENTMODULEITEMID + ", 'System.Int32') = " + parentModuleItemID + ") Or (Convert(" + associations.FIELD_ASSOCIATIONCHILDMODULEID + ", 'System.Int32') = " + parentModuleID + "And Convert(" + associations.FIELD_ASSOCIATIONCHILDMODULEITEMID + ", 'System.Int32') = " + parentModuleItemID + ") ");

			// Starts true, so finding no matching rows counts as success; a failed Remove sets
			// false, but the loop still tries the remaining rows.
			returnValue = true;
			foreach (DataRow row in associationRows)
			{
				int associationIDToRemove = Convert.ToInt32(row[associations.FIELD_ASSOCIATIONID].ToString());
				if (!associations.Remove(this.associationsDataTable, associationIDToRemove))
				{
					returnValue = false;
				}
			}

			// remove the association between the module panel and any item in the associated panel
			//     don't actually save the data until we're completely done

			associations = null;

			return returnValue;
		}

		// save any type of association between a module item and a linked item.  These items can be anywhere, ie. drawings attached to documents and vice versa
		public bool AddAssociation(int parentModuleID, int parentModuleItemID, int childModuleID, int childModuleItemID)
		{
			bool returnValue = false;

			Associations associations = new Associations();

			if(this.associationsDataTable == null)
			{
				this.associationsDataTable = associations.LoadByModule(parentModuleID);
			}

			// The row is added only to the in-memory table; SaveAssociations() must be called to
			// write it.
			returnValue = associations.Add(this.associationsDataTable, parentModuleID, parentModuleItemID, childModuleID, childModuleItemID);
			
			//     don't actually save the data until we're completely done

			associations = null;

			return returnValue;
		}

		/// <summary>
		/// Removes from a separate table loaded for this id and saves that table, so the held
		/// associationsDataTable is not changed here.
		/// </summary>
		public bool DeleteAssociation(int associationID)
		{
			bool returnValue = false;

			Associations associations = new Associations();
			DataTable associationsTable = associations.Load(associationID);

			returnValue = associations.Remove(associationsTable, associationID);
			// Save is tried only after a successful Remove; a failed Remove returns false without
			// saving.
			if (returnValue)
			{
				returnValue = associations.Save(associationsTable);
			}

			// remove the association between the module panel and any item in the associated panel
			//     the separate table is saved straight away
			associations = null;

			return returnValue;
		}

		public int GetModuleItemID(int moduleID)
		{
			int moduleItemID = 0;

			return moduleItemID;
		}

	}
}
