/*
 * Builds a comma-separated file from the user's My Inventory or My Wish List entries and writes it
 * to a path the user picks. Browse fills the path box, and Export checks the box and then calls
 * Export(filePath, isWishList). That method loads the pattern, manufacturer, rating and category
 * item tables into the form's fields and picks the inventory or wish-list data objects and column
 * names. It then writes a heading line and one line per entry not flagged deleted, using findRow
 * for the joins and value for delimiter-safe text. On success the folder becomes the module's last
 * import/export folder, which the import wizard's Browse also starts from.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.ExportWizard
{
    /// <summary>
    /// Export of the user's My Inventory or My Wish List quilt patterns to a comma-separated file
    /// laid out as the module's import reads it: the same heading line, then one line per entry
    /// with the quilt pattern, its manufacturer, ratings, size and list. Importing the file gives
    /// the entries back.
    /// </summary>
    public class ExportWizardForm : System.Windows.Forms.Form
    {
        private const string MODULENAME = "ExportWizardForm.cs";
        /// <summary>
        /// Separates every value, the last one included, so each line, the heading line too, ends
        /// with a trailing comma.
        /// </summary>
        private const string DELIMITER = ",";

        /// <summary>
        /// Supplies the module ID for the lookups and the last import/export folder preference. It
        /// may be null; then ID 0 is used and no folder is read or saved.
        /// </summary>
        public easyModule currentModule;
        public Form mdiParent;

        private Label labelSourceType;
        private RadioButton radioButtonMyInventory;
        private RadioButton radioButtonMyWishList;
        private Label labelFile;
        private TextBox textBoxFile;
        private Button buttonBrowse;
        private Button buttonExport;
        private Button buttonCancel;

        /// <summary>
        /// Used by value to format each field's text before line breaks are removed and quoting is
        /// applied.
        /// </summary>
        private CommonFormatFunctions formatFunctions = new CommonFormatFunctions();
        /// <summary>
        /// These lookup tables are filled afresh on each Export call and read by findRow for every
        /// entry, so they hold data only after Export has loaded them.
        /// </summary>
        private DataTable quiltPatternsTable;
        private DataTable manufacturersTable;
        private DataTable ratingsTable;
        private DataTable categoryItemsTable;

        public ExportWizardForm(Form mdiparent, easyModule currentmodule)
        {
            mdiParent = mdiparent;
            currentModule = currentmodule;

            InitializeComponent();
        }

        private void InitializeComponent()
        {
            labelSourceType = new Label();
            radioButtonMyInventory = new RadioButton();
            radioButtonMyWishList = new RadioButton();
            labelFile = new Label();
            textBoxFile = new TextBox();
            buttonBrowse = new Button();
            buttonExport = new Button();
            buttonCancel = new Button();
            SuspendLayout();

            labelSourceType.Location = new Point(8, 8);
            labelSourceType.Size = new Size(300, 17);
            labelSourceType.Text = "What do you want to export?";
            radioButtonMyInventory.Checked = true;
            radioButtonMyInventory.Location = new Point(16, 28);
            radioButtonMyInventory.Size = new Size(300, 20);
            radioButtonMyInventory.Text = "My &Inventory quilt patterns";
            radioButtonMyInventory.TabIndex = 0;
            radioButtonMyWishList.Location = new Point(16, 50);
            radioButtonMyWishList.Size = new Size(300, 20);
            radioButtonMyWishList.Text = "My &Wish List quilt patterns";
            radioButtonMyWishList.TabIndex = 1;
            labelFile.Location = new Point(8, 84);
            labelFile.Size = new Size(40, 17);
            labelFile.Text = "&File:";
            textBoxFile.Location = new Point(50, 81);
            textBoxFile.Size = new Size(260, 20);
            textBoxFile.TabIndex = 2;
            buttonBrowse.Location = new Point(316, 80);
            buttonBrowse.Size = new Size(75, 23);
            buttonBrowse.Text = "Br&owse...";
            buttonBrowse.TabIndex = 3;
            buttonBrowse.Click += new EventHandler(buttonBrowse_Click);
            buttonExport.Location = new Point(235, 114);
            buttonExport.Size = new Size(75, 23);
            buttonExport.Text = "&Export";
            buttonExport.TabIndex = 4;
            buttonExport.Click += new EventHandler(buttonExport_Click);
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(316, 114);
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.Text = "Cancel";
            buttonCancel.TabIndex = 5;

            AcceptButton = buttonExport;
            CancelButton = buttonCancel;
            ClientSize = new Size(400, 146);
            Controls.Add(labelSourceType);
            Controls.Add(radioButtonMyInventory);
            Controls.Add(radioButtonMyWishList);
            Controls.Add(labelFile);
            Controls.Add(textBoxFile);
            Controls.Add(buttonBrowse);
            Controls.Add(buttonExport);
            Controls.Add(buttonCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ExportWizardForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Export QuiltPatterns";
            ResumeLayout(false);
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog saveFileDialog = new SaveFileDialog())
            {
                saveFileDialog.Filter = "Comma-separated files (*.csv)|*.csv";
                // The suggested name follows whichever list is checked when Browse is clicked.
                // Switching the radio afterwards does not rename a path already in the box.
                saveFileDialog.FileName = radioButtonMyWishList.Checked ? "MyWishListQuiltPatterns.csv" : "MyInventoryQuiltPatterns.csv";
                // Starts in the folder last used for an import or export when one has been saved;
                // otherwise the dialog uses its own default.
                if ((currentModule != null) && (currentModule.modulePreference != null) && !string.IsNullOrEmpty(currentModule.modulePreference.LastDirectory_ImportExport))
                {
                    saveFileDialog.InitialDirectory = currentModule.modulePreference.LastDirectory_ImportExport;
                }

                if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    // Only a confirmed choice replaces the path; cancelling keeps whatever was
                    // typed.
                    textBoxFile.Text = saveFileDialog.FileName;
                }
            }
        }

        /// <summary>
        /// Writes the file and reports how many entries went into it.
        /// </summary>
        private void buttonExport_Click(object sender, EventArgs e)
        {
            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
            string filePath = textBoxFile.Text.Trim();

            // The path is trimmed first, so a box holding only spaces counts as empty and nothing
            // is written.
            if (filePath == "")
            {
                commonFormFunctions.MsgBox(this, "Please choose the file to export to.", Text, MessageBoxButtons.OK);
                return;
            }

            try
            {
                Cursor = Cursors.WaitCursor;
                // The wish list is exported when its radio is checked, the inventory otherwise.
                int count = Export(filePath, radioButtonMyWishList.Checked);
                Cursor = Cursors.Default;

                // The folder is remembered only after the file was written, because a failed write
                // jumps to the catch before this point.
                if ((currentModule != null) && (currentModule.modulePreference != null))
                {
                    currentModule.modulePreference.LastDirectory_ImportExport = Path.GetDirectoryName(filePath);
                    currentModule.modulePreference.Save();
                }

                commonFormFunctions.MsgBox(this, count + " quilt pattern(s) exported.", Text, MessageBoxButtons.OK);
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (IOException ioEx)
            {
                // An IOException restores the cursor, shows the reason and leaves the dialog open
                // so another path can be tried; no folder is saved.
                Cursor = Cursors.Default;
                commonFormFunctions.MsgBox(this, "The file could not be written. " + ioEx.Message, Text, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Writes the live entries of the user's inventory (or wish list) to the file and returns
        /// how many there were.
        /// </summary>
        public int Export(string filePath, bool isWishList)
        {
            // Without a module, ID 0 is passed to the module-scoped loads.
            int moduleID = (currentModule != null) ? currentModule.currentModuleID : 0;
            // Quilt patterns come from Load_Domestic, not a module-scoped load, while
            // manufacturers, ratings and category items are loaded for the module ID.
            quiltPatternsTable = new QuiltPatterns().Load_Domestic();
            manufacturersTable = new Manufacturers().LoadByModule(moduleID);
            ratingsTable = new Ratings().LoadByModule(moduleID);
            categoryItemsTable = new CategoryItems().LoadByModule(moduleID);

            // The prefix goes on the headings for the entry's own rating and its list. For
            // example, MYWISHLISTLISTNAME against MYINVENTORYLISTNAME, so the two kinds of export
            // have different heading lines.
            string listPrefix = isWishList ? "MYWISHLIST" : "MYINVENTORY";
            // Forty headings; each data line also carries forty values.
            string[] headings = {
                "AMOUNT", "DESCRIPTION", "LASTUPDATED", "QUILTPATTERNNAME", "QUILTPATTERNURL", "QUILTPATTERNDESCRIPTION",
                "QUILTPATTERNIMAGEFILENAME", "QUILTPATTERNEMBEDDEDIMAGE", "MANUFACTURERNAME", "MANUFACTURERDESCRIPTION",
                "MANUFACTURERWEBSITEURL", "QUILTPATTERNRATINGNAME", "QUILTPATTERNRATINGVALUE", "QUILTPATTERNRATINGIMAGEFILENAME",
                "QUILTPATTERNRATINGEMBEDDEDIMAGE", listPrefix + "QUILTPATTERNRATINGNAME", listPrefix + "QUILTPATTERNRATINGVALUE",
                listPrefix + "QUILTPATTERNRATINGIMAGEFILENAME", listPrefix + "QUILTPATTERNRATINGEMBEDDEDIMAGE", "QUILTSIZENAME",
                "QUILTSIZEDESCRIPTION", "QUILTSIZEIMAGEFILENAME", "QUILTSIZEEMBEDDEDIMAGE", "QUILTSIZEPARENTNAME",
                "QUILTSIZEPARENTDESCRIPTION", "QUILTSIZEPARENTIMAGEFILENAME", "QUILTSIZEPARENTEMBEDDEDIMAGE", "QUILTSIZEPARENTPARENTNAME",
                listPrefix + "LISTNAME", listPrefix + "LISTNOTES", listPrefix + "LISTSORT", listPrefix + "LISTIMAGEFILENAME",
                listPrefix + "LISTEMBEDDEDIMAGE", "KEYWORDNAME", "CATEGORYITEMNAME", "CATEGORYITEMDESCRIPTION",
                "CATEGORYITEMIMAGEFILENAME", "CATEGORYITEMEMBEDDEDIMAGE", "CATEGORYITEMLINK", "CATEGORYITEMPARENTNAME" };

            StringBuilder text = new StringBuilder();
            text.Append(string.Join(DELIMITER, headings) + DELIMITER + Environment.NewLine);

            int count = 0;
            DataTable entries;
            DataTable lists;
            string fieldID, fieldQuiltPatternID, fieldAmount, fieldDescription, fieldLastUpdated, fieldRatingID, fieldQuiltSizeID, fieldListID, fieldIsDeleted;
            string listFieldID, listFieldName, listFieldNotes, listFieldSort;

            // The two branches load the same shapes of data and differ only in the data objects
            // and the column names taken from them. Everything after this point works through
            // these name variables, so one loop serves both lists.
            if (isWishList)
            {
                MyWishListQuiltPatterns dao = new MyWishListQuiltPatterns();
                MyWishListLists listDao = new MyWishListLists();
                entries = dao.Load();
                lists = listDao.LoadByModule(moduleID);
                fieldID = dao.FIELD_MYWISHLISTQUILTPATTERNID;
                fieldQuiltPatternID = dao.FIELD_MYWISHLISTQUILTPATTERNQUILTPATTERNID;
                fieldAmount = dao.FIELD_MYWISHLISTQUILTPATTERNAMOUNT;
                fieldDescription = dao.FIELD_MYWISHLISTQUILTPATTERNDESCRIPTION;
                fieldLastUpdated = dao.FIELD_MYWISHLISTQUILTPATTERNLASTUPDATED;
                fieldRatingID = dao.FIELD_MYWISHLISTQUILTPATTERNRATINGID;
                fieldQuiltSizeID = dao.FIELD_MYWISHLISTQUILTPATTERNQUILTSIZEID;
                fieldListID = dao.FIELD_MYWISHLISTQUILTPATTERNMYWISHLISTLISTID;
                fieldIsDeleted = dao.FIELD_MYWISHLISTQUILTPATTERNISDELETED;
                listFieldID = listDao.FIELD_MYWISHLISTLISTID;
                listFieldName = listDao.FIELD_MYWISHLISTLISTNAME;
                listFieldNotes = listDao.FIELD_MYWISHLISTLISTNOTES;
                listFieldSort = listDao.FIELD_MYWISHLISTLISTSORT;
            }
            else
            {
                MyInventoryQuiltPatterns dao = new MyInventoryQuiltPatterns();
                MyInventoryLists listDao = new MyInventoryLists();
                entries = dao.Load();
                lists = listDao.LoadByModule(moduleID);
                fieldID = dao.FIELD_MYINVENTORYQUILTPATTERNID;
                fieldQuiltPatternID = dao.FIELD_MYINVENTORYQUILTPATTERNQUILTPATTERNID;
                fieldAmount = dao.FIELD_MYINVENTORYQUILTPATTERNAMOUNT;
                fieldDescription = dao.FIELD_MYINVENTORYQUILTPATTERNDESCRIPTION;
                fieldLastUpdated = dao.FIELD_MYINVENTORYQUILTPATTERNLASTUPDATED;
                fieldRatingID = dao.FIELD_MYINVENTORYQUILTPATTERNRATINGID;
                fieldQuiltSizeID = dao.FIELD_MYINVENTORYQUILTPATTERNQUILTSIZEID;
                fieldListID = dao.FIELD_MYINVENTORYQUILTPATTERNMYINVENTORYLISTID;
                fieldIsDeleted = dao.FIELD_MYINVENTORYQUILTPATTERNISDELETED;
                listFieldID = listDao.FIELD_MYINVENTORYLISTID;
                listFieldName = listDao.FIELD_MYINVENTORYLISTNAME;
                listFieldNotes = listDao.FIELD_MYINVENTORYLISTNOTES;
                listFieldSort = listDao.FIELD_MYINVENTORYLISTSORT;
            }

            // With no entries the file still gets the heading line, and the returned count stays
            // 0.
            if (entries != null)
            {
                QuiltPatterns quiltPatterns = new QuiltPatterns();
                Manufacturers manufacturers = new Manufacturers();
                Ratings ratings = new Ratings();
                CategoryItems categoryItems = new CategoryItems();

                foreach (DataRow entry in entries.Rows)
                {
                    // Entries flagged deleted are skipped and not counted; a missing or unparsable
                    // flag keeps the entry.
                    if (isTrue(entry, fieldIsDeleted))
                    {
                        continue;
                    }

                    // Any lookup may come back null (unknown ID, DBNull or missing column). value
                    // then writes empty text for those fields instead of throwing.
                    DataRow pattern = findRow(quiltPatternsTable, quiltPatterns.FIELD_QUILTPATTERNID, entry[fieldQuiltPatternID]);
                    // The manufacturer and the pattern's own rating hang off the pattern row, so
                    // they are looked up only when the pattern was found.
                    DataRow manufacturer = (pattern != null) ? findRow(manufacturersTable, manufacturers.FIELD_MANUFACTURERID, pattern[quiltPatterns.FIELD_QUILTPATTERNMANUFACTURERID]) : null;
                    DataRow patternRating = (pattern != null) ? findRow(ratingsTable, ratings.FIELD_RATINGID, pattern[quiltPatterns.FIELD_QUILTPATTERNRATINGID]) : null;
                    // The entry's own rating and the pattern's rating are separate lookups in the
                    // same ratings table and fill separate groups of four values.
                    DataRow entryRating = findRow(ratingsTable, ratings.FIELD_RATINGID, entry[fieldRatingID]);
                    DataRow quiltSize = findRow(categoryItemsTable, categoryItems.FIELD_CATEGORYITEMID, entry[fieldQuiltSizeID]);
                    DataRow list = findRow(lists, listFieldID, entry[fieldListID]);

                    // The values stand where the import reads them (ImportManager.setMyInventoryQuiltPatternData):
                    // the manufacturer's website before its description, the size's parent at 23, the list
                    // from 24, the keyword and the category item from 29; the row is padded to the 40 headings.
                    string[] values = {
                        value(entry, fieldAmount), value(entry, fieldDescription), value(entry, fieldLastUpdated),
                        value(pattern, quiltPatterns.FIELD_QUILTPATTERNNAME), value(pattern, quiltPatterns.FIELD_QUILTPATTERNURL),
                        value(pattern, quiltPatterns.FIELD_QUILTPATTERNDESCRIPTION), value(pattern, quiltPatterns.FIELD_QUILTPATTERNIMAGEFILENAME),
                        value(pattern, quiltPatterns.FIELD_QUILTPATTERNEMBEDDEDIMAGE),
                        value(manufacturer, manufacturers.FIELD_MANUFACTURERNAME), value(manufacturer, manufacturers.FIELD_MANUFACTURERWEBSITEURL),
                        value(manufacturer, manufacturers.FIELD_MANUFACTURERDESCRIPTION),
                        value(patternRating, ratings.FIELD_RATINGNAME), value(patternRating, ratings.FIELD_RATINGVALUE),
                        value(patternRating, ratings.FIELD_RATINGIMAGEFILENAME), value(patternRating, ratings.FIELD_RATINGEMBEDDEDIMAGE),
                        value(entryRating, ratings.FIELD_RATINGNAME), value(entryRating, ratings.FIELD_RATINGVALUE),
                        value(entryRating, ratings.FIELD_RATINGIMAGEFILENAME), value(entryRating, ratings.FIELD_RATINGEMBEDDEDIMAGE),
                        value(quiltSize, categoryItems.FIELD_CATEGORYITEMNAME), value(quiltSize, categoryItems.FIELD_CATEGORYITEMDESCRIPTION),
                        value(quiltSize, categoryItems.FIELD_CATEGORYITEMIMAGEFILENAME), value(quiltSize, categoryItems.FIELD_CATEGORYITEMEMBEDDEDIMAGE),
                        "",
                        value(list, listFieldName), value(list, listFieldNotes), value(list, listFieldSort), "", "",
                        "", "", "", "", "", "", "",
                        "", "", "", "" };

                    // Every value is followed by the delimiter, so a line of 40 values holds 40
                    // commas before the line break.
                    for (int i = 0; i < values.Length; i++)
                    {
                        text.Append(values[i] + DELIMITER);
                    }
                    text.Append(Environment.NewLine);
                    count++;
                }
            }

            // The whole text is built in memory and written in one call, which creates or
            // overwrites the file. Nothing is written if a load or lookup throws first.
            File.WriteAllText(filePath, text.ToString());

            return count;
        }

        /// <summary>
        /// True only when the column exists and its text parses as a boolean true. "True" gives
        /// true, while DBNull (empty text), "1" or a missing column give false.
        /// </summary>
        private static bool isTrue(DataRow dataRow, string fieldName)
        {
            bool result;
            return dataRow.Table.Columns.Contains(fieldName) && bool.TryParse(dataRow[fieldName].ToString(), out result) && result;
        }

        /// <summary>
        /// A linear scan returning the first row whose ID text equals the given ID's text, so an
        /// int 5 matches a string "5". It returns null for a null table, a null or DBNull ID, or an
        /// absent ID column.
        /// </summary>
        private static DataRow findRow(DataTable dataTable, string idFieldName, object id)
        {
            if ((dataTable == null) || (id == null) || (id == DBNull.Value) || !dataTable.Columns.Contains(idFieldName))
            {
                return null;
            }

            foreach (DataRow dataRow in dataTable.Rows)
            {
                if (dataRow[idFieldName].ToString() == id.ToString())
                {
                    return dataRow;
                }
            }

            return null;
        }

        /// <summary>
        /// A field's text as the import reads it: a value holding the delimiter is put in double
        /// quotes, and a missing row or field gives an empty value.
        /// </summary>
        private string value(DataRow dataRow, string fieldName)
        {
            if ((dataRow == null) || !dataRow.Table.Columns.Contains(fieldName))
            {
                return "";
            }

            // Carriage returns and line feeds become spaces so each entry stays on a single line.
            string text = formatFunctions.FormatStringForDisplay(dataRow[fieldName].ToString()).Replace("\r", " ").Replace("\n", " ");
            // Only values holding the delimiter are quoted, and their double quotes become single
            // quotes first. For example, Smith, "Jo" becomes "Smith, 'Jo'".
            if (text.Contains(DELIMITER))
            {
                text = "\"" + text.Replace("\"", "'") + "\"";
            }

            return text;
        }
    }
}
