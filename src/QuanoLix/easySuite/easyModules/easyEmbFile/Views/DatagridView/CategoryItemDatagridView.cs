using System;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.DatagridView
{
	/// <summary>
	/// The category items table's grid: the items of the category the info panel picks, with
	/// their id, name, description and last update.
	/// </summary>
	public class CategoryItemDatagridView : IDatagridView
	{
		private const string MODULENAME = "CategoryItemDatagridView.cs";

		public CategoryItemDatagridView(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule)
		{
			InitializeComponent();

			TableName = tableName;
			suiteStatusBar = suitestatusbar;
			currentModule = currentmodule;

			CategoryItems categoryItems = new CategoryItems();
			COLUMNNAME_ID = categoryItems.FIELD_CATEGORYITEMID;
			COLUMNNAME_ROWID = categoryItems.FIELD_CATEGORYITEMID;
			COLUMNNAME_NAME = categoryItems.FIELD_CATEGORYITEMNAME;
			COLUMNNAME_LASTUPDATED = categoryItems.FIELD_CATEGORYITEMLASTUPDATED;
			COLUMNNAME_ISDELETED = categoryItems.FIELD_CATEGORYITEMISDELETED;
			COLUMNNAME_PARENTID = categoryItems.FIELD_CATEGORYITEMCATEGORYID;
			sort = categoryItems.FIELD_CATEGORYITEMNAME;
			categoryItems = null;
		}

		/// <summary>
		/// Loads the category items and shows those of the current category.
		/// </summary>
		public override void Load()
		{
			CategoryItems categoryItems = new CategoryItems();

			dataTable = categoryItems.Load();
			if (dataTable != null)
			{
				dataTable.TableName = categoryItems.TABLE_NAME;
				TableName = categoryItems.TABLE_NAME;

				if (dgTableStyle.GridColumnStyles.Count == 0)
				{
					AddColumn(COLUMNNAME_ID, "ID", 30, HorizontalAlignment.Right);
					AddColumn(COLUMNNAME_NAME, "Name", 200, HorizontalAlignment.Left);
					AddColumn(categoryItems.FIELD_CATEGORYITEMDESCRIPTION, "Description", 250, HorizontalAlignment.Left);
					AddColumn(COLUMNNAME_LASTUPDATED, "Last Updated", 130, HorizontalAlignment.Left);
					AddColumn(COLUMNNAME_ISDELETED, "", 0, HorizontalAlignment.Center);
				}

				SetDataBinding();
				SetCurrentRow(0);
			}

			categoryItems = null;
		}

		/// <summary>
		/// Adds a category item to the grid's table; it is stored with the next Save.
		/// </summary>
		public override void AddRow(int rowIndex, int categoryID, string name, string description, int parentID, string imageFileName, string embeddedImage)
		{
			if (dataTable != null)
			{
				CategoryItems categoryItems = new CategoryItems();
				if (categoryItems.Add(dataTable, categoryID, name, description, parentID, DateTime.Now, imageFileName, embeddedImage))
				{
					IsDirty = true;
				}
				categoryItems = null;
			}
		}

		/// <summary>
		/// Changes a category item in the grid's table; it is stored with the next Save.
		/// </summary>
		public override void UpdateRow(int rowIndex, int id, int categoryID, string name, string description, int parentID, string imageFileName, string embeddedImage)
		{
			if (dataTable != null)
			{
				CategoryItems categoryItems = new CategoryItems();
				if (categoryItems.Change(dataTable, id, categoryID, name, description, parentID, DateTime.Now, imageFileName, embeddedImage))
				{
					IsDirty = true;
				}
				categoryItems = null;
			}
		}

		/// <summary>
		/// Writes the category items' changes.
		/// </summary>
		public override bool Save()
		{
			bool isSaved = true;
			if (dataTable != null)
			{
				CategoryItems categoryItems = new CategoryItems();
				isSaved = categoryItems.Save(dataTable);
				categoryItems = null;
			}
			if (isSaved)
			{
				IsDirty = false;
			}
			return isSaved;
		}
	}
}
