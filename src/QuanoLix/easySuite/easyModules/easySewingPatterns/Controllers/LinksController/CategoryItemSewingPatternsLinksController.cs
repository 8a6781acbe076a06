namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.LinksController { 
	using System;
    using System.Collections.Generic;
	using System.Data;
    using System.Windows.Forms;

	using QuanoLix.easySuite.Controllers.CommonFunctions;
	using QuanoLix.easySuite.DALController;
	using QuanoLix.easySuite.Views.StatusBarView;

	using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;

	public class CategoryItemSewingPatternsLinksController : ILinksController
	{
		private const string MODULENAME = "CategoryItemSewingPatternsLinksController.cs";
		/// <summary>
		/// Returns an empty string when there is no current link panel. Otherwise it returns the
		/// panel text formatted for display.
		/// </summary>
		public string CurrentAssociationName
		{
			get {
				string currentassociationname = "";
				if (CurrentLinkPanel != null) {
					CommonFormatFunctions commonfunctions = new CommonFormatFunctions();
					if (CurrentLinkPanel != null)
					{
						currentassociationname = commonfunctions.FormatStringForDisplay(CurrentLinkPanel.Text);
					}
					commonfunctions = null;
				}

				return currentassociationname;
			}
		}

		public CategoryItemSewingPatternsLinksController
		(
			SuiteStatusBar suitestatusbar,
			easyModule currentmodule
		)
		{
			charDelimiter = delimiter.ToCharArray();
			this.suiteStatusBar = suitestatusbar;
			this.currentModule = currentmodule;
			currentModuleID = currentmodule.currentModuleID;
		}

        public override void InitializeVariables()
        {
            programDirectory = GetProgramDirectory();
        }

		/// <summary>
		/// Reads the links anew, keeping the table's unsaved edits, so a link a pattern's form
		/// stored since is the one Add finds.
		/// </summary>
		public override void InitializeDataTable()
		{
			ModuleItemCategoryItems moduleitemcategoryitems = new ModuleItemCategoryItems();
			currentDataTable = DALManager.TakeInStoredRows(currentDataTable, moduleitemcategoryitems.Load(), moduleitemcategoryitems.FIELD_MODULEITEMCATEGORYITEMID, moduleitemcategoryitems.FIELD_MODULEITEMCATEGORYITEMMODULEID,
				moduleitemcategoryitems.FIELD_MODULEITEMCATEGORYITEMMODULEITEMID, moduleitemcategoryitems.FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID, moduleitemcategoryitems.FIELD_MODULEITEMCATEGORYITEMISDELETED);
			moduleitemcategoryitems = null;
		}

		/// <summary>
		/// Save is enabled only while IsDirty is true. Print, print setup and export are always
		/// disabled here.
		/// </summary>
		public override void EnableMenuItems_File()
		{
			bool itemNewEnabled = true;
			bool itemSaveEnabled = IsDirty;
			bool itemCloseEnabled = true;
			bool itemPrintEnabled = false;
			bool itemPrintPreviewEnabled = true;
			bool itemPageSetUpEnabled = true;
			bool itemPrintSetUpEnabled = false;
			bool itemImportDataEnabled = true;
			bool itemExportDataEnabled = false;

			if (currentModule != null) {
				currentModule.EnableMenuItems_File(itemNewEnabled, itemSaveEnabled, itemCloseEnabled, itemPrintEnabled,
					itemPrintPreviewEnabled, itemPageSetUpEnabled, itemPrintSetUpEnabled, itemImportDataEnabled,
					itemExportDataEnabled);
			}
		}

		/// <summary>
		/// Saves in order: links, then images; the images run only if the links saved. The patterns
		/// table passed in holds each pattern as the chart read it, and the chart edits no pattern
		/// field, so it is not saved.
		/// </summary>
		public override bool Save(DataTable datatable)
		{
			bool savedsuccessfully = false;

			InitializeDataTable();
			ModuleItemCategoryItems moduleitemcategoryitems = new ModuleItemCategoryItems();
			savedsuccessfully = moduleitemcategoryitems.Save(currentDataTable);
			moduleitemcategoryitems = null;

			if (savedsuccessfully) {
				ModuleItemImages moduleitemimages = new ModuleItemImages();
				savedsuccessfully = moduleitemimages.Save(moduleItemImagesDataTable);
                moduleitemimages = null;
			}

			return savedsuccessfully;
		}

		/// <summary>
		/// A pattern the category item has on a live link keeps that one: nothing is added.
		/// </summary>
		public override bool Add(int categoryItemID, int sewingPatternID)
		{
			InitializeDataTable();
			ModuleItemCategoryItems moduleitemcategoryitems = new ModuleItemCategoryItems();
			if (currentDataTable.Select("Convert(" + moduleitemcategoryitems.FIELD_MODULEITEMCATEGORYITEMMODULEID + ", 'System.Int32') = " + currentModuleID + " and Convert(" + moduleitemcategoryitems.FIELD_MODULEITEMCATEGORYITEMMODULEITEMID + ", 'System.Int32') = " + sewingPatternID
				+ " and Convert(" + moduleitemcategoryitems.FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID + ", 'System.Int32') = " + categoryItemID + " and Convert(" + moduleitemcategoryitems.FIELD_MODULEITEMCATEGORYITEMISDELETED + ", 'System.Boolean') = false").Length > 0)
			{
				return false;
			}
			return base.Add(categoryItemID, sewingPatternID);
		}

		/// <summary>
		/// Returns the result of Remove alone. Flagging the pattern does not change the return
		/// value.
		/// </summary>
		public override bool Delete(int moduleItemCategoryItemID)
		{
			bool deletedsuccessfully = false;

			ModuleItemCategoryItems moduleitemcategoryitems = new ModuleItemCategoryItems();
			deletedsuccessfully = moduleitemcategoryitems.Remove(currentDataTable, moduleItemCategoryItemID);

			// Find the Pattern and change the "Category Item Is Deleted" flag to "True" - 
			// this will NOT remove the data from the Pattern's datatable.
			if (sewingPatternsDataTable != null) {
				DataRow datarow = null;
				
				// Stays 0 when there is no link table or no row matches the ID, and the pattern
				// lookup below then runs with 0.
				int categoryItemSewingPatternID = 0;
				if (currentDataTable != null)
				{
					// Runs after Remove, so the row is only found if Remove leaves it in the
					// table. If it does not, the pattern ID stays 0.
					DataRow datarowitemcategoryitem = moduleitemcategoryitems.Find(currentDataTable, moduleItemCategoryItemID);
					if (datarowitemcategoryitem != null) {
						categoryItemSewingPatternID = Convert.ToInt32(datarowitemcategoryitem[moduleitemcategoryitems.FIELD_MODULEITEMCATEGORYITEMMODULEITEMID].ToString());
					}
				}

				SewingPatterns sewingpatterns = new SewingPatterns();
				datarow = sewingpatterns.Find(sewingPatternsDataTable, categoryItemSewingPatternID, moduleItemCategoryItemID);

				if (datarow != null) {
					// Only the flag is set, for the chart's tiles; the pattern row stays in its
					// table, which Save leaves unsaved.
					datarow[sewingpatterns.FIELD_MODULEITEMCATEGORYITEMISDELETED] = true;
				}
				sewingpatterns = null;
			}

			moduleitemcategoryitems = null;

			return deletedsuccessfully;
		}

		/// <summary>
		/// Removes by module, pattern and category item. Unlike the single-ID overload, it flags no
		/// pattern row.
		/// </summary>
		public override bool Delete(int categoryItemID, int sewingPatternID)
		{
			bool deletedsuccessfully = false;

			ModuleItemCategoryItems moduleitemcategoryitems = new ModuleItemCategoryItems();
			deletedsuccessfully = moduleitemcategoryitems.Remove(currentDataTable, currentModuleID, sewingPatternID, categoryItemID);
			moduleitemcategoryitems = null;

			return deletedsuccessfully;
		}

		public override string GetDeleteMessage(string linkName)
		{
			string deletemessage = "Are you sure you want to delete the " + linkName + " link?";
			return deletemessage;
		}
	}
}
