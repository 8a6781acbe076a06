/*
 * A dialog for adding or editing a keyword, with an editable name box and a disabled last-updated
 * box. Each constructor stores the row, module, parent form and mode, and builds a
 * KeywordAddEditItemController from the same arguments. The overloads that take a name also ask
 * the controller for the keyword id. SetData fills the two boxes from the row, or loads a row by
 * that id when none was given. validateForm requires a non-empty name, and the Load handler sets
 * the title, position, layout and first focus.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;

using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.AddEditItemController;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.AddEditItemView
{
	/// <summary>
	/// Summary description for KeywordAddEditItemView.
	/// </summary>
	public class KeywordAddEditItemView : IAddEditItemView
	{
		#region Fields

		/// <summary>
		/// Passed to the error logger so that a failure in the Load handler names this file.
		/// </summary>
		private const string MODULENAME = "KeywordAddEditItemView.cs";		

		#endregion

		#region Constructors
		
		/// <summary>
		/// Edit from an existing row. SetData then fills the name and date from that row.
		/// </summary>
		public KeywordAddEditItemView(DataRow datarow, string mode,
			int currentmoduleid, Form mdiparent, easyModule currentmodule)
		{
			InitializeComponent();
			
			currentDataRow = datarow;
			currentModuleID = currentmoduleid;
			mdiParent = mdiparent;
			currentMode = GetMode(mode);
			currentModule = currentmodule;

			// The controller gets the raw mode string, while the view keeps the value converted by
			// GetMode.
			addEditItemController = new KeywordAddEditItemController(datarow, mode,
				currentmoduleid, mdiparent, currentModule);			
		}

		/// <summary>
		/// Add mode with no row and no id. If nothing loads, SetData stamps the current time.
		/// </summary>
		public KeywordAddEditItemView(string mode, int currentmoduleid, 
			Form mdiparent, easyModule currentmodule)
		{
			InitializeComponent();

			currentModuleID = currentmoduleid;
			mdiParent = mdiparent;
			currentMode = GetMode(mode);
			currentModule = currentmodule;

			// This overload never assigns currentKeywordID, so SetData's load uses whatever value
			// that field already holds.
			addEditItemController = new KeywordAddEditItemController(mode,
				currentmoduleid, mdiparent, currentModule);			
		}
		/// <summary>
		/// Takes both a row and a name. Unlike the first constructor it also sets currentKeywordID,
		/// which SetData reads only when the row is null.
		/// </summary>
		public KeywordAddEditItemView(DataRow datarow, string mode, 
			int currentmoduleid, string name, Form mdiparent,easyModule currentmodule)
		{
			InitializeComponent();

			currentDataRow = datarow;
			currentModuleID = currentmoduleid;			
			mdiParent = mdiparent;
			currentMode = GetMode(mode);
			currentModule = currentmodule;

			addEditItemController = new KeywordAddEditItemController(datarow, mode,
				currentmoduleid, name, mdiparent, currentModule);
			
			// The id is resolved from the row when one is given, and the name is used otherwise.
			currentKeywordID = addEditItemController.GetKeywordID(datarow, name);
		}

		/// <summary>
		/// Works by name with no row, so SetData always loads by the id resolved below.
		/// </summary>
		public KeywordAddEditItemView(string mode, int currentmoduleid, 
			string name, Form mdiparent,easyModule currentmodule)
		{
			InitializeComponent();

			currentModuleID = currentmoduleid;			
			mdiParent = mdiparent;
			currentMode = GetMode(mode);
			currentModule = currentmodule;

			addEditItemController = new KeywordAddEditItemController(mode,
				currentmoduleid, name, mdiparent, currentModule);
			// The name is set before SetData runs. SetData keeps a non-empty name, so this name is
			// not replaced by the loaded one.
			textBoxName.Text = name;
			currentKeywordID = addEditItemController.GetKeywordID(name);
		}

		#endregion

		#region Initialize Components
		
		/// <summary>
		/// Builds the controls in code. The Location and Size values here are only starting points,
		/// because the Resize handler recomputes every position and both text box widths.
		/// </summary>
		public override void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(KeywordAddEditItemView));			
			this.SuspendLayout();

			// 
			// labelNameRequired
			//
			this.labelNameRequired = new System.Windows.Forms.Label();
			this.labelNameRequired.Location = new System.Drawing.Point(2, 10);
			this.labelNameRequired.Name = "labelNameRequired";
			this.labelNameRequired.Size = new System.Drawing.Size(6, 17);
			this.labelNameRequired.TabIndex = 0;
			this.labelNameRequired.Text = "*";
			this.labelNameRequired.ForeColor = System.Drawing.Color.Red;
			this.labelNameRequired.Visible = true;	
			// 
			// labelName
			// 
			this.labelName = new System.Windows.Forms.Label();
			this.labelName.Location = new System.Drawing.Point(8, 10);
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size(80, 17);
			this.labelName.TabIndex = 0;
			this.labelName.Text = "Name:";
			this.labelName.Visible = true;
			// 
			// textBoxName
			// 			
			this.textBoxName = new System.Windows.Forms.TextBox();
			this.textBoxName.Location = new System.Drawing.Point(88, 8);
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new System.Drawing.Size(240, 20);
			this.textBoxName.TabIndex = 1;
			this.textBoxName.Text = "";
			this.textBoxName.Visible = true;
			
			//
			// labelLastUpdated
			//
			this.labelLastUpdated = new System.Windows.Forms.Label();
			this.labelLastUpdated.Location = new System.Drawing.Point(8, 113);
			this.labelLastUpdated.Name = "labelLastUpdated";
			this.labelLastUpdated.Size = new System.Drawing.Size(80, 17);
			this.labelLastUpdated.TabIndex = 5;
			this.labelLastUpdated.Text = "Last Updated:";
			this.labelLastUpdated.Visible = true;
			
			// 
			// textBoxLastUpdated
			// 
			this.textBoxLastUpdated = new System.Windows.Forms.TextBox();
			this.textBoxLastUpdated.Location = new System.Drawing.Point(88, 113);
			this.textBoxLastUpdated.Name = "textBoxLastUpdated";
			this.textBoxLastUpdated.Size = new System.Drawing.Size(240, 20);
			this.textBoxLastUpdated.TabIndex = 4;
			this.textBoxLastUpdated.Text = "";
			this.textBoxLastUpdated.Enabled = false;
			this.textBoxLastUpdated.Visible = true;

			// 
			// labelRequiredText
			// 
			this.labelRequiredText = new System.Windows.Forms.Label();
			this.labelRequiredText.Location = new System.Drawing.Point(2, 151);
			this.labelRequiredText.Name = "labelRequiredText";
			this.labelRequiredText.Size = new System.Drawing.Size(100, 17);
			this.labelRequiredText.TabIndex = 6;
			this.labelRequiredText.Text = "* Required Field";
			this.labelRequiredText.ForeColor = System.Drawing.Color.Red;
			this.labelRequiredText.Visible = true;

			// 
			// buttonOK
			// 
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonOK.Location = new System.Drawing.Point(176, 141);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 6;
			this.buttonOK.Text = "&OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(256, 141);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 7;
			this.buttonCancel.Text = "&Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// KeywordAddEditItemView
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(400, 125);
			this.Controls.Add(this.labelNameRequired);
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.textBoxName);
			this.Controls.Add(this.labelLastUpdated);
			this.Controls.Add(this.textBoxLastUpdated);
			this.Controls.Add(this.labelRequiredText);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "KeywordAddEditItemView";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add/Edit Keyword";			
			this.Load += new System.EventHandler(this.AddEditItemView_Load);
			this.Activated += new System.EventHandler(this.AddEditItemView_Activated);
			this.Resize += new System.EventHandler(this.AddEditItemView_Resize);

			this.ResumeLayout(false);
		}

		#endregion

		#region Events

		public override void AddEditItemView_Load(object sender, 
			System.EventArgs e)
		{
			try
			{				
				bool setText = false;

				setText = SetText("Keyword");
				SetLocation();

				firstTextBox = textBoxName;
				// Layout runs once here so the controls fit the starting client size.
				AddEditItemView_Resize(sender, e);
				SetFirstFocus();
			}
			catch(Exception ex)
			{
				// Failures in title, location or layout are logged with their message and stack
				// trace and not rethrown, so the Load event still completes.
				errorLogger.LogError(MODULENAME, "AddEditItemView_Load()", 
					ex.Message, ex.StackTrace, ex);	
			}
		}	

		/// <summary>
		/// Positions are derived in order: buttons from the bottom-right corner, fields from the
		/// top-left corner. The required-field note goes below the date.
		/// </summary>
		public override void AddEditItemView_Resize(object sender, System.EventArgs e)
		{
			// The buttons keep the WinForms default size of 75 by 23. For example, with a margin
			// of 8 and a client width of 400, Cancel sits at 400-8-75=317 and OK at 317-8-75=234.
			buttonCancel.Left = this.ClientSize.Width - margin - buttonCancel.Width;
			buttonCancel.Top = this.ClientSize.Height - margin - buttonCancel.Height;

			buttonOK.Left = buttonCancel.Left - margin - buttonOK.Width;
			buttonOK.Top = buttonCancel.Top;

			labelNameRequired.Left = margin;
			labelNameRequired.Top = margin;

			labelName.Left = labelNameRequired.Left + margin;
			labelName.Top = margin + labelOffset;
			textBoxName.Left = labelName.Left + labelName.Width + margin;
			textBoxName.Top = margin;
			// The box stretches to the right edge less one margin, so it grows and shrinks with
			// the window.
			textBoxName.Width = this.ClientSize.Width - margin - textBoxName.Left;
			
			labelLastUpdated.Left = labelName.Left;
			// labelOffset is added to both label rows so each label sits lower than its box. For
			// example, with a margin of 8 and an offset of 2, the label Top is 10+17+8+2=37 while
			// the box Top is 8+20+8=36.
			labelLastUpdated.Top = labelName.Top + labelName.Height + 
				margin + labelOffset;
			textBoxLastUpdated.Left = labelLastUpdated.Left + labelLastUpdated.Width + margin;
			textBoxLastUpdated.Top = textBoxName.Top + textBoxName.Height + margin;
			textBoxLastUpdated.Width = this.ClientSize.Width - margin - 
				textBoxLastUpdated.Left;

			labelRequiredText.Left = margin;
			labelRequiredText.Top = textBoxLastUpdated.Top + textBoxLastUpdated.Height + margin;
		}

		#endregion

		#region Public Functions

		/// <summary>
		/// Loads by id when no row was given. The first row found fills the form. When nothing is
		/// found, the date defaults to now, formatted as the current culture's short date followed
		/// by its short time.
		/// </summary>
		public override bool SetData()
		{
			bool returnValue = true;
			
			SystemUserDAO.Keywords keywordsDAO = new SystemUserDAO.Keywords();

			// A row passed to the constructor is used as it is. The database is queried only when
			// there is none.
			if(currentDataRow == null)
			{
				keywordsDataTable = keywordsDAO.Load(currentKeywordID);
				if(keywordsDataTable != null)
				{
					// An id with no match leaves currentDataRow null, so the else branch below
					// stamps the current time instead.
					if(keywordsDataTable.Rows.Count > 0)
					{
						currentDataRow = keywordsDataTable.Rows[0];
					}
				}			
			}
			if(currentDataRow != null)
			{
				// A name typed in or passed in is kept. The stored name fills the box only when it
				// is empty.
				if(textBoxName.Text == "")
				{
					textBoxName.Text = currentDataRow[keywordsDAO.FIELD_KEYWORDNAME].ToString();
				}
				// The stored date is shown through the value's ToString, so its format comes from
				// the stored type and the current culture.
				textBoxLastUpdated.Text = currentDataRow[keywordsDAO.FIELD_KEYWORDLASTUPDATED].ToString();
			}
			else
			{
				textBoxLastUpdated.Text = DateTime.Now.ToShortDateString() + " " + 
					DateTime.Now.ToShortTimeString();
			}

			keywordsDAO = null;

			return returnValue;
		}		

		public override bool validateForm()
		{
			bool validForm = true;
			string errorMessage = "";
			QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormFunctions commonFormFunctions = new CommonFormFunctions();

			// Only the name is required for keywords. The date box is disabled and filled
			// automatically.
			if(textBoxName.Text == "")
			{
				validForm = false;
				errorMessage = "You must enter a Name.";
				// Focus moves to the empty box so the user can type there once the message is
				// closed.
				textBoxName.Focus();
			}
			
			if(errorMessage != "")
			{
				commonFormFunctions.MsgBox(this, errorMessage, "", MessageBoxButtons.OK);
			}

			commonFormFunctions = null;

			// Returns false only for an empty name. A name made only of spaces passes, because the
			// check compares with "" exactly.
			return validForm;
		}

		#endregion		
	}
}
