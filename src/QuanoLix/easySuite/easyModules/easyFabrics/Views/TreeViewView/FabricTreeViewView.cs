/*
 * A tree view of fabrics and category items. The constructors wire up a status bar, an owning
 * module and a FabricTreeViewController. Load then reads the fabric and category item tables
 * through their data-access objects, wraps the fabric table in a filtered DataView and rebuilds
 * the tree. Load calls InitializeVariables first because that method sets the column-name fields
 * the row filters are built from. AddRow and DeleteTreeNode change the tables, mark the view
 * dirty, refresh the menus and record undo/redo data with the controller, while ApplyFilter,
 * EnableMenuItems_Tools and GetDeleteMessage work from the current parent id and the selected
 * nodes.
 */
namespace QuanoLix.easySuite.easyModules.easyFabrics.Views.TreeViewView
{
	public class FabricTreeViewView : ITreeViewView
	{
		private const string MODULENAME = "FabricTreeViewView.cs";
		/// <summary>
		/// Gives the current node's text formatted for display, or an empty string when there is no
		/// current node; SetStatusBar shows this value.
		/// </summary>
		public string CurrentFabricName
		{
			get
			{
				string result = "";
				QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions commonFormatFunctions;
				if (CurrentTreeNode != null)
				{
					commonFormatFunctions = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions();
					if (CurrentTreeNode != null)
					{
						result = commonFormatFunctions.FormatStringForDisplay(CurrentTreeNode.Text);
					}
					commonFormatFunctions = null;
				}
				return result;
			}
		}

		/// <summary>
		/// The controller must exist before SetChartTypeID is called, and InitializeComponent runs
		/// before anything touches the control; this overload has no MDI parent.
		/// </summary>
		public FabricTreeViewView(string tableName, QuanoLix.easySuite.Views.StatusBarView.SuiteStatusBar suitestatusbar, easyModule currentmodule)
			: base()
		{
			InitializeComponent();
			CurrentChartType = ITreeViewView.ChartTypes.AvailableFabrics;
			suiteStatusBar = suitestatusbar;
			currentModule = currentmodule;
			treeViewController = new QuanoLix.easySuite.easyModules.easyFabrics.Controllers.TreeViewController.FabricTreeViewController(tableName, suitestatusbar, currentmodule);
			treeViewController.SetChartTypeID();
			InitializeTreeViewView();
			InitializeToolTip();
		}

		/// <summary>
		/// Same sequence as the other constructor, but the MDI parent is stored and handed to the
		/// controller as well.
		/// </summary>
		public FabricTreeViewView(string tableName, QuanoLix.easySuite.Views.StatusBarView.SuiteStatusBar suitestatusbar, easyModule currentmodule, System.Windows.Forms.Form mdiparent)
			: base()
		{
			InitializeComponent();
			CurrentChartType = ITreeViewView.ChartTypes.AvailableFabrics;
			suiteStatusBar = suitestatusbar;
			currentModule = currentmodule;
			mdiParent = mdiparent;
			treeViewController = new QuanoLix.easySuite.easyModules.easyFabrics.Controllers.TreeViewController.FabricTreeViewController(tableName, suitestatusbar, currentmodule, mdiParent);
			treeViewController.SetChartTypeID();
			InitializeTreeViewView();
			InitializeToolTip();
		}

		public override void Load()
		{
			InitializeVariables();
			QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Fabrics fabrics = new QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Fabrics();
			dataTable = fabrics.Load();
			dataTable.TableName = fabrics.TABLE_NAME;
			TableName = fabrics.TABLE_NAME;
			QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.CategoryItems categoryItems = new QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.CategoryItems();
			parentDataTable = categoryItems.Load();
			parentDataTable.TableName = categoryItems.TABLE_NAME;
			sort = "";
			rowFilter = "";
			System.Windows.Forms.TreeNode currentTreeNode;
			// The parent filter is added only for a nonzero parent id on a table that has the
			// parent column; for example, an id of 7 gives "Convert(<parent column>,
			// 'System.Int32') = 7".
			if (CurrentParentID != 0 && dataTable.Columns.Contains(COLUMNNAME_PARENTID))
			{
				rowFilter = "Convert(" + COLUMNNAME_PARENTID + ", 'System.Int32') = " + CurrentParentID;
			}
			// The deleted-flag test is joined with " and " so both conditions apply; with a parent
			// id of 0 it is the only filter.
			if (dataTable.Columns.Contains(COLUMNNAME_ISDELETED))
			{
				if (!string.IsNullOrEmpty(rowFilter))
				{
					rowFilter += " and ";
				}
				rowFilter += "Convert(" + COLUMNNAME_ISDELETED + ", 'System.Boolean') = false";
			}
			// CurrentRows keeps added and modified rows and leaves out deleted ones, so rows
			// removed from the table drop out of the view.
			CurrentDataView = new System.Data.DataView(dataTable, rowFilter, sort, System.Data.DataViewRowState.CurrentRows);
			// New rows stay blocked here; AddRow opens AllowNew only for the time of its own
			// insert.
			SetAllowNew(false);
			this.AllowDrop = true;
			this.Dock = System.Windows.Forms.DockStyle.Fill;
			if (currentModule != null)
			{
				// The view borrows the owning module's context menu instead of building its own.
				this.ContextMenu = ((System.Windows.Forms.Control)currentModule).ContextMenu;
			}
			// Reload runs after CurrentDataView is assigned, so the tree is built from the
			// filtered view.
			Reload();
			currentTreeNode = GetCurrentTreeNode();
			if (currentTreeNode != null)
			{
				currentTreeNode.Expand();
			}
			// The current node is expanded and then selected again by its text, after which the
			// view scrolls back to the first row.
			if (currentTreeNode != null)
			{
				SetCurrentTreeNode(currentTreeNode.Text);
			}
			ScrollToRow(0);
			fabrics = null;
			categoryItems = null;
		}

		/// <summary>
		/// Several view column names point at the same fabric id field, and the parent column used
		/// by Load's filter is the fabric line id.
		/// </summary>
		public override void InitializeVariables()
		{
			QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Fabrics fabrics;
			if (treeViewController != null)
			{
				treeViewController.InitializeCategoryInfo();
			}
			fabrics = new QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Fabrics();
			COLUMNNAME_FABRICID = fabrics.FIELD_FABRICID;
			COLUMNNAME_PARENTID = fabrics.FIELD_FABRICLINEID;
			COLUMNNAME_ID = fabrics.FIELD_FABRICID;
			COLUMNNAME_ROWID = fabrics.FIELD_FABRICID;
			COLUMNNAME_NAME = fabrics.FIELD_FABRICNAME;
			COLUMNNAME_DISPLAYNAME = fabrics.FIELD_FABRICNAME;
			COLUMNNAME_DESCRIPTION = fabrics.FIELD_FABRICDESCRIPTION;
			COLUMNNAME_ISDELETED = fabrics.FIELD_FABRICISDELETED;
			if (treeViewController != null)
			{
				treeViewController.SetProgramDirectory();
			}
			// Enum.Parse throws if CurrentEditionTypeName does not match an EditionType member
			// name.
			CurrentEditionType = (ITreeViewView.EditionType)System.Enum.Parse(typeof(ITreeViewView.EditionType), CurrentEditionTypeName);
			CurrentIDFieldName = fabrics.FIELD_FABRICID;
			// The parent id field recorded here is the manufacturer id, which is also the field
			// ApplyFilter filters on.
			CurrentParentIDFieldName = fabrics.FIELD_MANUFACTURERID;
			CurrentGrandparentIDFieldName = "";
			fabrics = null;
		}

		/// <summary>
		/// Docking is turned off so that the explicit location and size take effect. With a
		/// container of 800 by 600, top 30 and Left 0, the new size is 796 by 570; each property is
		/// assigned only when its value differs.
		/// </summary>
		public override void resizeTreeViewView(int containerWidth, int containerHeight, int top)
		{
			this.Dock = System.Windows.Forms.DockStyle.None;
			System.Drawing.Point newLocation = new System.Drawing.Point(0, top);
			if (this.Location != newLocation)
			{
				this.Location = newLocation;
			}
			System.Drawing.Size newSize = new System.Drawing.Size(containerWidth - 4 - this.Left, containerHeight - top);
			if (this.Size != newSize)
			{
				this.Size = newSize;
			}
		}

		/// <summary>
		/// A rowIndex of -1 leaves the new row at the end of the table. Any other index moves the
		/// last table row, taken to be the one just added, to that position.
		/// </summary>
		public override void AddRow(int rowIndex, int lineid, string name, string url, string description, int colorfamilyid, int ratingid, string imagefilename, string embeddedimage)
		{
			QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Fabrics fabrics = new QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Fabrics();
			bool added;
			string undoData;
			string redoData;
			if (CurrentDataView != null)
			{
				// AllowNew is enabled only around the insert and switched off again right
				// afterwards.
				CurrentDataView.AllowNew = true;
				added = fabrics.Add(dataTable, lineid, name, url, description, colorfamilyid, ratingid, imagefilename, embeddedimage);
				if (rowIndex == -1)
				{
					rowIndex = CurrentDataView.Table.Rows.Count - 1;
				}
				else
				{
					MoveRow(CurrentDataView.Table.Rows.Count - 1, rowIndex);
				}
				CurrentDataView.AllowNew = false;
			}
			SetCurrentRow(rowIndex);
			IsDirty = true;
			EnableMenuItems();
			// The undo and redo entries carry the same payload: metadata followed by the data of
			// the selected nodes.
			undoData = getUndoMetaData() + getUndoDataForSelectedTreeNodes();
			redoData = undoData;
			if (treeViewController != null)
			{
				treeViewController.AddToUndoRedoList(undoRedo_ActionIndex_AddRow, undoData, redoData);
			}
			fabrics = null;
		}

		public override void DeleteTreeNode()
		{
			QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Fabrics fabrics = new QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Fabrics();
			QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.CategoryItems categoryItems = new QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.CategoryItems();
			// Undo data is taken before the selection is refreshed and before any node or row is
			// removed, so it still describes what is about to be deleted.
			string undoData = getUndoDataForSelectedTreeNodes();
			setCurrentSelectedTreeNodes();
			int treeNodeIndex;
			System.Windows.Forms.TreeNode treeNode;
			System.Data.DataRow dataRow;
			string tableName;
			string undoData2, redoData;
			if (CurrentSelectedTreeNodes != null)
			{
				// The selection is walked from last to first, and each node leaves the tree before
				// its data row is removed.
				for (treeNodeIndex = CurrentSelectedTreeNodes.Length - 1; treeNodeIndex >= 0; treeNodeIndex--)
				{
					treeNode = CurrentSelectedTreeNodes[treeNodeIndex];
					if (Nodes != null)
					{
						Nodes.Remove(treeNode);
					}
					// The node's Tag holds its DataRow. The upper-cased table name chooses which
					// data-access object removes the row by its id; rows from other tables only
					// lose their tree node.
					dataRow = (System.Data.DataRow)treeNode.Tag;
					if (dataRow != null)
					{
						tableName = dataRow.Table.TableName.ToUpper();
						switch (tableName)
						{
							case "FABRIC" :
								fabrics.Remove(dataTable, System.Convert.ToInt32(dataRow[fabrics.FIELD_FABRICID].ToString()));
								break;
							case "CATEGORYITEM" :
								categoryItems.Remove(parentDataTable, System.Convert.ToInt32(dataRow[categoryItems.FIELD_CATEGORYITEMID].ToString()));
								break;
							default :
								break;
						}
					}
				}
				// An undo entry is recorded only when some undo data was captured.
				if (undoData != "")
				{
					undoData = getUndoMetaData() + undoData;
					undoData2 = undoData;
					if (treeViewController != null)
					{
						treeViewController.AddToUndoRedoList(undoRedo_ActionIndex_DeleteRow, undoData, undoData2);
					}
				}
				IsDirty = true;
				if (Nodes != null)
				{
					if (Nodes.Count > 0)
					{
						// After the delete, the first remaining node becomes the selection.
						SelectedNode = Nodes[0];
					}
				}
				EnableMenuItems();
			}
		}

		/// <summary>
		/// Nothing happens when the view was built without a status bar.
		/// </summary>
		public override void SetStatusBar()
		{
			string statusBarText = CurrentFabricName;
			if (suiteStatusBar != null)
			{
				suiteStatusBar.UpdateCurrentChildPanel(statusBarText);
			}
		}

		/// <summary>
		/// Stores the id as the current parent and, when the category exists in the parent table,
		/// its formatted name. The new filter replaces any earlier one; for example, id 12 keeps
		/// the undeleted rows whose manufacturer id converts to 12.
		/// </summary>
		public override void ApplyFilter(int id)
		{
			QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Categories categories = new QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Categories();
			QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Fabrics fabrics = new QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Fabrics();
			CurrentParentID = id;
			System.Data.DataRow dataRow = categories.Find(parentDataTable, CurrentParentID);
			if (dataRow != null)
			{
				CurrentParentDisplayName = commonFormatFunctions.FormatStringForDisplay(dataRow[categories.FIELD_CATEGORYNAME].ToString());
			}
			dataRow = null;
			rowFilter = "Convert(" + fabrics.FIELD_FABRICMANUFACTURERID + ", 'System.Int32') = " + id;
			rowFilter += " and Convert(" + fabrics.FIELD_FABRICISDELETED + ", 'System.Boolean') = false";
			if (CurrentDataView != null)
			{
				CurrentDataView.RowFilter = rowFilter;
			}
			// Selecting, scrolling and the status bar update happen only when the filtered tree
			// still has nodes.
			if (Nodes != null)
			{
				if (Nodes.Count > 0)
				{
					SelectedNode = Nodes[0];
					ScrollToRow(0);
					SetStatusBar();
				}
			}
			categories = null;
			fabrics = null;
		}

		/// <summary>
		/// Items start from defaults and are then narrowed. An empty tree turns off most of them, a
		/// category node turns off details, sorting, options and search, and a fabric node turns
		/// off reset and delete.
		/// </summary>
		public override void EnableMenuItems_Tools()
		{
			EnableMenuItems_Tools_SystemTables();
			bool addItem = true;
			bool resetItems = true;
			bool deleteItem = true;
			bool editItem = true;
			bool detailsItem = true;
			bool sortItems = true;
			bool itemOptions = true;
			bool searchItem = false;
			bool filterItem = true;
			bool favoritesItem = false;
			bool manufacturersItem = false;
			bool fabricsItem = true;
			bool categoryItemsItem = false;
			bool mediaItem = true;
			if (Nodes != null)
			{
				if (Nodes.Count == 0)
				{
					resetItems = false;
					deleteItem = false;
					detailsItem = false;
					sortItems = false;
					itemOptions = false;
					searchItem = false;
					filterItem = false;
					mediaItem = false;
				}
				else
				{
					if (CurrentTreeNode != null)
					{
						if (CurrentTreeNodeType == ITreeViewView.TreeNodeTypes.Category)
						{
							addItem = true;
							resetItems = true;
							deleteItem = true;
							editItem = true;
							detailsItem = false;
							sortItems = false;
							itemOptions = false;
							searchItem = false;
						}
						else
						{
							if (CurrentTreeNodeType == ITreeViewView.TreeNodeTypes.Fabric)
							{
								addItem = true;
								resetItems = false;
								deleteItem = false;
								editItem = true;
								detailsItem = true;
								sortItems = true;
								itemOptions = true;
								searchItem = true;
							}
						}
					}
				}
			}
			// resetItems and deleteItem are each passed twice, filling two of the module's
			// parameters apiece.
			if (currentModule != null)
			{
				// The values go in the order of the module's parameters: add, edit and delete
				// category, add, edit and delete fabric, then view by category and by keyword, which
				// (like editing a category) belong to a category node.
				currentModule.EnableMenuItems_Tools(addItem, resetItems, deleteItem, editItem, detailsItem, sortItems, resetItems, deleteItem, filterItem, favoritesItem, manufacturersItem, fabricsItem, categoryItemsItem, mediaItem);
			}
		}

		/// <summary>
		/// Builds "Are you sure you want to delete" + item text + label + "?". When nothing is
		/// selected, both item text and label keep their starting values, which gives "Are you sure
		/// you want to delete Fabric?".
		/// </summary>
		public override string GetDeleteMessage()
		{
			QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Fabrics fabrics = new QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Fabrics();
			string deleteMessage;
			string departmentText = " and the ";
			string itemText = "";
			string categoryText = " Fabric";
			bool hasCategory = false;
			bool hasCategoryItem = false;
			setCurrentSelectedTreeNodes();
			int treeNodeCount;
			int treeNodeIndex;
			System.Data.DataRow dataRow;
			string tableName;
			if (CurrentSelectedTreeNodes != null)
			{
				treeNodeCount = CurrentSelectedTreeNodes.Length;
				// With more than two nodes, the item text becomes a count such as " these 3", and
				// the label starts as the combined plural.
				if (treeNodeCount > 2)
				{
					itemText = " these " + treeNodeCount;
					categoryText = " Categories and Fabrics";
					for (treeNodeIndex = treeNodeCount - 1; treeNodeIndex >= 0; treeNodeIndex--)
					{
						dataRow = (System.Data.DataRow)CurrentSelectedTreeNodes[treeNodeIndex].Tag;
						if (dataRow != null)
						{
							tableName = dataRow.Table.TableName;
							// The table name minus its last character is searched for in the
							// current label, and the flags are set only when it is absent. A
							// "Fabric" row yields "fabri", which the combined label already
							// contains, so three fabrics read "delete these 3 Categories and
							// Fabrics?".
							if (categoryText.ToLower().IndexOf(tableName.Substring(0, tableName.Length - 1).ToLower()) == -1)
							{
								switch (tableName.ToLower())
								{
									case "category" :
										hasCategory = true;
										break;
									case "fabric" :
										hasCategoryItem = true;
										break;
									default :
										break;
								}
							}
							if (hasCategory)
							{
								if (! hasCategoryItem)
								{
									categoryText = " Categories";
								}
							}
							else
							{
								if (hasCategoryItem)
								{
									categoryText = " Fabrics";
								}
							}
						}
					}
				}
				else
				{
					// With one or two nodes, each node from last to first appends " the " and its
					// trimmed text. Fabrics Silk and Wool, selected in that order, give " the Wool
					// the Silk".
					for (treeNodeIndex = treeNodeCount - 1; treeNodeIndex >= 0; treeNodeIndex--)
					{
						dataRow = null;
						if (CurrentSelectedTreeNodes != null && CurrentSelectedTreeNodes.Length > 0 && CurrentSelectedTreeNodes[treeNodeIndex] != null)
						{
							dataRow = (System.Data.DataRow)CurrentSelectedTreeNodes[treeNodeIndex].Tag;
						}
						if (dataRow != null)
						{
							tableName = dataRow.Table.TableName;
							if (categoryText.ToLower().IndexOf(tableName.Substring(0, tableName.Length - 1).ToLower()) == -1)
							{
								switch (tableName.ToLower())
								{
									// In this branch the category flag is set by the
									// "categoryitem" table name, whereas the branch above tests
									// "category".
									case "categoryitem" :
										hasCategory = true;
										break;
									case "fabric" :
										hasCategoryItem = true;
										break;
									default :
										break;
								}
							}
							if (hasCategory)
							{
								if (! hasCategoryItem)
								{
									// For two nodes, the plural is used only when the label
									// already holds the singular word; a single node always gets
									// the singular.
									if (treeNodeCount > 1)
									{
										if (categoryText.IndexOf("Category") == -1)
										{
											categoryText = " Category";
										}
										else
										{
											categoryText = " Categories";
										}
									}
									else
									{
										categoryText = " Category";
									}
								}
							}
							else
							{
								if (hasCategoryItem)
								{
									if (treeNodeCount > 1)
									{
										if (categoryText.IndexOf("Fabric") == -1)
										{
											categoryText = " Fabric";
										}
										else
										{
											categoryText = " Fabrics";
										}
									}
									else
									{
										categoryText = " Fabric";
									}
								}
							}
						}
						if (CurrentSelectedTreeNodes != null && CurrentSelectedTreeNodes.Length > 0 && CurrentSelectedTreeNodes[treeNodeIndex] != null)
						{
							itemText += " the " + CurrentSelectedTreeNodes[treeNodeIndex].Text.Trim();
						}
					}
					if (!string.IsNullOrEmpty(itemText))
					{
						// If the text starts with " and the ", it is cut so that only its final
						// space remains before the rest, turning " and the Silk" into " Silk".
						if (itemText.StartsWith(departmentText))
						{
							itemText = itemText.Substring(departmentText.Length - 1);
						}
					}
				}
			}
			deleteMessage = "Are you sure you want to delete" + itemText + categoryText + "?";
			fabrics = null;
			return deleteMessage;
		}
	}
}
