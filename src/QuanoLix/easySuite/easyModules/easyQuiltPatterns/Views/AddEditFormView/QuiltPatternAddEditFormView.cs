/*
 * Shows one quilt pattern in the chart's text boxes, manufacturer and rating combo boxes, picture
 * and the category-item and keyword lists, and writes edits back. SetData reads the row and hands
 * the id and row to the controller. Save validates, adds or changes the row, stores the table, and
 * only then writes the category-item and keyword links, so a new pattern's links use its fresh id.
 * quiltPatternsTable and currentDataRow are the shared state: Save changes the table last loaded,
 * and TakeInSavedData swaps both for a fresh read. SetData ends with IsDirty cleared, so a Save
 * right after loading writes nothing.
 */
using System;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Controllers.AddEditItemController;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.AddEditFormView
{
    /// <summary>
    /// The form of the quilt pattern chart: one quilt pattern of the catalogue (a new one when
    /// the chart is opened with id 0), the category items of the category QuiltPatterns it is
    /// filed under and its keywords. Save writes the pattern and then its links.
    /// </summary>
    public class QuiltPatternAddEditFormView : IAddEditFormView
    {
        private const string MODULENAME = "QuiltPatternAddEditFormView.cs";
        private const string CATEGORYNAME_QUILTPATTERNS = "QuiltPatterns";

        /// <summary>
        /// Table that holds currentDataRow, on which Change and Save act in Save; it is replaced
        /// after each successful save and in TakeInSavedData.
        /// </summary>
        private DataTable quiltPatternsTable;

        public QuiltPatternAddEditFormView(int currentid, Form mdiparent, easyModule currentmodule)
        {
            this.currentID = currentid;
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
            if (currentmodule != null)
            {
                this.currentModuleID = currentmodule.currentModuleID;
            }

            // Mode follows the id: 0 gives "Add", any other id "Edit". The controller's id and row
            // are set again in SetData and Save, since currentID can change.
            this.addEditItemController = new QuiltPatternAddEditItemController(null, (currentid == 0) ? "Add" : "Edit", currentid, mdiparent, currentmodule);
        }

        /// <summary>
        /// Reads the quilt pattern (none for id 0) and fills the fields and lists from it; the
        /// form starts clean.
        /// </summary>
        public override bool SetData()
        {
            bool found = false;
            QuiltPatterns quiltPatterns = new QuiltPatterns();
            int manufacturerID = 0;
            int ratingID = 0;

            // For id 0 nothing is read, so found stays false and the fields keep their defaults.
            if (currentID != 0)
            {
                quiltPatternsTable = quiltPatterns.Load(currentID);
                currentDataRow = (quiltPatternsTable != null) ? quiltPatterns.Find(quiltPatternsTable, currentID) : null;
            }

            addEditItemController.currentID = currentID;
            addEditItemController.currentDataRow = currentDataRow;
            addEditItemController.LoadQuiltPatternManufacturerComboBox(comboBoxQuiltPatternManufacturer);

            if (currentDataRow != null)
            {
                found = true;
                textBoxName.Text = commonFormatFunctions.FormatStringForDisplay(currentDataRow[quiltPatterns.FIELD_QUILTPATTERNNAME].ToString());
                textBoxUrl.Text = commonFormatFunctions.FormatStringForDisplay(currentDataRow[quiltPatterns.FIELD_QUILTPATTERNURL].ToString());
                textBoxDescription.Text = commonFormatFunctions.FormatStringForDisplay(currentDataRow[quiltPatterns.FIELD_QUILTPATTERNDESCRIPTION].ToString());
                // TryParse leaves 0 when the column is empty or not a number, so a missing
                // manufacturer or rating is handled like a new pattern's.
                int.TryParse(currentDataRow[quiltPatterns.FIELD_QUILTPATTERNMANUFACTURERID].ToString(), out manufacturerID);
                int.TryParse(currentDataRow[quiltPatterns.FIELD_QUILTPATTERNRATINGID].ToString(), out ratingID);
                pictureBoxQuiltPattern.Image = addEditItemController.GetImage(currentDataRow[quiltPatterns.FIELD_QUILTPATTERNEMBEDDEDIMAGE].ToString(),
                    currentDataRow[quiltPatterns.FIELD_QUILTPATTERNIMAGEFILENAME].ToString());
            }

            string manufacturerName = addEditItemController.GetManufacturerName(manufacturerID);
            // A manufacturer is selected only if the combo box lists its name; otherwise the
            // selection stays as the load left it.
            if (comboBoxQuiltPatternManufacturer.Items.Contains(manufacturerName))
            {
                comboBoxQuiltPatternManufacturer.SelectedItem = manufacturerName;
            }

            LoadRatingsComboBox(comboBoxQuiltPatternRating, ratingID);

            ClearListBox(checkedListBoxQuiltPatternCategoryItems);
            LoadCategoryItemListBox(checkedListBoxQuiltPatternCategoryItems, GetCategoryID(CATEGORYNAME_QUILTPATTERNS));

            ClearListBox(checkedListBoxQuiltPatternKeywords);
            LoadKeywordListBox(checkedListBoxQuiltPatternKeywords);

            // Cleared after every control is filled, so the loaded values count as unchanged.
            IsDirty = false;
            quiltPatterns = null;

            return found;
        }

        /// <summary>
        /// A quilt pattern needs a name that no other pattern has.
        /// </summary>
        public override bool ValidateRequiredFields()
        {
            string message = "";

            // The name is trimmed first, so a name of only spaces counts as empty.
            if (textBoxName.Text.Trim() == "")
            {
                message = "Please enter the name of the quilt pattern.";
            }
            else if (addEditItemController.IsDuplicateName(textBoxName.Text.Trim()))
            {
                message = "There is already a quilt pattern named " + textBoxName.Text.Trim() + ".";
            }

            if (message != "")
            {
                MessageBox.Show(this, message, "Quilt Pattern", MessageBoxButtons.OK, MessageBoxIcon.Information);
                textBoxName.Focus();
            }

            return (message == "");
        }

        /// <summary>
        /// Adds or changes the quilt pattern, then files it under the ticked category items and
        /// gives it the ticked keywords. A new pattern's id becomes the form's id.
        /// </summary>
        public override bool Save()
        {
            // An unchanged form reports success without validating or writing.
            if (!IsDirty)
            {
                return true;
            }
            if (!ValidateRequiredFields())
            {
                return false;
            }

            QuiltPatterns quiltPatterns = new QuiltPatterns();

            string name = commonFormatFunctions.FormatStringForSave(textBoxName.Text.Trim());
            string url = commonFormatFunctions.FormatStringForSave(textBoxUrl.Text);
            string description = commonFormatFunctions.FormatStringForSave(textBoxDescription.Text);
            // No selection stores 0 as the manufacturer or rating id.
            int manufacturerID = (comboBoxQuiltPatternManufacturer.SelectedItem != null) ? addEditItemController.GetManufacturerID(comboBoxQuiltPatternManufacturer.SelectedItem.ToString()) : 0;
            int ratingID = (comboBoxQuiltPatternRating.SelectedItem != null) ? addEditItemController.GetRatingID(comboBoxQuiltPatternRating.SelectedItem.ToString()) : 0;
            string imageFileName = "";
            string embeddedImage = "";

            bool isSaved;

            // The add path is also taken when an id is set but its row was not found, so the
            // pattern is then added under a new id. A new pattern gets an empty image file name
            // and embedded image.
            if ((currentID == 0) || (currentDataRow == null))
            {
                // The whole table is loaded so Add can append to it; the new id is read from the
                // table's last row.
                quiltPatternsTable = quiltPatterns.Load();
                isSaved = quiltPatterns.Add(quiltPatternsTable, manufacturerID, name, url, description, ratingID, imageFileName, embeddedImage);
                if (isSaved)
                {
                    DataRow newRow = quiltPatternsTable.Rows[quiltPatternsTable.Rows.Count - 1];
                    currentID = Convert.ToInt32(newRow[quiltPatterns.FIELD_QUILTPATTERNID].ToString());
                }
            }
            else
            {
                // Save takes no image from the picture box, so the stored image file name and
                // embedded image are passed back unchanged.
                imageFileName = currentDataRow[quiltPatterns.FIELD_QUILTPATTERNIMAGEFILENAME].ToString();
                embeddedImage = currentDataRow[quiltPatterns.FIELD_QUILTPATTERNEMBEDDEDIMAGE].ToString();
                isSaved = quiltPatterns.Change(quiltPatternsTable, currentID, manufacturerID, name, url, description, ratingID, imageFileName, embeddedImage);
            }

            if (isSaved)
            {
                // Add and Change alter only the in-memory table; this call stores it.
                isSaved = quiltPatterns.Save(quiltPatternsTable);
            }

            if (isSaved)
            {
                // Links are written only after the pattern is stored, with the controller's id
                // updated first. Category items go before keywords; if the category items fail,
                // the keywords are skipped, false is returned and IsDirty stays set.
                addEditItemController.currentID = currentID;
                isSaved = addEditItemController.SaveModuleItemCategoryItems(CATEGORYNAME_QUILTPATTERNS, checkedListBoxQuiltPatternCategoryItems);
                if (isSaved)
                {
                    isSaved = addEditItemController.SaveModuleItemKeywords(checkedListBoxQuiltPatternKeywords);
                }
            }

            if (isSaved)
            {
                // The row is read again so that currentDataRow matches what is stored, which
                // TakeInSavedData compares the fields against.
                quiltPatternsTable = quiltPatterns.Load(currentID);
                currentDataRow = (quiltPatternsTable != null) ? quiltPatterns.Find(quiltPatternsTable, currentID) : null;
                IsDirty = false;
            }

            quiltPatterns = null;

            return isSaved;
        }

        /// <summary>
        /// Takes in the quilt pattern as another chart stored it: each field the user has not changed
        /// (it shows the row the form loaded) shows the stored value, one the user changed and has not
        /// saved keeps the user's, and the stored row becomes the form's, so its next Save keeps what
        /// the other chart stored. The form stays as changed as it was.
        /// </summary>
        public override void TakeInSavedData()
        {
            QuiltPatterns quiltPatterns = new QuiltPatterns();
            // Nothing is read for a form without a loaded row, such as an unsaved new pattern, and
            // then nothing changes.
            DataTable savedDataTable = (currentDataRow != null) ? quiltPatterns.Load(currentID) : null;
            DataRow savedDataRow = (savedDataTable != null) ? quiltPatterns.Find(savedDataTable, currentID) : null;

            if (savedDataRow != null)
            {
                // Kept so the form ends as changed as it was before, whatever the control updates
                // below do to IsDirty.
                bool isDirty = IsDirty;
                TextBox[] textBoxes = new TextBox[] { textBoxName, textBoxUrl, textBoxDescription };
                string[] fieldNames = new string[] { quiltPatterns.FIELD_QUILTPATTERNNAME, quiltPatterns.FIELD_QUILTPATTERNURL, quiltPatterns.FIELD_QUILTPATTERNDESCRIPTION };
                for (int i = 0; i < textBoxes.Length; i++)
                {
                    // A box is replaced only if it still shows the loaded value. For example, if
                    // the loaded name was "Star", the box still shows "Star" and the stored name
                    // is now "Star II", the box shows "Star II"; a box where the user typed "Star
                    // Quilt" keeps that.
                    if (textBoxes[i].Text == commonFormatFunctions.FormatStringForDisplay(currentDataRow[fieldNames[i]].ToString()))
                    {
                        textBoxes[i].Text = commonFormatFunctions.FormatStringForDisplay(savedDataRow[fieldNames[i]].ToString());
                    }
                }

                int loadedID = 0;
                int savedID = 0;
                int.TryParse(currentDataRow[quiltPatterns.FIELD_QUILTPATTERNMANUFACTURERID].ToString(), out loadedID);
                int.TryParse(savedDataRow[quiltPatterns.FIELD_QUILTPATTERNMANUFACTURERID].ToString(), out savedID);
                string manufacturerName = addEditItemController.GetManufacturerName(savedID);
                // The manufacturer is replaced only when the selection still shows the loaded
                // manufacturer and the stored one is in the list.
                if ((Convert.ToString(comboBoxQuiltPatternManufacturer.SelectedItem) == addEditItemController.GetManufacturerName(loadedID)) && comboBoxQuiltPatternManufacturer.Items.Contains(manufacturerName))
                {
                    comboBoxQuiltPatternManufacturer.SelectedItem = manufacturerName;
                }

                int.TryParse(currentDataRow[quiltPatterns.FIELD_QUILTPATTERNRATINGID].ToString(), out loadedID);
                int.TryParse(savedDataRow[quiltPatterns.FIELD_QUILTPATTERNRATINGID].ToString(), out savedID);
                // The rating combo box is reloaded with the stored id only when its selection
                // still matches the loaded rating's name.
                if (Convert.ToString(comboBoxQuiltPatternRating.SelectedItem) == addEditItemController.GetRatingName(loadedID))
                {
                    LoadRatingsComboBox(comboBoxQuiltPatternRating, savedID);
                }

                // The picture always takes the stored image, since the form holds no image change
                // of its own.
                pictureBoxQuiltPattern.Image = addEditItemController.GetImage(savedDataRow[quiltPatterns.FIELD_QUILTPATTERNEMBEDDEDIMAGE].ToString(),
                    savedDataRow[quiltPatterns.FIELD_QUILTPATTERNIMAGEFILENAME].ToString());

                // Replaced last, because the comparisons above need the row that was loaded
                // before.
                quiltPatternsTable = savedDataTable;
                currentDataRow = savedDataRow;
                addEditItemController.currentDataRow = savedDataRow;
                IsDirty = isDirty;
            }

            quiltPatterns = null;
        }
    }
}
