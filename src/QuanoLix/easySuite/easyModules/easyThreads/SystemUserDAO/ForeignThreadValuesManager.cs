/*
 * Fills the display columns of a caller's DataTable with thread, brand and color-family values. It
 * does this either by adding lookup tables, DataRelations and Parent() expression columns to the
 * table's DataSet, or by writing the values into a single row. The six-argument
 * SetThreadForeignValues reuses lookup tables already in the DataSet and relates each one to an ID
 * column. The seven-argument form always adds a fresh copy of one thread table and takes every
 * display value from it. With isMatch, a second set of relations fills the same columns with a
 * "MATCH" prefix. The caller's table must already contain every target column, because the code
 * only sets expressions or values and never adds columns.
 */
using System;
using System.Data;

namespace QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO
{
    public class ForeignThreadValuesManager
    {
        /// <summary>
        /// Column names in the caller's table; the match variant of each is the same name with
        /// "MATCH" in front, for example "MATCHBRANDDISPLAYNAME".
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
        /// getBrandIDList wraps every ID in this delimiter, so a search for ",3," cannot match the
        /// 3 inside 13.
        /// </summary>
        private string delimiter = ",";

        public ForeignThreadValuesManager()
        { }

        /// <summary>
        /// Passes empty strings for both match ID column names, so the match relations built for
        /// isMatch would look up columns named "".
        /// </summary>
        public System.Data.DataTable SetThreadForeignValues(System.Data.DataTable dataTable, string brandIDFieldName, string threadIDFieldName, bool isMatch) 
        {
            dataTable = this.SetThreadForeignValues(dataTable, brandIDFieldName, "", threadIDFieldName, "", isMatch);
            return dataTable;
        }

        /// <summary>
        /// Returns the table unchanged when it or its DataSet is null. Each lookup is loaded if
        /// missing, then related, and only then are expressions set, because a Parent() expression
        /// finds its relation by name and fails if the relation is not yet in the DataSet.
        /// DataRelationCollection.Add rejects a duplicate relation name, so a second call on the
        /// same DataSet throws.
        /// </summary>
        public System.Data.DataTable SetThreadForeignValues(System.Data.DataTable dataTable, string brandIDFieldName, string matchBrandIDFieldName, string threadIDFieldName, string matchThreadIDFieldName, bool isMatch) {
            Threads threads = new Threads();
            System.Data.DataTable threadDataTable;
            string threadRelationName;
            System.Data.DataRelation threadRelation;
            Brands brands = new Brands();
            System.Data.DataTable brandDataTable;
            string brandRelationName;
            System.Data.DataRelation brandRelation;
            CategoryItems colorFamilies = new CategoryItems();
            System.Data.DataTable colorFamilyDataTable;
            string colorFamilyRelationName;
            System.Data.DataRelation colorFamilyRelation;
            System.Data.DataTable matchThreadDataTable;
            string matchThreadRelationName;
            System.Data.DataRelation matchThreadRelation;
            System.Data.DataTable matchBrandDataTable;
            string matchBrandRelationName;
            System.Data.DataRelation matchBrandRelation;
            System.Data.DataTable matchColorFamilyDataTable;
            string matchColorFamilyRelationName;
            System.Data.DataRelation matchColorFamilyRelation;

            if (dataTable != null) {
                if (dataTable.DataSet != null) {
                    // A table named "THREAD" that is already in the DataSet is reused as is, so it
                    // must carry the thread ID column bound below.
                    if (!dataTable.DataSet.Tables.Contains("THREAD"))
                    {
                        threadDataTable = threads.LoadWithoutForeignValues();
                        if (threadDataTable != null)
                        {
                            // A copy is added because a DataTable can belong to only one DataSet.
                            dataTable.DataSet.Tables.Add(threadDataTable.Copy());
                        }
                    }
                    // The table is read back from the DataSet so the relation binds to the member
                    // table rather than to the loaded one; both columns of a DataRelation must be
                    // in the same DataSet.
                    threadDataTable = dataTable.DataSet.Tables["THREAD"];
                    // The name follows the pattern TABLE_NAME + "_" + ID field + "_DataRelation",
                    // and the expressions below refer to the relation by this name.
                    threadRelationName = threads.TABLE_NAME + "_" + threads.FIELD_THREADID + "_DataRelation";
                    // The lookup table is the parent and the caller's ID column is the child. With
                    // constraints off, an ID that has no lookup row gives DBNull in the expression
                    // columns instead of throwing.
                    threadRelation = new System.Data.DataRelation(threadRelationName, threadDataTable.Columns[threads.FIELD_THREADID], dataTable.Columns[threadIDFieldName], false);
                    dataTable.DataSet.Relations.Add(threadRelation);

                    if (!dataTable.DataSet.Tables.Contains(brands.TABLE_NAME))
                    {
                        brandDataTable = brands.Load();
                        if (brandDataTable != null)
                        {
                            dataTable.DataSet.Tables.Add(brandDataTable.Copy());
                        }
                    }
                    brandDataTable = dataTable.DataSet.Tables[brands.TABLE_NAME];
                    brandRelationName = brands.TABLE_NAME + "_" + threads.FIELD_THREADBRANDID + "_DataRelation";
                    brandRelation = new System.Data.DataRelation(brandRelationName, brandDataTable.Columns[brands.FIELD_BRANDID], dataTable.Columns[brandIDFieldName], false);
                    dataTable.DataSet.Relations.Add(brandRelation);

                    if (!dataTable.DataSet.Tables.Contains(colorFamilies.TABLE_NAME))
                    {
                        colorFamilyDataTable = colorFamilies.Load();
                        if (colorFamilyDataTable != null)
                        {
                            dataTable.DataSet.Tables.Add(colorFamilyDataTable.Copy());
                        }
                    }
                    colorFamilyDataTable = dataTable.DataSet.Tables[colorFamilies.TABLE_NAME];
                    colorFamilyRelationName = colorFamilies.TABLE_NAME + "_" + colorFamilies.FIELD_CATEGORYITEMID + "_DataRelation";
                    // The child column here is named by Threads' color-family ID field, not by a
                    // parameter, so the caller's table must have a column of that name.
                    colorFamilyRelation = new System.Data.DataRelation(colorFamilyRelationName, colorFamilyDataTable.Columns[colorFamilies.FIELD_CATEGORYITEMID], dataTable.Columns[threads.FIELD_THREADCOLORFAMILYID], false);
                    dataTable.DataSet.Relations.Add(colorFamilyRelation);

                    // A "Parent(relation).column" expression makes each row read that column from
                    // its matching parent row, and the value follows when the ID changes.
                    // Expression columns are read-only, so values already in these columns are
                    // replaced.
                    dataTable.Columns[this.FIELD_BRANDNAME].Expression = "Parent(" + brandRelationName + ")." + brands.FIELD_BRANDDISPLAYNAME;
                    dataTable.Columns[this.FIELD_THREADSWATCH].Expression = "Parent(" + threadRelationName + ")." + threads.FIELD_THREADSWATCH;
                    dataTable.Columns[this.FIELD_THREADCOLOR].Expression = "Parent(" + threadRelationName + ")." + threads.FIELD_THREADCOLOR;
                    dataTable.Columns[this.FIELD_THREADNAME].Expression = "Parent(" + threadRelationName + ")." + threads.FIELD_THREADNAME;
                    dataTable.Columns[this.FIELD_THREADCOLORFAMILYID].Expression = "Parent(" + threadRelationName + ")." + threads.FIELD_THREADCOLORFAMILYID;
                    dataTable.Columns[this.FIELD_THREADCOLORFAMILYNAME].Expression = "Parent(" + colorFamilyRelationName + ")." + colorFamilies.FIELD_CATEGORYITEMNAME;

                    // The match relations reuse the same lookup tables but bind to the match ID
                    // columns; "_MATCH" in their names keeps them apart from the primary
                    // relations.
                    if (isMatch) {
                        matchThreadRelationName = threads.TABLE_NAME + "_MATCH" + threads.FIELD_THREADID + "_DataRelation";
                        matchThreadRelation = new System.Data.DataRelation(matchThreadRelationName, threadDataTable.Columns[threads.FIELD_THREADID], dataTable.Columns[matchThreadIDFieldName], false);
                        dataTable.DataSet.Relations.Add(matchThreadRelation);

                        matchBrandRelationName = brands.TABLE_NAME + "_MATCH" + threads.FIELD_THREADBRANDID + "_DataRelation";
                        matchBrandRelation = new System.Data.DataRelation(matchBrandRelationName, brandDataTable.Columns[brands.FIELD_BRANDID], dataTable.Columns[matchBrandIDFieldName], false);
                        dataTable.DataSet.Relations.Add(matchBrandRelation);

                        matchColorFamilyRelationName = colorFamilies.TABLE_NAME + "_MATCH" + colorFamilies.FIELD_CATEGORYITEMID + "_DataRelation";
                        // As with the primary relation, the child column name is fixed: "MATCH"
                        // plus Threads' color-family ID field.
                        matchColorFamilyRelation = new System.Data.DataRelation(matchColorFamilyRelationName, colorFamilyDataTable.Columns[colorFamilies.FIELD_CATEGORYITEMID], dataTable.Columns["MATCH" + threads.FIELD_THREADCOLORFAMILYID], false);
                        dataTable.DataSet.Relations.Add(matchColorFamilyRelation);

                        dataTable.Columns["MATCH" + FIELD_BRANDNAME].Expression = "Parent(" + matchBrandRelationName + ")." + brands.FIELD_BRANDDISPLAYNAME;
                        dataTable.Columns["MATCH" + FIELD_THREADSWATCH].Expression = "Parent(" + matchThreadRelationName + ")." + threads.FIELD_THREADSWATCH;
                        dataTable.Columns["MATCH" + FIELD_THREADCOLOR].Expression = "Parent(" + matchThreadRelationName + ")." + threads.FIELD_THREADCOLOR;
                        dataTable.Columns["MATCH" + FIELD_THREADNAME].Expression = "Parent(" + matchThreadRelationName + ")." + threads.FIELD_THREADNAME;
                        dataTable.Columns["MATCH" + FIELD_THREADCOLORFAMILYID].Expression = "Parent(" + matchThreadRelationName + ")." + threads.FIELD_THREADCOLORFAMILYID;
                        dataTable.Columns["MATCH" + this.FIELD_THREADCOLORFAMILYNAME].Expression = "Parent(" + matchColorFamilyRelation + ")." + colorFamilies.FIELD_CATEGORYITEMNAME;

                    }
                }
            }
            threads = null;
            return dataTable;
        }

        /// <summary>
        /// This form never reuses a table already in the DataSet: it always adds a new copy. The
        /// DataSet must not already hold a table of that name, since DataTableCollection.Add
        /// rejects duplicates. Load is used when inventory values are wanted,
        /// LoadWithoutForeignValues otherwise.
        /// </summary>
        public System.Data.DataTable SetThreadForeignValues(System.Data.DataTable dataTable, string brandIDFieldName, string matchBrandIDFieldName, string threadIDFieldName, string matchThreadIDFieldName, bool isMatch, bool setIsInInventory)
        {
            Threads threads = new Threads();
            System.Data.DataTable threadDataTable;
            string threadRelationName;
            System.Data.DataRelation threadRelation;
            string matchThreadRelationName;
            System.Data.DataRelation matchThreadRelation;

            if (setIsInInventory)
            {
                threadDataTable = threads.Load();
            }
            else
            {
                threadDataTable = threads.LoadWithoutForeignValues();
            }
            if (threadDataTable != null)
            {
                if (dataTable != null)
                {
                    if (dataTable.DataSet != null)
                    {
                        dataTable.DataSet.Tables.Add(threadDataTable.Copy());
                        // The copy just added is the last table in the collection, so it is
                        // fetched by that position to bind the relation inside the DataSet.
                        DataTable requiredThreadDataTable = dataTable.DataSet.Tables[dataTable.DataSet.Tables.Count - 1];
                        // The relation name is built from the loaded table's TableName rather than
                        // from TABLE_NAME.
                        threadRelationName = threadDataTable.TableName + "_" + threads.FIELD_THREADID + "_DataRelation";
                        threadRelation = new System.Data.DataRelation(threadRelationName, requiredThreadDataTable.Columns[threads.FIELD_THREADID], dataTable.Columns[threadIDFieldName], false);
                        dataTable.DataSet.Relations.Add(threadRelation);
                        // Brand and color-family names come straight from columns of the thread
                        // table, so no brand or color-family relation is built here.
                        dataTable.Columns[this.FIELD_BRANDNAME].Expression = "Parent(" + threadRelationName + ")." + threads.FIELD_BRANDNAME;
                        dataTable.Columns[this.FIELD_THREADSWATCH].Expression = "Parent(" + threadRelationName + ")." + threads.FIELD_THREADSWATCH;
                        dataTable.Columns[this.FIELD_THREADCOLOR].Expression = "Parent(" + threadRelationName + ")." + threads.FIELD_THREADCOLOR;
                        dataTable.Columns[this.FIELD_THREADNAME].Expression = "Parent(" + threadRelationName + ")." + threads.FIELD_THREADNAME;
                        dataTable.Columns[this.FIELD_THREADCOLORFAMILYNAME].Expression = "Parent(" + threadRelationName + ")." + threads.FIELD_COLORFAMILYNAME;

                        if (isMatch)
                        {
                            matchThreadRelationName = threadDataTable.TableName + "_MATCH" + threads.FIELD_THREADID + "_DataRelation";
                            matchThreadRelation = new System.Data.DataRelation(matchThreadRelationName, requiredThreadDataTable.Columns[threads.FIELD_THREADID], dataTable.Columns[matchThreadIDFieldName], false);
                            dataTable.DataSet.Relations.Add(matchThreadRelation);

                            dataTable.Columns["MATCH" + FIELD_BRANDNAME].Expression = "Parent(" + matchThreadRelationName + ")." + threads.FIELD_BRANDNAME;
                            dataTable.Columns["MATCH" + FIELD_THREADSWATCH].Expression = "Parent(" + matchThreadRelationName + ")." + threads.FIELD_THREADSWATCH;
                            dataTable.Columns["MATCH" + FIELD_THREADCOLOR].Expression = "Parent(" + matchThreadRelationName + ")." + threads.FIELD_THREADCOLOR;
                            dataTable.Columns["MATCH" + FIELD_THREADNAME].Expression = "Parent(" + matchThreadRelationName + ")." + threads.FIELD_THREADNAME;
                            dataTable.Columns["MATCH" + FIELD_THREADCOLORFAMILYNAME].Expression = "Parent(" + matchThreadRelationName + ")." + threads.FIELD_COLORFAMILYNAME;

                            // The unprefixed ISININVENTORY column is bound through the match
                            // relation. It is set only when both isMatch and setIsInInventory are
                            // true.
                            if (setIsInInventory)
                            {
                                dataTable.Columns[this.FIELD_ISININVENTORY].Expression = "Parent(" + matchThreadRelationName + ")." + threads.FIELD_ISININVENTORY;
                            }
                        }
                    }
                    // Runs whenever dataTable is not null, even if it has no DataSet. It marks
                    // every row Unchanged, so RowState no longer shows edits made before this
                    // call.
                    dataTable.AcceptChanges();
                }
            }

            threads = null;
            return dataTable;
        }

        /// <summary>
        /// Builds a comma list of distinct brand IDs, plus match brand IDs when isMatch is set.
        /// Trace for IDs 3, 5, 3: ",3," then ",3,,5," and the second 3 is skipped. The doubled
        /// delimiters collapse to ",3,5," and trimming one delimiter at each end gives "3,5". An
        /// empty table gives "".
        /// </summary>
        private string getBrandIDList(System.Data.DataTable dataTable, string brandIDFieldName, string matchBrandIDFieldName, bool isMatch) {
            string brandIDList = "";
            System.Data.DataRow dataRow;
            string checkBrandID;
            foreach (System.Data.DataRow currentDataRow in dataTable.Rows)
            {
                dataRow = currentDataRow;
                checkBrandID = dataRow[brandIDFieldName].ToString();
                // DBNull becomes "" through ToString, so a missing ID adds an empty entry.
                if (brandIDList.IndexOf(delimiter + checkBrandID + delimiter) == -1) {
                    brandIDList+=delimiter+checkBrandID+delimiter;
                }
                if (isMatch) {
                    checkBrandID = dataRow[matchBrandIDFieldName].ToString();
                    if (brandIDList.IndexOf(delimiter + checkBrandID + delimiter) == -1)
                    {
                        brandIDList += delimiter + checkBrandID + delimiter;
                    }
                }
            }
            brandIDList=brandIDList.Replace(delimiter+delimiter, delimiter);
            if (brandIDList != "") {
                brandIDList = brandIDList.Substring(delimiter.Length, brandIDList.Length - delimiter.Length - delimiter.Length);
            }
            return brandIDList;
        }

        /// <summary>
        /// Looks up the thread by ID and copies six display values into the row, under "MATCH"
        /// names when isMatch is true. Source columns are always read by their unprefixed names.
        /// When no thread is found, all six target fields are set to "". With a null row nothing is
        /// written, and null is returned.
        /// </summary>
        public System.Data.DataRow SetThreadDataRow(System.Data.DataRow dataRow, int threadid, bool isMatch) {
            Threads threads = new Threads();
            System.Data.DataRow sourceDataRow = threads.Find(threadid, false);
            easyThreadsSystemUserDAO_Handler compressedThreadDAO = new easyThreadsSystemUserDAO_Handler();
            string fieldNamePrefix = "";
            if (isMatch) {
                fieldNamePrefix = "MATCH";
            }

            if (sourceDataRow != null)
            {
                if (dataRow != null)
                {
                    // Comparing string forms treats DBNull and "" as equal, so SetField runs only
                    // for a real change.
                    if (dataRow[fieldNamePrefix+FIELD_BRANDNAME].ToString() != sourceDataRow[FIELD_BRANDNAME].ToString())
                    {
                        compressedThreadDAO.SetField(dataRow.Table, dataRow, fieldNamePrefix+FIELD_BRANDNAME, sourceDataRow[FIELD_BRANDNAME].ToString());
                    }
                    if (dataRow[fieldNamePrefix+FIELD_THREADSWATCH].ToString() != sourceDataRow[FIELD_THREADSWATCH].ToString())
                    {
                        compressedThreadDAO.SetField(dataRow.Table, dataRow, fieldNamePrefix+FIELD_THREADSWATCH, sourceDataRow[FIELD_THREADSWATCH].ToString());
                    }
                    if (dataRow[fieldNamePrefix+FIELD_THREADCOLOR].ToString() != sourceDataRow[FIELD_THREADCOLOR].ToString())
                    {
                        compressedThreadDAO.SetField(dataRow.Table, dataRow, fieldNamePrefix+FIELD_THREADCOLOR, sourceDataRow[FIELD_THREADCOLOR].ToString());
                    }
                    if (dataRow[fieldNamePrefix+FIELD_THREADNAME].ToString() != sourceDataRow[FIELD_THREADNAME].ToString())
                    {
                        compressedThreadDAO.SetField(dataRow.Table, dataRow, fieldNamePrefix+FIELD_THREADNAME, sourceDataRow[FIELD_THREADNAME].ToString());
                    }
                    if (dataRow[fieldNamePrefix+FIELD_THREADCOLORFAMILYID].ToString() != sourceDataRow[FIELD_THREADCOLORFAMILYID].ToString())
                    {
                        compressedThreadDAO.SetField(dataRow.Table, dataRow, fieldNamePrefix+FIELD_THREADCOLORFAMILYID, sourceDataRow[FIELD_THREADCOLORFAMILYID].ToString());
                    }
                    if (dataRow[fieldNamePrefix+FIELD_THREADCOLORFAMILYNAME].ToString() != sourceDataRow[FIELD_THREADCOLORFAMILYNAME].ToString())
                    {
                        compressedThreadDAO.SetField(dataRow.Table, dataRow, fieldNamePrefix+this.FIELD_THREADCOLORFAMILYNAME, sourceDataRow[FIELD_THREADCOLORFAMILYNAME].ToString());
                    }
                }
            }
            else
            {
                if (dataRow != null)
                {
                    compressedThreadDAO.SetField(dataRow.Table, dataRow, fieldNamePrefix+FIELD_BRANDNAME, "");
                    compressedThreadDAO.SetField(dataRow.Table, dataRow, fieldNamePrefix+FIELD_THREADSWATCH, "");
                    compressedThreadDAO.SetField(dataRow.Table, dataRow, fieldNamePrefix+FIELD_THREADCOLOR, "");
                    compressedThreadDAO.SetField(dataRow.Table, dataRow, fieldNamePrefix+FIELD_THREADNAME, "");
                    compressedThreadDAO.SetField(dataRow.Table, dataRow, fieldNamePrefix+FIELD_THREADCOLORFAMILYID, "");
                    compressedThreadDAO.SetField(dataRow.Table, dataRow, fieldNamePrefix+this.FIELD_THREADCOLORFAMILYNAME, "");
                }
            }

            threads = null;
            sourceDataRow = null;
            compressedThreadDAO = null;
            return dataRow;
        }

        /// <summary>
        /// Writes through the row indexer, not through SetField. When the source has no brand name,
        /// the brand is looked up by THREADBRANDID and its name is copied if found. If it is not
        /// found, the target keeps its old value.
        /// </summary>
        private System.Data.DataRow setThreadDataRow(System.Data.DataRow sourceDataRow, System.Data.DataRow dataRow, bool isMatch)
        { 
            string fieldNamePrefix = "";
            if (isMatch) {
                fieldNamePrefix = "MATCH";
            }
            if (sourceDataRow[FIELD_BRANDNAME].ToString() == "")
            {
                Brands brands = new Brands();
                // Convert.ToInt32 throws FormatException when THREADBRANDID is empty or not
                // numeric.
                DataRow brandDataRow = brands.Find(Convert.ToInt32(sourceDataRow["THREADBRANDID"].ToString()));
                if (brandDataRow != null)
                {
                    dataRow[fieldNamePrefix + FIELD_BRANDNAME] = brandDataRow[FIELD_BRANDNAME].ToString();
                }
                brands = null;
            }
            else
            {
                dataRow[fieldNamePrefix + FIELD_BRANDNAME] = sourceDataRow[FIELD_BRANDNAME].ToString();
            }
            dataRow[fieldNamePrefix + FIELD_THREADSWATCH] = sourceDataRow[FIELD_THREADSWATCH].ToString();
            dataRow[fieldNamePrefix + FIELD_THREADCOLOR] = sourceDataRow[FIELD_THREADCOLOR].ToString();
            dataRow[fieldNamePrefix + FIELD_THREADNAME] = sourceDataRow[FIELD_THREADNAME].ToString();
            dataRow[fieldNamePrefix + FIELD_THREADCOLORFAMILYID] = sourceDataRow[FIELD_THREADCOLORFAMILYID].ToString();
            // This test reads the brand name column too, so the color-family lookup runs in the
            // same case as the brand lookup above.
            if (sourceDataRow[FIELD_BRANDNAME].ToString() == "")
            {
                CategoryItems colorFamilys = new CategoryItems();
                DataRow colorFamilyDataRow = colorFamilys.Find(Convert.ToInt32(sourceDataRow[FIELD_THREADCOLORFAMILYID].ToString()));
                if (colorFamilyDataRow != null)
                {
                    dataRow[fieldNamePrefix + FIELD_THREADCOLORFAMILYNAME] = colorFamilyDataRow[colorFamilys.FIELD_CATEGORYITEMNAME].ToString();
                }
                colorFamilys = null;
            }
            else
            {
                dataRow[fieldNamePrefix + FIELD_THREADCOLORFAMILYNAME] = sourceDataRow[FIELD_THREADCOLORFAMILYNAME].ToString();
            }
            return dataRow;
        }

        /// <summary>
        /// Copies the four inventory values as objects without a prefix, so DBNull is kept as
        /// DBNull.
        /// </summary>
        private System.Data.DataRow setInventoryDataRow(System.Data.DataRow sourceDataRow, System.Data.DataRow dataRow) {
            dataRow[FIELD_ISININVENTORY] = sourceDataRow[FIELD_ISININVENTORY];
            dataRow[FIELD_INVENTORYAMOUNT] = sourceDataRow[FIELD_INVENTORYAMOUNT];
            dataRow[FIELD_INVENTORYLOCATION] = sourceDataRow[FIELD_INVENTORYLOCATION];
            dataRow[FIELD_INVENTORYNOTES] = sourceDataRow[FIELD_INVENTORYNOTES];
            return dataRow;
        }
    }
}
