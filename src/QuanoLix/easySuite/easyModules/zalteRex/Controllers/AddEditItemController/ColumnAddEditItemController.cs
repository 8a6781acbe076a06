using System.Data;
using System.Drawing.Printing;
using System.Windows.Forms;

using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.zalteRex.Controllers.AddEditItemController;
using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.zalteRex.Controllers.AddEditItemController
{
    /// <summary>
    /// This class is used to add, edit or delete a column item after user 
    /// initialization.
    /// </summary>
    public class ColumnAddEditItemController : IAddEditItemController
    {
        #region private constants
        // module name 
        private const string MODULENAME = "ColumnAddEditItemController.cs";

        #endregion private constants

        #region constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="datarow"></param>
        /// <param name="mode"></param>
        public ColumnAddEditItemController(DataRow datarow, string mode)
        {
            // Column dialogs need only the row and the mode. No category id or parent form is
            // taken.
            this.currentDataRow = datarow;
            this.currentMode = this.GetMode(mode);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="datarow"></param>
        /// <param name="mode"></param>
        /// <param name="currentmodule"></param>
        public ColumnAddEditItemController(DataRow datarow, string mode, easyModule currentmodule)
        {
            this.currentDataRow = datarow;
            this.currentMode = this.GetMode(mode);
            this.currentModule = currentmodule;
        }

        #endregion constructors

        /// <summary>
        /// This method loads up a column alignment combobox with alignment types: left, center, right 
        /// </summary>
        /// <param name="comboBoxParent"></param>
        public override void LoadColumnAlignmentComboBox(ComboBox comboBoxParent)
        {
            this.ClearComboBox(comboBoxParent);
            // Items are added directly without a null check, so comboBoxParent must not be null.
            comboBoxParent.Items.Add("Left");
            comboBoxParent.Items.Add("Center");
            comboBoxParent.Items.Add("Right");
            // Sorted is false to keep the fixed Left, Center, Right order. Sorting would give
            // Center, Left, Right.
            comboBoxParent.Sorted = false;
        }
    }
}
