/*
 * Builds a fixed-size dialog with name and description boxes, fills them with the given values
 * formatted for display, and titles it "Add " or "Edit " followed by the item name. The shorter
 * constructor uses "Category" as the item name. ValidateRequiredFields checks that the trimmed
 * name is not empty. When a controller is set, it also checks the name against the existing ones.
 * Either failure is reported in a message and the name box gets focus.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.AddEditItemView
{
    /// <summary>
    /// Dialog that adds or edits a named item: a category item of the available quilt patterns
    /// tree, or one of the user's inventory or wish lists. It asks for the item's name, which it
    /// needs and which the item's controller may check against the existing names, and its
    /// description.
    /// </summary>
    public class CategoryItemAddEditItemView : IAddEditItemView
    {
        private const string MODULENAME = "CategoryItemAddEditItemView.cs";

        public CategoryItemAddEditItemView(string mode, string name, string description, Form mdiparent, easyModule currentmodule)
            : this(mode, "Category", name, description, mdiparent, currentmodule)
        {
        }

        public CategoryItemAddEditItemView(string mode, string itemname, string name, string description, Form mdiparent, easyModule currentmodule)
        {
            InitializeComponent();

            // Mode is set before the title, because the title reads currentMode.
            SetMode(mode);
            mdiParent = mdiparent;
            currentModule = currentmodule;
            itemName = itemname;

            CommonFormatFunctions formatFunctions = new CommonFormatFunctions();
            textBoxName.Text = formatFunctions.FormatStringForDisplay(name);
            textBoxDescription.Text = formatFunctions.FormatStringForDisplay(description);
            formatFunctions = null;

            Text = ((currentMode == Mode.Add) ? "Add " : "Edit ") + itemName;
            firstTextBox = textBoxName;
        }

        public override void InitializeComponent()
        {
            this.labelNameRequired = new Label();
            this.labelName = new Label();
            this.textBoxName = new TextBox();
            this.labelDescription = new Label();
            this.textBoxDescription = new TextBox();
            this.labelRequiredText = new Label();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();

            this.labelNameRequired.ForeColor = Color.Red;
            this.labelNameRequired.Location = new Point(2, 10);
            this.labelNameRequired.Size = new Size(6, 17);
            this.labelNameRequired.Text = "*";
            this.labelName.Location = new Point(8, 10);
            this.labelName.Size = new Size(80, 17);
            this.labelName.Text = "Name:";
            this.textBoxName.Location = new Point(88, 8);
            this.textBoxName.Size = new Size(240, 20);
            this.textBoxName.TabIndex = 0;
            this.labelDescription.Location = new Point(8, 40);
            this.labelDescription.Size = new Size(80, 17);
            this.labelDescription.Text = "Description:";
            this.textBoxDescription.Location = new Point(88, 38);
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.ScrollBars = ScrollBars.Vertical;
            this.textBoxDescription.Size = new Size(240, 60);
            this.textBoxDescription.TabIndex = 1;
            this.labelRequiredText.ForeColor = Color.Red;
            this.labelRequiredText.Location = new Point(2, 112);
            this.labelRequiredText.Size = new Size(100, 17);
            this.labelRequiredText.Text = "* Required Field";
            this.buttonOK.Location = new Point(172, 108);
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "&OK";
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.buttonCancel.Location = new Point(253, 108);
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);

            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(336, 140);
            this.Controls.Add(this.labelNameRequired);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.labelDescription);
            this.Controls.Add(this.textBoxDescription);
            this.Controls.Add(this.labelRequiredText);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CategoryItemAddEditItemView";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Load += new EventHandler(this.AddEditItemView_Load);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The item needs a name, and one no other item has when a controller is there to check.
        /// </summary>
        public override bool ValidateRequiredFields()
        {
            string message = "";
            string name = textBoxName.Text.Trim();

            if (name == "")
            {
                // The item name is lowercased in messages; for example, the shorter constructor
                // gives "Please enter the name of the category."
                message = "Please enter the name of the " + itemName.ToLower() + ".";
            }
            else if ((addEditItemController != null) && (addEditItemController.IsDuplicateName(new CommonFormatFunctions().FormatStringForSave(name))))
            {
                message = "There is already a " + itemName.ToLower() + " named " + name + ".";
            }

            if (message != "")
            {
                DisplayMessage(message, Text);
                textBoxName.Focus();
            }

            return (message == "");
        }
    }
}
