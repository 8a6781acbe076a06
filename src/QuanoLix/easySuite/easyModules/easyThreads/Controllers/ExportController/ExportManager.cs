/*
 * Turns a parent DataTable and a child DataTable into comma- or tab-separated text for a design
 * chart, an inventory list or a favorites list, and writes that text to a file. ExportFile sets
 * the shared delimiter field from the FileType, ConvertText picks a converter by chart type, and
 * each converter writes optional heading lines and the parent fields, then the matching child
 * rows. Thread and brand details for child rows are either looked up by ID through getBrandInfo
 * and getThreadInfo, or read straight from the row. The path's extension is then replaced to match
 * the FileType, and the text is saved. An optional progress bar and label are updated as rows are
 * written, with Application.DoEvents called on each step. The rest of the class reads and saves
 * module preferences and wraps the shared open, save and message dialogs.
 */
using System;
using System.Windows.Forms;
using System.Data;

using QuanoLix.easySuite;
using QuanoLix.easySuite.CommonDialogFunctions;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.IOFunctions;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView;
using QuanoLix.easySuite.ConfigDAO;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.ExportController
{
    /// <summary>
    /// Instance fields carry the state the private converters read: the two tables, the delimiter
    /// and the heading switch all have to be set before conversion, and ExportFile does this for
    /// the tables and the delimiter.
    /// </summary>
    public class ExportManager
    {
        private const string MODULENAME = "ExportManager.cs";
        private ErrorLogger errorLogger = new ErrorLogger();

        /// <summary>
        /// Directory, preference, program-name and dialog helpers read this module; when it is null
        /// they return empty strings, and SetLastDirectory stores nothing.
        /// </summary>
        public easyModule currentModule = null;
        public OpenChartsManager openChartsManager = null;

        public DataTable parentDataTable = null;
        public DataTable childDataTable = null;

        /// <summary>
        /// When true, every section writes its own heading line. This includes each child block, so
        /// a favorites export with three lists repeats the thread headings three times.
        /// </summary>
        public bool displayColumnHeadings = true;
        /// <summary>
        /// Starts as a comma but is overwritten by ExportFile from the FileType before any text is
        /// built; every converter and heading builder reads this field.
        /// </summary>
        public string delimiter = ",";

        /// <summary>
        /// Filled from the string fields below by SetDelimiters. String.Split(char[]) treats each
        /// character as a separate separator, so an array built from a multi-character string
        /// splits on any one of its characters, not on the whole string.
        /// </summary>
        public char[] charCommaDelimiter;
        public char[] charDashDelimiter;
        public char[] charSpecialDelimiter;
        public char[] charSlashDelimiter;
        public string commaDelimiter = ",";
        public string dashDelimiter = "-";
        public string specialDelimiter = "x;x";
        public string slashDelimiter = "-";

        /// <summary>
        /// Both controls are optional and stay null under constructors that don't take them; every
        /// progress helper checks for null before touching them.
        /// </summary>
        private ProgressBar progressBar = null;
        private Label labelCurrentProcess = null;

        #region ExportManager
        /// <summary>
        /// Every constructor calls SetDelimiters so the char arrays are filled. Constructors
        /// without tables leave parentDataTable and childDataTable null, so the tables must then
        /// come through the five-argument ExportFile overload or the public fields.
        /// </summary>
        public ExportManager()
        {
            SetDelimiters();
        }

        public ExportManager(easyModule currentmodule)
        {
            SetDelimiters();
            currentModule = currentmodule;
        }

        public ExportManager(DataTable parentdatatable,
                             DataTable childdatatable)
        {
            parentDataTable = parentdatatable;
            childDataTable = childdatatable;

            SetDelimiters();
        }

        public ExportManager(DataTable parentdatatable,
                             DataTable childdatatable,
                             easyModule currentmodule)
        {
            parentDataTable = parentdatatable;
            childDataTable = childdatatable;
            SetDelimiters();
            currentModule = currentmodule;
        }

        public ExportManager(DataTable parentdatatable,
                             DataTable childdatatable,
                             ProgressBar progressbar,
                             Label labelcurrentprocess)
        {
            parentDataTable = parentdatatable;
            childDataTable = childdatatable;
            progressBar = progressbar;
            labelCurrentProcess = labelcurrentprocess;

            SetDelimiters();
        }

        public ExportManager(DataTable parentdatatable,
                             DataTable childdatatable,
                             ProgressBar progressbar,
                             Label labelcurrentprocess,
                             easyModule currentmodule)
        {
            parentDataTable = parentdatatable;
            childDataTable = childdatatable;
            progressBar = progressbar;
            labelCurrentProcess = labelcurrentprocess;

            SetDelimiters();
            currentModule = currentmodule;
        }

        public ExportManager(ProgressBar progressbar,
                             Label labelcurrentprocess)
        {
            progressBar = progressbar;
            labelCurrentProcess = labelcurrentprocess;

            SetDelimiters();
        }

        public ExportManager(ProgressBar progressbar,
                             Label labelcurrentprocess,
                             easyModule currentmodule)
        {
            progressBar = progressbar;
            labelCurrentProcess = labelcurrentprocess;

            SetDelimiters();
            currentModule = currentmodule;
        }

        /// <summary>
        /// openChartsManager stays null unless it is passed here or set through the public field;
        /// GetSuggestedFileName then returns an empty string.
        /// </summary>
        public ExportManager(ProgressBar progressbar,
                             Label labelcurrentprocess,
                             OpenChartsManager openchartsmanager)
        {
            progressBar = progressbar;
            labelCurrentProcess = labelcurrentprocess;
            openChartsManager = openchartsmanager;

            SetDelimiters();
        }

        public ExportManager(ProgressBar progressbar,
                             Label labelcurrentprocess,
                             OpenChartsManager openchartsmanager,
                             easyModule currentmodule)
        {
            progressBar = progressbar;
            labelCurrentProcess = labelcurrentprocess;
            openChartsManager = openchartsmanager;

            SetDelimiters();
            currentModule = currentmodule;
        }

        /// <summary>
        /// Needs to be called again if any of the public delimiter strings is changed, because the
        /// char arrays are not rebuilt on their own.
        /// </summary>
        public void SetDelimiters()
        {
            charCommaDelimiter = commaDelimiter.ToCharArray();
            charDashDelimiter = dashDelimiter.ToCharArray();
            charSpecialDelimiter = specialDelimiter.ToCharArray();
            charSlashDelimiter = slashDelimiter.ToCharArray();
        }

        #endregion

        #region ExportFile
        /// <summary>
        /// Stores the given tables in the instance fields before exporting, so they remain in place
        /// for later calls on the same object.
        /// </summary>
        public bool ExportFile(IChartView.ChartTypes chartType,
                               DataTable parentdatatable,
                               DataTable childdatatable,
                               string filePath,
                               ExportManager.FileType fileType)
        {
            bool success = false;

            parentDataTable = parentdatatable;
            childDataTable = childdatatable;

            success = ExportFile(chartType, filePath, fileType);

            return success;
        }

        /// <summary>
        /// The delimiter has to be set before ConvertText, because the heading and row builders all
        /// read the field. An empty or null path gives an empty formatted path, and saveFile then
        /// reports success without writing. A chart type with no converter produces an empty file.
        /// </summary>
        public bool ExportFile(IChartView.ChartTypes chartType,
                               string filePath,
                               ExportManager.FileType fileType)
        {
            bool success = false;
            string exportText = "";

            delimiter = getDelimiter(fileType);

            exportText = ConvertText(chartType);

            string formattedfilePath = formatFilePath(filePath, fileType);

            success = saveFile(formattedfilePath, exportText, false);

            return success;
        }
        #endregion

        #region saveFile
        /// <summary>
        /// Starts as true, so a missing path counts as success. Otherwise the result is whatever
        /// FileFunctions.SaveFile returns for the text.
        /// </summary>
        private bool saveFile(string filePath, string fileText, bool encrypt)
        {
            bool success = true;

            FileFunctions objFileFunctions = new FileFunctions();

            if (filePath != "" && filePath != null)
            {
                success = (objFileFunctions.SaveFile(filePath, fileText, encrypt));
            }

            objFileFunctions = null;

            return success;
        }

        /// <summary>
        /// Cuts the path at its last dot and adds the extension for the file type. For example,
        /// "chart.txt" exported as CSV becomes "chart.csv", and "report" becomes "report.csv". An
        /// empty or null path returns an empty string.
        /// </summary>
        private string formatFilePath(string filePath, ExportManager.FileType fileType)
        {
            string newFilePath = "";

            if (filePath != null && filePath != "")
            {
                int point = filePath.LastIndexOf(".");
                string newExtension = getNewExtension(fileType);

                if (point == -1)
                {
                    newFilePath = filePath + newExtension;
                }
                else
                {
                    newFilePath = filePath.Substring(0, point) + newExtension;
                }
            }

            return newFilePath;
        }

        /// <summary>
        /// Only the two FileType members are mapped; any other value gives an empty extension.
        /// </summary>
        private string getNewExtension(ExportManager.FileType fileType)
        {
            string extension = "";

            switch (fileType)
            {
                case ExportManager.FileType.CSV:
                    extension = ".csv";
                    break;

                case ExportManager.FileType.TabDelimited:
                    extension = ".txt";
                    break;
            }

            return extension;
        }

        /// <summary>
        /// Builds the name from the current chart view's Text with ".csv" added, whatever export
        /// type will be chosen later.
        /// </summary>
        public string GetSuggestedFileName()
        {
            string fileName = "";

            if (openChartsManager != null)
            {
                if (openChartsManager.currentChartView != null)
                {
                    fileName = openChartsManager.currentChartView.Text + ".csv";
                }
            }

            return fileName;
        }

        
        #endregion

        #region ConvertText
        /// <summary>
        /// DesignChart, Inventory and Favorites each have a converter; any other chart type returns
        /// an empty string.
        /// </summary>
        private string ConvertText(IChartView.ChartTypes chartType)
        {
            string convertedText = "";

            switch (chartType)
            {
                case IChartView.ChartTypes.DesignChart:
                    convertedText = ConvertText_ThreadChart();
                    break;

                case IChartView.ChartTypes.Inventory:
                    convertedText = ConvertText_Inventory();
                    break;

                case IChartView.ChartTypes.Favorites:
                    convertedText = ConvertText_Favorites();
                    break;
            }

            return convertedText;
        }


        /// <summary>
        /// Writes only the first parent row as the chart's data line. That line has nine values;
        /// the first eight are each followed by the delimiter, and the sort value ends the line.
        /// The thread block then follows.
        /// </summary>
        private string ConvertText_ThreadChart()
        {
            string convertedText = "";
            DesignCharts objDesignCharts = new DesignCharts();

            DataRow designChartDataRow = null;

            if (displayColumnHeadings == true)
            {
                convertedText = convertedText + addColumnHeadings_ThreadChart();
            }

            if (parentDataTable != null)
            {
                if (parentDataTable.Rows.Count > 0)
                {
                    designChartDataRow = parentDataTable.Rows[0];

                    // Each comma inside a value is written as a backslash and a comma, so "Smith,
                    // Jane" becomes "Smith\, Jane". This happens for tab output as well, and only
                    // in this section.
                    convertedText = convertedText + designChartDataRow[objDesignCharts.FIELD_DESIGNCHARTNAME].ToString().Replace(",", "\\,") + delimiter;
                    convertedText = convertedText + designChartDataRow[objDesignCharts.FIELD_DESIGNCHARTPATTERNNAME].ToString().Replace(",", "\\,") + delimiter;
                    convertedText = convertedText + designChartDataRow[objDesignCharts.FIELD_DESIGNCHARTDESIGNEDBY].ToString().Replace(",", "\\,") + delimiter;
                    convertedText = convertedText + designChartDataRow[objDesignCharts.FIELD_DESIGNCHARTCOMPANY].ToString().Replace(",", "\\,") + delimiter;
                    convertedText = convertedText + designChartDataRow[objDesignCharts.FIELD_DESIGNCHARTCOPYRIGHT].ToString().Replace(",", "\\,") + delimiter;
                    convertedText = convertedText + designChartDataRow[objDesignCharts.FIELD_DESIGNCHARTNOTES].ToString().Replace(",", "\\,") + delimiter;
                    convertedText = convertedText + designChartDataRow[objDesignCharts.FIELD_DESIGNCHARTIMAGEFILENAME].ToString().Replace(",", "\\,") + delimiter;
                    convertedText = convertedText + designChartDataRow[objDesignCharts.FIELD_DESIGNCHARTEMBEDDEDIMAGE].ToString().Replace(",", "\\,") + delimiter;

                    if (designChartDataRow[objDesignCharts.FIELD_DESIGNCHARTSORT] != null)
                    {
                        convertedText = convertedText + designChartDataRow[objDesignCharts.FIELD_DESIGNCHARTSORT].ToString();
                    }

                    convertedText = convertedText + System.Environment.NewLine;
                }

                // Runs whenever parentDataTable is non-null, even when it has no rows, so the
                // thread block can appear without a chart line.
                convertedText = convertedText + ConvertText_ThreadChartThreads();
            }

            designChartDataRow = null;
            objDesignCharts = null;

            return convertedText;
        }

        private string addColumnHeadings_ThreadChart()
        {
            string columnHeadings = "";

            columnHeadings = columnHeadings + "NAME" + delimiter;
            columnHeadings = columnHeadings + "PATTERNNAME" + delimiter;
            columnHeadings = columnHeadings + "DESIGNEDBY" + delimiter;
            columnHeadings = columnHeadings + "COMPANY" + delimiter;
            columnHeadings = columnHeadings + "COPYRIGHT" + delimiter;
            columnHeadings = columnHeadings + "NOTES";

            columnHeadings = columnHeadings + System.Environment.NewLine;

            return columnHeadings;
        }

        /// <summary>
        /// Writes one line per child row that is not deleted. Each line holds a running row number,
        /// then four fields for the thread, then four for the match thread. The row number counts
        /// only the rows that are written.
        /// </summary>
        private string ConvertText_ThreadChartThreads()
        {
            string convertedText = "";
            DesignChartThreads objDesignChartThreads = new DesignChartThreads();
            int row = 1;
            DataRow brandDataRow = null;
            DataRow threadDataRow = null;
            DataRow matchBrandDataRow = null;
            DataRow matchThreadDataRow = null;

            if (displayColumnHeadings == true)
            {
                convertedText = convertedText + addColumnHeadings_ThreadChartThreads();
            }

            row = 1;

            // The maximum and the "of N" total count every row in Rows, including rows marked
            // Deleted. Those rows are skipped below, so the shown row number can stop short of N.
            InitializeProgressBar("Exporting Thread Chart" + System.Environment.NewLine + "Row " + row + " of " + childDataTable.Rows.Count,
                                  0,
                                  childDataTable.Rows.Count,
                                  1);

            if (childDataTable != null)
            {
                foreach (DataRow designchartthreadsDataRow in childDataTable.Rows)
                {
                    // Reading columns of a row in the Deleted state throws
                    // DeletedRowInaccessibleException, so those rows are skipped before any field
                    // access.
                    if (designchartthreadsDataRow.RowState != DataRowState.Deleted)
                    {
                        UpdateProgressBar("Exporting Thread Chart" + System.Environment.NewLine + "Row " + row + " of " + childDataTable.Rows.Count);

                        // IDs are passed as strings. An empty value gives a null row, and
                        // ConvertText_Thread then writes empty fields. A non-numeric value throws
                        // from Convert.ToInt32 inside the lookup.
                        brandDataRow = getBrandInfo(designchartthreadsDataRow[objDesignChartThreads.FIELD_DESIGNCHARTTHREADBRANDID].ToString());
                        threadDataRow = getThreadInfo(designchartthreadsDataRow[objDesignChartThreads.FIELD_DESIGNCHARTTHREADTHREADID].ToString());
                        matchBrandDataRow = getBrandInfo(designchartthreadsDataRow[objDesignChartThreads.FIELD_DESIGNCHARTTHREADMATCHBRANDID].ToString());
                        matchThreadDataRow = getThreadInfo(designchartthreadsDataRow[objDesignChartThreads.FIELD_DESIGNCHARTTHREADMATCHTHREADID].ToString());

                        convertedText = convertedText + row + delimiter;

                        // Each ConvertText_Thread call returns four fields separated by three
                        // delimiters; the delimiter added here separates the two groups.
                        convertedText = convertedText + ConvertText_Thread(brandDataRow, threadDataRow, delimiter) + delimiter;
                        convertedText = convertedText + ConvertText_Thread(matchBrandDataRow, matchThreadDataRow, delimiter);
                        convertedText = convertedText + System.Environment.NewLine;

                        row = row + 1;
                    }
                }
            }

            TerminateProgressBar();

            objDesignChartThreads = null;

            return convertedText;
        }

        private string addColumnHeadings_ThreadChartThreads()
        {
            string columnHeadings = "";

            columnHeadings = columnHeadings + "ROW" + delimiter;
            columnHeadings = columnHeadings + "BRAND NAME" + delimiter;
            columnHeadings = columnHeadings + "THREAD COLOR" + delimiter;
            columnHeadings = columnHeadings + "THREAD NAME" + delimiter;
            columnHeadings = columnHeadings + "MATCH BRAND NAME" + delimiter;
            columnHeadings = columnHeadings + "MATCH THREAD COLOR" + delimiter;
            columnHeadings = columnHeadings + "MATCH THREAD NAME";

            columnHeadings = columnHeadings + System.Environment.NewLine;

            return columnHeadings;
        }

        /// <summary>
        /// For each favorite row, writes name, notes and last-updated, each followed by the
        /// delimiter, then that favorite's thread block. Unlike the design chart line, these values
        /// are written without escaping commas. The ID is parsed with Convert.ToInt32, so an empty
        /// or non-numeric ID throws FormatException, which is not caught here.
        /// </summary>
        private string ConvertText_Favorites()
        {
            string convertedText = "";
            Favorites objFavorites = new Favorites();

            int row = 1;

            if (displayColumnHeadings == true)
            {
                convertedText = convertedText + addColumnHeadings_Favorite();
            }

            row = 1;

            if (parentDataTable != null)
            {
                foreach (DataRow favoritesDataRow in parentDataTable.Rows)
                {
                    convertedText = convertedText + favoritesDataRow[objFavorites.FIELD_FAVORITENAME].ToString() + delimiter;
                    convertedText = convertedText + favoritesDataRow[objFavorites.FIELD_FAVORITENOTES].ToString() + delimiter;
                    convertedText = convertedText + favoritesDataRow[objFavorites.FIELD_FAVORITELASTUPDATED].ToString() + delimiter;
                    convertedText = convertedText + System.Environment.NewLine;
                    convertedText = convertedText + ConvertText_FavoriteThreads(System.Convert.ToInt32(favoritesDataRow[objFavorites.FIELD_FAVORITEID].ToString()));

                    row = row + 1;
                }
            }


            objFavorites = null;

            return convertedText;
        }

        private string addColumnHeadings_Favorite()
        {
            string columnHeadings = "";

            columnHeadings = columnHeadings + "NAME" + delimiter;
            columnHeadings = columnHeadings + "NOTES" + delimiter;
            columnHeadings = columnHeadings + "LAST UPDATED" + delimiter;

            columnHeadings = columnHeadings + System.Environment.NewLine;

            return columnHeadings;
        }

        /// <summary>
        /// Selects the child rows that belong to one favorite and writes one numbered line per row,
        /// with thread and match-thread fields looked up by ID. DataTable.Select with a filter
        /// returns only current rows, so deleted rows never reach the loop and need no RowState
        /// check.
        /// </summary>
        private string ConvertText_FavoriteThreads(int favoriteListID)
        {
            string convertedText = "";
            FavoriteThreads objFavoriteThreads = new FavoriteThreads();

            if (displayColumnHeadings == true)
            {
                convertedText = convertedText + addColumnHeadings_FavoriteThreads();
            }

            // Looked up through Favorites.Find rather than the parent table, and used only in the
            // progress text; an unknown ID shows an empty name.
            string favoriteName = GetFavoriteName(favoriteListID);

            int row = 1;
            // The Convert expression casts the column to Int32 before comparing, so the match is
            // numeric even if the column holds text. With ID 7 the filter ends in "= 7".
            string strFilter = "Convert(" + objFavoriteThreads.FIELD_FAVORITETHREADFAVORITEID + ", 'System.Int32') = " + favoriteListID;

            if (childDataTable != null)
            {
                DataRow[] objDataRows = childDataTable.Select(strFilter);

                // The maximum is the whole child table's row count, while each list steps only its
                // own rows. TerminateProgressBar then jumps the bar to its maximum when the list
                // is done.
                InitializeProgressBar("Exporting the " + favoriteName + " My Favorites List" + System.Environment.NewLine + "Row " + row + " of " + objDataRows.Length,
                                      0,
                                      childDataTable.Rows.Count,
                                      1);

                if (objDataRows != null)
                {
                    foreach (DataRow favoriteThreadsDataRow in objDataRows)
                    {
                        UpdateProgressBar("Exporting the " + favoriteName + " My Favorites List" + System.Environment.NewLine + "Row " + row + " of " + objDataRows.Length);

                        DataRow brandDataRow = getBrandInfo(favoriteThreadsDataRow[objFavoriteThreads.FIELD_FAVORITETHREADBRANDID].ToString());
                        DataRow threadDataRow = getThreadInfo(favoriteThreadsDataRow[objFavoriteThreads.FIELD_FAVORITETHREADTHREADID].ToString());
                        DataRow matchBrandDataRow = getBrandInfo(favoriteThreadsDataRow[objFavoriteThreads.FIELD_FAVORITETHREADMATCHBRANDID].ToString());
                        DataRow matchThreadDataRow = getThreadInfo(favoriteThreadsDataRow[objFavoriteThreads.FIELD_FAVORITETHREADMATCHTHREADID].ToString());

                        convertedText = convertedText + row + delimiter;

                        convertedText = convertedText + ConvertText_Thread(brandDataRow, threadDataRow, delimiter) + delimiter;
                        convertedText = convertedText + ConvertText_Thread(matchBrandDataRow, matchThreadDataRow, delimiter);
                        convertedText = convertedText + System.Environment.NewLine;

                        row = row + 1;
                    }
                }

                TerminateProgressBar();
            }

            objFavoriteThreads = null;

            return convertedText;
        }

        private string addColumnHeadings_FavoriteThreads()
        {
            string columnHeadings = "";

            columnHeadings = columnHeadings + "ROW" + delimiter;
            columnHeadings = columnHeadings + "BRAND NAME" + delimiter;
            columnHeadings = columnHeadings + "THREAD COLOR" + delimiter;
            columnHeadings = columnHeadings + "THREAD NAME" + delimiter;
            columnHeadings = columnHeadings + "MATCH BRAND NAME" + delimiter;
            columnHeadings = columnHeadings + "MATCH THREAD COLOR" + delimiter;
            columnHeadings = columnHeadings + "MATCH THREAD NAME";

            columnHeadings = columnHeadings + System.Environment.NewLine;

            return columnHeadings;
        }

        /// <summary>
        /// Returns an empty string when Find returns no row.
        /// </summary>
        public string GetFavoriteName(int favoriteID)
        {
            string name = "";

            Favorites objFavorites = new Favorites();

            DataRow favoriteDataRow = objFavorites.Find(favoriteID);

            if (favoriteDataRow != null)
            {
                name = favoriteDataRow[objFavorites.FIELD_FAVORITENAME].ToString();
            }

            objFavorites = null;

            return name;
        }



        /// <summary>
        /// Same structure as the favorites export, but last-updated ends the parent line without a
        /// trailing delimiter. The inventory ID must parse as an Int32, or Convert.ToInt32 throws.
        /// </summary>
        private string ConvertText_Inventory()
        {
            string convertedText = "";
            Inventories objInventories = new Inventories();

            if (displayColumnHeadings == true)
            {
                convertedText = convertedText + addColumnHeadings_Inventory();
            }

            if (parentDataTable != null)
            {
                foreach (DataRow inventoriesDataRow in parentDataTable.Rows)
                {
                    convertedText = convertedText + inventoriesDataRow[objInventories.FIELD_INVENTORYNAME].ToString() + delimiter;
                    convertedText = convertedText + inventoriesDataRow[objInventories.FIELD_INVENTORYNOTES].ToString() + delimiter;
                    convertedText = convertedText + inventoriesDataRow[objInventories.FIELD_INVENTORYLASTUPDATED].ToString();
                    convertedText = convertedText + System.Environment.NewLine;

                    convertedText = convertedText + ConvertText_InventoryThreads(System.Convert.ToInt32(inventoriesDataRow[objInventories.FIELD_INVENTORYID].ToString()));
                }
            }

            objInventories = null;
            return convertedText;
        }

        private string addColumnHeadings_Inventory()
        {
            string columnHeadings = "";

            columnHeadings = columnHeadings + "NAME" + delimiter;
            columnHeadings = columnHeadings + "NOTES" + delimiter;
            columnHeadings = columnHeadings + "LAST UPDATED";

            columnHeadings = columnHeadings + System.Environment.NewLine;

            return columnHeadings;
        }

        /// <summary>
        /// Unlike the other thread blocks, brand and thread values come straight from columns of
        /// the child row, with no ID lookups. Each line holds the row number, brand, color, name,
        /// color family, amount, location and notes, with a delimiter after notes.
        /// </summary>
        private string ConvertText_InventoryThreads(int inventoryListID)
        {
            string convertedText = "";
            InventoryThreads objInventoryThreads = new InventoryThreads();

            if (displayColumnHeadings == true)
            {
                convertedText = convertedText + addColumnHeadings_InventoryThreads();
            }

            string inventoryListName = GetInventoryName(inventoryListID);

            int row = 1;
            string strFilter = "Convert(" + objInventoryThreads.FIELD_INVENTORYTHREADINVENTORYID + ", 'System.Int32') = " + inventoryListID;

            if (childDataTable != null)
            {
                // Select returns only current rows matching the inventory ID, cast to Int32 as in
                // the favorites filter.
                DataRow[] objDataRows = childDataTable.Select(strFilter);

                InitializeProgressBar("Exporting the " + inventoryListName + " My Inventory List" + System.Environment.NewLine + "Row " + row + " of " + objDataRows.Length,
                                      0,
                                      childDataTable.Rows.Count,
                                      1);

                // Rows are written in the order Select returns them; the row number restarts at 1
                // for each inventory list.
                foreach (DataRow inventoryThreadsDataRow in objDataRows)
                {
                    UpdateProgressBar("Exporting the " + inventoryListName + " My Inventory List" + System.Environment.NewLine + "Row " + row + " of " + objDataRows.Length);

                    string brandName = inventoryThreadsDataRow[objInventoryThreads.FIELD_BRANDNAME].ToString();
                    string threadColor = inventoryThreadsDataRow[objInventoryThreads.FIELD_THREADCOLOR].ToString();
                    string threadName = inventoryThreadsDataRow[objInventoryThreads.FIELD_THREADNAME].ToString();
                    string colorFamilyName = inventoryThreadsDataRow[objInventoryThreads.FIELD_THREADCOLORFAMILYNAME].ToString();

                    convertedText = convertedText + row + delimiter;
                    convertedText = convertedText + ConvertText_Thread(brandName, threadColor, threadName, colorFamilyName, delimiter) + delimiter;
                    convertedText = convertedText + inventoryThreadsDataRow[objInventoryThreads.FIELD_INVENTORYTHREADAMOUNT].ToString() + delimiter;
                    convertedText = convertedText + inventoryThreadsDataRow[objInventoryThreads.FIELD_INVENTORYTHREADLOCATION].ToString() + delimiter;
                    convertedText = convertedText + inventoryThreadsDataRow[objInventoryThreads.FIELD_INVENTORYTHREADNOTES].ToString() + delimiter;
                    convertedText = convertedText + System.Environment.NewLine;

                    row = row + 1;
                }

                TerminateProgressBar();
            }

            objInventoryThreads = null;

            return convertedText;
        }

        private string addColumnHeadings_InventoryThreads()
        {
            string columnHeadings = "";

            columnHeadings = columnHeadings + "ROW" + delimiter;
            columnHeadings = columnHeadings + "BRAND NAME" + delimiter;
            columnHeadings = columnHeadings + "THREAD COLOR" + delimiter;
            columnHeadings = columnHeadings + "THREAD NAME" + delimiter;
            columnHeadings = columnHeadings + "COLOR FAMILY" + delimiter;
            columnHeadings = columnHeadings + "AMOUNT" + delimiter;
            columnHeadings = columnHeadings + "LOCATION" + delimiter;
            columnHeadings = columnHeadings + "NOTES";

            columnHeadings = columnHeadings + System.Environment.NewLine;

            return columnHeadings;
        }

        public string GetInventoryName(int inventoryID)
        {
            string name = "";

            Inventories objInventories = new Inventories();

            DataRow inventoryDataRow = objInventories.Find(inventoryID);

            if (inventoryDataRow != null)
            {
                name = inventoryDataRow[objInventories.FIELD_INVENTORYNAME].ToString();
            }

            objInventories = null;

            return name;
        }

        /// <summary>
        /// Always returns four fields separated by three delimiters. The first separator uses the
        /// parameter, while the color and name separators use the instance field; every call shown
        /// passes the field itself. A missing thread row gives "Brand,,," in CSV, and both rows
        /// missing give ",,,".
        /// </summary>
        private string ConvertText_Thread(DataRow brandDataRow, DataRow threadDataRow, string delimiter)
        {
            string convertedText = "";
            Brands objBrands = new Brands();
            Threads objThreads = new Threads();

            if (brandDataRow != null)
            {
                convertedText = convertedText + brandDataRow[objBrands.FIELD_BRANDDISPLAYNAME].ToString();
            }

            convertedText = convertedText + delimiter;

            if (threadDataRow != null)
            {
                convertedText = convertedText + threadDataRow[objThreads.FIELD_THREADCOLOR].ToString() + this.delimiter;
                convertedText = convertedText + threadDataRow[objThreads.FIELD_THREADNAME].ToString() + this.delimiter;
                convertedText = convertedText + threadDataRow[objThreads.FIELD_COLORFAMILYNAME].ToString();
            }
            else
            {
                convertedText = convertedText + delimiter + delimiter;
            }

            objBrands = null;
            objThreads = null;

            return convertedText;
        }

        /// <summary>
        /// Writes the four fields separated by three delimiters, even when color, name and color
        /// family are all empty.
        /// </summary>
        private string ConvertText_Thread(string brandDisplayName, string threadColor, string threadName, string colorFamilyName, string delim)
        {
            string convertedText = "";

            convertedText = convertedText + brandDisplayName;
            convertedText = convertedText + delimiter;
            convertedText = convertedText + threadColor + delimiter;
            convertedText = convertedText + threadName + delimiter;
            convertedText = convertedText + colorFamilyName;

            return convertedText;
        }

        /// <summary>
        /// An empty or null ID returns null without calling Find. Otherwise the ID is parsed with
        /// Convert.ToInt32, which throws on non-numeric text, and the result of Brands.Find is
        /// returned.
        /// </summary>
        private DataRow getBrandInfo(string brandID)
        {
            DataRow brandDataRow = null;
            Brands objBrands = new Brands();

            if (brandID != "" && brandID != null)
            {
                brandDataRow = objBrands.Find(Convert.ToInt32(brandID));
            }

            objBrands = null;

            return brandDataRow;
        }

        /// <summary>
        /// Same rule as getBrandInfo: an empty ID gives null, a non-numeric one throws, and
        /// anything else goes to Threads.Find.
        /// </summary>
        private DataRow getThreadInfo(string threadID)
        {
            DataRow threadDataRow = null;
            Threads objThreads = new Threads();

            if (threadID != "" && threadID != null)
            {
                threadDataRow = objThreads.Find(Convert.ToInt32(threadID));
            }

            objThreads = null;

            return threadDataRow;
        }
        #endregion

        #region Delimited Text Conversion
        /// <summary>
        /// CSV maps to a comma and TabDelimited to a tab character; any other value gives an empty
        /// delimiter.
        /// </summary>
        private string getDelimiter(ExportManager.FileType fileType)
        {
            string delimiter = "";

            switch (fileType)
            {
                case ExportManager.FileType.CSV:
                    delimiter = ",";
                    break;

                case ExportManager.FileType.TabDelimited:
                    delimiter = "\t";
                    break;
            }

            return delimiter;
        }
        #endregion

        #region GetExtension
        /// <summary>
        /// Returns the text after the last dot, in lower case and without the dot. "Chart.CSV"
        /// gives "csv". A path with no dot, or one ending in a dot, gives an empty string.
        /// </summary>
        public string GetExtension(string filePath)
        {
            string extension = "";

            if (filePath != null && filePath != "")
            {
                int point = filePath.LastIndexOf(".");

                if (point >= 0)
                {
                    extension = filePath.Substring(point + 1).ToLower();
                }
            }

            return extension;
        }
        #endregion

        #region GetFileType
        /// <summary>
        /// Only the extension argument decides the result: "csv" in any case gives CSV, and
        /// anything else gives TabDelimited. A null extension throws on ToLower.
        /// </summary>
        public ExportManager.FileType GetFileType(string filePath, string extension)
        {
            ExportManager.FileType fileType = ExportManager.FileType.TabDelimited;
            string delimiter = getDelimiter(fileType);

            if (extension.ToLower() == "csv")
                fileType = ExportManager.FileType.CSV;

            return fileType;
        }
        #endregion

        #region ProgressBar Functions
        /// <summary>
        /// Shows the bar, sets its range and resets its value to the minimum before any step. The
        /// label text is set even when no bar is present.
        /// </summary>
        private void InitializeProgressBar(string description,
                                           int minimum,
                                           int maximum,
                                           int step)
        {
            if (progressBar != null)
            {
                progressBar.Visible = true;
                progressBar.Minimum = minimum;
                progressBar.Maximum = maximum;
                progressBar.Value = minimum;
                progressBar.Step = step;
                progressBar.BringToFront();
            }

            if (labelCurrentProcess != null)
            {
                labelCurrentProcess.Text = description;
            }
                
        }

        /// <summary>
        /// When the bar is already full it is reset to the minimum, so the next PerformStep keeps
        /// it moving. The label text changes only when a bar exists. The Refresh calls repaint at
        /// once, because the export runs on the UI thread.
        /// </summary>
        private void UpdateProgressBar(string description)
        {
            if (progressBar != null)
            {
                if (progressBar.Value == progressBar.Maximum)
                {
                    progressBar.Value = progressBar.Minimum;
                }

                progressBar.PerformStep();

                if (labelCurrentProcess != null)
                {
                    labelCurrentProcess.Text = description;
                }
                progressBar.Refresh();

                if (labelCurrentProcess != null)
                {
                    labelCurrentProcess.Refresh();
                    labelCurrentProcess.Parent.Refresh();
                }

                if (progressBar.Parent != null)
                {
                    progressBar.Parent.Refresh();
                }
            }

            // DoEvents processes pending window messages, so the screen repaints and user input
            // can be handled while the export text is still being built.
            Application.DoEvents();
        }

        /// <summary>
        /// Fills the bar, clears the label and hides the bar; nothing happens when no bar was
        /// supplied.
        /// </summary>
        private void TerminateProgressBar()
        {
            if (progressBar != null)
            {
                progressBar.Value = progressBar.Maximum;

                if (labelCurrentProcess != null)
                {
                    labelCurrentProcess.Text = "";
                }

                progressBar.Visible = false;
            }
        }
        #endregion


        /// <summary>
        /// Virtual, so a subclass can supply another default. Returns an empty string when the
        /// module or its system preference is missing.
        /// </summary>
        public virtual string GetDefaultDirectory()
        {
            string defaultDirectory = "";

            if (currentModule != null)
            {
                if (currentModule.systemPreference != null)
                {
                    defaultDirectory = currentModule.systemPreference.DefaultDirectory;
                }
            }

            return defaultDirectory;
        }

        /// <summary>
        /// Returns an empty string when the module or its module preference is missing.
        /// </summary>
        public string GetLastDirectory()
        {
            string lastDirectory = "";

            if (currentModule != null)
            {
                if (currentModule.modulePreference != null)
                {
                    lastDirectory = currentModule.modulePreference.LastDirectory_ImportExport;
                }
            }

            return lastDirectory;
        }

        /// <summary>
        /// A value holding a comma is cut to its first entry, then reduced to its folder before it
        /// is stored and saved. For example, "C:\a\x.csv,C:\a\y.csv" becomes "C:\a\x.csv", then
        /// "C:\a". A null argument throws on IndexOf.
        /// </summary>
        public void SetLastDirectory(string newDirectoryName)
        {
            string newDirName = newDirectoryName;

            if (newDirectoryName.IndexOf(commaDelimiter) != -1)
            {
                string[] directoryarray = newDirectoryName.Split(charCommaDelimiter);
                newDirName = directoryarray[0];
            }

            newDirName = GetDirectoryFromFileName(newDirName);

            if (currentModule != null)
            {
                if (currentModule.modulePreference != null)
                {
                    currentModule.modulePreference.LastDirectory_ImportExport = newDirName;
                    currentModule.modulePreference.Save();
                }
            }
        }

        /// <summary>
        /// Returns the text before the last backslash, so "C:\a\b.csv" gives "C:\a". A path with no
        /// backslash, or one whose only backslash is at position 0, gives an empty string.
        /// </summary>
        public string GetDirectoryFromFileName(string filePath)
        {
            string directory = "";

            if (filePath != null && filePath != "")
            {
                int point = filePath.LastIndexOf("\\");

                if (point > 0)
                {
                    directory = filePath.Substring(0, point);
                }
            }

            return directory;
        }

        public string GetProgramName()
        {
            string programName = "";

            if (currentModule != null)
            {
                if (currentModule.moduleConfig_Module != null)
                {
                    programName = currentModule.moduleConfig_Module.ProgramName;
                }
            }

            return programName;
        }

        public string GetEmbroideryExtensions()
        {
            string embroideryExtensions = "";

            if (currentModule != null)
            {
                if (currentModule.systemConfig_System != null)
                {
                    embroideryExtensions = currentModule.systemConfig_System.Extension_EmbroideryFiles;
                }
            }

            return embroideryExtensions;
        }

        /// <summary>
        /// Turns "dst,pes" into "*.dst;*.pes" by adding "*." and ";" to each entry and then
        /// dropping the final semicolon. Split always returns at least one entry, so an empty
        /// setting still gives "*." and the Substring length never goes negative.
        /// </summary>
        public string GetEmbroideryExtensionList()
        {
            string embroideryExtensionList = "";
            string embroideryExtensions = GetEmbroideryExtensions();

            string[] extManager = embroideryExtensions.Split(charCommaDelimiter);
            foreach (string extString in extManager)
            {
                embroideryExtensionList = embroideryExtensionList + "*." + extString + ";";
            }

            embroideryExtensionList = embroideryExtensionList.Substring(0, embroideryExtensionList.Length - 1);

            return embroideryExtensionList;
        }

        public string GetModuleName(int moduleID)
        {
            string moduleName = "";

            Modules objModules = new Modules();

            DataRow moduleDataRow = objModules.Find(moduleID);

            if (moduleDataRow != null)
            {
                moduleName = moduleDataRow[objModules.FIELD_MODULENAME].ToString();
            }

            objModules = null;

            return moduleName;
        }

        /// <summary>
        /// Multiselect is on, and the returned string is split on commas to find the first file.
        /// The directory derived from that first path goes to SetLastDirectory. The raw string is
        /// returned unchanged, so callers must split it themselves.
        /// </summary>
        public string OpenFileDialog(string title, string filter)
        {
            DialogHelper objDialogHelper = new DialogHelper(currentModule);

            CommonOpenDialogFunctions objCommonOpenDialogFunctions = new CommonOpenDialogFunctions(currentModule);

            string extension = GetEmbroideryExtensions();
            string lastDirectory = GetLastDirectory();
            bool multiselect = true;

            string[] filePathCollection = null;

            string filePath = objCommonOpenDialogFunctions.OpenAFileDialog(title,
                                                                           extension,
                                                                           lastDirectory,
                                                                           filter,
                                                                           multiselect);

            if (filePath != null && filePath != "")
            {
                filePathCollection = filePath.Split(charCommaDelimiter);

                if (filePathCollection.Length > 0)
                {
                    string directoryPath = objDialogHelper.GetDirectoryFromFileName(filePathCollection[0]);

                    SetLastDirectory(directoryPath);
                }
            }

            objCommonOpenDialogFunctions = null;
            objDialogHelper = null;

            return filePath;
        }

        /// <summary>
        /// Passes "csv" as the default extension and the saved import/export folder as the start
        /// location. Unlike OpenFileDialog, it does not update the last directory afterwards.
        /// </summary>
        public string OpenSaveFileDialog(string title,
                                         string filter,
                                         string fileName)
        {
            CommonFormFunctions objCommonFormFunctions = new CommonFormFunctions();
            CommonSaveDialogFunctions objCommonDialogFunctions = new CommonSaveDialogFunctions(currentModule);

            string extension = "csv";
            string lastDirectory = GetLastDirectory();

            string filePath = objCommonDialogFunctions.SaveFileDialog(title,
                                                                      extension,
                                                                      lastDirectory,
                                                                      filter,
                                                                      fileName);           

            objCommonDialogFunctions = null;

            return filePath;
        }

        #region TextFile
        /// <summary>
        /// getDelimiter, getNewExtension and both GetFileType overloads map only these two members.
        /// </summary>
        public enum FileType
        {
            CSV = 0,
            TabDelimited = 1
        }

        /// <summary>
        /// "report.CSV" gives CSV, "notes.txt" gives TabDelimited, and any other or missing
        /// extension also falls back to TabDelimited.
        /// </summary>
        public ExportManager.FileType GetFileType(string filePath)
        {
            ExportManager.FileType fileType = ExportManager.FileType.TabDelimited;

            string extension = GetExtension(filePath);

            switch (extension.ToLower())
            {
                case "csv":
                    fileType = ExportManager.FileType.CSV;
                    break;

                case "txt":
                    fileType = ExportManager.FileType.TabDelimited;
                    break;

                default:
                    fileType = ExportManager.FileType.TabDelimited;
                    break;
            }

            return fileType;
        }
        #endregion

        #region DateTime
        /// <summary>
        /// Writes month/day/year in that fixed order, whatever the current culture, with no zero
        /// padding, so single-digit months and days stay one digit.
        /// </summary>
        public string FormatDate(DateTime dateTime)
        {
            string month = dateTime.Month.ToString();
            string day = dateTime.Day.ToString();
            string year = dateTime.Year.ToString();

            string formattedDate = month + "/" + day + "/" + year;

            return formattedDate;
        }
        #endregion

        #region IsNumber
        /// <summary>
        /// True only when Convert.ToInt32 accepts the string. Decimals, empty text and values
        /// outside the Int32 range throw and give false. A null string converts to 0 and gives
        /// true.
        /// </summary>
        public bool IsNumber(string strNumber)
        {
            try
            {
                int int32NumberTest = System.Convert.ToInt32(strNumber);
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion

        #region DisplayMessage
        /// <summary>
        /// An empty message shows nothing and returns Cancel. A null message passes the check and
        /// goes on to MsgBox.
        /// </summary>
        public DialogResult DisplayMessage(string message, MessageBoxButtons messageBoxButtons)
        {
            DialogResult result = DialogResult.Cancel;

            if (message != "")
            {
                CommonFormFunctions objCommonFormFunctions = new CommonFormFunctions();
                result = objCommonFormFunctions.MsgBox(null, message, "", messageBoxButtons);
                objCommonFormFunctions = null;
            }

            return result;
        }
        #endregion
    }
}
