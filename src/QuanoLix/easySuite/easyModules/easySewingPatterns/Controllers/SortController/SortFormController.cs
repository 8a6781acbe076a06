/*
 * Applies a sort expression to a chart's grid and records it in the chart's info-panel data, looks
 * up the mapping name stored for a grid column, and saves three chosen sort columns with their
 * directions into module preferences. The constructors fill the two public references that every
 * method reads. SetSort and GetColumnMappingName work only through currentChart and do nothing, or
 * return an empty string, when it is null, as it is after the single-argument constructor.
 * SaveSelections uses only currentModule.
 */
namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.SortController
{
    using System;
    using System.Windows.Forms;

    using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.ChartView;
    using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.DatagridView;
    using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.InfoPanelView;
    using QuanoLix.easySuite.Controllers.Logger;
    using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;

    public class SortFormController
    {
        const string MODULENAME = "SortFormController.cs";

        public IChartView currentChart = null;
        public easyModule currentModule = null;
        public ErrorLogger errorLogger = new ErrorLogger();

        /// <summary>
        /// Leaves currentChart null, so with this constructor only SaveSelections has any effect.
        /// </summary>
        public SortFormController(easyModule currentmodule)
        {
            this.currentModule = currentmodule;
        }

        public SortFormController(IChartView currentchart, easyModule currentmodule)
        {
            this.currentChart = currentchart;
            this.currentModule = currentmodule;
        }

        /// <summary>
        /// Sort the current chart by the passed sort string.
        /// </summary>
        public void SetSort(string sortString)
        {
            // Each nested null check skips only its own part, so a chart without a grid still gets
            // its info-panel row updated and its dirty flags set.
            if (this.currentChart != null)
            {
                if (this.currentChart.currentGrid != null)
                {
                    if (this.currentChart.currentGrid.CurrentDataView != null)
                    {
                        // Assigning Sort reorders the rows the grid's view exposes; the string is
                        // passed through unchecked.
                        this.currentChart.currentGrid.CurrentDataView.Sort = sortString;
                    }
                }

                if (this.currentChart.currentInfoPanelView != null)
                {
                    // A missing row is initialized first, and the check below is still needed
                    // because initialization may leave the row null.
                    if (this.currentChart.currentInfoPanelView.currentDataRow == null)
                    {
                        this.currentChart.currentInfoPanelView.InitializeCurrentDataRow();
                    }

                    if (this.currentChart.currentInfoPanelView.currentDataRow != null)
                    {
                        if (this.currentChart.currentInfoPanelView.currentDataRow.Table != null)
                        {
                            // The sort is stored in the current row when its table has the sort
                            // column; otherwise it goes to the parent table, if that table has the
                            // column.
                            if (this.currentChart.currentInfoPanelView.currentDataRow.Table.Columns.Contains(this.currentChart.currentInfoPanelView.COLUMNNAME_SORT))
                            {
                                this.currentChart.currentInfoPanelView.currentDataRow[this.currentChart.currentInfoPanelView.COLUMNNAME_SORT] = sortString;
                                this.currentChart.IsDirty = true;
                            }
                            else
                            {
                                if (this.currentChart.currentInfoPanelView.parentDataTable != null)
                                {
                                    if (this.currentChart.currentInfoPanelView.parentDataTable.Columns.Contains(this.currentChart.currentInfoPanelView.COLUMNNAME_SORT))
                                    {
                                        // Writes to the first row only, so the parent table must
                                        // hold at least one row when this branch runs.
                                        this.currentChart.currentInfoPanelView.parentDataTable.Rows[0][this.currentChart.currentInfoPanelView.COLUMNNAME_SORT] = sortString;
                                        this.currentChart.IsDirty = true;
                                    }
                                }
                            }
                        }
                    }
                }

                // Runs whenever a chart exists, so every dirty flag is set even when no sort
                // column was found to store the string.
                this.currentChart.setAllDirtyFlag(true);
            }
        }

        /// <summary>
        /// Returns the mapping name of the first matching row in the grid's columns table, or an
        /// empty string when the name is empty, the chart, grid or table is missing, or no row
        /// matches.
        /// </summary>
        public string GetColumnMappingName(string columnName)
        {
            string prefix = "Match ";
            string mappedName = "";
            SystemUserDAO.Columns dbColumn = new SystemUserDAO.Columns();

            if (columnName != "")
            {
                if (this.currentChart != null)
                {
                    if (this.currentChart.currentGrid != null)
                    {
                        if (this.currentChart.currentGrid.columnsDataTable != null)
                        {
                            for (int row = 0; row < this.currentChart.currentGrid.columnsDataTable.Rows.Count; row++)
                            {
                                // The prefix test is case-sensitive. Replace removes every
                                // occurrence of the prefix, not only the leading one: "Match Size"
                                // becomes "Size". That row is accepted only if its mapping name
                                // starts with uppercase "MATCH".
                                if (columnName.StartsWith(prefix))
                                {
                                    string modColumnName = columnName.Replace(prefix, "");
                                    if (this.currentChart.currentGrid.columnsDataTable.Rows[row][dbColumn.FIELD_COLUMNNAME].ToString() == modColumnName)
                                    {
                                        if (this.currentChart.currentGrid.columnsDataTable.Rows[row][dbColumn.FIELD_COLUMNMAPPINGNAME].ToString().StartsWith("MATCH"))
                                        {
                                            mappedName = this.currentChart.currentGrid.columnsDataTable.Rows[row][dbColumn.FIELD_COLUMNMAPPINGNAME].ToString();
                                            // Stops at the first accepted row. A row whose name
                                            // matches but whose mapping lacks "MATCH" is skipped,
                                            // and the search goes on.
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    // Without the prefix, the first row whose column name equals
                                    // the input exactly, case included, gives the result, whatever
                                    // its mapping name is.
                                    if (this.currentChart.currentGrid.columnsDataTable.Rows[row][dbColumn.FIELD_COLUMNNAME].ToString() == columnName)
                                    {
                                        mappedName = this.currentChart.currentGrid.columnsDataTable.Rows[row][dbColumn.FIELD_COLUMNMAPPINGNAME].ToString();
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return mappedName;
        }

        /// <summary>
        /// Stores the three column names unchanged, even when empty, and turns each flag into "ASC"
        /// when true or "DESC" when false. It does nothing when the module or its preference object
        /// is null.
        /// </summary>
        public void SaveSelections(string firstColumnName, bool isFirstColumnAscending, string secondColumnName, bool isSecondColumnAscending, string thirdColumnName, bool isThirdColumnAscending)
        {
            if (this.currentModule != null)
            {
                if (this.currentModule.modulePreference != null)
                {
                    this.currentModule.modulePreference.LastSortOrderColumnName_1 = firstColumnName;
                    this.currentModule.modulePreference.LastSortOrderColumnName_2 = secondColumnName;
                    this.currentModule.modulePreference.LastSortOrderColumnName_3 = thirdColumnName;
                    if (isFirstColumnAscending)
                    {
                        this.currentModule.modulePreference.LastSortOrderDirection_1 = "ASC";
                    }
                    else
                    {
                        this.currentModule.modulePreference.LastSortOrderDirection_1 = "DESC";
                    }
                    if (isSecondColumnAscending)
                    {
                        this.currentModule.modulePreference.LastSortOrderDirection_2 = "ASC";
                    }
                    else
                    {
                        this.currentModule.modulePreference.LastSortOrderDirection_2 = "DESC";
                    }
                    if (isThirdColumnAscending)
                    {
                        this.currentModule.modulePreference.LastSortOrderDirection_3 = "ASC";
                    }
                    else
                    {
                        this.currentModule.modulePreference.LastSortOrderDirection_3 = "DESC";
                    }

                    // Save is called once, after all six values are set, so the stored preferences
                    // hold a complete set of columns and directions.
                    this.currentModule.modulePreference.Save();
                }
            }
        }
    
    }
}
