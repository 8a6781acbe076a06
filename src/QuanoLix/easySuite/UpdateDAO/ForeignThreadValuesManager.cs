/*
 * Attaches lookup data to a caller's DataTable and fills thread-related columns of single rows.
 * The SetThreadForeignValues overloads put thread, brand and colour family tables into the
 * caller's DataSet. They join those tables to the caller's ID columns with DataRelations and turn
 * the display columns into Parent(...) expression columns, so the names follow whatever IDs the
 * rows hold. When isMatch is true, a second set of relations drives the MATCH-prefixed columns.
 * SetThreadDataRow instead copies the current thread values into one row by value.
 */
using System;
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.UpdateDAO
{
    /// <summary>
    /// Summary description for ForeignThreadValuesManager.
    /// </summary>
    public class ForeignThreadValuesManager
    {
        /// <summary>
        /// Column names in the caller's table; MATCH plus one of these names gives the matching
        /// column, e.g. MATCH + THREADNAME gives MATCHTHREADNAME.
        /// </summary>
        public readonly string FIELD_CHANGECODE = "CHANGECODE";
        public string FIELD_BRANDID = "BRANDID";
        public readonly string FIELD_BRANDNAME = "BRANDDISPLAYNAME";
        public readonly string FIELD_THREADSWATCH = "THREADSWATCH";
        public readonly string FIELD_THREADCOLOR = "THREADCOLOR";
        public readonly string FIELD_THREADNAME = "THREADNAME";
        public readonly string FIELD_THREADCOLORFAMILYID = "COLORFAMILYID";
        public readonly string FIELD_THREADCOLORFAMILYNAME = "COLORFAMILYDISPLAYNAME";
        public readonly string FIELD_ISININVENTORY = "ISININVENTORY";
        public readonly string FIELD_INVENTORYAMOUNT = "INVENTORYAMOUNT";
        public readonly string FIELD_INVENTORYLOCATION = "INVENTORYLOCATION";
        public readonly string FIELD_INVENTORYNOTES = "INVENTORYNOTES";
        /// <summary>
        /// Wraps every ID in getBrandIDList, so a search for ,5, cannot hit part of a longer ID
        /// such as 15 or 51.
        /// </summary>
        private string delimiter = ",";
        /// <summary>
        /// Summary description for ForeignThreadValuesManager.
        /// </summary>
        public ForeignThreadValuesManager()
        {


        }

        /// <summary>
        /// Delegates with empty match column names; the same table reference is changed in place
        /// and returned.
        /// </summary>
        public DataTable SetThreadForeignValues(DataTable dataTable, string brandIDFieldName, string threadIDFieldName, bool isMatch)
        {
            dataTable = SetThreadForeignValues(dataTable, brandIDFieldName, "", threadIDFieldName, "", isMatch);
            return dataTable;
        }

        /// <summary>
        /// Works only when the table is in a DataSet, because DataRelation and Parent() expressions
        /// link tables of one DataSet; a table with no DataSet is returned untouched. Each relation
        /// name is built from table and field names, and Relations.Add throws when a name is
        /// already taken, so this can run once per DataSet. Relations use createConstraints false,
        /// so no key constraints are added and child IDs with no parent row are allowed; their
        /// expression columns then read as null.
        /// </summary>
        public DataTable SetThreadForeignValues(DataTable dataTable, string brandIDFieldName, string matchBrandIDFieldName, string threadIDFieldName, string matchThreadIDFieldName, bool isMatch)
        {
            if (dataTable != null)
            {
                if (dataTable.DataSet != null)
                {
                    Threads loTHREADs = new Threads();
                    DataRelation dataRelation;
                    DataTable tmpThreadsDataTable;
                    // The thread table is loaded and copied in only when the DataSet has no table
                    // named THREAD, so a table the caller already put there is reused; the lookup
                    // below finds the added copy only if its table name is THREAD.
                    if (dataTable.DataSet.Tables.Contains("THREAD") == false)
                    {
                        tmpThreadsDataTable = loTHREADs.LoadWithoutForeignValues();
                        if (tmpThreadsDataTable != null)
                        {
                            // Copy gives a table that belongs to no DataSet, so Add does not fail
                            // whichever set the loaded table is in.
                            dataTable.DataSet.Tables.Add(tmpThreadsDataTable.Copy());
                        }
                    }
                    DataTable threadsDataTable = dataTable.DataSet.Tables["THREAD"];
                    string threads_thread_relationname = loTHREADs.TABLE_NAME + "_" + loTHREADs.FIELD_THREADID + "_" + "DataRelation";
                    // The thread table is the parent and the caller's thread ID column is the
                    // child; the Parent(...) expressions below refer to this relation by its name.
                    dataRelation = new DataRelation(threads_thread_relationname, threadsDataTable.Columns[loTHREADs.FIELD_THREADID], dataTable.Columns[threadIDFieldName], false);
                    dataTable.DataSet.Relations.Add(dataRelation);

                    Brands loBrands = new Brands();
                    DataTable tmpBrandsDataTable;
                    // Same load-if-missing step for brands; here both the check and the lookup use
                    // loBrands.TABLE_NAME.
                    if (dataTable.DataSet.Tables.Contains(loBrands.TABLE_NAME) == false)
                    {
                        tmpBrandsDataTable = loBrands.Load();
                        if (tmpBrandsDataTable != null)
                        {
                            dataTable.DataSet.Tables.Add(tmpBrandsDataTable.Copy());
                        }
                    }
                    DataTable brandsDataTable = dataTable.DataSet.Tables[loBrands.TABLE_NAME];
                    string brands_thread_relationname = loBrands.TABLE_NAME + "_" + loTHREADs.FIELD_THREADBRANDID + "_" + "DataRelation";
                    dataRelation = new DataRelation(brands_thread_relationname, brandsDataTable.Columns[loBrands.FIELD_BRANDID], dataTable.Columns[brandIDFieldName], false);
                    dataTable.DataSet.Relations.Add(dataRelation);

                    CategoryItems loCategoryItems = new CategoryItems();
                    DataTable tmpCategoryItemsDataTable; 
                    if (dataTable.DataSet.Tables.Contains(loCategoryItems.TABLE_NAME) == false)
                    {
                        tmpCategoryItemsDataTable = loCategoryItems.Load();
                        if (tmpCategoryItemsDataTable != null)
                        {
                            dataTable.DataSet.Tables.Add(tmpCategoryItemsDataTable.Copy());
                        }
                    }
                    DataTable categoryitemsDataTable = dataTable.DataSet.Tables[loCategoryItems.TABLE_NAME];
                    string categoryitems_thread_relationname = loCategoryItems.TABLE_NAME + "_" + loCategoryItems.FIELD_CATEGORYITEMID + "_" + "DataRelation";
                    // Category items are joined on the caller's own colour family ID column, so
                    // the colour family name resolves through that column and not through the
                    // thread row.
                    dataRelation = new DataRelation(categoryitems_thread_relationname, categoryitemsDataTable.Columns[loCategoryItems.FIELD_CATEGORYITEMID], dataTable.Columns[loTHREADs.FIELD_THREADCOLORFAMILYID], false);
                    dataTable.DataSet.Relations.Add(dataRelation);

                    //// For THREAD
                    dataTable.Columns[FIELD_BRANDNAME].Expression = "Parent(" + brands_thread_relationname + ")." + loBrands.FIELD_BRANDDISPLAYNAME;
                    // Setting Expression makes each column computed and read-only, with its value
                    // read from the parent row on every access, so changing an ID in a row changes
                    // these names too. Each column named here must exist: a missing name gives a
                    // null column, and the assignment throws.
                    dataTable.Columns[FIELD_THREADSWATCH].Expression = "Parent(" + threads_thread_relationname + ")." + loTHREADs.FIELD_THREADSWATCH;
                    dataTable.Columns[FIELD_THREADCOLOR].Expression = "Parent(" + threads_thread_relationname + ")." + loTHREADs.FIELD_THREADCOLOR;
                    dataTable.Columns[FIELD_THREADNAME].Expression = "Parent(" + threads_thread_relationname + ")." + loTHREADs.FIELD_THREADNAME;
                    dataTable.Columns[FIELD_THREADCOLORFAMILYID].Expression = "Parent(" + threads_thread_relationname + ")." + loTHREADs.FIELD_THREADCOLORFAMILYID;
                    dataTable.Columns[FIELD_THREADCOLORFAMILYNAME].Expression = "Parent(" + categoryitems_thread_relationname + ")." + loCategoryItems.FIELD_CATEGORYITEMNAME;

                    // The three joins are repeated on the match ID columns; the caller's table
                    // must hold the match thread and brand ID columns and a column named MATCH
                    // plus the thread colour family field, or building the relation fails.
                    if (isMatch == true)
                    {
                        string threads_threadmatch_relationname = loTHREADs.TABLE_NAME + "_" + "MATCH" + loTHREADs.FIELD_THREADID + "_" + "DataRelation";
                        dataRelation = new DataRelation(threads_threadmatch_relationname, threadsDataTable.Columns[loTHREADs.FIELD_THREADID], dataTable.Columns[matchThreadIDFieldName], false);
                        dataTable.DataSet.Relations.Add(dataRelation);

                        string brands_threadmatch_relationname = loBrands.TABLE_NAME + "_" + "MATCH" + loTHREADs.FIELD_THREADBRANDID + "_" + "DataRelation";
                        dataRelation = new DataRelation(brands_threadmatch_relationname, brandsDataTable.Columns[loBrands.FIELD_BRANDID], dataTable.Columns[matchBrandIDFieldName], false);
                        dataTable.DataSet.Relations.Add(dataRelation);

                        string categoryitems_threadmatch_relationname = loCategoryItems.TABLE_NAME + "_" + "MATCH" + loCategoryItems.FIELD_CATEGORYITEMID + "_" + "DataRelation";
                        dataRelation = new DataRelation(categoryitems_threadmatch_relationname, categoryitemsDataTable.Columns[loCategoryItems.FIELD_CATEGORYITEMID], dataTable.Columns["MATCH" + loTHREADs.FIELD_THREADCOLORFAMILYID], false);
                        dataTable.DataSet.Relations.Add(dataRelation);

                        //// For THREAD - MATCH
                        if (dataTable.Columns.Contains("MATCH" + FIELD_BRANDNAME))
                        {
                            // Unlike the plain columns above, each MATCH display column is
                            // optional and gets an expression only when present.
                            dataTable.Columns["MATCH" + FIELD_BRANDNAME].Expression = "Parent(" + brands_threadmatch_relationname + ")." + loBrands.FIELD_BRANDDISPLAYNAME;
                        }
                        if (dataTable.Columns.Contains("MATCH" + FIELD_THREADSWATCH))
                        {
                            dataTable.Columns["MATCH" + FIELD_THREADSWATCH].Expression = "Parent(" + threads_threadmatch_relationname + ")." + loTHREADs.FIELD_THREADSWATCH;
                        }
                        if (dataTable.Columns.Contains("MATCH" + FIELD_THREADCOLOR))
                        {
                            dataTable.Columns["MATCH" + FIELD_THREADCOLOR].Expression = "Parent(" + threads_threadmatch_relationname + ")." + loTHREADs.FIELD_THREADCOLOR;
                        }
                        if (dataTable.Columns.Contains("MATCH" + FIELD_THREADNAME))
                        {
                            dataTable.Columns["MATCH" + FIELD_THREADNAME].Expression = "Parent(" + threads_threadmatch_relationname + ")." + loTHREADs.FIELD_THREADNAME;
                        }
                        if (dataTable.Columns.Contains("MATCH" + FIELD_THREADCOLORFAMILYID))
                        {
                            dataTable.Columns["MATCH" + FIELD_THREADCOLORFAMILYID].Expression = "Parent(" + threads_threadmatch_relationname + ")." + loTHREADs.FIELD_THREADCOLORFAMILYID;
                        }
                        if (dataTable.Columns.Contains("MATCH" + FIELD_THREADCOLORFAMILYNAME))
                        {
                            dataTable.Columns["MATCH" + FIELD_THREADCOLORFAMILYNAME].Expression = "Parent(" + categoryitems_threadmatch_relationname + ")." + loCategoryItems.FIELD_CATEGORYITEMNAME;
                        }
                    }
                    loTHREADs = null;
                }
            }
            return dataTable;
        }

        /// <summary>
        /// Unlike the six-argument form, this always adds a fresh thread table, creates only the
        /// thread relation, and reads brand and colour family names from the thread table's own
        /// columns instead of joining brands and category items. When setIsInInventory is true the
        /// table comes from Load, otherwise from LoadWithoutForeignValues.
        /// </summary>
        public DataTable SetThreadForeignValues(DataTable dataTable, string brandIDFieldName, string matchBrandIDFieldName, string threadIDFieldName, string matchThreadIDFieldName, bool isMatch, bool setIsInInventory)
        {
            if (dataTable != null)
            {
                if (dataTable.DataSet != null)
                {
                    Threads loTHREADs = new Threads();
                    DataRelation dataRelation;
                    DataTable tmpThreadsDataTable;
                    if (setIsInInventory == true)
                        tmpThreadsDataTable = loTHREADs.Load();
                    else
                        tmpThreadsDataTable = loTHREADs.LoadWithoutForeignValues();
                    if (tmpThreadsDataTable != null)
                    {
                        // There is no name check here: each call appends another copy, and
                        // Tables.Add throws DuplicateNameException when a table with the same name
                        // and namespace is already present.
                        dataTable.DataSet.Tables.Add(tmpThreadsDataTable.Copy());
                        // Tables.Add appends, so the last index is the copy just added; the copy
                        // is reached by position rather than by name.
                        DataTable threadsDataTable = dataTable.DataSet.Tables[dataTable.DataSet.Tables.Count - 1];
                        string threads_thread_relationname = tmpThreadsDataTable.TableName + "_" + loTHREADs.FIELD_THREADID + "_" + "DataRelation";
                        dataRelation = new DataRelation(threads_thread_relationname, threadsDataTable.Columns[loTHREADs.FIELD_THREADID], dataTable.Columns[threadIDFieldName], false);
                        dataTable.DataSet.Relations.Add(dataRelation);

                        //// For THREAD
                        if (dataTable.Columns.Contains(FIELD_BRANDNAME))
                        {
                            // Each display column here is optional and gets an expression only
                            // when present; the brand name comes from the thread table's brand
                            // name column.
                            dataTable.Columns[FIELD_BRANDNAME].Expression = "Parent(" + threads_thread_relationname + ")." + loTHREADs.FIELD_BRANDNAME;
                        }
                        if (dataTable.Columns.Contains(FIELD_THREADSWATCH))
                        {
                            dataTable.Columns[FIELD_THREADSWATCH].Expression = "Parent(" + threads_thread_relationname + ")." + loTHREADs.FIELD_THREADSWATCH;
                        }
                        if (dataTable.Columns.Contains(FIELD_THREADCOLOR))
                        {
                            dataTable.Columns[FIELD_THREADCOLOR].Expression = "Parent(" + threads_thread_relationname + ")." + loTHREADs.FIELD_THREADCOLOR;
                        }
                        if (dataTable.Columns.Contains(FIELD_THREADNAME))
                        {
                            dataTable.Columns[FIELD_THREADNAME].Expression = "Parent(" + threads_thread_relationname + ")." + loTHREADs.FIELD_THREADNAME;
                        }
                        if (dataTable.Columns.Contains(FIELD_THREADCOLORFAMILYNAME))
                        {
                            dataTable.Columns[FIELD_THREADCOLORFAMILYNAME].Expression = "Parent(" + threads_thread_relationname + ")." + loTHREADs.FIELD_COLORFAMILYNAME;
                        }

                        // Only the thread relation is repeated for the match ID; all five MATCH
                        // columns below must exist, because they are set without a check.
                        if (isMatch == true)
                        {
                            string threads_threadmatch_relationname = tmpThreadsDataTable.TableName + "_" + "MATCH" + loTHREADs.FIELD_THREADID + "_" + "DataRelation";
                            dataRelation = new DataRelation(threads_threadmatch_relationname, threadsDataTable.Columns[loTHREADs.FIELD_THREADID], dataTable.Columns[matchThreadIDFieldName], false);
                            dataTable.DataSet.Relations.Add(dataRelation);

                            //// For THREAD - MATCH
                            dataTable.Columns["MATCH" + FIELD_BRANDNAME].Expression = "Parent(" + threads_threadmatch_relationname + ")." + loTHREADs.FIELD_BRANDNAME;
                            dataTable.Columns["MATCH" + FIELD_THREADSWATCH].Expression = "Parent(" + threads_threadmatch_relationname + ")." + loTHREADs.FIELD_THREADSWATCH;
                            dataTable.Columns["MATCH" + FIELD_THREADCOLOR].Expression = "Parent(" + threads_threadmatch_relationname + ")." + loTHREADs.FIELD_THREADCOLOR;
                            dataTable.Columns["MATCH" + FIELD_THREADNAME].Expression = "Parent(" + threads_threadmatch_relationname + ")." + loTHREADs.FIELD_THREADNAME;
                            dataTable.Columns["MATCH" + FIELD_THREADCOLORFAMILYNAME].Expression = "Parent(" + threads_threadmatch_relationname + ")." + loTHREADs.FIELD_COLORFAMILYNAME;
                            // FIELD_ISININVENTORY has no MATCH prefix but is tied to the match
                            // thread, so the flag reflects the matched thread and is set only when
                            // both isMatch and setIsInInventory are true.
                            if (setIsInInventory == true)
                            {
                                dataTable.Columns[FIELD_ISININVENTORY].Expression = "Parent(" + threads_threadmatch_relationname + ")." + loTHREADs.FIELD_ISININVENTORY;
                            }
                        }
                    }
                    // Runs even when no thread table was loaded: every row becomes Unchanged and
                    // rows marked Deleted are removed, so edits made before this call no longer
                    // show as pending changes.
                    dataTable.AcceptChanges();
                    loTHREADs = null;
                }
            }
            return dataTable;
        }

        /// <summary>
        /// Returns the distinct brand IDs, plus the match brand IDs when isMatch is true, as one
        /// comma-separated string in first-seen order. Example with brand IDs 3, 5, 3: the list
        /// becomes ,3, and then ,3,,5,, and the third row is skipped because ,3, is found. Replace
        /// then gives ,3,5, and Substring strips one delimiter from each end, giving 3,5.
        /// </summary>
        private string getBrandIDList(DataTable dataTable, string brandIDFieldName, string matchBrandIDFieldName, bool isMatch)
        {
            string brandidlist = "";
            string currentBrandID;
            foreach (DataRow row in dataTable.Rows)
            {
                currentBrandID = row[brandIDFieldName].ToString();
                if (brandidlist.IndexOf(delimiter + currentBrandID + delimiter) == -1)
                {
                    brandidlist += delimiter + currentBrandID + delimiter;
                }
                if (isMatch == true)
                {
                    currentBrandID = row[matchBrandIDFieldName].ToString();
                    if (brandidlist.IndexOf(delimiter + currentBrandID + delimiter) == -1)
                    {
                        brandidlist += delimiter + currentBrandID + delimiter;
                    }
                }
            }
            brandidlist = brandidlist.Replace(delimiter + delimiter, delimiter);
            // With no rows the list stays empty and Substring is skipped, since it would fail on a
            // string shorter than two delimiters.
            if (brandidlist != "")
            {
                brandidlist = brandidlist.Substring(delimiter.Length, brandidlist.Length - delimiter.Length - delimiter.Length);
            }
            return brandidlist;
        }

        /// <summary>
        /// Finds the thread by ID and writes its values into the caller's row: into the plain
        /// columns, or into the MATCH-prefixed ones when isMatch is true, so the brand name then
        /// goes to MATCHBRANDDISPLAYNAME. Values are compared as text and only differing fields are
        /// passed to SetField. The found row is read through this class's column names, so it must
        /// carry BRANDDISPLAYNAME and the other five. A null row is returned as is.
        /// </summary>
        public DataRow SetThreadDataRow(DataRow dataRow, int threadid, bool isMatch)
        {
            if (dataRow != null)
            {
                Threads loThreads = new Threads();
                DataRow dr = loThreads.Find(threadid, false);
                easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
                string matchStr = "";
                if (isMatch == true)
                {
                    matchStr = "MATCH";
                }
                // The found branch reads each target column before writing, so a target column
                // missing from the row's table throws ArgumentException there.
                if (dr != null)
                {
                    if (dataRow[matchStr + FIELD_BRANDNAME].ToString() != dr[FIELD_BRANDNAME].ToString())
                    {
                        handler.SetField(dataRow.Table, dataRow, matchStr + FIELD_BRANDNAME, dr[FIELD_BRANDNAME].ToString());
                    }
                    if (dataRow[matchStr + FIELD_THREADSWATCH].ToString() != dr[FIELD_THREADSWATCH].ToString())
                    {
                        handler.SetField(dataRow.Table, dataRow, matchStr + FIELD_THREADSWATCH, dr[FIELD_THREADSWATCH].ToString());
                    }
                    if (dataRow[matchStr + FIELD_THREADCOLOR].ToString() != dr[FIELD_THREADCOLOR].ToString())
                    {
                        handler.SetField(dataRow.Table, dataRow, matchStr + FIELD_THREADCOLOR, dr[FIELD_THREADCOLOR].ToString());
                    }
                    if (dataRow[matchStr + FIELD_THREADNAME].ToString() != dr[FIELD_THREADNAME].ToString())
                    {
                        handler.SetField(dataRow.Table, dataRow, matchStr + FIELD_THREADNAME, dr[FIELD_THREADNAME].ToString());
                    }
                    if (dataRow[matchStr + FIELD_THREADCOLORFAMILYID].ToString() != dr[FIELD_THREADCOLORFAMILYID].ToString())
                    {
                        handler.SetField(dataRow.Table, dataRow, matchStr + FIELD_THREADCOLORFAMILYID, dr[FIELD_THREADCOLORFAMILYID].ToString());
                    }
                    if (dataRow[matchStr + FIELD_THREADCOLORFAMILYNAME].ToString() != dr[FIELD_THREADCOLORFAMILYNAME].ToString())
                    {
                        handler.SetField(dataRow.Table, dataRow, matchStr + FIELD_THREADCOLORFAMILYNAME, dr[FIELD_THREADCOLORFAMILYNAME].ToString());
                    }
                }
                else
                {
                    // When the thread is not found, the columns chosen by isMatch are cleared.
                    handler.SetField(dataRow.Table, dataRow, matchStr + FIELD_BRANDNAME, "");
                    handler.SetField(dataRow.Table, dataRow, matchStr + FIELD_THREADSWATCH, "");
                    handler.SetField(dataRow.Table, dataRow, matchStr + FIELD_THREADCOLOR, "");
                    handler.SetField(dataRow.Table, dataRow, matchStr + FIELD_THREADNAME, "");
                    handler.SetField(dataRow.Table, dataRow, matchStr + FIELD_THREADCOLORFAMILYID, "");
                    handler.SetField(dataRow.Table, dataRow, matchStr + FIELD_THREADCOLORFAMILYNAME, "");
                }
                loThreads = null;
                dr = null;
                handler = null;
            }
            return dataRow;
        }

        /// <summary>
        /// Copies thread values from sourceDataRow into dataRow through the row indexer, not the
        /// handler, with the same MATCH prefix rule as SetThreadDataRow. An empty source brand name
        /// triggers lookups: the brand name is fetched by THREADBRANDID and, under the same empty
        /// brand name test, the colour family name by the colour family ID; both IDs must then
        /// parse as integers, or Convert.ToInt32 throws.
        /// </summary>
        private DataRow setThreadDataRow(DataRow sourceDataRow, DataRow dataRow, bool isMatch)
        {
            string matchStr = "";
            if (isMatch == true)
            {
                matchStr = "MATCH";
            }
            if (sourceDataRow[FIELD_BRANDNAME].ToString() == "")
            {
                Brands loBrands = new Brands();
                DataRow dr = loBrands.Find(Convert.ToInt32(sourceDataRow["THREADBRANDID"].ToString()));
                if (dr != null)
                {
                    // When the brand is not found, the target brand column keeps its current
                    // value.
                    dataRow[matchStr + FIELD_BRANDNAME] = dr[FIELD_BRANDNAME].ToString();
                }
                loBrands = null;
            }
            else
            {
                dataRow[matchStr + FIELD_BRANDNAME] = sourceDataRow[FIELD_BRANDNAME].ToString();
            }

            // These four are copied as text, so a DBNull source value becomes an empty string.
            dataRow[matchStr + FIELD_THREADSWATCH] = sourceDataRow[FIELD_THREADSWATCH].ToString();
            dataRow[matchStr + FIELD_THREADCOLOR] = sourceDataRow[FIELD_THREADCOLOR].ToString();
            dataRow[matchStr + FIELD_THREADNAME] = sourceDataRow[FIELD_THREADNAME].ToString();
            dataRow[matchStr + FIELD_THREADCOLORFAMILYID] = sourceDataRow[FIELD_THREADCOLORFAMILYID].ToString();
            if (sourceDataRow[FIELD_BRANDNAME].ToString() == "")
            {
                CategoryItems loCategoryItems = new CategoryItems();
                DataRow dr = loCategoryItems.Find(Convert.ToInt32(sourceDataRow[FIELD_THREADCOLORFAMILYID].ToString()));
                if (dr != null)
                {
                    dataRow[matchStr + FIELD_THREADCOLORFAMILYNAME] = dr[loCategoryItems.FIELD_CATEGORYITEMNAME].ToString();
                }
                loCategoryItems = null;
            }
            else
            {
                dataRow[matchStr + FIELD_THREADCOLORFAMILYNAME] = sourceDataRow[FIELD_THREADCOLORFAMILYNAME].ToString();
            }

            return dataRow;
        }
        /// <summary>
        /// Copies the four inventory columns as objects, not text, so their types and DBNull carry
        /// over; these columns have no MATCH variant.
        /// </summary>
        private DataRow setInventoryDataRow(DataRow sourceDataRow, DataRow dataRow)
        {
            dataRow[FIELD_ISININVENTORY] = sourceDataRow[FIELD_ISININVENTORY];
            dataRow[FIELD_INVENTORYAMOUNT] = sourceDataRow[FIELD_INVENTORYAMOUNT];
            dataRow[FIELD_INVENTORYLOCATION] = sourceDataRow[FIELD_INVENTORYLOCATION];
            dataRow[FIELD_INVENTORYNOTES] = sourceDataRow[FIELD_INVENTORYNOTES];
            return dataRow;
        }

    }
}
