/*
 * Runs the shared side of a multi-step import wizard, in which every step is a separate object
 * handled as an IImportWizard. This base holds the choices made so far, references to the wizard
 * form's controls, virtual hooks and event handlers for the steps to override, and the navigation
 * between steps. Moving to a step builds a new step object, copies everything into it with
 * SetVariables, makes it the one the form sends events to, and runs its Form_Load. Back rebuilds
 * the step named in formType_From. The rest fills combo boxes from data tables and carries out the
 * import into a thread chart, an inventory list, a favourites list or a brand.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.ImportController;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView;

namespace QuanoLix.easySuite.easyModules.easyThreads.Views.ImportWizard
{
    /// <summary>
    /// Base class of every step of the import wizard. The steps share the wizard form's controls
    /// and the choices made so far; SetVariables hands both on to the next step, and the form
    /// sends its button, radio button and combo box events to the current step.
    /// </summary>
    public class IImportWizard
    {
        #region Enums
        /// <summary>
        /// The wizard's steps: formType_From is the step that opened this one (Back), formType_To
        /// the one Next goes to.
        /// </summary>
        public enum ImportWizardFormType
        {
            /// <summary>
            /// None means there is no step to go back to, so buttonBack_Click does nothing.
            /// OpenPreviousForm sends None, like every value it has no case for, to the file step.
            /// </summary>
            None,
            SelectFile,
            SelectChartType,
            SelectChart,
            SelectBrand,
            SelectInfo,
            Import,
            Congratulations,
            Problem
        }
        #endregion

        #region Variables
        private const string MODULENAME = "IImportWizard.cs";

        /// <summary>
        /// These are indexes into infoArray. setChartInformation writes entry i to the i-th field
        /// of its own field list, so these values must follow the order of that list.
        /// </summary>
        public const int INFO_CHARTNAME = 0;
        public const int INFO_CHARTSETNAME = 1;
        public const int INFO_CHARTDESIGNEDBY = 2;
        public const int INFO_CHARTCOMPANY = 3;
        public const int INFO_CHARTCOPYRIGHT = 4;
        public const int INFO_CHARTNOTES = 5;

        public ErrorLogger errorLogger = new ErrorLogger();
        public easyModule currentModule;
        public int currentModuleID = 0;
        public Form mdiParent;
        public ImportManager importManager;
        public ImportWizardForm importWizardForm;
        public IImportWizard currentImportWizard;
        public OpenChartsManager openChartsManager;

        /// <summary>
        /// Whatever currentFormType holds when SetVariables runs becomes the next step's
        /// formType_From, which is how Back finds its way to this step.
        /// </summary>
        public ImportWizardFormType currentFormType = ImportWizardFormType.None;
        public ImportWizardFormType formType_From = ImportWizardFormType.None;
        public ImportWizardFormType formType_To = ImportWizardFormType.None;

        // The choices made so far
        public string filePath = "";
        /// <summary>
        /// ImportFiles returns false at once while this is null, so a file must be chosen before
        /// the import step.
        /// </summary>
        public string[] fileNamesList;
        /// <summary>
        /// With the default DesignChart, ImportFiles takes its default branch and imports into a
        /// thread chart.
        /// </summary>
        public IChartView.ChartTypes chartType = IChartView.ChartTypes.DesignChart;
        public bool newChart = false;
        /// <summary>
        /// Read through the INFO_ indexes; getListName takes a new list's name from entry 0.
        /// </summary>
        public string[] infoArray;
        public int manufacturerID = 0;
        public string manufacturerName = "";
        public string selectedManufacturer = "";
        public string selectedBrand = "";
        public string selectedFromBrand = "";
        public string selectedToBrand = "";
        public string selectedChartName = "";
        public string selectedInventoryList = "";
        public string selectedFavoritesList = "";
        /// <summary>
        /// When this is nonzero, the Threads import uses it in place of the ID looked up from the
        /// brand names.
        /// </summary>
        public int brandToID = 0;
        public string brandToName = "";
        public bool autoConvert = true;
        public bool useColorFile = true;

        public string message = "";
        public int errorCode = 0;
        public string errorMessage = "";

        public string buttonText_Back = "<< &Back";
        public string buttonText_Next = "&Next >>";
        public string buttonText_Finish = "&Finish";

        public string commaDelimiter = ",";
        /// <summary>
        /// Stays null until SetDelimiters has run.
        /// </summary>
        public char[] charCommaDelimiter;

        public int heightMargin = 10;
        public int widthMargin = 10;
        #endregion

        #region Controls
        public System.ComponentModel.Container components = null;

        // The wizard form's controls, shared by every step
        public Panel panelDetails;
        public Label labelDescription;
        public Label labelCurrentProcess;
        public Panel panelLine1;
        public Panel panelLine5;
        public Button buttonBack;
        public Button buttonNext;
        public ProgressBar progressBar;
        public PictureBox pictureBoxDesignImage;
        public Label labelFileName;
        public TextBox textBoxFileName;
        public Button buttonBrowse;
        public RadioButton radioButtonChartType_ChartThread;
        public RadioButton radioButtonChartType_Inventory;
        public RadioButton radioButtonChartType_Favorites;
        public RadioButton radioButtonChartType_SystemThreadChart;
        public ComboBox comboBoxManufacturer;
        public Label labelBrandFrom;
        public Label labelBrandTo;
        public ComboBox comboBoxBrandFrom;
        public ComboBox comboBoxBrandTo;
        public Button buttonAddBrand;
        public CheckBox checkBoxAutoConvert;
        public CheckBox checkBoxUseColorFile;
        #endregion

        #region Constructors
        /// <summary>
        /// Fields keep their initial values, and the control references stay null until
        /// SetVariables copies them in.
        /// </summary>
        public IImportWizard()
        {
        }
        #endregion

        #region Common Form Handling
        public void SetDelimiters()
        {
            // Turns the delimiter string into a char array, so a delimiter of more than one
            // character gives one separator char per character.
            charCommaDelimiter = commaDelimiter.ToCharArray();
        }

        public virtual void SetControls()
        {
        }

        public virtual void HideControls()
        {
        }

        public virtual void InitializeVariables()
        {
        }

        public virtual void SetFormFieldValues()
        {
        }

        public virtual bool ValidateForm()
        {
            // Steps that do not override this never block their Next button.
            return true;
        }

        /// <summary>
        /// Lets a step set its own state before its controls are laid out.
        /// </summary>
        public virtual void Form_Load(object sender, EventArgs e)
        {
            // The order matters: variables are set before the controls are laid out, and field
            // values are written last, into controls that are already in place. A failure in any
            // call is logged and the calls after it are skipped, so the step is current but only
            // partly set up.
            try
            {
                InitializeVariables();
                SetControls();
                SetFormFieldValues();
            }
            catch (Exception ex)
            {
                errorLogger.LogError(MODULENAME, "Form_Load()", ex.Message, ex.StackTrace, ex);
            }
        }

        public virtual void Form_Resize(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Repaints the wizard form while a step works on the UI thread.
        /// </summary>
        public void Refresh()
        {
            if (importWizardForm != null)
            {
                importWizardForm.Refresh();
            }
        }
        #endregion

        #region Event Handlers
        public virtual void buttonBack_Click(object sender, EventArgs e)
        {
            // HideControls runs before the previous step is opened, so this step's controls are
            // hidden before that step sets up its own on the same shared controls.
            if (formType_From != ImportWizardFormType.None)
            {
                HideControls();
                OpenPreviousForm();
            }
        }

        public virtual void buttonNext_Click(object sender, EventArgs e)
        {
        }

        public virtual void buttonBrowse_Click(object sender, EventArgs e)
        {
        }

        public virtual void buttonAddBrand_Click(object sender, EventArgs e)
        {
        }

        public virtual void radioButtonChartType_ChartThread_CheckedChanged(object sender, EventArgs e)
        {
        }

        public virtual void radioButtonChartType_Inventory_CheckedChanged(object sender, EventArgs e)
        {
        }

        public virtual void radioButtonChartType_Favorites_CheckedChanged(object sender, EventArgs e)
        {
        }

        public virtual void radioButtonChartType_SystemThreadChart_CheckedChanged(object sender, EventArgs e)
        {
        }

        public virtual void comboBoxManufacturer_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        public virtual void comboBoxBrandFrom_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        public virtual void comboBoxBrandTo_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        public virtual void checkBoxAutoConvert_CheckedChanged(object sender, EventArgs e)
        {
        }

        public virtual void checkBoxUseColorFile_CheckedChanged(object sender, EventArgs e)
        {
        }
        #endregion

        #region Open Form Functions
        /// <summary>
        /// Makes the step the current one: it takes this step's choices and the shared controls,
        /// becomes the step the form sends its events to, and loads.
        /// </summary>
        private void openForm(IImportWizard nextForm)
        {
            // SetVariables copies this step's formType_From target and the shared controls before
            // Form_Load runs, so the new step loads with every earlier choice already in place.
            SetVariables(nextForm);
            currentImportWizard = nextForm;
            // Form_Load is called directly here and not by a form event, so its sender is a plain
            // object and carries nothing a handler could use.
            nextForm.Form_Load(new object(), new EventArgs());
        }

        public void OpenSelectFile()
        {
            // Only the file step also takes the wizard form and the parent form in its
            // constructor.
            openForm(new ImportWizard_SelectFile(openChartsManager, currentModuleID, mdiParent, importWizardForm, currentModule));
        }

        public void OpenSelectChartType()
        {
            openForm(new ImportWizard_SelectChartType(openChartsManager, currentModuleID, currentModule));
        }

        public void OpenSelectChart()
        {
            openForm(new ImportWizard_SelectChart(openChartsManager, currentModuleID, chartType, currentModule));
        }

        public void OpenSelectBrand()
        {
            openForm(new ImportWizard_SelectBrand(openChartsManager, currentModuleID, chartType, currentModule));
        }

        public void OpenSelectInfo()
        {
            openForm(new ImportWizard_SelectInfo(openChartsManager, currentModuleID, mdiParent, currentModule));
        }

        public void OpenImport()
        {
            openForm(new ImportWizard_Import(openChartsManager, currentModuleID, chartType, currentModule));
        }

        public void OpenCongratulations()
        {
            // Cleared before SetVariables copies it, so the final step has no step after it.
            formType_To = ImportWizardFormType.None;
            openForm(new ImportWizard_Congratulations(openChartsManager, currentModuleID, currentModule));
        }

        /// <summary>
        /// The problem step shows the message; its Back returns to the step that had the problem.
        /// </summary>
        public void OpenProblem(string problemMessage, ImportWizardFormType formtype_From, ImportWizardFormType formtype_To)
        {
            ImportWizard_Problem problemForm = new ImportWizard_Problem(openChartsManager, currentModuleID, currentModule);
            // Set on this object so that SetVariables passes the given target on to the problem
            // step.
            formType_To = formtype_To;
            SetVariables(problemForm);
            // Assigned after SetVariables, which would otherwise record this step's
            // currentFormType as the one Back goes to.
            problemForm.formType_From = formtype_From;
            problemForm.message = problemMessage;
            problemForm.errorMessage = problemMessage;
            currentImportWizard = problemForm;
            problemForm.Form_Load(new object(), new EventArgs());
        }

        public void OpenPreviousForm()
        {
            // Only four steps can be reopened by name. SelectFile, Import, Congratulations,
            // Problem and None all fall to the default and reopen the file step.
            switch (formType_From)
            {
                case ImportWizardFormType.SelectChartType:
                    OpenSelectChartType();
                    break;
                case ImportWizardFormType.SelectChart:
                    OpenSelectChart();
                    break;
                case ImportWizardFormType.SelectBrand:
                    OpenSelectBrand();
                    break;
                case ImportWizardFormType.SelectInfo:
                    OpenSelectInfo();
                    break;
                default:
                    OpenSelectFile();
                    break;
            }
        }

        /// <summary>
        /// Copies the choices and the shared controls into the next step, which records this step
        /// as the one to go back to.
        /// </summary>
        public void SetVariables(IImportWizard currentWizard)
        {
            // With a null step nothing is copied and the form keeps sending events to the step it
            // had.
            if (currentWizard != null)
            {
                currentWizard.mdiParent = mdiParent;
                currentWizard.formType_From = currentFormType;
                currentWizard.formType_To = formType_To;
                currentWizard.filePath = filePath;
                // Arrays are copied by reference, so every step shares the same fileNamesList and
                // infoArray, and a change to an entry is seen by the steps before it as well.
                currentWizard.fileNamesList = fileNamesList;
                currentWizard.chartType = chartType;
                currentWizard.newChart = newChart;
                currentWizard.infoArray = infoArray;
                currentWizard.manufacturerID = manufacturerID;
                currentWizard.manufacturerName = manufacturerName;
                currentWizard.selectedManufacturer = selectedManufacturer;
                currentWizard.selectedBrand = selectedBrand;
                currentWizard.selectedFromBrand = selectedFromBrand;
                currentWizard.selectedToBrand = selectedToBrand;
                currentWizard.selectedChartName = selectedChartName;
                currentWizard.selectedInventoryList = selectedInventoryList;
                currentWizard.selectedFavoritesList = selectedFavoritesList;
                currentWizard.brandToID = brandToID;
                currentWizard.brandToName = brandToName;
                currentWizard.autoConvert = autoConvert;
                currentWizard.useColorFile = useColorFile;
                currentWizard.currentModule = currentModule;
                currentWizard.currentModuleID = currentModuleID;
                currentWizard.openChartsManager = openChartsManager;

                // Only references are passed on, so every step works on the same control objects
                // that belong to the wizard form.
                currentWizard.panelDetails = panelDetails;
                currentWizard.labelDescription = labelDescription;
                currentWizard.labelCurrentProcess = labelCurrentProcess;
                currentWizard.panelLine1 = panelLine1;
                currentWizard.panelLine5 = panelLine5;
                currentWizard.buttonBack = buttonBack;
                currentWizard.buttonNext = buttonNext;
                currentWizard.progressBar = progressBar;
                currentWizard.pictureBoxDesignImage = pictureBoxDesignImage;
                currentWizard.labelFileName = labelFileName;
                currentWizard.textBoxFileName = textBoxFileName;
                currentWizard.buttonBrowse = buttonBrowse;
                currentWizard.radioButtonChartType_ChartThread = radioButtonChartType_ChartThread;
                currentWizard.radioButtonChartType_Inventory = radioButtonChartType_Inventory;
                currentWizard.radioButtonChartType_Favorites = radioButtonChartType_Favorites;
                currentWizard.radioButtonChartType_SystemThreadChart = radioButtonChartType_SystemThreadChart;
                currentWizard.comboBoxManufacturer = comboBoxManufacturer;
                currentWizard.labelBrandFrom = labelBrandFrom;
                currentWizard.labelBrandTo = labelBrandTo;
                currentWizard.comboBoxBrandFrom = comboBoxBrandFrom;
                currentWizard.comboBoxBrandTo = comboBoxBrandTo;
                currentWizard.buttonAddBrand = buttonAddBrand;
                currentWizard.checkBoxAutoConvert = checkBoxAutoConvert;
                currentWizard.checkBoxUseColorFile = checkBoxUseColorFile;

                // The manager is shared by all steps and is rewired to the shared controls on each
                // move. When this step has no manager, the next step keeps the importManager it
                // already had.
                if (importManager != null)
                {
                    // The step's manager reports progress on the shared controls.
                    importManager.progressBar = progressBar;
                    importManager.labelCurrentProcess = labelCurrentProcess;
                    importManager.mdiParent = mdiParent;
                    currentWizard.importManager = importManager;
                }

                if (importWizardForm != null)
                {
                    // From here on the form sends its events to the new step. The form's own
                    // formType_To is reset to None on every move.
                    importWizardForm.importWizard = currentWizard;
                    importWizardForm.formType_From = currentFormType;
                    importWizardForm.formType_To = ImportWizardFormType.None;
                }
                currentWizard.importWizardForm = importWizardForm;
                // The step points to itself, so a later move from it starts from the new step's
                // state.
                currentWizard.currentImportWizard = currentWizard;
            }
        }
        #endregion

        #region Combo Box Functions
        private void fillComboBox(ComboBox comboBox, DataTable dataTable, string fieldName, string filter)
        {
            // A null combo box is left as it is; a null table leaves the combo empty.
            if (comboBox != null)
            {
                CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
                comboBox.Items.Clear();
                if (dataTable != null)
                {
                    // An empty filter makes DataTable.Select return every row, which is how the
                    // manufacturer, inventory and favourites lists get all their entries.
                    foreach (DataRow dataRow in dataTable.Select(filter))
                    {
                        string item = commonFormatFunctions.FormatStringForDisplay(dataRow[fieldName].ToString());
                        // Items are compared after formatting, so two rows that format to the same
                        // text give a single entry, and rows that format to an empty string are
                        // dropped.
                        if (item != "" && !comboBox.Items.Contains(item))
                        {
                            comboBox.Items.Add(item);
                        }
                    }
                }
                // Sorting is turned on after the items are added, so the list is shown in
                // alphabetical order whatever order the rows came in.
                comboBox.Sorted = true;
                commonFormatFunctions = null;
            }
        }

        public void LoadManufacturersComboBox()
        {
            Manufacturers manufacturers = new Manufacturers();
            fillComboBox(comboBoxManufacturer, manufacturers.Load(), manufacturers.FIELD_MANUFACTURERNAME, "");
            manufacturers = null;
        }

        private string getBrandFilter(int manufacturerid)
        {
            Brands brands = new Brands();
            // A manufacturer ID of 3 gives the filter "<manufacturer ID field> = 3"; an ID of 0
            // gives an empty filter, which lists every brand.
            string filter = (manufacturerid != 0) ? brands.FIELD_BRANDMANUFACTURERID + " = " + manufacturerid : "";
            brands = null;
            return filter;
        }

        public void LoadBrandFromComboBox()
        {
            // 0 means no manufacturer filter.
            LoadBrandFromComboBox(0);
        }

        public void LoadBrandFromComboBox(int manufacturerid)
        {
            Brands brands = new Brands();
            fillComboBox(comboBoxBrandFrom, brands.Load(), brands.FIELD_BRANDDISPLAYNAME, getBrandFilter(manufacturerid));
            brands = null;
        }

        public void LoadBrandToComboBox()
        {
            LoadBrandToComboBox(0);
        }

        public void LoadBrandToComboBox(int manufacturerid)
        {
            Brands brands = new Brands();
            fillComboBox(comboBoxBrandTo, brands.Load(), brands.FIELD_BRANDDISPLAYNAME, getBrandFilter(manufacturerid));
            brands = null;
        }

        /// <summary>
        /// The titles of the open thread charts, into which the file can be imported.
        /// </summary>
        public void LoadThreadChartComboBox()
        {
            if (comboBoxBrandTo != null)
            {
                // The target combo is shared: it holds chart titles, inventory lists or favourite
                // lists, depending on which loader ran last.
                comboBoxBrandTo.Items.Clear();
                if (openChartsManager != null)
                {
                    foreach (IChartView chart in openChartsManager.openedCharts)
                    {
                        // Disposed windows and charts of other types are skipped. The titles keep
                        // the order in which the charts were opened, they are not sorted, and two
                        // charts with the same title both appear.
                        if (chart != null && !chart.IsDisposed && chart.currentChartType == IChartView.ChartTypes.DesignChart)
                        {
                            comboBoxBrandTo.Items.Add(chart.Text);
                        }
                    }
                }
            }
        }

        public void LoadInventoryListComboBox()
        {
            Inventories inventories = new Inventories();
            fillComboBox(comboBoxBrandTo, inventories.Load(), inventories.FIELD_INVENTORYNAME, "");
            inventories = null;
        }

        public void LoadFavoriteListComboBox()
        {
            Favorites favorites = new Favorites();
            fillComboBox(comboBoxBrandTo, favorites.Load(), favorites.FIELD_FAVORITENAME, "");
            favorites = null;
        }
        #endregion

        #region Import Functions
        /// <summary>
        /// Imports the chosen files into the chosen target: a new or an open thread chart, an
        /// inventory list, a favourites list, or the threads of a brand. Returns false, with the
        /// reason in the manager's errorMessage, when nothing could be imported.
        /// </summary>
        public bool ImportFiles()
        {
            bool success = false;

            if (importManager == null || fileNamesList == null)
            {
                return false;
            }

            int brandID = 0;
            // The source brand is tried first, and the target brand only when there is no source
            // name or its lookup gives 0. For example, with no source brand and a target brand of
            // "X", brandID is X's ID.
            if (selectedFromBrand != "")
            {
                brandID = importManager.GetBrandID(selectedFromBrand);
            }
            if (brandID == 0 && selectedToBrand != "")
            {
                brandID = importManager.GetBrandID(selectedToBrand);
            }

            // The brand import reads the files by itself and returns at once, without ReadThreads.
            // brandToID 12 wins over a looked-up 5; with brandToID 0, 5 is used.
            if (chartType == IChartView.ChartTypes.Threads)
            {
                return importManager.ImportIntoBrand(fileNamesList, (brandToID != 0) ? brandToID : brandID);
            }

            List<int[]> threadPairs = importManager.ReadThreads(fileNamesList, brandID);
            // When no thread pairs are read from the files, nothing is written and false is
            // returned.
            if (threadPairs.Count == 0)
            {
                return false;
            }

            switch (chartType)
            {
                case IChartView.ChartTypes.Inventory:
                    success = importManager.ImportIntoInventory(getListName(selectedInventoryList), threadPairs);
                    break;

                case IChartView.ChartTypes.Favorites:
                    success = importManager.ImportIntoFavorites(getListName(selectedFavoritesList), threadPairs);
                    break;

                // Every other chart type, including the default DesignChart, goes into a thread
                // chart. ImportIntoChart receives null when no chart could be found or opened.
                default:
                    success = importManager.ImportIntoChart(getThreadChart(), threadPairs);
                    break;
            }

            return success;
        }

        /// <summary>
        /// The list chosen, or for a new list the chart name typed in the information step (the
        /// file's name when none was typed).
        /// </summary>
        private string getListName(string selectedList)
        {
            string listName = selectedList;
            // For a new list the name that was selected is ignored. With no chart name typed in
            // and a filePath of "threads.csv", the list name becomes "threads".
            if (newChart || string.IsNullOrEmpty(listName))
            {
                listName = "";
                // Guards against an infoArray that is missing, too short or has a null entry, any
                // of which would otherwise fail on the lookup or the comparison.
                if (infoArray != null && infoArray.Length > INFO_CHARTNAME && infoArray[INFO_CHARTNAME] != null)
                {
                    listName = infoArray[INFO_CHARTNAME];
                }
                if (listName == "")
                {
                    listName = System.IO.Path.GetFileNameWithoutExtension(filePath);
                }
            }
            return listName;
        }

        /// <summary>
        /// The open thread chart chosen, or a new thread chart opened for the import and given the
        /// information typed in the information step.
        /// </summary>
        private IChartView getThreadChart()
        {
            IChartView chartView = null;

            if (openChartsManager == null)
            {
                return null;
            }

            // An open chart is matched by its window title, and the first live match wins. When
            // the chosen chart was closed in the meantime, no match is found and a new chart is
            // opened.
            if (!newChart && selectedChartName != "")
            {
                foreach (IChartView chart in openChartsManager.openedCharts)
                {
                    if (chart != null && !chart.IsDisposed && chart.Text == selectedChartName)
                    {
                        chartView = chart;
                        break;
                    }
                }
            }

            if (chartView == null)
            {
                string location = "";
                string size = "";
                string windowState = "";
                // Without module preferences the new chart is opened with empty location, size and
                // window-state strings.
                if (currentModule != null && currentModule.modulePreference != null)
                {
                    location = currentModule.modulePreference.NewChart_Window_Location;
                    size = currentModule.modulePreference.NewChart_Window_Size;
                    windowState = currentModule.modulePreference.NewChart_Window_WindowState;
                }

                // The chart is opened with an empty name. On success, currentChartView is taken to
                // be the chart just opened and is given the typed information; on failure
                // chartView stays null.
                if (openChartsManager.OpenChart((int)IChartView.ChartTypes.DesignChart, "", location, size, windowState))
                {
                    chartView = openChartsManager.currentChartView;
                    setChartInformation(chartView);
                }
            }

            return chartView;
        }

        private void setChartInformation(IChartView chartView)
        {
            // All four must be present; otherwise the new chart keeps its default information.
            if (chartView != null && chartView.currentInfoPanelView != null && chartView.currentInfoPanelView.currentDataRow != null && infoArray != null)
            {
                DesignCharts designCharts = new DesignCharts();
                DataRow dataRow = chartView.currentInfoPanelView.currentDataRow;
                string[] fields = new string[] { designCharts.FIELD_DESIGNCHARTNAME, designCharts.FIELD_DESIGNCHARTPATTERNNAME, designCharts.FIELD_DESIGNCHARTDESIGNEDBY, designCharts.FIELD_DESIGNCHARTCOMPANY, designCharts.FIELD_DESIGNCHARTCOPYRIGHT, designCharts.FIELD_DESIGNCHARTNOTES };
                // The loop stops at the shorter of the two arrays. Entries that are null or empty
                // are skipped, so those fields keep the chart's defaults.
                for (int i = 0; i < fields.Length && i < infoArray.Length; i++)
                {
                    if (!string.IsNullOrEmpty(infoArray[i]))
                    {
                        dataRow[fields[i]] = infoArray[i];
                    }
                }
                // Marking the panel dirty before it rebinds makes the chart count as changed and
                // shows the written values.
                chartView.currentInfoPanelView.IsDirty = true;
                chartView.currentInfoPanelView.SetChartInformationDataBounds();
                designCharts = null;
            }
        }
        #endregion
    }
}
