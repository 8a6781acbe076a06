/*
 * Gives the module's add/edit dialogs their shared state and default behaviour. A derived dialog
 * fills the public fields (parent window, module, ids, controller) in its constructor. The Load
 * handler then places the form, fills the fields, runs the resize layout and sets focus, in that
 * order. The change handlers only raise IsDirty, and nothing in this class clears it. OK goes
 * through ValidateForm, which by default defers to ValidateRequiredFields. Most hooks here are
 * empty or return true, so a dialog overrides only the ones it needs. LoadRatingsComboBox reads
 * currentModuleID, so that id must be set before the ratings are loaded.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Controllers.AddEditItemController;
using QuanoLix.easySuite.easyModules.easyThreads.Views.PictureView;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.AddEditItemView
{
    /// <summary>
    /// Base of the module's add/edit dialogs: it holds every control the dialogs lay out (each
    /// dialog creates the ones it shows in its InitializeComponent), the dialog's mode and ids,
    /// and the behaviour they share: OK validates and closes, Cancel closes, the dialog is centred
    /// on the main window and the ratings combo box is filled from the module's ratings.
    /// </summary>
    public class IAddEditItemView : System.Windows.Forms.Form
    {
        /// <summary>
        /// Passed to ErrorLogger.LogError as the source name when the Load handler catches an
        /// exception.
        /// </summary>
        private const string MODULENAME = "IAddEditItemView.cs";

        /// <summary>
        /// SetMode and the derived Load handler set this, and the default is Add through
        /// currentMode.
        /// </summary>
        public enum Mode
        {
            Add,
            Edit
        }

        #region members
        public string itemName = "";

        /// <summary>
        /// Stays null until a derived constructor creates it. The derived overrides check for null
        /// before they use it.
        /// </summary>
        public IAddEditItemController addEditItemController;
        public ErrorLogger errorLogger = new ErrorLogger();
        public CommonFormFunctions commonFormFunctions = new CommonFormFunctions();

        /// <summary>
        /// The dialog's own resources ($this.Icon and the like); the dialogs read them while they
        /// build themselves.
        /// </summary>
        public ResourceManager resources;

        public PictureForm pictureForm;

        public Form mdiParent;
        public easyModule currentModule;
        /// <summary>
        /// All ids start at 0. currentModuleID is the id handed to Ratings.LoadByModule, so ratings
        /// are read for module 0 until a dialog copies the module's id in.
        /// </summary>
        public int currentID = 0;
        public int currentParentID = 0;
        public int currentModuleID = 0;
        public int currentQuiltPatternID = 0;
        public int currentQuiltSizeID = 0;

        /// <summary>
        /// Layout spacing in pixels for the resize handlers. With margin 8 and labelOffset 4, a
        /// first row's Top is 8 * 2 + 4 = 20, and the extra 4 drops labels to line up with the
        /// boxes beside them.
        /// </summary>
        public int margin = 8;
        public int widthMargin = 2;
        public int heightMargin = 8;
        public int labelOffset = 4;

        public DataRow currentDataRow;

        /// <summary>
        /// Becomes true only when a focus call succeeds. Until then every Activated event tries
        /// again.
        /// </summary>
        public bool setFocus = false;

        public Mode currentMode = Mode.Add;

        /// <summary>
        /// Only the change handlers below set this, and nothing in this class resets it. A dialog
        /// that fills its fields on load has to clear it afterwards, or it opens as modified.
        /// </summary>
        private bool isDirty = false;
        private string currentParentDisplayName;
        #endregion

        #region controls
        public System.Windows.Forms.Label labelNameRequired;
        public System.Windows.Forms.Label labelName;
        public System.Windows.Forms.TextBox textBoxName;
        public System.Windows.Forms.Label labelUrl;
        public System.Windows.Forms.TextBox textBoxUrl;
        public System.Windows.Forms.Label labelDescription;
        public System.Windows.Forms.TextBox textBoxDescription;
        public System.Windows.Forms.TextBox textBoxLastUpdated;
        public System.Windows.Forms.Label labelRequiredText;
        public System.Windows.Forms.Label labelImageFileName;
        public System.Windows.Forms.Label labelEmbeddedImage;
        public System.Windows.Forms.Button buttonPicture;
        public System.Windows.Forms.Button buttonOK;
        public System.Windows.Forms.Button buttonCancel;
        public System.Windows.Forms.TextBox firstTextBox;

        public System.Windows.Forms.GroupBox groupBoxQuiltPattern;
        public System.Windows.Forms.GroupBox groupBoxDetails;
        public System.Windows.Forms.Label labelQuiltPatternManufacturerRequired;
        public System.Windows.Forms.Label labelQuiltPatternManufacturer;
        public System.Windows.Forms.ComboBox comboBoxQuiltPatternManufacturer;
        public System.Windows.Forms.Label labelQuiltPatternRequired;
        public System.Windows.Forms.Label labelQuiltPattern;
        public System.Windows.Forms.ComboBox comboBoxQuiltPattern;
        public System.Windows.Forms.PictureBox pictureBoxQuiltPattern;
        public System.Windows.Forms.Label labelQuiltPatternRating;
        public ComboBoxExView comboBoxQuiltPatternRating;
        public System.Windows.Forms.Label labelQuiltSize;
        public System.Windows.Forms.ComboBox comboBoxQuiltSize;
        public System.Windows.Forms.Label labelAmount;
        public System.Windows.Forms.NumericUpDown numericUpDownAmount;
        public System.Windows.Forms.Label labelNotes;
        public System.Windows.Forms.TextBox textBoxNotes;
        public System.Windows.Forms.CheckedListBox checkedListBoxQuiltPatternCategoryItems;
        public System.Windows.Forms.CheckedListBox checkedListBoxQuiltPatternKeywords;
        #endregion

        #region properties
        public bool IsDirty
        {
            get { return isDirty; }
            set { isDirty = value; }
        }

        public string CurrentParentDisplayName
        {
            get { return currentParentDisplayName; }
            set { currentParentDisplayName = value; }
        }
        #endregion

        public IAddEditItemView()
        {
            // Built from the runtime type, so each derived dialog reads the resources named after
            // itself rather than the base class's.
            this.resources = new ResourceManager(this.GetType());
        }

        /// <summary>
        /// Each dialog builds its own controls here.
        /// </summary>
        public virtual void InitializeComponent()
        {
        }

        #region events
        public virtual void AddEditItemView_Load(object sender, System.EventArgs e)
        {
            // SetLocation runs before the layout so centring uses the client size the dialog was
            // built with. The resize handler is called directly so the controls are placed before
            // the first paint. An exception is only logged, and the form stays open in the state
            // it reached.
            try
            {
                this.SetLocation();
                this.SetFields();
                this.AddEditItemView_Resize(sender, e);
                this.SetFirstFocus();
            }
            catch (Exception loadEx)
            {
                this.errorLogger.LogError(MODULENAME, "AddEditItemView_Load()", loadEx.Message, loadEx.StackTrace, loadEx);
            }
        }

        /// <summary>
        /// Activation runs often, but the setFocus flag turns every call after the first successful
        /// one into a no-op.
        /// </summary>
        public virtual void AddEditItemView_Activated(object sender, System.EventArgs e)
        {
            this.SetFirstFocus();
        }

        public virtual void AddEditItemView_Resize(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// The dialog closes with OK only when the form validates; otherwise it stays open for
        /// correction.
        /// </summary>
        public virtual void buttonOK_Click(object sender, System.EventArgs e)
        {
            if (this.ValidateForm() == true)
            {
                // Setting DialogResult before Close is what lets ShowDialog return OK to the
                // caller.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        public virtual void buttonCancel_Click(object sender, System.EventArgs e)
        {
            // Cancel never validates or saves, and IsDirty is left as it was.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        public virtual void buttonPicture_Click(object sender, System.EventArgs e)
        {
        }

        public virtual void textBoxNotes_TextChanged(object sender, System.EventArgs e)
        {
            // Each of these change handlers marks the dialog modified. Filling or selecting items
            // in code raises them too.
            this.IsDirty = true;
        }

        public virtual void comboBoxQuiltPatternManufacturer_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }

        public virtual void comboBoxQuiltPattern_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }

        public virtual void comboBoxQuiltSize_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.IsDirty = true;
        }

        public virtual void comboBoxQuiltPatternRating_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.IsDirty = true;
        }

        public virtual void numericUpDownAmount_ValueChanged(object sender, System.EventArgs e)
        {
            this.IsDirty = true;
        }

        public virtual void groupBoxQuiltPattern_Resize(object sender, System.EventArgs e)
        {
        }

        public virtual void groupBoxDetails_Resize(object sender, System.EventArgs e)
        {
        }
        #endregion

        #region data
        /// <summary>
        /// Focus is set once per dialog, so later activations do not move the caret back to the
        /// first field.
        /// </summary>
        public virtual void SetFirstFocus()
        {
            if (this.setFocus == false)
            {
                if (this.firstTextBox != null)
                {
                    // Focus returns false when the box cannot take focus yet, for example before
                    // it is shown. In that case setFocus stays false and a later activation
                    // retries. Select(0, 0) puts the caret at the start without selecting text.
                    this.setFocus = this.firstTextBox.Focus();
                    this.firstTextBox.Select(0, 0);
                }
            }
        }

        public virtual bool SetData()
        {
            return true;
        }

        public virtual bool SetFields()
        {
            return true;
        }

        public virtual bool ValidateForm()
        {
            // Base validation is only the required-field check, which returns true here. A dialog
            // tightens either method by overriding it.
            return ValidateRequiredFields();
        }

        public virtual bool ValidateRequiredFields()
        {
            return true;
        }

        public virtual bool Save()
        {
            return true;
        }

        /// <summary>
        /// Any text other than "add", in any case, selects Edit mode.
        /// </summary>
        public void SetMode(string modeText)
        {
            // The comparison ignores case, so "ADD" and "Add" both give Add. null, "" and "edit"
            // all give Edit.
            if ((modeText != null) && (modeText.ToLower() == "add"))
            {
                this.currentMode = Mode.Add;
            }
            else
            {
                this.currentMode = Mode.Edit;
            }
        }

        public virtual void LoadQuiltPatternManufacturerComboBox()
        {
        }

        public virtual void LoadQuiltPatternComboBox()
        {
        }

        public virtual void LoadQuiltSizeComboBox()
        {
        }

        public virtual void LoadQuiltPatternRatingComboBox()
        {
        }

        /// <summary>
        /// Fills the ratings combo box with the module's ratings that are not deleted, by name,
        /// and selects the one whose id is ratingID (none when no rating has that id).
        /// </summary>
        public void LoadRatingsComboBox(ComboBox comboBox, int ratingID)
        {
            if (comboBox == null)
            {
                // A null box returns at once, so nothing is cleared or loaded.
                return;
            }

            Ratings ratings = new Ratings();
            CommonFormatFunctions formatFunctions = new CommonFormatFunctions();

            // The box is cleared before the query, so a null table leaves it empty rather than
            // holding stale ratings.
            comboBox.Items.Clear();

            DataTable ratingsTable = ratings.LoadByModule(currentModuleID);
            if (ratingsTable != null)
            {
                string rowFilter = "";
                // The deleted filter is added only when that column exists. Convert lets the
                // column hold any value DataView can turn into a boolean. An empty filter keeps
                // every row.
                if (ratingsTable.Columns.Contains(ratings.FIELD_RATINGISDELETED))
                {
                    rowFilter = "Convert(" + ratings.FIELD_RATINGISDELETED + ", 'System.Boolean') = false";
                }

                // Rows are sorted by rating value, and CurrentRows leaves out DataRows marked
                // deleted. Item i is drawn by ComboBoxExView with image i when an ImageList is
                // set, so image order has to follow this sort.
                DataView dataView = new DataView(ratingsTable, rowFilter, ratings.FIELD_RATINGVALUE, DataViewRowState.CurrentRows);
                string selectedName = null;

                for (int i = 0; i < dataView.Count; i++)
                {
                    string name = formatFunctions.FormatStringForDisplay(dataView[i].Row[ratings.FIELD_RATINGNAME].ToString());
                    comboBox.Items.Add(name);

                    // The ids are compared as text. With ratingID 3, only a row whose id prints as
                    // "3" matches. If several rows match, the last one found is selected.
                    if (dataView[i].Row[ratings.FIELD_RATINGID].ToString() == ratingID.ToString())
                    {
                        selectedName = name;
                    }
                }

                if (selectedName != null)
                {
                    // SelectedItem finds the first equal string. If two ratings format to the same
                    // name, the earlier one is selected even when the later row matched.
                    comboBox.SelectedItem = selectedName;
                }
            }

            ratings = null;
            formatFunctions = null;
        }

        /// <summary>
        /// Accepts only whole numbers in Int32 range. "42" gives true, and "2.50", "", "abc" and
        /// "99999999999" give false. Convert.ToInt32 turns a null string into 0, so null gives
        /// true.
        /// </summary>
        public bool isNumber(string numberText)
        {
            try
            {
                Convert.ToInt32(numberText);
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion

        #region window
        /// <summary>
        /// Centres the dialog in the main window's client area; without a main window it goes to
        /// (50, 50).
        /// </summary>
        public void SetLocation()
        {
            if (this.mdiParent == null)
            {
                this.Location = new Point(50, 50);
            }
            else
            {
                // Centring works in the parent's client coordinates. A parent client of 800x600
                // and a dialog of 600x400 give (100, 100). A dialog larger than the parent gives
                // negative offsets and sits up and left of the client area.
                int tempX = (this.mdiParent.ClientSize.Width - this.ClientSize.Width) / 2;
                int tempY = (this.mdiParent.ClientSize.Height - this.ClientSize.Height) / 2;

                // PointToScreen turns the client point into the screen coordinates a top-level
                // form's Location uses.
                this.Location = this.mdiParent.PointToScreen(new Point(tempX, tempY));
            }
        }

        public DialogResult DisplayMessage(string message, string caption)
        {
            // Always shows a single OK button, so the result returned is the one that button or
            // closing the box produces.
            return commonFormFunctions.MsgBox(this, message, caption, MessageBoxButtons.OK);
        }

        /// <summary>
        /// Has the module set its menus while the dialog is up.
        /// </summary>
        public void EnableMenuItems()
        {
            // Without a module the call is skipped, and the menus stay as they are.
            if (currentModule != null)
            {
                currentModule.EnableMenuItems();
            }
        }
        #endregion
    }
}
