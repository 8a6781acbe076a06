/*
 * Runs the "select chart" step of an import wizard. The user picks whether the file goes into a
 * new target or an existing one of the current chartType: a thread chart, an inventory list or a
 * favorite list. Form_Load builds data tables through importManager, then SetControls relabels the
 * two shared radio buttons and the "to" combo box for that type and fills the combo.
 * SetFormFieldValues then reselects a target chosen earlier, and Form_Resize stacks the controls
 * in one column. The event handlers keep newChart and the stored target names in step with the
 * controls. buttonNext_Click validates the choice and opens the next step, and buttonBack_Click
 * returns to the page recorded in formType_From.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;

using QuanoLix.easySuite.easyModules.easyThreads.Controllers;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.ImportController;
using QuanoLix.easySuite.easyModules.easyThreads.Views.AddEditItemView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView;
using QuanoLix.easySuite.easyModules.easyThreads.Views;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.OpenChartsController;


namespace QuanoLix.easySuite.easyModules.easyThreads.Views.ImportWizard
{
    //Select Chart View
    public class ImportWizard_SelectChart : IImportWizard
    {
        /// <summary>
        /// Module name that the catch blocks in Form_Load and Form_Resize pass to
        /// errorLogger.LogError, so a logged failure points back to this page.
        /// </summary>
        private const string MODULENAME = "ImportWizard_SelectChart.cs";
        
        #region Constructor
        /// <summary>
        /// Minimal constructor. It leaves currentModuleID, chartType and openChartsManager as they
        /// otherwise stand and builds importManager from the page's progressBar,
        /// labelCurrentProcess and the module. Each constructor creates importManager before it
        /// calls SetDelimiters.
        /// </summary>
        public ImportWizard_SelectChart(easyModule currentmodule)
        {
            this.currentModule = currentmodule;
            
            this.importManager = new ImportManager(this.progressBar, this.labelCurrentProcess, this.currentModule);
            SetDelimiters();
        }//Constructor (1)
        /// <summary>
        /// Same as the first constructor, but it also records the module id and passes it to the
        /// ImportManager overload that takes one.
        /// </summary>
        public ImportWizard_SelectChart(int moduleid, easyModule currentmodule)
        {
            this.currentModuleID = moduleid;
            this.currentModule = currentmodule;
            this.importManager = new ImportManager(moduleid, this.progressBar, this.labelCurrentProcess, this.currentModule);
            SetDelimiters();
        }//Constructor (2)
        /// <summary>
        /// The only constructor that sets chartType and openChartsManager. chartType decides every
        /// switch in this page. openChartsManager is what buttonBrowse_Click walks to update open
        /// charts, and that walk is skipped while it is null.
        /// </summary>
        public ImportWizard_SelectChart(OpenChartsManager openchartsmanager, int moduleid, IChartView.ChartTypes charttype, easyModule currentmodule)
        {
            this.chartType = charttype;
            this.openChartsManager = openchartsmanager;
            this.currentModuleID = moduleid;
            this.currentModule = currentmodule;
            this.importManager = new ImportManager(openchartsmanager, moduleid, this.progressBar, this.labelCurrentProcess, this.currentModule);
            SetDelimiters();
        }//Constructor (3)
        #endregion Constructor

        #region Set Controls
        /// <summary>
        /// Reconfigures one set of controls for whichever chartType is active. The same two radio
        /// buttons serve as "new target" (radioButtonChartType_ChartThread) and "existing target"
        /// (radioButtonChartType_Inventory) for every type. Only their text, the label caption and
        /// the position change, and the matching Load...ComboBox call fills comboBoxBrandTo.
        /// </summary>
        public override void SetControls()
        {
            // chartType is captured here and written back just before the method returns. The load
            // calls and any events raised while controls change therefore cannot leave the page on
            // a different type.
            IChartView.ChartTypes savedChartType = this.chartType;

            if (this.buttonBack != null)
            {
                this.buttonBack.Enabled = true;
            }
            if (this.labelDescription != null)
            {
                this.labelDescription.Text = "Click Next to import the file.";
            }
            if (this.labelCurrentProcess != null)
            {
                this.labelCurrentProcess.Visible = true;
            }

            // In every type that has a target list, the "new" option starts checked and the combo
            // starts disabled. The combo only becomes usable once the "existing" option is
            // checked.
            switch (this.chartType)
            {
                case IChartView.ChartTypes.DesignChart:
                    if (this.radioButtonChartType_ChartThread != null)
                    {
                        this.radioButtonChartType_ChartThread.Visible = true;
                        this.radioButtonChartType_ChartThread.Checked = true;
                        this.radioButtonChartType_ChartThread.Text = "Into a new thread chart";
                        this.radioButtonChartType_ChartThread.BringToFront();
                    }
                    if (this.radioButtonChartType_Inventory != null)
                    {
                        this.radioButtonChartType_Inventory.Visible = true;
                        this.radioButtonChartType_Inventory.Text = "Into an open thread chart";
                        this.radioButtonChartType_Inventory.BringToFront();
                    }
                    if (this.labelBrandTo != null)
                    {
                        this.labelBrandTo.Visible = true;
                        // These fixed Locations only hold until Form_Resize runs. It recomputes
                        // Left and Top for the label and the combo, so Form_Load's layout wins
                        // over the 156 and 168 y values set here.
                        this.labelBrandTo.Location = new Point(9, 156);
                        this.labelBrandTo.Text = "Thread Chart:";
                        this.labelBrandTo.BringToFront();
                    }
                    if (this.comboBoxBrandTo != null)
                    {
                        this.comboBoxBrandTo.Visible = true;
                        this.comboBoxBrandTo.Enabled = false;
                        this.comboBoxBrandTo.Location = new Point(87, 153);
                        this.comboBoxBrandTo.Size = new Size(297, 21);
                        this.comboBoxBrandTo.BringToFront();
                    }
                    if (this.labelCurrentProcess != null)
                    {
                        this.labelCurrentProcess.Text = "Select a type of thread chart to import the file into.";
                    }
                    // The combo is filled before the empty check below, so Items.Count reflects
                    // the charts that were just loaded rather than an earlier fill.
                    LoadThreadChartComboBox();
                    if (this.comboBoxBrandTo != null)
                    {
                        // Only for thread charts: with no chart to import into, the "existing"
                        // option is disabled outright. The inventory and favorite branches leave
                        // it enabled and depend on the fallback in
                        // radioButtonChartType_Inventory_CheckedChanged instead.
                        if (this.comboBoxBrandTo.Items.Count == 0)
                        {
                            if(this.radioButtonChartType_Inventory != null)
                            {
                                this.radioButtonChartType_Inventory.Enabled = false;
                            }
                            this.comboBoxBrandTo.Enabled = false;
                        }
                    }
                    break;
                case IChartView.ChartTypes.Inventory:
                    if (this.radioButtonChartType_ChartThread != null)
                    {
                        this.radioButtonChartType_ChartThread.Visible = true;
                        this.radioButtonChartType_ChartThread.Checked = true;
                        this.radioButtonChartType_ChartThread.Text = "Into a new inventory list";
                        this.radioButtonChartType_ChartThread.BringToFront();
                    }
                    if (this.radioButtonChartType_Inventory != null)
                    {
                        this.radioButtonChartType_Inventory.Visible = true;
                        this.radioButtonChartType_Inventory.Text = "Into an existing inventory list";
                        this.radioButtonChartType_Inventory.BringToFront();
                    }
                    if (this.labelBrandTo != null)
                    {
                        this.labelBrandTo.Visible = true;
                        this.labelBrandTo.Location = new Point(9, 168);
                        this.labelBrandTo.Text = "Inventory List:";
                        this.labelBrandTo.BringToFront();
                    }
                    if (this.comboBoxBrandTo != null)
                    {
                        this.comboBoxBrandTo.Visible = true;
                        this.comboBoxBrandTo.Enabled = false;
                        this.comboBoxBrandTo.Location = new Point(87, 165);
                        this.comboBoxBrandTo.Size = new Size(297, 21);
                        this.comboBoxBrandTo.BringToFront();
                    }
                    if (this.labelCurrentProcess != null)
                    {
                        this.labelCurrentProcess.Text = "Select an inventory list to import the file into.";
                    }
                    // An empty inventory list is not checked for here. If the user picks
                    // "existing" with no items, the CheckedChanged handler switches back to the
                    // "new" option.
                    LoadInventoryListComboBox();
                    break;
                case IChartView.ChartTypes.Favorites:
                    if (this.radioButtonChartType_ChartThread != null)
                    {
                        this.radioButtonChartType_ChartThread.Visible = true;
                        this.radioButtonChartType_ChartThread.Checked = true;
                        this.radioButtonChartType_ChartThread.Text = "Into a new favorite list";
                        this.radioButtonChartType_ChartThread.BringToFront();
                    }
                    if (this.radioButtonChartType_Inventory != null)
                    {
                        this.radioButtonChartType_Inventory.Visible = true;
                        this.radioButtonChartType_Inventory.Text = "Into an existing favorite list";
                        this.radioButtonChartType_Inventory.BringToFront();
                    }
                    if (this.labelBrandTo != null)
                    {
                        this.labelBrandTo.Visible = true;
                        // Unlike the other branches, this one also disables the caption label. It
                        // stays disabled until a radio change handler re-enables it.
                        this.labelBrandTo.Enabled = false;
                        this.labelBrandTo.Location = new Point(9, 168);
                        this.labelBrandTo.Text = "Favorite List:";
                        this.labelBrandTo.BringToFront();
                    }
                    if (this.comboBoxBrandTo != null)
                    {
                        this.comboBoxBrandTo.Visible = true;
                        this.comboBoxBrandTo.Enabled = false;
                        this.comboBoxBrandTo.Location = new Point(87, 165);
                        this.comboBoxBrandTo.Size = new Size(297, 21);
                        this.comboBoxBrandTo.BringToFront();
                    }
                    if (this.labelCurrentProcess != null)
                    {
                        this.labelCurrentProcess.Text = "Select a favorite list to import the file into.";
                    }
                    LoadFavoriteListComboBox();
                    break;
                // Plain thread imports have no target to choose. Only the prompt text is cleared,
                // and the radio buttons and combo keep whatever visibility they had before.
                case IChartView.ChartTypes.Threads:
                    if (this.labelCurrentProcess != null)
                    {
                        this.labelCurrentProcess.Text = "";
                    }
                    break;
                default:
                    //Exit
                    break;
            }

            if (this.buttonNext != null)
            {
                this.buttonNext.Focus();
            }
            // Restores the type captured at entry, as described above.
            this.chartType = savedChartType;
            this.Refresh();
        }//SetControls()

        /// <summary>
        /// Hides the four target-choice controls. buttonNext_Click calls it before opening the next
        /// step, and SetControls makes the controls visible again when this page is shown once
        /// more.
        /// </summary>
        public override void HideControls()
        {
            if (this.radioButtonChartType_ChartThread != null)
            {
                this.radioButtonChartType_ChartThread.Visible = false;
            }
            if (this.radioButtonChartType_Inventory != null)
            {
                this.radioButtonChartType_Inventory.Visible = false;
            }
            if (this.labelBrandTo != null)
            {
                this.labelBrandTo.Visible = false;
            }
            if (this.comboBoxBrandTo != null)
            {
                this.comboBoxBrandTo.Visible = false;
            }

            this.Refresh();
        }//HideControls()
        #endregion Set Controls

        #region Form/Control Events
        //Form_Load()
        //Runs when the form loads
        public override void Form_Load(object sender, EventArgs e)
        {
            // The order matters. The form type is set first. Data tables are prepared for
            // chartType before SetControls fills the combo. A saved selection can only be applied
            // once the combo has items, and layout runs last so it measures the final texts.
            try
            {
                InitializeVariables();
                if (this.importManager != null)
                {
                    // importManager is only used when present. When it is null, SetControls still
                    // runs, with whatever data the load calls can reach.
                    bool success = this.importManager.SetDataTables(this.chartType);
                }
                SetControls();
                // Runs after SetControls because setting comboBoxBrandTo.SelectedItem needs the
                // items that SetControls loaded.
                SetFormFieldValues();
                // Called directly so the layout matches the texts and visibility SetControls just
                // set, without waiting for a real resize event.
                Form_Resize(sender, e);
            }//Try
            catch (Exception generalException)
            {
                // Any exception in the load sequence is logged rather than rethrown, so the page
                // can still be shown in a partly set-up state.
                errorLogger.LogError(MODULENAME, "Form_Load()", generalException.Message, generalException.StackTrace, generalException);
            }//Catch

        }//Form_Load()

        //Form_Resize()
        //Runs when resizing the form
        public override void Form_Resize(object sender, EventArgs e)
        {
            // Stacks controls top to bottom, each one heightMargin below the previous one. With
            // panelLine1 at Top 40 and Height 2, and a heightMargin of 6, labelCurrentProcess
            // lands at 48. If that label is 26 high, the first radio lands at 80. If that radio is
            // 24 high, the second radio lands at 110 and labelBrandTo at 140.
            try
            {
                int width = 0;

                if (this.labelCurrentProcess != null)
                {
                    this.labelCurrentProcess.Left = this.widthMargin;
                    if (this.panelLine1 != null) this.labelCurrentProcess.Top = this.panelLine1.Top + this.panelLine1.Height + this.heightMargin;
                    if (this.panelDetails != null)
                    {
                        width = this.panelDetails.Width - this.widthMargin - this.labelCurrentProcess.Left;
                        // A MaximumSize of (width, 0) caps the width only, because 0 means no
                        // height limit. Long prompt text can therefore grow the label downward,
                        // and the controls below follow through the Top chain.
                        this.labelCurrentProcess.MaximumSize = new Size(width, 0);
                        this.labelCurrentProcess.Width = width;
                    }
                }

                if (this.radioButtonChartType_ChartThread != null)
                {
                    if (this.labelCurrentProcess != null) this.radioButtonChartType_ChartThread.Top = this.labelCurrentProcess.Top + this.labelCurrentProcess.Height + this.heightMargin;
                    this.radioButtonChartType_ChartThread.Left = this.widthMargin;
                }

                if (this.radioButtonChartType_Inventory != null)
                {
                    if (this.radioButtonChartType_ChartThread != null) this.radioButtonChartType_Inventory.Top = this.radioButtonChartType_ChartThread.Top + this.radioButtonChartType_ChartThread.Height + this.heightMargin;
                    this.radioButtonChartType_Inventory.Left = this.widthMargin;
                }
                
                if (this.labelBrandTo != null)
                {
                    this.labelBrandTo.Left = this.widthMargin;
                    if (this.radioButtonChartType_Inventory != null) this.labelBrandTo.Top = this.radioButtonChartType_Inventory.Top + this.radioButtonChartType_Inventory.Height + this.heightMargin;
                }
                
                if(this.comboBoxBrandTo != null)
                {
                    // The combo takes the rest of the row after the label. With widthMargin 9, a
                    // label 72 wide and panelDetails 400 wide, Left is 9 + 72 + 9 = 90 and Width
                    // is 400 - 9 - 90 = 301.
                    this.comboBoxBrandTo.Left = this.labelBrandTo.Left + this.labelBrandTo.Width + this.widthMargin;
                    if (this.labelBrandTo != null) this.comboBoxBrandTo.Top = this.labelBrandTo.Top;
                    this.comboBoxBrandTo.Width = this.panelDetails.Width - this.widthMargin - this.comboBoxBrandTo.Left;
                    // Both radio buttons are moved from the left margin into the combo's column,
                    // overriding the Left set a few lines above.
                    this.radioButtonChartType_ChartThread.Left = this.comboBoxBrandTo.Left;
                    this.radioButtonChartType_Inventory.Left = this.comboBoxBrandTo.Left;
                }

                if(this.importWizardForm != null)
                {
                    // Keeps the wizard form in front after the layout change.
                    this.importWizardForm.BringToFront();
                }
                this.Refresh();
            }//Try
            catch (Exception generalException)
            {
                errorLogger.LogError(MODULENAME, "Form_Resize()", generalException.Message, generalException.StackTrace, generalException);
            }//Catch
        }//Form_Resize()

        //radioButtonChartType_ChartThread_CheckedChanged()
        //Runs when the radioButtonChartType_ChartThread_ControlName radio button is selected
        public override void radioButtonChartType_ChartThread_CheckedChanged(object sender, EventArgs e)
        {
            // The "new target" button decides the state. When it is checked, the caption and combo
            // are disabled and newChart becomes true. When it is unchecked, both are enabled and
            // newChart becomes false, whatever the combo holds.
            bool enable = true;

            if (this.radioButtonChartType_ChartThread != null)
            {
                if (this.radioButtonChartType_ChartThread.Checked == true)
                {
                    enable = false;
                }
            }

            if (this.labelBrandTo != null)
            {
                this.labelBrandTo.Enabled = enable;
            }
            if (this.comboBoxBrandTo != null)
            {
                this.comboBoxBrandTo.Enabled = enable;
            }
            this.newChart = !enable;

        }//radioButtonChartType_ChartThread_CheckedChanged()

        //radioButtonChartType_Inventory_CheckedChanged()
        //Runs when the radioButtonChartType_Inventory_ControlName radio button is selected
        public override void radioButtonChartType_Inventory_CheckedChanged(object sender, EventArgs e)
        {
            // Handles the "existing target" button. When it is checked and comboBoxBrandTo has no
            // items, it falls back to the "new" option and keeps the target controls disabled.
            // With items present it enables them. Unchecking always disables them and marks a new
            // chart.
            if (this.radioButtonChartType_Inventory != null)
            {
                if (this.radioButtonChartType_Inventory.Checked == true)
                {
                    if (this.comboBoxBrandTo != null)
                    {
                        // This fallback covers the inventory and favorite types, whose "existing"
                        // option stays enabled even when SetControls loads nothing.
                        if(this.comboBoxBrandTo.Items.Count == 0)
                        {
                            if (this.radioButtonChartType_ChartThread != null)
                            {
                                this.radioButtonChartType_ChartThread.Checked = true;
                            }
                            if (this.radioButtonChartType_Inventory != null)
                            {
                                this.radioButtonChartType_Inventory.Checked = false;
                            }
                            if (this.labelBrandTo != null)
                            {
                                this.labelBrandTo.Enabled = false;
                            }
                            if (this.comboBoxBrandTo != null)
                            {
                                this.comboBoxBrandTo.Enabled = false;
                            }
                        }
                        else
                        {
                            if (this.labelBrandTo != null)
                            {
                                this.labelBrandTo.Enabled = true;
                            }
                            if (this.comboBoxBrandTo != null)
                            {
                                this.comboBoxBrandTo.Enabled = true;
                            }
                        }
                    }
                    // Set after the empty-list fallback above. It follows the existing-target
                    // option as it stands after that fallback, so newChart stays true when the
                    // fallback switched to the new-chart option.
                    this.newChart = !this.radioButtonChartType_Inventory.Checked;
                }
                else
                {
                    if (this.labelBrandTo != null)
                    {
                        this.labelBrandTo.Enabled = false;
                    }
                    if (this.comboBoxBrandTo != null)
                    {
                        this.comboBoxBrandTo.Enabled = false;
                    }
                    this.newChart = true;
                }//ifelse

            }//if null

        }//radioButtonChartType_Inventory_CheckedChanged()

        //buttonBrowse_Click()
        //Runs when the buttonBrowse_ControlName button is clicked
        public override void buttonBrowse_Click(object sender, EventArgs e)
        {
            // Opens a manufacturer "Add" dialog owned by the wizard form. The using block disposes
            // the dialog after it closes.
            using (ManufacturerAddEditItemView manufacturersView = new ManufacturerAddEditItemView(null, "Add", this.mdiParent, this.currentModule))
            {
                if (manufacturersView.ShowDialog(this.importWizardForm) == DialogResult.OK)
                {
                    Manufacturers manufacturers = new Manufacturers();
                    // The follow-up steps below run only when Add reports success. A failed add
                    // changes neither the saved data nor any combo.
                    bool success = manufacturers.Add(manufacturersView.textBoxName.Text, manufacturersView.textBoxFileName.Text, manufacturersView.textBoxDescription.Text);
                    if (success)
                    {
                        // Persists the table that Add just changed.
                        manufacturers.Save(manufacturers.currentDataTable);

                        if (this.comboBoxManufacturer != null)
                        {
                            // The new name is appended to comboBoxManufacturer and selected there.
                            this.comboBoxManufacturer.Items.Add(manufacturersView.textBoxName.Text);
                            this.comboBoxManufacturer.SelectedItem = manufacturersView.textBoxName.Text;
                        }

                        //Add the new brand to the brand list in any open charts
                        if (openChartsManager != null)
                        {
                            // Every open chart of type Threads that has an info panel combo gets
                            // the dialog's file-name text appended. Charts of other types are left
                            // alone.
                            foreach (IChartView chartView in openChartsManager.openedCharts)
                            {
                                if (chartView != null)
                                {
                                    if (chartView.currentChartType == IChartView.ChartTypes.Threads)
                                    {
                                        if (chartView.currentInfoPanelView != null)
                                        {
                                            if (chartView.currentInfoPanelView.comboBox != null)
                                            {
                                                chartView.currentInfoPanelView.comboBox.Items.Add(manufacturersView.textBoxFileName.Text);
                                            }//if null
                                        }//if null
                                    }//if
                                }//if null
                            }
                        }
                    }
                    manufacturers = null;
                }

            }//using

        }//buttonBrowse_Click()

        //comboBoxBrandFrom_SelectedIndexChanged()
        //Runs when the comboBoxBrandFrom_ControlName combobox changes
        public override void comboBoxBrandFrom_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Mirrors comboBoxBrandTo_SelectedIndexChanged, but reads comboBoxBrandFrom. For the
            // current chartType it clears the stored name, then stores the selected item's text
            // and checks the "existing" option.
            switch (this.chartType)
            {
                case IChartView.ChartTypes.DesignChart:
                    // The name is cleared first, so a selection that becomes null leaves an empty
                    // name. SetFormFieldValues treats an empty name as "no earlier choice".
                    this.selectedChartName = "";
                    if (this.comboBoxBrandFrom != null)
                    {
                        if (this.comboBoxBrandFrom.SelectedItem != null)
                        {
                            this.selectedChartName = this.comboBoxBrandFrom.SelectedItem.ToString();
                            if (this.radioButtonChartType_Inventory != null)
                            {
                                // Checking the "existing" option raises its CheckedChanged event,
                                // which enables the target controls when the list has items.
                                this.radioButtonChartType_Inventory.Checked = true;
                            }
                        }
                    }
                        break;
                case IChartView.ChartTypes.Inventory:
                    this.selectedInventoryList = "";
                    if (this.comboBoxBrandFrom != null)
                    {
                        if (this.comboBoxBrandFrom.SelectedItem != null)
                        {
                            this.selectedInventoryList = this.comboBoxBrandFrom.SelectedItem.ToString();
                            if (this.radioButtonChartType_Inventory != null)
                            {
                                this.radioButtonChartType_Inventory.Checked = true;
                            }
                        }
                    }
                        break;
                case IChartView.ChartTypes.Favorites:
                    this.selectedFavoritesList = "";
                    if (this.comboBoxBrandFrom != null)
                    {
                        if (this.comboBoxBrandFrom.SelectedItem != null)
                        {
                            this.selectedFavoritesList = this.comboBoxBrandFrom.SelectedItem.ToString();
                            if (this.radioButtonChartType_Inventory != null)
                            {
                                this.radioButtonChartType_Inventory.Checked = true;
                            }
                        }
                    }
                        break;
                case IChartView.ChartTypes.Threads:
                        break;
                default:
                        //Exit
                        break;
            }//switch

        }//comboBoxBrandFrom_SelectedIndexChanged()

        //comboBoxBrandTo_SelectedIndexChanged()
        //Runs when the comboBoxBrandTo_ControlName combobox changes
        public override void comboBoxBrandTo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Records which existing target the user picked, in the field that matches chartType:
            // selectedChartName, selectedInventoryList or selectedFavoritesList. Any real
            // selection also checks the "existing" option, so choosing from the combo implies
            // importing into that target. Plain thread imports store nothing.
            switch (this.chartType)
            {
                case IChartView.ChartTypes.DesignChart:
                    this.selectedChartName = "";
                    if (this.comboBoxBrandTo != null)
                    {
                        if (this.comboBoxBrandTo.SelectedItem != null)
                        {
                            this.selectedChartName = this.comboBoxBrandTo.SelectedItem.ToString();
                            if (this.radioButtonChartType_Inventory != null)
                            {
                                this.radioButtonChartType_Inventory.Checked = true;
                            }
                        }
                    }
                        break;
                case IChartView.ChartTypes.Inventory:
                    this.selectedInventoryList = "";
                    if (this.comboBoxBrandTo != null)
                    {
                        if (this.comboBoxBrandTo.SelectedItem != null)
                        {
                            this.selectedInventoryList = this.comboBoxBrandTo.SelectedItem.ToString();
                            if (this.radioButtonChartType_Inventory != null)
                            {
                                this.radioButtonChartType_Inventory.Checked = true;
                            }
                        }
                    }
                        break;
                case IChartView.ChartTypes.Favorites:
                    this.selectedFavoritesList = "";
                    if (this.comboBoxBrandTo != null)
                    {
                        if (this.comboBoxBrandTo.SelectedItem != null)
                        {
                            this.selectedFavoritesList = this.comboBoxBrandTo.SelectedItem.ToString();
                            if (this.radioButtonChartType_Inventory != null)
                            {
                                this.radioButtonChartType_Inventory.Checked = true;
                            }
                        }
                    }
                        break;
                case IChartView.ChartTypes.Threads:
                        break;
                default:
                        //Exit
                        break;
            }//switch

        }//comboBoxBrandTo_SelectedIndexChanged()

        //buttonBack_Click()
        //Runs when the buttonBack_ControlName button is clicked
        public override void buttonBack_Click(object sender, EventArgs e)
        {
            // Goes back to whichever page opened this one. A formType_From other than these two
            // leaves the user on this page.
            if (this.formType_From == ImportWizardFormType.SelectChartType)
            {
                OpenSelectChartType();
                return;
            }
            if (this.formType_From == ImportWizardFormType.SelectFile)
            {
                OpenSelectFile();
                return;
            }
        }//buttonBack_Click()

        //buttonNext_Click()
        //Runs when the buttonNext_ControlName button is clicked
        public override void buttonNext_Click(object sender, EventArgs e)
        {
            // Once validation passes, the file type is worked out, newChart is taken from the
            // radio buttons, the progress texts are set and the page's controls are hidden. Then
            // the next step is opened based on chartType.
            if (ValidateForm())
            {
                // These defaults are used only when importManager is null. Otherwise the extension
                // and file type come from filePath.
                string fileExtension = "txt";
                ImportManager.FileType fileType = ImportManager.FileType.WindowsText;
                if (importManager != null)
                {
                    fileExtension = importManager.GetExtension(this.filePath);
                    fileType = importManager.GetFileType(filePath, fileExtension);
                }

                // newChart is re-read from the "new" button here, so the value passed on does not
                // depend on which event handlers ran earlier.
                if (this.radioButtonChartType_ChartThread != null)
                {
                    if (this.radioButtonChartType_ChartThread.Checked == true)
                    {
                        this.newChart = true;
                    }
                    else
                    {
                        this.newChart = false;
                    }
                }

                if (this.labelDescription != null)
                {
                    this.labelDescription.Text = "Please wait while the file(s) are being imported.";
                }
                if (this.labelCurrentProcess != null)
                {
                    this.labelCurrentProcess.Text = "Importing the file(s) ...";
                }

                HideControls();

                //Start the import
                switch (this.chartType)
                {
                    // Binary thread-chart files and every favorite import go to brand selection
                    // first. Text thread-chart files, thread imports and inventory imports go
                    // straight to the import step.
                    case IChartView.ChartTypes.DesignChart:
                        if (fileType == ImportManager.FileType.Binary)
                        {
                            OpenSelectBrand();
                        }
                        else
                        {
                            OpenImport();
                        }
                        break;
                    case IChartView.ChartTypes.Threads:
                        OpenImport();
                        break;
                    case IChartView.ChartTypes.Inventory:
                        OpenImport();
                        break;
                    case IChartView.ChartTypes.Favorites:
                        OpenSelectBrand();
                        break;
                }

                if (this.labelDescription != null)
                {
                    this.labelDescription.BringToFront();
                    this.labelDescription.Refresh();
                }

                this.Refresh();

            }
            else
            {
                // On a failed validation the page is rebuilt with SetControls, which reloads the
                // target list for the current type.
                SetControls();
            }

        }//buttonNext_Click()

        //ValidateForm()
        //Runs when the form is submitted and checks that all fields have been populated
        public override bool ValidateForm()
        {
            // A choice is invalid only when the "existing" option is checked and the combo has no
            // selected item. Plain thread imports always pass, and the message text depends on the
            // type.
            bool valid = true;
            string errorMessage = "";
            switch (this.chartType)
            {
                case IChartView.ChartTypes.DesignChart:
                    if (this.radioButtonChartType_Inventory != null)
                    {
                        if (this.radioButtonChartType_Inventory.Checked == true)
                        {
                            if (this.comboBoxBrandTo != null)
                            {
                                if (this.comboBoxBrandTo.SelectedItem == null)
                                {
                                    errorMessage = "You must select a thread chart.";
                                    valid = false;
                                }
                            }
                        }
                    }
                        break;
                case IChartView.ChartTypes.Threads:
                        break;
                case IChartView.ChartTypes.Inventory:
                    if (this.radioButtonChartType_Inventory != null)
                    {
                        if (this.radioButtonChartType_Inventory.Checked == true)
                        {
                            if (this.comboBoxBrandTo != null)
                            {
                                if (this.comboBoxBrandTo.SelectedItem == null)
                                {
                                    errorMessage = "You must select an inventory list.";
                                    valid = false;
                                }
                            }
                        }
                    }
                        break;
                case IChartView.ChartTypes.Favorites:
                    if (this.radioButtonChartType_Inventory != null)
                    {
                        if (this.radioButtonChartType_Inventory.Checked == true)
                        {
                            if (this.comboBoxBrandTo != null)
                            {
                                if (this.comboBoxBrandTo.SelectedItem == null)
                                {
                                    errorMessage = "You must select a favorites list.";
                                    valid = false;
                                }
                            }
                        }
                    }
                        break;
            }//switch

            // The error is shown only when importManager exists. Without it, the false result
            // still comes back but nothing is displayed.
            if (!string.IsNullOrEmpty(errorMessage))
            {
                if (this.importManager != null)
                {
                    this.importManager.DisplayMessage(errorMessage, MessageBoxButtons.OK);
                }
            }

            // buttonNext_Click acts on this result; the message above is only feedback.
            return valid;

        }//ValidateForm()
        #endregion Form/Control Events

        #region Get/Set Values
        //InitializeVariables()
        //Initializes the variables
        public override void InitializeVariables()
        {
            // Marks this page as the SelectChart step of the wizard. Form_Load calls this first.
            this.currentFormType = IImportWizard.ImportWizardFormType.SelectChart;
        }//InitializeVariables()

        //SetFormFieldValues()
        //Sets the values for each field
        public override void SetFormFieldValues()
        {
            // Restores a target chosen earlier, using the name stored by the combo handlers.
            // Thread charts also reset the radio choice and newChart from whether a name exists.
            // For example, an empty selectedChartName selects "new" and sets newChart to true.
            // Inventory and favorite lists only reselect the combo item.
            switch (this.chartType)
            {
                case IChartView.ChartTypes.DesignChart:
                    //Select a prior selected thread chart if not empty
                    if (string.IsNullOrEmpty(this.selectedChartName))
                    {
                        this.newChart = true;
                        if (this.radioButtonChartType_ChartThread != null)
                        {
                            this.radioButtonChartType_ChartThread.Checked = true;
                        }
                    }
                    else
                    {
                        this.newChart = false;
                        if (this.radioButtonChartType_Inventory != null)
                        {
                            this.radioButtonChartType_Inventory.Checked = true;
                        }

                        if (this.comboBoxBrandTo != null)
                        {
                            // Setting SelectedItem can raise comboBoxBrandTo_SelectedIndexChanged.
                            // That handler stores the name again and checks the "existing" option.
                            this.comboBoxBrandTo.SelectedItem = this.selectedChartName;
                        }
                    }
                        break;
                case IChartView.ChartTypes.Inventory:
                    //Select a prior selected inventory list if not empty
                    if (!string.IsNullOrEmpty(this.selectedInventoryList))
                    {
                        if (this.comboBoxBrandTo != null)
                        {
                            // Done only for a non-empty name. Otherwise the combo keeps whatever
                            // state SetControls left, with the "new" option checked.
                            this.comboBoxBrandTo.SelectedItem = this.selectedInventoryList;
                        }
                    }
                        break;
                case IChartView.ChartTypes.Favorites:
                    //Select a prior selected favorite list if not empty
                    if (!string.IsNullOrEmpty(this.selectedFavoritesList))
                    {
                        if (this.comboBoxBrandTo != null)
                        {
                            this.comboBoxBrandTo.SelectedItem = this.selectedFavoritesList;
                        }
                    }
                        break;
                case IChartView.ChartTypes.Threads:
                        break;
                default:
                        //Exit
                        break;
            }//switch

        }//SetFormFieldValues()
        #endregion Get/Set Values

    }//ImportWizard_SelectChart {}
}//namespace
