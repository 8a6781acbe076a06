using System.Windows.Forms;

using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.AddEditItemController
{
    /// <summary>
    /// Controller for the column add and edit dialog. Its only job is to fill the alignment
    /// choices.
    /// </summary>
    public class ColumnAddEditItemController : IAddEditItemController
    {
        #region Data Members
        private const string MODULENAME = "ColumnAddEditItemController.cs";
        #endregion
        #region Constructors
        /// <summary>
        /// Sets the data row for the view
        /// </summary>
        /// <param name="datarow">The data row data</param>
        public ColumnAddEditItemController(System.Data.DataRow datarow, string mode)
        {
            currentDataRow = datarow;
            currentMode = GetMode(mode);
        }
        /// <summary>
        /// Sets the data row for the view
        /// </summary>
        /// <param name="datarow">The data row data</param>
        /// <param name="currentmodule">Sets the current module for this controller</param>
        public ColumnAddEditItemController(System.Data.DataRow datarow, string mode, easyModule currentmodule)
        {
           currentDataRow = datarow;
            currentMode = GetMode(mode);
            currentModule = currentmodule;
        }
        #endregion
        #region Methods
        /// <summary>
        /// Fills the alignment drop-down with three fixed entries. The combo box must not be null,
        /// because Items is used without a check.
        /// </summary>
        public override void LoadColumnAlignmentComboBox(ComboBox comboBoxParent)
        {
            ClearComboBox(comboBoxParent);

            comboBoxParent.Items.Add("Left");
            comboBoxParent.Items.Add("Center");
            comboBoxParent.Items.Add("Right");

            // Sorted is set to false so the entries stay in the order Left, Center, Right. Sorting
            // them alphabetically would move Center to the top.
            comboBoxParent.Sorted = false;
        }
        #endregion
    }
}
