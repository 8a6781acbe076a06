/*
 * Builds the form in a fixed order: the controller is created, the title and a scrolling flow
 * panel are laid out, and then a button is added for each qualifying row of the modules table.
 * Each button carries its module ID in Tag. Its click passes that ID to the suite window's
 * SetCurrentModule, so opening a module needs the form's MDI parent to be a FormeasySuite.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.ConfigDAO;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.ModuleSelecterController;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.Views.ThreadedSplashView;

namespace QuanoLix.easySuite.Views.ModuleSelecterView
{
	/// <summary>
	/// The module selector: a window in the suite's workspace with one button for each module that
	/// is included and active, in the modules' sequence; a button opens its module through the
	/// suite window, as the Modules menu does.
	/// </summary>
	public class ModuleSelecterForm : System.Windows.Forms.Form
	{
		private const string MODULENAME = "ModuleSelecterForm.cs";
		private ErrorLogger errorLogger = new ErrorLogger();

		public easyModule currentModule;
		public Form mdiParent;
		private ModuleSelecterFormController moduleSelecterFormController;
		private ThreadedSplashForm threadedSplashForm;

		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.FlowLayoutPanel panelModules;

		public ModuleSelecterForm(int currentmoduleid, easyModule currentmodule, Form mdiparent, DataTable modulesdatatable, ThreadedSplashForm threadedsplashform)
		{
			currentModule = currentmodule;
			mdiParent = mdiparent;
			threadedSplashForm = threadedsplashform;
			moduleSelecterFormController = new ModuleSelecterFormController(currentmoduleid, currentmodule, mdiparent, modulesdatatable);
			InitializeComponent();
			LoadModules(modulesdatatable);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.labelTitle = new System.Windows.Forms.Label();
			this.panelModules = new System.Windows.Forms.FlowLayoutPanel();
			this.SuspendLayout();
			// 
			// labelTitle
			// 
			this.labelTitle.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Padding = new System.Windows.Forms.Padding(12, 12, 0, 0);
			this.labelTitle.Size = new System.Drawing.Size(600, 48);
			this.labelTitle.Text = "Choose a module";
			// 
			// panelModules
			// 
			this.panelModules.AutoScroll = true;
			this.panelModules.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelModules.Name = "panelModules";
			this.panelModules.Padding = new System.Windows.Forms.Padding(12);
			// 
			// ModuleSelecterForm
			// 
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(600, 400);
			this.Controls.Add(this.panelModules);
			this.Controls.Add(this.labelTitle);
			this.Name = "ModuleSelecterForm";
			this.Text = "Module Selector";
			this.ResumeLayout(false);
		}
		#endregion

		private void LoadModules(DataTable modulesDataTable)
		{
			if (modulesDataTable == null)
			{
				return;
			}
			Modules modules = new Modules();
			// Select with no filter expression returns every row, sorted by the sequence column,
			// so the buttons appear in that order.
			foreach (DataRow row in modulesDataTable.Select("", modules.FIELD_MODULESEQUENCE))
			{
				// Both flags are parsed from their text, so a cell that does not read as True or
				// False throws, and nothing here catches it.
				if (Convert.ToBoolean(row[modules.FIELD_MODULEISINCLUDED].ToString()) && Convert.ToBoolean(row[modules.FIELD_MODULEISACTIVE].ToString()))
				{
					Button buttonModule = new Button();
					buttonModule.Name = "buttonModule" + row[modules.FIELD_MODULEID];
					buttonModule.Text = row[modules.FIELD_MODULENAME].ToString() + Environment.NewLine + row[modules.FIELD_MODULEDESCRIPTION].ToString();
					// Stored as a boxed int because the click handler unboxes it with an (int)
					// cast.
					buttonModule.Tag = Convert.ToInt32(row[modules.FIELD_MODULEID]);
					buttonModule.Size = new Size(260, 64);
					buttonModule.Click += new EventHandler(buttonModule_Click);
					panelModules.Controls.Add(buttonModule);
				}
			}
		}

		private void buttonModule_Click(object sender, EventArgs e)
		{
			try
			{
				// With a parent of another type, or none, the click does nothing.
				FormeasySuite formeasySuite = mdiParent as FormeasySuite;
				if (formeasySuite != null)
				{
					formeasySuite.SetCurrentModule((int)((Button)sender).Tag);
				}
			}
			catch (Exception ex)
			{
				errorLogger.LogError(MODULENAME, "buttonModule_Click()", ex.Message, ex.StackTrace, ex);
			}
		}
	}
}
