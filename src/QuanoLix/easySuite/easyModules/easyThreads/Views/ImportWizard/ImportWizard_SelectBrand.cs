/*
 * Runs the brand-selection step of the import wizard. chartType, set only by the fullest
 * constructor, decides which controls SetControls shows, which lists it loads, what ValidateForm
 * requires and which stored choices SetFormFieldValues puts back. Form_Load runs one pass in a
 * fixed order: InitializeVariables, ImportManager.SetDataTables, SetControls, SetFormFieldValues,
 * then Form_Resize to stack the controls. The combo, radio and check box handlers copy each choice
 * into fields such as selectedManufacturer, selectedFromBrand, selectedToBrand, autoConvert and
 * useColorFile, so when SetControls and SetFormFieldValues run again the earlier choices come
 * back. Next validates and then calls OpenImport, Back returns to the step named in formType_From,
 * and the two Add buttons create a manufacturer or a brand and add it to the lists.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;

using QuanoLix.easySuite.easyModules.easyThreads.Controllers.ImportController;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyThreads.Views.AddEditItemView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.InfoPanelView;

namespace QuanoLix.easySuite.easyModules.easyThreads.Views.ImportWizard
{
	/// <summary>
	/// Wizard step that collects the brand, or manufacturer and brand, for the file being imported.
	/// Which controls it shows, loads and validates depends on chartType, and Inventory has
	/// no settings on this step.
	/// </summary>
	public class ImportWizard_SelectBrand : IImportWizard
	{
		#region " Variables "
		/// <summary>
		/// Source name passed to errorLogger.LogError by the catch blocks in Form_Load and
		/// Form_Resize, so logged failures name this step.
		/// </summary>
		private const string MODULENAME = "ImportWizard_SelectBrand.cs";
		#endregion

		#region " Constructor(s) "
		/// <summary>
		/// Shortest overload: it sets delimiters, stores the module and builds an ImportManager
		/// from the progress bar, the status label and the module. It sets neither chartType,
		/// currentModuleID nor openChartsManager.
		/// </summary>
		public ImportWizard_SelectBrand(easySuite.easyModules.easyModule currentmodule)
		{
			SetDelimiters();
			currentModule = currentmodule;
			importManager = new ImportManager(progressBar,
				labelCurrentProcess,
				currentModule);
		}

		/// <summary>
		/// Adds the module id, which is stored and also handed to the ImportManager; chartType and
		/// openChartsManager are still not set here.
		/// </summary>
		public ImportWizard_SelectBrand(int moduleid,
			easySuite.easyModules.easyModule currentmodule)
		{
			currentModuleID = moduleid;
			currentModule = currentmodule;
			SetDelimiters();

			importManager = new ImportManager(currentModuleID,
				progressBar,
				labelCurrentProcess,
				currentModule);
		}

		/// <summary>
		/// Only overload that sets chartType, which every switch in this class reads to decide what
		/// the step shows, loads, checks and restores.
		/// </summary>
		public ImportWizard_SelectBrand(
			OpenChartsManager openchartsmanager,
			int moduleid,
            IChartView.ChartTypes charttype,
			easySuite.easyModules.easyModule currentmodule)
		{
			chartType = charttype;
			openChartsManager = openchartsmanager;
			currentModuleID = moduleid;
			currentModule = currentmodule;
			SetDelimiters();

			// Only this overload sets openChartsManager, which buttonAddBrand_Click needs to add a
			// new brand to open Threads and ThreadSets charts.
			importManager = new ImportManager(openChartsManager,
				currentModuleID,
				progressBar,
				labelCurrentProcess,
				currentModule);
		}
		#endregion

		#region " Methods "
		/// <summary>
		/// Works in two passes split by a Refresh. The first switch shows and places the controls
		/// for chartType, the second fills the status text and loads the combo boxes, and the
		/// shared tail enables Back, sets the description and focuses Next. Each control is
		/// null-checked, so a control missing from the form is skipped. The fixed points placed
		/// here are starting positions only, because Form_Resize, called after this from Form_Load,
		/// restacks the brand labels, combos and check boxes under labelCurrentProcess.
		/// </summary>
		public override void SetControls()
		{
			switch (chartType)
			{
				// DesignChart shows both the From and To brand rows plus the two check boxes, all
				// enabled.
				case IChartView.ChartTypes.DesignChart:
					if (labelBrandFrom != null)
					{
						labelBrandFrom.Visible = true;
						labelBrandFrom.Enabled = true;
						labelBrandFrom.Text = "From Brand:";
						labelBrandFrom.Location = new System.Drawing.Point(9, 146);
						labelBrandFrom.BringToFront();
					}

					if (labelBrandTo != null)
					{
						labelBrandTo.Visible = true;
						labelBrandTo.Enabled = true;
						labelBrandTo.Text = "To Brand:";
						labelBrandTo.Location = new System.Drawing.Point(9, 180);
						labelBrandTo.BringToFront();
					}

					if (comboBoxBrandFrom != null)
					{
						comboBoxBrandFrom.Left = 87;
						comboBoxBrandFrom.Width = 211;
						comboBoxBrandFrom.Location = new System.Drawing.Point(87, 144);
						comboBoxBrandFrom.Visible = true;
						comboBoxBrandFrom.Enabled = true;
						comboBoxBrandFrom.BringToFront();
					}

					if (comboBoxBrandTo != null)
					{
						comboBoxBrandTo.Left = 87;
						comboBoxBrandTo.Width = 211;
						comboBoxBrandTo.Location = new System.Drawing.Point(87, 178);
						comboBoxBrandTo.Visible = true;
						comboBoxBrandTo.Enabled = true;
						comboBoxBrandTo.BringToFront();
					}

					if (checkBoxAutoConvert != null)
					{
						checkBoxAutoConvert.Left = 87;
						checkBoxAutoConvert.Width = 211;
						checkBoxAutoConvert.Location = new System.Drawing.Point(87, 198);
						checkBoxAutoConvert.Visible = true;
						checkBoxAutoConvert.Enabled = true;
						checkBoxAutoConvert.BringToFront();
					}

					if (checkBoxUseColorFile != null)
					{
						checkBoxUseColorFile.Left = 87;
						checkBoxUseColorFile.Width = 211;
						checkBoxUseColorFile.Location = new System.Drawing.Point(87, 231);
						checkBoxUseColorFile.Visible = true;
						checkBoxUseColorFile.Enabled = true;
						checkBoxUseColorFile.BringToFront();
					}
					break;

				// Inventory has nothing to place; the second pass only clears the status text.
				case IChartView.ChartTypes.Inventory:
					break;

				// Favorites reuses controls: the ChartThread radio becomes the brands-in-the-file
				// choice and starts checked, while labelFileName and comboBoxManufacturer act as
				// the From Brand row. The From and To rows start disabled, and the radio
				// CheckedChanged handlers enable them once the not-in-the-file radio is checked.
				case IChartView.ChartTypes.Favorites:
					if (radioButtonChartType_ChartThread != null)
					{
						radioButtonChartType_ChartThread.Visible = true;
						radioButtonChartType_ChartThread.Checked = true;
						radioButtonChartType_ChartThread.Text = "The Brands are in the file.";
						radioButtonChartType_ChartThread.Location = new System.Drawing.Point(71, 90);
						radioButtonChartType_ChartThread.BringToFront();
					}
					if (radioButtonChartType_SystemThreadChart != null)
					{
						radioButtonChartType_SystemThreadChart.Visible = true;
						radioButtonChartType_SystemThreadChart.Text = "The Brands are not in the file.";
						radioButtonChartType_SystemThreadChart.Location = new System.Drawing.Point(71, 114);
						radioButtonChartType_SystemThreadChart.BringToFront();
					}

					if (labelFileName != null)
					{
						labelFileName.Visible = true;
						labelFileName.Enabled = false;
						labelFileName.Text = "From Brand:";
						labelFileName.Location = new System.Drawing.Point(9, 138);
						labelFileName.BringToFront();
					}
					if (comboBoxManufacturer != null)
					{
						comboBoxManufacturer.Left = 87;
						comboBoxManufacturer.Width = 211;
						comboBoxManufacturer.Location = new System.Drawing.Point(87, 136);

						comboBoxManufacturer.Visible = true;
						comboBoxManufacturer.Enabled = false;
						comboBoxManufacturer.BringToFront();
					}

					if (labelBrandTo != null)
					{
						labelBrandTo.Visible = true;
						labelBrandTo.Enabled = false;
						labelBrandTo.Text = "To Brand:";
						labelBrandTo.Location = new System.Drawing.Point(9, 180);
						labelBrandTo.BringToFront();
					}
					if (comboBoxBrandTo != null)
					{
						comboBoxBrandTo.Left = 87;
						comboBoxBrandTo.Width = 211;
						comboBoxBrandTo.Location = new System.Drawing.Point(87, 178);

						comboBoxBrandTo.Visible = true;
						comboBoxBrandTo.Enabled = false;
						comboBoxBrandTo.BringToFront();
					}
					break;

				// Threads shows a Manufacturer row, whose browse button is relabelled and opens
				// the manufacturer dialog in buttonBrowse_Click, and a Brand row with its own add
				// button. Only Left and Width are set here, so labelFileName and
				// comboBoxManufacturer keep their existing Top, while Form_Resize moves the Brand
				// row.
				case IChartView.ChartTypes.Threads:
					if (labelFileName != null)
					{
						labelFileName.Visible = true;
						labelFileName.Text = "Manufacturer:";
						labelFileName.BringToFront();
					}
					if (comboBoxManufacturer != null)
					{
						comboBoxManufacturer.Left = 87;
						comboBoxManufacturer.Width = 211;

						comboBoxManufacturer.Visible = true;
						comboBoxManufacturer.BringToFront();
					}

					if (buttonBrowse != null)
					{
						buttonBrowse.Visible = true;
						buttonBrowse.Text = "Add ... ";
						buttonBrowse.BringToFront();
					}

					if (labelBrandTo != null)
					{
						labelBrandTo.Visible = true;
						labelBrandTo.Text = "Brand:";
						labelBrandTo.BringToFront();
					}

					if (comboBoxBrandTo != null)
					{
						comboBoxBrandTo.Left = 87;
						comboBoxBrandTo.Width = 211;
						comboBoxBrandTo.Visible = true;
						comboBoxBrandTo.BringToFront();
					}

					if (buttonAddBrand != null)
					{
						buttonAddBrand.Visible = true;
						buttonAddBrand.BringToFront();
					}
					break;
			}

			// Refresh - runs twice, once for current controls, once for above changes.
			Refresh();

			switch (chartType)
			{
				case IChartView.ChartTypes.DesignChart:
					if (labelCurrentProcess != null)
					{
						labelCurrentProcess.Text = "Select the brands you would like the threads to be imported with.  "
							+ "Also, if you would like to have the threads converted using the current settings in your Convert Options form, then check the \"Automatically convert\" box below.";
					}
					// Both brand lists are loaded before SetFormFieldValues runs, so the stored or
					// default brand names it selects are already in the lists.
					LoadBrandToComboBox();
					LoadBrandFromComboBox();
					if (checkBoxAutoConvert != null)
					{
						checkBoxAutoConvert.Visible = true;
						// Setting the stored autoConvert value raises checkBoxAutoConvert_CheckedChanged
						// when the state changes, which sets the To Brand controls to match.
						checkBoxAutoConvert.Checked = autoConvert;
					}
					if (checkBoxUseColorFile != null)
					{
						checkBoxUseColorFile.Visible = true;
						checkBoxUseColorFile.Checked = useColorFile;
					}
					break;

				case IChartView.ChartTypes.Inventory:
					if (labelCurrentProcess != null)
					{
						labelCurrentProcess.Text = "";
					}
					break;

				case IChartView.ChartTypes.Favorites:
					if (labelCurrentProcess != null)
					{
						labelCurrentProcess.Text = "Select where the brands are located.";
					}
					LoadBrandFromComboBox();
					LoadBrandToComboBox();
					break;

				case IChartView.ChartTypes.Threads:
					if (labelCurrentProcess != null)
					{
						labelCurrentProcess.Text = "Select a manufacturer and brand to import the file into.";
					}
					// Threads loads only the manufacturer list here;
					// comboBoxManufacturer_SelectedIndexChanged fills the brand list for each
					// manufacturer.
					LoadManufacturersComboBox();
					break;
			}

			if (buttonBack != null)
			{
				buttonBack.Enabled = true;
			}

			if (labelDescription != null)
			{
				labelDescription.Text = "Click Next to import the file(s).";
			}

			if (labelCurrentProcess != null)
			{
				labelCurrentProcess.Visible = true;
			}

			if (buttonNext != null)
			{
				buttonNext.Focus();
			}

			// Refresh again.
			Refresh();
		}

		/// <summary>
		/// Reverses the first pass of SetControls by hiding the same controls for each chartType;
		/// Inventory showed nothing and hides nothing. Unlike SetControls it reads each control
		/// directly, so every listed control has to exist on the form for that chart type.
		/// </summary>
		public override void HideControls()
		{
			switch (chartType)
			{
				case IChartView.ChartTypes.DesignChart:
					labelBrandTo.Visible = false;
					comboBoxBrandTo.Visible = false;
					labelBrandFrom.Visible = false;
					comboBoxBrandFrom.Visible = false;
					checkBoxAutoConvert.Visible = false;
					checkBoxUseColorFile.Visible = false;
					break;

				case IChartView.ChartTypes.Inventory:
					break;

				case IChartView.ChartTypes.Favorites:
					radioButtonChartType_ChartThread.Visible = false;
					radioButtonChartType_SystemThreadChart.Visible = false;
					labelFileName.Visible = false;
					comboBoxManufacturer.Visible = false;
					labelBrandTo.Visible = false;
					comboBoxBrandTo.Visible = false;
					break;

				case IChartView.ChartTypes.Threads:
					labelFileName.Visible = false;
					comboBoxManufacturer.Visible = false;
					buttonBrowse.Visible = false;
					labelBrandTo.Visible = false;
					comboBoxBrandTo.Visible = false;
					buttonAddBrand.Visible = false;
					break;
			}

			Refresh();
		}

		/// <summary>
		/// Set-up runs in order: the form type first, then the ImportManager data tables for
		/// chartType, then SetControls to place and load the controls, and SetFormFieldValues to
		/// select stored choices in the loaded lists. Form_Resize comes last so the layout uses the
		/// final control texts and sizes. Any exception is logged under MODULENAME and not
		/// rethrown, which leaves the step as far as it got.
		/// </summary>
		public override void Form_Load(object sender, System.EventArgs e)
		{
			try
			{
				InitializeVariables();

				bool isDataSetCreated = false;
				if (importManager != null)
				{
					isDataSetCreated = importManager.SetDataTables(chartType);
				}
				SetControls();
				SetFormFieldValues();

				Form_Resize(sender, e);
			}
			catch (System.Exception ex)
			{
				errorLogger.LogError(MODULENAME,
					"Form_Load()",
					ex.Message,
					ex.StackTrace,
					ex);
			}
		}

		/// <summary>
		/// Stacks the controls from the top: the status label under panelLine1, then the From row,
		/// the To row and the auto-convert and color-file check boxes, each heightMargin below the
		/// one above. Each is stretched to the right edge of panelDetails, less widthMargin. The
		/// rows are placed for every chart type, so a hidden From row still takes its space and the
		/// To row sits under it. Errors are logged and swallowed.
		/// </summary>
		public override void Form_Resize(object sender, System.EventArgs e)
		{
			try
			{
				int width;

				if (labelCurrentProcess != null)
				{
					labelCurrentProcess.Left = widthMargin;
					if (panelLine1 != null) labelCurrentProcess.Top = panelLine1.Top + panelLine1.Height + heightMargin;

					if (panelDetails != null)
					{
						// Example: panelDetails.Width 400 and widthMargin 10 give Left 10 and a
						// width of 400 - 10 - 10 = 380. A MaximumSize height of 0 means no height
						// limit, so an auto-sized label wraps at 380 and grows downward, and the
						// rows below follow its Height.
						width = panelDetails.Width - widthMargin - labelCurrentProcess.Left;
						labelCurrentProcess.MaximumSize = new System.Drawing.Size(width, 0);
						labelCurrentProcess.Width = width;
					}
				}

				if (labelBrandFrom != null)
				{
					if (labelCurrentProcess != null) labelBrandFrom.Top = labelCurrentProcess.Top + labelCurrentProcess.Height + heightMargin;
					labelBrandFrom.Left = widthMargin;
				}
				if (comboBoxBrandFrom != null)
				{
					if (labelBrandFrom != null)
					{
						comboBoxBrandFrom.Top = labelBrandFrom.Top;
						// The combo starts widthMargin to the right of the label's own width, so a
						// longer label text pushes the combo right and makes it narrower.
						comboBoxBrandFrom.Left = labelBrandFrom.Left + labelBrandFrom.Width + widthMargin;
					}
					if (panelDetails != null) comboBoxBrandFrom.Width = panelDetails.Width - widthMargin - comboBoxBrandFrom.Left;
				}

				if (labelBrandTo != null)
				{
					labelBrandTo.Left = widthMargin;
					// Example: comboBoxBrandFrom.Top 120, Height 21 and heightMargin 6 put the To
					// label at Top 147.
					if (comboBoxBrandFrom != null) labelBrandTo.Top = comboBoxBrandFrom.Top + comboBoxBrandFrom.Height + heightMargin;
				}
				if (comboBoxBrandTo != null)
				{
					if (labelBrandTo != null)
					{
						// The To combo takes the From combo's Left, so both combos line up in one
						// column.
						comboBoxBrandTo.Left = comboBoxBrandFrom.Left;
						comboBoxBrandTo.Top = labelBrandTo.Top;
					}
					if (panelDetails != null) comboBoxBrandTo.Width = panelDetails.Width - widthMargin - comboBoxBrandTo.Left;
				}

				if (checkBoxAutoConvert != null)
				{
					if (comboBoxBrandTo != null)
					{
						checkBoxAutoConvert.Left = comboBoxBrandTo.Left;
						checkBoxAutoConvert.Top = comboBoxBrandTo.Top + comboBoxBrandTo.Height + heightMargin;
					}
					if (panelDetails != null) checkBoxAutoConvert.Width = panelDetails.Width - widthMargin - checkBoxAutoConvert.Left;
				}

				if (checkBoxUseColorFile != null)
				{
					if (checkBoxAutoConvert != null)
					{
						checkBoxUseColorFile.Left = checkBoxAutoConvert.Left;
						checkBoxUseColorFile.Top = checkBoxAutoConvert.Top + checkBoxAutoConvert.Height + heightMargin;
					}
					if (panelDetails != null) checkBoxUseColorFile.Width = panelDetails.Width - widthMargin - checkBoxUseColorFile.Left;
				}

				if (importWizardForm != null)
				{
					importWizardForm.BringToFront();
				}

				Refresh();
			}
			catch (System.Exception ex)
			{
				errorLogger.LogError(MODULENAME,
					"Form_Resize()",
					ex.Message,
					ex.StackTrace,
					ex);
			}
		}

		/// <summary>
		/// Checked means the brands come from the file, so the manual From and To rows are
		/// disabled; unchecked enables them. The handler for the other radio tests its own radio
		/// the opposite way, so while exactly one of the pair is checked, whichever event fires
		/// leaves the rows in the same state.
		/// </summary>
		public override void radioButtonChartType_ChartThread_CheckedChanged(object sender, System.EventArgs e)
		{
			bool enabled = true;
			if (radioButtonChartType_ChartThread != null)
			{
				if (radioButtonChartType_ChartThread.Checked)
				{
					enabled = false;
				}
			}
			if (labelFileName != null)
			{
				labelFileName.Enabled = enabled;
			}
			if (comboBoxManufacturer != null)
			{
				comboBoxManufacturer.Enabled = enabled;
			}
			if (labelBrandTo != null)
			{
				labelBrandTo.Enabled = enabled;
			}
			if (comboBoxBrandTo != null)
			{
				comboBoxBrandTo.Enabled = enabled;
			}
		}

		/// <summary>
		/// Enables the manual From and To rows only while this radio is checked.
		/// </summary>
		public override void radioButtonChartType_SystemThreadChart_CheckedChanged(object sender, System.EventArgs e)
		{
			bool enabled = false;
			if (radioButtonChartType_SystemThreadChart != null)
			{
				if (radioButtonChartType_SystemThreadChart.Checked)
				{
					enabled = true;
				}
			}
			if (labelFileName != null)
			{
				labelFileName.Enabled = enabled;
			}
			if (comboBoxManufacturer != null)
			{
				comboBoxManufacturer.Enabled = enabled;
			}
			if (labelBrandTo != null)
			{
				labelBrandTo.Enabled = enabled;
			}
			if (comboBoxBrandTo != null)
			{
				comboBoxBrandTo.Enabled = enabled;
			}
		}

		/// <summary>
		/// Browse button click event.
		/// </summary>
		public override void buttonBrowse_Click(object sender, System.EventArgs e)
		{
			// The dialog is created before the try, so the finally block disposes it whether it is
			// saved, cancelled or throws.
			ManufacturerAddEditItemView addeditmanufacturerview = new ManufacturerAddEditItemView(null, "Add", mdiParent, currentModule);
			try
			{
				// If the user clicks the Save button, save the varialbes.
				if (addeditmanufacturerview.ShowDialog(importWizardForm) == DialogResult.OK)
				{
					// Create a new Manufacturers object.
					Manufacturers manufacturers = new Manufacturers();

					// Add the manufacturer.
					bool isAdded = manufacturers.Add(addeditmanufacturerview.textBoxName.Text.ToString(),
						addeditmanufacturerview.textBoxFileName.Text.ToString(),
						addeditmanufacturerview.textBoxDescription.Text.ToString());

					// If the update succeed, set the objects and tabs up.
					if (isAdded)
					{
						// Saves the added row, then adds the name to the combo list so it can be
						// selected right away.
						manufacturers.Save(manufacturers.currentDataTable);

						this.comboBoxManufacturer.Items.Add(addeditmanufacturerview.textBoxName.Text.ToString());
						// Setting SelectedItem raises comboBoxManufacturer_SelectedIndexChanged.
						// For a Threads chart that loads and enables the brand list for this
						// manufacturer before its id is stored below.
						this.comboBoxManufacturer.SelectedItem = addeditmanufacturerview.textBoxName.Text.ToString();

						int manufacturerid = 0;
						// The id is read back with Find by the entered name, and manufacturerID
						// becomes 0 if no row matches. This stored value replaces any id the
						// selection handler got from GetManufacturerID. Convert.ToInt32 throws
						// FormatException if the field text is not an integer, and the finally
						// block still disposes the dialog.
						DataRow manufacturerrow = manufacturers.Find(addeditmanufacturerview.textBoxName.Text.ToString());
						if (manufacturerrow != null)
						{
							manufacturerid = Convert.ToInt32(manufacturerrow[manufacturers.FIELD_MANUFACTURERID].ToString());
						}
						this.manufacturerID = manufacturerid;
						this.manufacturerName = addeditmanufacturerview.textBoxName.Text.ToString();
					}
				}
			}
			finally
			{
				// Dispose it.
				if (addeditmanufacturerview != null) addeditmanufacturerview.Dispose();
			}
		}

		/// <summary>
		/// Manufacturer combo box selection changed event.
		/// </summary>
		public override void comboBoxManufacturer_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Selections are ignored for DesignChart and Inventory.
			switch (chartType)
			{
				case IChartView.ChartTypes.DesignChart:
					break;

				case IChartView.ChartTypes.Inventory:
					break;

				case IChartView.ChartTypes.Favorites:
					// For Favorites this combo holds the from brand, so the selection
					// goes to selectedFromBrand and not to selectedManufacturer.
					this.selectedFromBrand = "";
					if (comboBoxManufacturer.SelectedItem != null)
					{
						this.selectedFromBrand = comboBoxManufacturer.SelectedItem.ToString();
					}
					break;

				// For Threads, a non-empty selection resolves the manufacturer id through
				// ImportManager (0 if there is none), reloads the brand list for that id and
				// enables the brand combo and its add button. An empty selection clears
				// selectedManufacturer and leaves manufacturerID and the brand list as they were.
				case IChartView.ChartTypes.Threads:
					this.selectedManufacturer = "";
					if (comboBoxManufacturer.SelectedItem != null)
					{
						this.selectedManufacturer = comboBoxManufacturer.SelectedItem.ToString();
					}
					if (!String.IsNullOrEmpty(this.selectedManufacturer))
					{
						this.manufacturerID = 0;
						if (this.importManager != null)
						{
							this.manufacturerID = this.importManager.GetManufacturerID(this.selectedManufacturer);
						}
						LoadBrandToComboBox(this.manufacturerID);

						// Force it to enable.
						comboBoxBrandTo.Enabled = true;
						buttonAddBrand.Enabled = true;
						Refresh();
					}
					break;
			}
		}

		/// <summary>
		/// To brand combo box selection changed event.
		/// </summary>
		public override void comboBoxBrandTo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Copies the chosen To brand into selectedToBrand, which SetFormFieldValues uses to
			// reselect it; a null selection leaves selectedToBrand unchanged.
			this.selectedBrand = "";
			if (this.comboBoxBrandTo != null)
			{
				if (this.comboBoxBrandTo.SelectedItem != null)
				{
					this.selectedToBrand = this.comboBoxBrandTo.SelectedItem.ToString();
				}
			}
		}

		/// <summary>
		/// From brand combo box selection changed event.
		/// </summary>
		public override void comboBoxBrandFrom_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The field is cleared first, so no selection leaves selectedFromBrand empty, which
			// SetFormFieldValues treats as a request for the default brand in DesignChart.
			this.selectedFromBrand = "";
			if (this.comboBoxBrandFrom != null)
			{
				if (this.comboBoxBrandFrom.SelectedItem != null)
				{
					this.selectedFromBrand = this.comboBoxBrandFrom.SelectedItem.ToString();
				}
			}
		}

		/// <summary>
		/// Add brand button click event.
		/// </summary>
		public override void buttonAddBrand_Click(object sender, System.EventArgs e)
		{
			// The brand is created under the current manufacturerID, which comes from the
			// manufacturer selection or from buttonBrowse_Click. In Threads, SetFormFieldValues
			// keeps this button disabled while no manufacturer or To brand is stored. The finally
			// block disposes the dialog.
			BrandAddEditItemView addeditbrandview = new BrandAddEditItemView(null, "Add", 0, mdiParent, currentModule);
			try
			{
				// If the user clicks the Save button, save the varialbes.
				if (addeditbrandview.ShowDialog(importWizardForm) == DialogResult.OK)
				{
					// Update the basic info.
					bool isAdded = false;

					if (this.importManager != null)
					{
						isAdded = this.importManager.AddBrand(manufacturerID,
							addeditbrandview.textBoxName.Text.ToString(),
							addeditbrandview.textBoxDisplayName.Text.ToString(),
							addeditbrandview.comboBoxBrandType.SelectedItem.ToString(),
							addeditbrandview.comboBoxBrandWeight.SelectedItem.ToString(),
							addeditbrandview.comboBoxBrandSpoolSize.SelectedItem.ToString(),
							addeditbrandview.textBoxDescription.Text.ToString(),
							addeditbrandview.checkBoxIsIncluded.Checked);
					}

					// If the update succeed, set the objects and tabs up.
					if (isAdded)
					{
						// Selecting the new name raises comboBoxBrandTo_SelectedIndexChanged,
						// which stores it in selectedToBrand. The id is then looked up by name
						// alone, and it stays 0 without an ImportManager.
						this.comboBoxBrandTo.Items.Add(addeditbrandview.textBoxName.Text.ToString());
						this.comboBoxBrandTo.SelectedItem = addeditbrandview.textBoxName.Text.ToString();

						this.brandToID = 0;
						if (this.importManager != null)
						{
							this.brandToID = this.importManager.GetBrandID(addeditbrandview.textBoxName.Text.ToString());
						}
						this.brandToName = addeditbrandview.textBoxName.Text.ToString();

						if (this.openChartsManager != null)
						{
							// The new name is also added to the info panel list of each open
							// Threads or ThreadSets chart and to the module's available threads.
							// This runs only when the constructor taking an OpenChartsManager was
							// used.
							foreach (IChartView chart in openChartsManager.openedCharts)
							{
								if (chart != null)
								{
                                    // Only Threads and ThreadSets charts get the
                                    // new brand in their info panel list.
                                    if (chart.currentChartType == IChartView.ChartTypes.Threads ||
                                        chart.currentChartType == IChartView.ChartTypes.ThreadSets)
									{
										if (chart.currentInfoPanelView != null)
										{
											chart.currentInfoPanelView.comboBox.Items.Add(this.brandToName.ToString());
										}
									}
								}
							}
							if (this.openChartsManager.currentModule != null)
							{
								this.openChartsManager.currentModule.AddBrandToAvailableThreads(this.brandToName.ToString());
							}
						}
					}
				}
			}
			finally
			{
				// Dispose it.
				if (addeditbrandview != null) addeditbrandview.Dispose();
			}
		}

		/// <summary>
		/// Checked means threads are converted with the Convert Options settings, so the To brand
		/// row is disabled; unchecking enables it again. The handler also runs when SetControls or
		/// SetFormFieldValues assign Checked and the state changes. It reads the controls without
		/// null checks, so it relies on the To brand controls existing.
		/// </summary>
		public override void checkBoxAutoConvert_CheckedChanged(object sender, System.EventArgs e)
		{
			if (checkBoxAutoConvert.Checked)
			{
				autoConvert = true;
				labelBrandTo.Enabled = false;
				comboBoxBrandTo.Enabled = false;
			}
			else
			{
				autoConvert = false;
				labelBrandTo.Enabled = true;
				comboBoxBrandTo.Enabled = true;
			}
		}

		/// <summary>
		/// Keeps useColorFile equal to the box so SetControls and SetFormFieldValues can put the
		/// state back.
		/// </summary>
		public override void checkBoxUseColorFile_CheckedChanged(object sender, System.EventArgs e)
		{
			if (checkBoxUseColorFile.Checked)
			{
				useColorFile = true;
			}
			else
			{
				useColorFile = false;
			}
		}

		/// <summary>
		/// Returns to the step recorded in formType_From; any other value leaves the wizard on this
		/// step.
		/// </summary>
		public override void buttonBack_Click(object sender, System.EventArgs e)
		{
			if (this.formType_From == ImportWizardFormType.SelectChartType)
			{
				OpenSelectChartType();
			}
			else if (this.formType_From == ImportWizardFormType.SelectFile)
			{
				OpenSelectFile();
			}
			else if (this.formType_From == ImportWizardFormType.SelectChart)
			{
				OpenSelectChart();
			}
		}

		public override void buttonNext_Click(object sender, System.EventArgs e)
		{
			bool valid = ValidateForm();
			if (valid)
			{
				// On success the status texts change and Refresh paints them before OpenImport
				// starts the import.
				if (labelDescription != null)
				{
					labelDescription.Text = "Please wait while the file(s) are being imported.";
				}
				if (labelCurrentProcess != null)
				{
					labelCurrentProcess.Text = "Importing the file(s) ...";
				}
				this.Refresh();

				OpenImport();
			}
			else
			{
				// Runs the layout and data loading again after a failed check, so the step is
				// shown afresh with the earlier choices kept.
				bool manualbrands = radioButtonChartType_SystemThreadChart != null && radioButtonChartType_SystemThreadChart.Checked;
				// For Favorites, SetControls checks the brands-in-the-file radio again, so the
				// manual choice read above is put back afterwards. Example: the user picks
				// not-in-the-file and selects neither brand. Validation fails, SetFormFieldValues
				// also checks the file radio because nothing is stored, and the saved flag then
				// checks the manual radio, whose handler enables the From and To rows again.
				SetControls();
				SetFormFieldValues();
				if (manualbrands)
				{
					radioButtonChartType_SystemThreadChart.Checked = true;
				}
			}
		}

		/// <summary>
		/// Returns false and shows one message when a required choice is missing. DesignChart and
		/// Inventory always pass.
		/// </summary>
		public override bool ValidateForm()
		{
			// Favorites picks exactly one message, testing in order for both missing, From missing
			// and To missing; its From brand is read from comboBoxManufacturer. Example: From
			// chosen and To empty gives the To Brand message. Threads runs both checks and
			// appends, so a missing manufacturer and brand produce both sentences in one message.
			// Both cases check only while radioButtonChartType_SystemThreadChart is checked.
			bool isvalid = true;
			string message = "";

			switch (this.chartType)
			{
				case IChartView.ChartTypes.DesignChart:
					break;

				case IChartView.ChartTypes.Threads:
					if (radioButtonChartType_SystemThreadChart != null)
					{
						if (radioButtonChartType_SystemThreadChart.Checked)
						{
							if (comboBoxManufacturer != null)
							{
								if (comboBoxManufacturer.SelectedItem == null)
								{
									message = "You must select a manufacturer and brand.";
									isvalid = false;
								}
							}
							if (comboBoxBrandTo != null)
							{
								if (comboBoxBrandTo.SelectedItem == null)
								{
									message += "You must select a brand.";
									isvalid = false;
								}
							}
						}
					}
					break;

				case IChartView.ChartTypes.Inventory:
					break;

				case IChartView.ChartTypes.Favorites:
					if (radioButtonChartType_SystemThreadChart != null)
					{
						if (radioButtonChartType_SystemThreadChart.Checked)
						{
							if (comboBoxManufacturer != null && comboBoxBrandTo != null)
							{
								if (comboBoxManufacturer.SelectedItem == null &&
									comboBoxBrandTo.SelectedItem == null)
								{
									message = "You must select From and To Brands.";
									isvalid = false;
								}
								else if (comboBoxManufacturer.SelectedItem == null)
								{
									message = "You must select a From Brand.";
									isvalid = false;
								}
								else if (comboBoxBrandTo.SelectedItem == null)
								{
									message = "You must select a To Brand.";
									isvalid = false;
								}
							}
						}
					}
					break;
			}

			// The message is shown once and only through ImportManager; without one, the step
			// returns false with no message.
			if (!String.IsNullOrEmpty(message))
			{
				if (this.importManager != null)
				{
					importManager.DisplayMessage(message, MessageBoxButtons.OK);
				}
			}

			return isvalid;
		}

		/// <summary>
		/// Called first in Form_Load, before the data tables and controls are set up.
		/// </summary>
		public override void InitializeVariables()
		{
			// The current form type.
			this.currentFormType = ImportWizardFormType.SelectBrand;
		}

		/// <summary>
		/// Puts the stored choices back into the loaded controls for chartType. It runs after
		/// SetControls on load and after a failed Next, so values kept in the selection fields
		/// survive a new layout.
		/// </summary>
		public override void SetFormFieldValues()
		{
			// Set up the controls.
			string defaultbrandname;

			switch (chartType)
			{
				// For DesignChart, an empty stored brand is replaced by ImportManager's default
				// brand name for both To and From, and that default is stored as well, so the next
				// pass selects it again. Example: with nothing chosen and a default of X, both
				// combos select X, and selectedToBrand and selectedFromBrand become X.
				case IChartView.ChartTypes.DesignChart:
					defaultbrandname = "";
					if (this.importManager != null)
					{
						defaultbrandname = this.importManager.GetDefaultBrandName();
					}

					// To brand name.
					if (comboBoxBrandTo != null)
					{
						if (String.IsNullOrEmpty(this.selectedToBrand))
						{
							comboBoxBrandTo.SelectedItem = "";
							if (this.importManager != null)
							{
								// Set the default brand.
								comboBoxBrandTo.SelectedItem = defaultbrandname;
								this.selectedToBrand = defaultbrandname;
							}
						}
						else
						{
							comboBoxBrandTo.SelectedItem = this.selectedToBrand;
						}
					}

					// From brand name.
					if (comboBoxBrandFrom != null)
					{
						if (String.IsNullOrEmpty(this.selectedFromBrand))
						{
							comboBoxBrandFrom.SelectedItem = "";
							if (this.importManager != null)
							{
								// Set the default brand.
								comboBoxBrandFrom.SelectedItem = defaultbrandname;
								this.selectedFromBrand = defaultbrandname;
							}
						}
						else
						{
							comboBoxBrandFrom.SelectedItem = this.selectedFromBrand;
						}
					}
					if (checkBoxAutoConvert != null)
					{
						if (autoConvert)
						{
							checkBoxAutoConvert.Checked = true;
						}
						else
						{
							checkBoxAutoConvert.Checked = false;
						}
					}

					if (checkBoxUseColorFile != null)
					{
						if (useColorFile)
						{
							checkBoxUseColorFile.Checked = true;
						}
						else
						{
							checkBoxUseColorFile.Checked = false;
						}
					}
					break;

				case IChartView.ChartTypes.Inventory:
					break;

				// For Favorites, any stored From or To brand means the user chose manual brands.
				// The manual radio is then checked, which enables the rows through its handler,
				// and both combos are reselected; with neither stored, the brands-in-the-file
				// radio is checked.
				case IChartView.ChartTypes.Favorites:
					if (String.IsNullOrEmpty(this.selectedFromBrand) &&
						String.IsNullOrEmpty(this.selectedToBrand))
					{
						if (radioButtonChartType_ChartThread != null)
						{
							// Check the ChartThread radio button.
							radioButtonChartType_ChartThread.Checked = true;
						}
					}
					else
					{
						if (radioButtonChartType_SystemThreadChart != null)
						{
							// Check the system thread chart radio button.
							radioButtonChartType_SystemThreadChart.Checked = true;
						}

						if (comboBoxManufacturer != null)
						{
							comboBoxManufacturer.SelectedItem = this.selectedFromBrand;
						}

						if (comboBoxBrandTo != null)
						{
							comboBoxBrandTo.SelectedItem = this.selectedToBrand;
						}
					}
					break;

				// For Threads, the Brand row and its add button are enabled only when a
				// manufacturer or a To brand is stored. Reselecting the manufacturer raises
				// comboBoxManufacturer_SelectedIndexChanged when the selection changes, which
				// reloads the brand list before the stored To brand is selected below.
				case IChartView.ChartTypes.Threads:
					if (String.IsNullOrEmpty(this.selectedManufacturer))
					{
						labelBrandTo.Enabled = false;
						comboBoxBrandTo.Enabled = false;
						buttonAddBrand.Enabled = false;
					}
					else
					{
						comboBoxManufacturer.SelectedItem = this.selectedManufacturer;
						labelBrandTo.Enabled = true;
						comboBoxBrandTo.Enabled = true;
						buttonAddBrand.Enabled = true;
					}
					if (!String.IsNullOrEmpty(this.selectedToBrand))
					{
						labelBrandTo.Enabled = true;
						comboBoxBrandTo.Enabled = true;
						buttonAddBrand.Enabled = true;
						comboBoxBrandTo.SelectedItem = this.selectedToBrand;
					}
					break;
			}
		}
		#endregion
	}
}
