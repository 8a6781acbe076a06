/*
 * Applies, translates and stores sort settings for a chart's data grid. SetSort turns
 * comma-separated sort text into a DataView sort expression limited to columns the grid's table
 * has, applies it, then writes the raw text into the info panel's data row or parent table and
 * flags the chart dirty. GetColumnMappingName scans the grid's column-definition table to turn a
 * column name into its mapping name. SaveSelections copies three chosen columns and their
 * directions into the module's preferences and saves them. The first two methods act only through
 * currentChart and the third only through currentModule, so what runs depends on which constructor
 * or field assignment supplied them.
 */
#region

using System;
using System.Text.RegularExpressions;
using QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyThreads.Views.InfoPanelView;
#endregion

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.SortController
{
    public class SortFormController
    {
        #region - Class Declarations -

        private const string MODULENAME = "SortFormController.cs";

        #endregion

        #region - Constructor/Destructor - 

        /// <summary>
        /// Both references stay null here, so SetSort does nothing, GetColumnMappingName returns an
        /// empty string and SaveSelections does nothing until the public fields are assigned.
        /// </summary>
        public SortFormController()
        {
        }

        public SortFormController(easyModule currentmodule)
        {
            this.currentModule = currentmodule;
        }

        public SortFormController(IChartView currentchart)
        {
            this.currentChart = currentchart;
        }
        public SortFormController(IChartView currentchart, easyModule currentmodule)
        {
            this.currentChart = currentchart;
            this.currentModule = currentmodule;
        }

        #endregion


        /// <summary>
        /// Applies the sort to the grid and stores the unfiltered text in the info panel;
        /// sortString must not be null once the grid has a data view, because it is split without a
        /// check.
        /// </summary>
        public void SetSort(string sortString)
        {
            if (currentChart != null)
            {
                if (currentChart.currentDatagridView != null)
                {
                    if (currentChart.currentDatagridView.CurrentDataView != null)
                    {
                        string[] SortStringList = sortString.Split(",".ToCharArray());

                        string sortDatagrid = "";
                        foreach (string SortString in SortStringList)
                        {
                            // Despite the names, sortOrder is the space between column and
                            // direction, and columnName is the direction keyword, defaulting to
                            // ASC when an entry has no DESC.
                            string sortOrder = " ";
                            string columnName="ASC";
                            if (SortString.Contains("DESC"))
                            {
                                columnName="DESC";
                            }

                            // Removing the direction word leaves the column, for example " Age
                            // DESC" gives "Age" and " Name" gives "Name".
                            string displayColumn = SortString.Replace(columnName, "").Trim();
                            // Entries naming a column the table lacks are dropped, so "Name DESC,
                            // Age, Foo" with no Foo column becomes "Name DESC,Age ASC".
                            if (currentChart.currentDatagridView.CurrentDataView.Table.Columns.Contains(displayColumn))
                            {
                                sortDatagrid += displayColumn + sortOrder + columnName + ",";
                            }
                        }

                        // Removes the trailing comma left by the loop; if no entry matched, the
                        // string stays empty.
                        if (sortDatagrid.Length > 0)
                        {
                            sortDatagrid = sortDatagrid.Substring(0, sortDatagrid.Length - 1);
                        }

                        // An empty expression clears any sort on the view.
                        currentChart.currentDatagridView.CurrentDataView.Sort = sortDatagrid;
                    }
                }
                if (currentChart.currentInfoPanelView != null)
                {
                    // A missing row is created first so the sort text can be stored on this same
                    // call.
                    if (currentChart.currentInfoPanelView.currentDataRow == null)
                    {
                        currentChart.currentInfoPanelView.InitializeCurrentDataRow();
                    }

                    if (currentChart.currentInfoPanelView.currentDataRow != null)
                    {
                        if (currentChart.currentInfoPanelView.currentDataRow.Table != null)
                        {
                            if (currentChart.currentInfoPanelView.currentDataRow.Table.Columns.Contains(currentChart.currentInfoPanelView.COLUMNNAME_SORT))
                            {
                                // Stores the original sortString, including any entries dropped
                                // from the grid expression above.
                                currentChart.currentInfoPanelView.currentDataRow[currentChart.currentInfoPanelView.COLUMNNAME_SORT] = sortString;
                                currentChart.IsDirty = true;
                            }
                            else
                            {
                                // When the row's table has no sort column, the text goes into the
                                // first row of the parent table instead, if that table has the
                                // column.
                                if (currentChart.currentInfoPanelView.parentDataTable != null)
                                {
                                    if (currentChart.currentInfoPanelView.parentDataTable.Columns.Contains(currentChart.currentInfoPanelView.COLUMNNAME_SORT))
                                    {
                                        currentChart.currentInfoPanelView.parentDataTable.Rows[0][currentChart.currentInfoPanelView.COLUMNNAME_SORT] = sortString;
                                        currentChart.IsDirty = true;
                                    }
                                }
                            }
                        }
                    }
                }

                // Runs whenever a chart is set, even if neither the grid nor the info panel was
                // changed.
                currentChart.SetAllDirtyFlag(true);
            }
        }

        /// <summary>
        /// Returns the mapping name of the first matching row in the grid's column-definition
        /// table, or an empty string when columnName is empty, a needed object is null or no row
        /// matches.
        /// </summary>
        public string GetColumnMappingName(string columnName)
        {
            string replaceMatchColumnName = "Match ";
            string columnMappingName = "";

            Columns systemUserCol = new Columns();

            if (columnName != "")
            {
                if (currentChart != null)
                {
                    if (currentChart.currentDatagridView != null)
                    {
                        if (currentChart.currentDatagridView.columnsDataTable != null)
                        {
                            for (int i = 0; i < currentChart.currentDatagridView.columnsDataTable.Rows.Count; i++)
                            {
                                // A name such as "Match City" is looked up as "City", and that row
                                // counts only if its mapping name starts with MATCH; other names
                                // need an exact, case-sensitive match on the column name.
                                if (columnName.StartsWith(replaceMatchColumnName))
                                {
                                    string mapColumnName = columnName.Replace(replaceMatchColumnName, "");
                                    if (currentChart.currentDatagridView.columnsDataTable.Rows[i][systemUserCol.FIELD_COLUMNNAME].ToString() == mapColumnName)
                                    {
                                        if (currentChart.currentDatagridView.columnsDataTable.Rows[i][systemUserCol.FIELD_COLUMNMAPPINGNAME].ToString().StartsWith("MATCH"))
                                        {
                                            columnMappingName = currentChart.currentDatagridView.columnsDataTable.Rows[i][systemUserCol.FIELD_COLUMNMAPPINGNAME].ToString();
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    if (currentChart.currentDatagridView.columnsDataTable.Rows[i][systemUserCol.FIELD_COLUMNNAME].ToString() == columnName)
                                    {
                                        columnMappingName = currentChart.currentDatagridView.columnsDataTable.Rows[i][systemUserCol.FIELD_COLUMNMAPPINGNAME].ToString();
                                        break;
                                    }
                                }
                            }
                        }
                    }

                }
            }

            return columnMappingName;
        }

        /// <summary>
        /// Overwrites all three stored sort columns and directions, even with empty names, then
        /// persists them; nothing happens if the module or its preferences are null.
        /// </summary>
        public void SaveSelections(string firstColumnName, bool isFirstColumnAscending, string secondColumnName, bool isSecondColumnAscending, string thirdColumnName, bool isThirdColumnAscending)
        {
            if (currentModule != null)
            {
                if (currentModule.modulePreference != null)
                {
                    currentModule.modulePreference.LastSortOrderColumnName_1 = firstColumnName;
                    currentModule.modulePreference.LastSortOrderColumnName_2 = secondColumnName;
                    currentModule.modulePreference.LastSortOrderColumnName_3 = thirdColumnName;

                    // Each flag becomes the ASC or DESC keyword, the same words SetSort reads in
                    // its sort text.
                    if (isFirstColumnAscending)
                    {
                        currentModule.modulePreference.LastSortOrderDirection_1 = "ASC";
                    }
                    else
                    {
                        currentModule.modulePreference.LastSortOrderDirection_1 = "DESC";
                    }

                    if (isSecondColumnAscending)
                    {
                        currentModule.modulePreference.LastSortOrderDirection_2 = "ASC";
                    }
                    else
                    {
                        currentModule.modulePreference.LastSortOrderDirection_2 = "DESC";
                    }

                    if (isThirdColumnAscending)
                    {
                        currentModule.modulePreference.LastSortOrderDirection_3 = "ASC";
                    }
                    else
                    {
                        currentModule.modulePreference.LastSortOrderDirection_3 = "DESC";
                    }

                    currentModule.modulePreference.Save();
                }
            }
        }

        /// <summary>
        /// Grid, column definitions and info panel are all reached through this reference; it stays
        /// null unless a constructor taking a chart sets it or a caller assigns it.
        /// </summary>
        public QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView currentChart;
        public easyModule currentModule;
        public ErrorLogger errorLogger = new ErrorLogger();



    }
}
