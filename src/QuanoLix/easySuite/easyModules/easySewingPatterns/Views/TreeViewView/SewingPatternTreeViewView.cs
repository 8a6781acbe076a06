/*
 * Shows sewing patterns as a tree whose rows come from a sewing-pattern table, with category items
 * loaded as a parent table. Category info, the program directory, chart type and undo/redo entries
 * are handed to a SewingPatternTreeViewController built in the constructor. Load must run
 * InitializeVariables before it builds its row filter, because the filter uses the column-name
 * fields that InitializeVariables assigns. Adds, deletes and filter changes edit dataTable through
 * CurrentDataView, set IsDirty, and push the menu state to the current module through
 * EnableMenuItems_Tools. GetDeleteMessage builds the confirmation text from the same selected
 * nodes that DeleteTreeNode later removes.
 */
#region

using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.TreeViewController;
using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;
using QuanoLix.easySuite.Views.StatusBarView;

#endregion

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Views.TreeViewView {
  public class SewingPatternTreeViewView : ITreeViewView {
    #region Class properties

    private const string MODULENAME = "SewingPatternTreeViewView.cs";

    /// <summary>
    /// Returns an empty string when there is no current node; otherwise it returns the node's text
    /// passed through FormatStringForDisplay.
    /// </summary>
    public string CurrentSewingPatternName {
      get {
        string currentSewingPatternName = "";

        if (CurrentTreeNode != null) {
          var commonFormatFunctions = new CommonFormatFunctions();

          if (CurrentTreeNode != null) {
            currentSewingPatternName = commonFormatFunctions.FormatStringForDisplay(CurrentTreeNode.Text);
          }

          commonFormatFunctions = null;
        }

        return currentSewingPatternName;
      }
    }

    #endregion Class properties

    #region Constructors

    /// <summary>
    /// The controller gets the same table name, status bar and module, and it is built and given
    /// its chart type ID before InitializeTreeViewView and the tooltip are set up.
    /// </summary>
    public SewingPatternTreeViewView(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule)
    {
      InitializeComponent();

      CurrentChartType = ChartTypes.AvailableSewingPatterns;

      suiteStatusBar = suitestatusbar;
      currentModule = currentmodule;

      treeViewController = new SewingPatternTreeViewController(tableName, suitestatusbar, currentmodule);
      treeViewController.SetChartTypeID();

      InitializeTreeViewView();

      InitializeToolTip();
    }

    /// <summary>
    /// Same setup as the constructor above, but it also stores the MDI parent form and passes it to
    /// the controller.
    /// </summary>
    public SewingPatternTreeViewView(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule,
      Form mdiparent)
    {
      InitializeComponent();

      CurrentChartType = ChartTypes.AvailableSewingPatterns;

      suiteStatusBar = suitestatusbar;
      currentModule = currentmodule;
      mdiParent = mdiparent;

      treeViewController = new SewingPatternTreeViewController(tableName, suitestatusbar, currentmodule, mdiParent);
      treeViewController.SetChartTypeID();

      InitializeTreeViewView();

      InitializeToolTip();
    }

    #endregion Constructors

    /// <summary>
    /// Loads the sewing-pattern and category-item tables and then builds a filtered view over the
    /// sewing patterns.
    /// </summary>
    public override void Load()
    {
      InitializeVariables();

      var sewingPatterns = new SewingPatterns();
      dataTable = sewingPatterns.Load();
      dataTable.TableName = sewingPatterns.TABLE_NAME;

      TableName = sewingPatterns.TABLE_NAME;

      var categoryItems = new CategoryItems();
      parentDataTable = categoryItems.Load();
      parentDataTable.TableName = categoryItems.TABLE_NAME;

      sort = "";

      // The parent clause is added only for a nonzero parent. For example, CurrentParentID 7 with
      // both columns present gives "Convert(<parent>, 'System.Int32') = 7 and Convert(<isDeleted>,
      // 'System.Boolean') = false". The deleted clause is appended to whatever rowFilter already
      // holds.
      if (CurrentParentID != 0 && dataTable.Columns.Contains(COLUMNNAME_PARENTID)) {
        rowFilter = "Convert(" + COLUMNNAME_PARENTID + ", 'System.Int32') = " + CurrentParentID;
      }

      if (dataTable.Columns.Contains(COLUMNNAME_ISDELETED)) {
        if (!string.IsNullOrEmpty(rowFilter)) {
          rowFilter += " and ";
        }

        rowFilter += "Convert(" + COLUMNNAME_ISDELETED + ", 'System.Boolean') = false";
      }

      // DataViewRowState.CurrentRows leaves out rows already marked deleted in the table, as well
      // as rows that fail the filter.
      CurrentDataView = new DataView(dataTable, rowFilter, sort, DataViewRowState.CurrentRows);

      // New rows are meant to come only through AddRow, which turns AllowNew on just around its
      // own insert.
      SetAllowNew(false);

      AllowDrop = true;

      Dock = DockStyle.Fill;

      // Without a module, the view keeps whatever context menu it already had.
      if (currentModule != null) {
        ContextMenu = currentModule.ContextMenu;
      }

      // After Reload, the current node, if there is one, is expanded and reselected by its text,
      // and the view scrolls back to the first row.
      Reload();

      TreeNode currentTreeNode = GetCurrentTreeNode();

      if (currentTreeNode != null) {
        currentTreeNode.Expand();
      }

      if (currentTreeNode != null) {
        SetCurrentTreeNode(currentTreeNode.Text);
      }

      ScrollToRow(0);

      categoryItems = null;
      sewingPatterns = null;
    }

    /// <summary>
    /// Maps the generic column-name fields to sewing-pattern fields. ID, ROWID and the pattern ID
    /// share one field, and NAME and DISPLAYNAME share another.
    /// </summary>
    public override void InitializeVariables()
    {
      if(treeViewController != null)  {
        treeViewController.InitializeCategoryInfo();        
      }

      var sewingPatterns = new SewingPatterns();

      COLUMNNAME_SEWINGPATTERNID = sewingPatterns.FIELD_SEWINGPATTERNID;
      // The parent column here is FIELD_SEWINGPATTERNMANUFACTURERID, while
      // CurrentParentIDFieldName below uses FIELD_MANUFACTURERID.
      COLUMNNAME_PARENTID = sewingPatterns.FIELD_SEWINGPATTERNMANUFACTURERID;
      COLUMNNAME_ID = sewingPatterns.FIELD_SEWINGPATTERNID;
      COLUMNNAME_ROWID = sewingPatterns.FIELD_SEWINGPATTERNID;
      COLUMNNAME_NAME = sewingPatterns.FIELD_SEWINGPATTERNNAME;
      COLUMNNAME_DISPLAYNAME = sewingPatterns.FIELD_SEWINGPATTERNNAME;
      COLUMNNAME_DESCRIPTION = sewingPatterns.FIELD_SEWINGPATTERNDESCRIPTION;
      COLUMNNAME_ISDELETED = sewingPatterns.FIELD_SEWINGPATTERNISDELETED;

      if(treeViewController != null) {
        treeViewController.SetProgramDirectory();        
      }
            
      // Enum.Parse throws if CurrentEditionTypeName is null or names no EditionType member.
      CurrentEditionType = (EditionType) Enum.Parse(typeof (EditionType), CurrentEditionTypeName);

      CurrentIDFieldName = sewingPatterns.FIELD_SEWINGPATTERNID;
      CurrentParentIDFieldName = sewingPatterns.FIELD_MANUFACTURERID;
      CurrentGrandparentIDFieldName = "";

      sewingPatterns = null;
    }

    /// <summary>
    /// Undocks the control and places it at x 0, y top. Because Left is 0 once Location is set, a
    /// 800x600 container with top 30 gives a location of (0,30) and a size of 796x570.
    /// </summary>
    public override void resizeTreeViewView(int containerWidth, int containerHeight, int top)
    {
      Dock = DockStyle.None;

      var point = new Point(0, top);

      // Location and Size are assigned only when they differ from the current values.
      if (Location != point) {
        Location = point;
      }

      var size = new Size(containerWidth - 4 - Left, containerHeight - top);

      if (Size != size) {
        Size = size;
      }
    }

    /// <summary>
    /// Inserts a pattern into dataTable. A rowIndex of -1 means "keep it at the end"; any other
    /// index moves the new last row to that position.
    /// </summary>
    public override void AddRow(int rowIndex, int manufacturerid, string name, string url, string description,
      int ratingid)
    {
      var sewingPatterns = new SewingPatterns();

      if (CurrentDataView != null) {
        CurrentDataView.AllowNew = true;

        bool result = sewingPatterns.Add(dataTable, manufacturerid, name, url, description, ratingid);

        if (rowIndex == -1) {
          // Uses the table's row count, not the filtered view's, so the index refers to the
          // table's position of the new row.
          rowIndex = CurrentDataView.Table.Rows.Count - 1;
        }
        else {
          MoveRow(CurrentDataView.Table.Rows.Count - 1, rowIndex);
        }

        CurrentDataView.AllowNew = false;
      }

      // If CurrentDataView is null, nothing is added, but the row selection, the dirty flag and
      // the undo entry still happen with the rowIndex as passed.
      SetCurrentRow(rowIndex);

      IsDirty = true;

      EnableMenuItems();

      // The undo entry stores the same string, undo metadata plus the selected-node data, as both
      // the old and the new values.
      string newValuesForPreviousSelectedTreeNodes = getUndoMetaData() + getUndoDataForSelectedTreeNodes();
      string newValuesForSelectedTreeNodes = newValuesForPreviousSelectedTreeNodes;

      if (treeViewController != null) {
        treeViewController.AddToUndoRedoList(undoRedo_ActionIndex_AddRow, newValuesForPreviousSelectedTreeNodes,
          newValuesForSelectedTreeNodes);
      }

      sewingPatterns = null;
    }

    /// <summary>
    /// Removes every selected node and its backing row, then records one undo entry for the whole
    /// batch.
    /// </summary>
    public override void DeleteTreeNode()
    {
      var sewingPatterns = new SewingPatterns();
      var categoryItems = new CategoryItems();

      // The undo snapshot is taken before the selection is refreshed and before any node is
      // removed, so it describes the nodes as they were.
      string oldValuesForSelectedTreeNodes = getUndoDataForSelectedTreeNodes();
      setCurrentSelectedTreeNodes();

      if (CurrentSelectedTreeNodes != null) {
        int counter = CurrentSelectedTreeNodes.Length;

        // Walks the selection from last to first.
        for (int i = counter - 1; i >= 0; i--) {
          TreeNode currentSelectedTreeNode = CurrentSelectedTreeNodes[i];

          if (Nodes != null) {
            currentSelectedTreeNode.Remove();
          }

          // The node's Tag must be a DataRow or null; a null Tag removes only the node.
          var dataRow = (DataRow) currentSelectedTreeNode.Tag;

          if (dataRow != null) {
            string tableName = dataRow.Table.TableName.ToUpper();

            // The row's own table picks the removal: sewing patterns are removed from dataTable,
            // and category items from parentDataTable. A row from any other table only loses its
            // node.
            switch (tableName) {
              case "SEWINGPATTERN":
                sewingPatterns.Remove(dataTable, Convert.ToInt32(dataRow[sewingPatterns.FIELD_SEWINGPATTERNID].ToString()));

                break;

              case "CATEGORYITEM":
                categoryItems.Remove(parentDataTable, Convert.ToInt32(dataRow[categoryItems.FIELD_CATEGORYITEMID].ToString()));

                break;
            }
          }
        }

        // No undo entry is recorded when the snapshot was empty.
        if (oldValuesForSelectedTreeNodes != "") {
          oldValuesForSelectedTreeNodes = getUndoMetaData() + oldValuesForSelectedTreeNodes;

          string newValuesForSelectedTreeNodes = oldValuesForSelectedTreeNodes;

          if (treeViewController != null) {
            treeViewController.AddToUndoRedoList(undoRedo_ActionIndex_DeleteRow, oldValuesForSelectedTreeNodes,
              newValuesForSelectedTreeNodes);
          }
        }

        IsDirty = true;

        // After deletion the first root node, if any, becomes selected.
        if (Nodes != null) {
          if (Nodes.Count > 0) {
            SelectedNode = Nodes[0];
          }
        }

        EnableMenuItems();
      }
    }

    /// <summary>
    /// Shows the current pattern name, or an empty string, in the status bar's child panel.
    /// </summary>
    public override void SetStatusBar()
    {
      string currentSewingPatternName = CurrentSewingPatternName;

      if (suiteStatusBar != null) {
        suiteStatusBar.UpdateCurrentChildPanel(currentSewingPatternName);
      }
    }

    /// <summary>
    /// Filters the patterns to one parent id and looks up that parent's display name in
    /// parentDataTable.
    /// </summary>
    public override void ApplyFilter(int id)
    {
      var categories = new Categories();
      var sewingPatterns = new SewingPatterns();

      CurrentParentID = id;

      DataRow dataRow = categories.Find(parentDataTable, CurrentParentID);

      // If the id is not found, CurrentParentDisplayName keeps its previous value.
      if (dataRow != null) {
        CurrentParentDisplayName = commonFormatFunctions.FormatStringForDisplay(dataRow[categories.FIELD_CATEGORYNAME].ToString());
      }

      dataRow = null;

      // Replaces rowFilter entirely, unlike Load, and always adds the deleted clause. For example,
      // id 12 gives "Convert(<manufacturerId>, 'System.Int32') = 12 and Convert(<isDeleted>,
      // 'System.Boolean') = false".
      rowFilter = "Convert(" + sewingPatterns.FIELD_SEWINGPATTERNMANUFACTURERID + ", 'System.Int32') = " + id;
      rowFilter += " and Convert(" + sewingPatterns.FIELD_SEWINGPATTERNISDELETED + ", 'System.Boolean') = false";

      if (CurrentDataView != null) {
        CurrentDataView.RowFilter = rowFilter;
      }

      // The first node is selected, and the view scrolled and the status bar updated, only when
      // the filtered tree has nodes.
      if (Nodes != null) {
        if (Nodes.Count > 0) {
          SelectedNode = Nodes[0];

          ScrollToRow(0);

          SetStatusBar();
        }
      }

      categories = null;
      sewingPatterns = null;
    }

    /// <summary>
    /// Works out 14 enable flags and passes them to the module positionally, so their order in the
    /// call must match the module's parameters.
    /// </summary>
    public override void EnableMenuItems_Tools()
    {
      EnableMenuItems_Tools_SystemTables();

      bool menuItem_ToolsAdd_Enabled_value = true;
      bool menuItem_ToolsAdd_Category_Enabled_value = true;
      bool menuItem_ToolsAdd_SewingPattern_Enabled_value = true;

      bool menuItem_ToolsDelete_Enabled_value = true;
      bool toolStripButton_ToolDelete_Enabled_value = true;

      bool menuItem_ToolsGoToURL_Enabled_value = true;
      bool toolStripButton_ToolGoToURL_Enabled_value = true;

      // The Save, Check Integrity and Refresh From Web menu items stay disabled here in every
      // case, while the Check Integrity toolbar button stays enabled.
      bool menuItem_ToolsCheckIntegrity_Enabled_value = false;
      bool toolStripButton_ToolCheckIntegrity_Enabled_value = true;

      bool menuItem_ToolsRandFWordSearcher_Enabled_value = false;

      bool toolStripButton_ToolSave_Enabled_value = true;
      bool menuItem_ToolsSave_Enabled_value = false;

      bool menuItem_ToolsRefreshFromWeb_Enabled_value = false;

      bool menuItem_ToolsPrint_Enabled_value = true;

      // If Nodes is null, all defaults stay as set above. An empty tree disables adding, deleting,
      // URL, save-button and print items.
      if (Nodes != null) {
        if (Nodes.Count == 0) {
          menuItem_ToolsAdd_Category_Enabled_value = false;
          menuItem_ToolsAdd_SewingPattern_Enabled_value = false;
          menuItem_ToolsDelete_Enabled_value = false;
          menuItem_ToolsGoToURL_Enabled_value = false;
          toolStripButton_ToolDelete_Enabled_value = false;
          toolStripButton_ToolGoToURL_Enabled_value = false;
          menuItem_ToolsRandFWordSearcher_Enabled_value = false;
          toolStripButton_ToolSave_Enabled_value = false;
          menuItem_ToolsPrint_Enabled_value = false;
        }
        else {
          // A category node allows every Add item but disables the URL items and the delete
          // button. A pattern node disables adding categories or patterns and enables the URL,
          // delete and word-searcher items. Any other node type keeps the defaults.
          if (CurrentTreeNode != null) {
            if (CurrentTreeNodeType == TreeNodeTypes.Category) {
              menuItem_ToolsAdd_Enabled_value = true;
              menuItem_ToolsAdd_Category_Enabled_value = true;
              menuItem_ToolsAdd_SewingPattern_Enabled_value = true;
              menuItem_ToolsDelete_Enabled_value = true;
              menuItem_ToolsGoToURL_Enabled_value = false;
              toolStripButton_ToolDelete_Enabled_value = false;
              toolStripButton_ToolGoToURL_Enabled_value = false;
              menuItem_ToolsRandFWordSearcher_Enabled_value = false;
            }
            else {
              if (CurrentTreeNodeType == TreeNodeTypes.SewingPattern) {
                menuItem_ToolsAdd_Enabled_value = true;
                menuItem_ToolsAdd_Category_Enabled_value = false;
                menuItem_ToolsAdd_SewingPattern_Enabled_value = false;
                menuItem_ToolsDelete_Enabled_value = true;
                menuItem_ToolsGoToURL_Enabled_value = true;
                toolStripButton_ToolDelete_Enabled_value = true;
                toolStripButton_ToolGoToURL_Enabled_value = true;
                menuItem_ToolsRandFWordSearcher_Enabled_value = true;
              }
            }
          }
        }
      }

      if (currentModule != null) {
        currentModule.EnableMenuItems_Tools(menuItem_ToolsAdd_Enabled_value, menuItem_ToolsAdd_Category_Enabled_value,
          menuItem_ToolsAdd_SewingPattern_Enabled_value, menuItem_ToolsDelete_Enabled_value,
          menuItem_ToolsGoToURL_Enabled_value, toolStripButton_ToolDelete_Enabled_value,
          toolStripButton_ToolGoToURL_Enabled_value, menuItem_ToolsRandFWordSearcher_Enabled_value,
          toolStripButton_ToolSave_Enabled_value, menuItem_ToolsSave_Enabled_value, menuItem_ToolsCheckIntegrity_Enabled_value,
          toolStripButton_ToolCheckIntegrity_Enabled_value, menuItem_ToolsRefreshFromWeb_Enabled_value,
          menuItem_ToolsPrint_Enabled_value);
      }
    }

    /// <summary>
    /// Builds "Are you sure you want to delete" + THE + noun + "?", where THE names the selected
    /// nodes and the noun says what kind they are. With no selection the result is "Are you sure
    /// you want to delete SewingPattern?".
    /// </summary>
    public override string GetDeleteMessage()
    {
      var sewingPatterns = new SewingPatterns();

      string message;
      string AND = " and the ";
      string THE = "";
      string in_what_path_do_you_want_to_save_added_sewing_pattern_text = " SewingPattern";

      bool foundHasChildCategory = false;
      bool foundHasChildSewingPattern = false;

      setCurrentSelectedTreeNodes();

      if (CurrentSelectedTreeNodes != null) {
        int counter = CurrentSelectedTreeNodes.Length;

        // With more than two selected nodes, names are not listed. For example, three nodes start
        // as "these 3 Categories and SewingPatterns".
        if (counter > 2) {
          THE = " these " + counter;
          in_what_path_do_you_want_to_save_added_sewing_pattern_text = " Categories and SewingPatterns";

          for (int i = counter - 1; i >= 0; i--) {
            var dataRow = (DataRow) CurrentSelectedTreeNodes[i].Tag;

            if (dataRow != null) {
              string tableName = dataRow.Table.TableName;

              // A kind's flag is set only when the current noun text does not already contain the
              // row's table name minus its last letter, compared in lowercase.
              if (in_what_path_do_you_want_to_save_added_sewing_pattern_text.ToLower().IndexOf(
                tableName.Substring(0, tableName.Length - 1).ToLower()) == -1) {
                switch (tableName.ToLower()) {
                  case "categoryitem":
                    foundHasChildCategory = true;

                    break;

                  case "sewingpattern":
                    foundHasChildSewingPattern = true;

                    break;
                }
              }

              // Once only one kind has been flagged, the noun narrows to that kind's plural.
              if (foundHasChildCategory) {
                if (!foundHasChildSewingPattern) {
                  in_what_path_do_you_want_to_save_added_sewing_pattern_text = " Categories";
                }
              }
              else {
                if (foundHasChildSewingPattern) {
                  in_what_path_do_you_want_to_save_added_sewing_pattern_text = " SewingPatterns";
                }
              }
            }
          }
        }
        else {
          // With one or two nodes, each node's trimmed text is appended to THE as " and the
          // <text>", from the last node to the first.
          for (int i = counter - 1; i >= 0; i--) {
            DataRow dataRow = null;

            if (CurrentSelectedTreeNodes != null && CurrentSelectedTreeNodes.Length > 0 && CurrentSelectedTreeNodes[i] != null) {
              dataRow = (DataRow) CurrentSelectedTreeNodes[i].Tag;
            }

            if (dataRow != null) {
              string tableName = dataRow.Table.TableName;

              if (in_what_path_do_you_want_to_save_added_sewing_pattern_text.ToLower().IndexOf(
                tableName.Substring(0, tableName.Length - 1).ToLower()) == -1) {
                switch (tableName.ToLower()) {
                  case "categoryitem":
                    foundHasChildCategory = true;

                    break;

                  case "sewingpattern":
                    foundHasChildSewingPattern = true;

                    break;
                }
              }

              // When more than one node is selected, a kind's noun is pluralised if the current
              // noun already mentions that kind; otherwise it is set to the singular.
              if (foundHasChildCategory) {
                if (!foundHasChildSewingPattern) {
                  if (counter > 1) {
                    if (in_what_path_do_you_want_to_save_added_sewing_pattern_text.IndexOf("Category") == -1) {
                      in_what_path_do_you_want_to_save_added_sewing_pattern_text = " Category";
                    }
                    else {
                      in_what_path_do_you_want_to_save_added_sewing_pattern_text = " Categories";
                    }
                  }
                  else {
                    in_what_path_do_you_want_to_save_added_sewing_pattern_text = " Category";
                  }
                }
              }
              else {
                if (foundHasChildSewingPattern) {
                  if (counter > 1) {
                    if (in_what_path_do_you_want_to_save_added_sewing_pattern_text.IndexOf("SewingPattern") == -1) {
                      in_what_path_do_you_want_to_save_added_sewing_pattern_text = " SewingPattern";
                    }
                    else {
                      in_what_path_do_you_want_to_save_added_sewing_pattern_text = " SewingPatterns";
                    }
                  }
                  else {
                    in_what_path_do_you_want_to_save_added_sewing_pattern_text = " SewingPattern";
                  }
                }
              }
            }

            THE += AND + CurrentSelectedTreeNodes[i].Text.Trim();
          }

          // Cutting AND.Length minus 5, that is 9 minus 5 = 4 characters, turns the leading " and
          // the B and the A" into " the B and the A". A single pattern "Dress" gives "Are you sure
          // you want to delete the Dress SewingPattern?".
          if (THE != "") {
            if (THE.StartsWith(AND + "")) {
              THE = THE.Substring((AND.Length - " the ".Length));
            }
          }
        }
      }

      message = "Are you sure you want to delete" + THE + in_what_path_do_you_want_to_save_added_sewing_pattern_text + "?";

      sewingPatterns = null;

      return message;
    }
  }
}
