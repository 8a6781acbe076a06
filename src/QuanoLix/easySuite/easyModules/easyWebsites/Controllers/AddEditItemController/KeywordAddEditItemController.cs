/*
 * Creates a keyword add/edit controller by copying constructor arguments into state inherited from
 * IAddEditItemController: the module id into currentID, the mode string resolved through GetMode,
 * the parent form, and, where given, the edited DataRow and the owning module. Overloads that take
 * a name also resolve it with GetKeywordID during construction and keep the result in
 * currentKeywordID. Any field an overload does not receive keeps its default value. Apart from the
 * name constant, the class declares only constructors.
 */
using System.Data;
using System.Windows.Forms;



namespace QuanoLix.easySuite.easyModules.easyWebsites.Controllers.AddEditItemController
{
    /// <summary>
    /// Controller for adding or editing a keyword entry.
    /// </summary>
    public class KeywordAddEditItemController: IAddEditItemController
    {
        #region Class Members
        /// <summary>
        /// Module name kept for error reporting in this file.
        /// </summary>
        const string MODULENAME = "KeywordAddEditItemController.cs";
        #endregion

        #region Public Methods
        #region Constructors
        /// <summary>
        /// Edit-style overload without a module or name: currentModule and currentKeywordID keep
        /// their defaults.
        /// </summary>
        public KeywordAddEditItemController(DataRow datarow, string mode, int currentmoduleid, Form mdiparent)
        {
            currentDataRow = datarow;
            currentID = currentmoduleid;
            currentMode = GetMode(mode);
            mdiParent = mdiparent;            
        }
        public KeywordAddEditItemController(DataRow datarow, string mode, int currentmoduleid, Form mdiparent, easyModule currentmodule)
        {
            currentDataRow = datarow;
            currentID = currentmoduleid;
            currentMode = GetMode(mode);
            mdiParent = mdiparent;
            currentModule = currentmodule;
        }
        /// <summary>
        /// No row is passed, so currentDataRow keeps its default along with currentModule and
        /// currentKeywordID.
        /// </summary>
        public KeywordAddEditItemController(string mode, int currentmoduleid, Form mdiparent)
        {
            currentID = currentmoduleid;
            currentMode = GetMode(mode);
            mdiParent = mdiparent;
        }
        public KeywordAddEditItemController(string mode, int currentmoduleid, Form mdiparent, easyModule currentmodule)
        {
            currentID = currentmoduleid;
            currentMode = GetMode(mode);
            mdiParent = mdiparent;
            currentModule = currentmodule;
        }

        /// <summary>
        /// Resolves the name to a keyword ID at construction while still keeping the row being
        /// edited.
        /// </summary>
        public KeywordAddEditItemController(DataRow datarow, string mode, int currentmoduleid, string name, Form mdiparent)
        {
            currentDataRow = datarow;
            currentID = currentmoduleid;
            currentMode = GetMode(mode);
            currentKeywordID = GetKeywordID(name);
            mdiParent = mdiparent;
        }
        public KeywordAddEditItemController(DataRow datarow, string mode, int currentmoduleid, string name, Form mdiparent, easyModule currentmodule)
        {
            currentDataRow = datarow;
            currentID = currentmoduleid;
            currentMode = GetMode(mode);
            currentKeywordID = GetKeywordID(name);
            mdiParent = mdiparent;
            currentModule = currentmodule;
        }
        /// <summary>
        /// Name-based overload without a row: the keyword ID is resolved from the name, yet
        /// currentDataRow stays at its default.
        /// </summary>
        public KeywordAddEditItemController(string mode, int currentmoduleid, string name, Form mdiparent)
        {
            currentID = currentmoduleid;
            currentMode = GetMode(mode);
            currentKeywordID = GetKeywordID(name);
            mdiParent = mdiparent;
        }
        /// <summary>
        /// Same as the overload above, also storing the owning module in currentModule.
        /// </summary>
        public KeywordAddEditItemController(string mode, int currentmoduleid, string name, Form mdiparent, easyModule currentmodule)
        {
            currentID = currentmoduleid;
            currentMode = GetMode(mode);
            currentKeywordID = GetKeywordID(name);
            mdiParent = mdiparent;
            currentModule = currentmodule;
        }
        #endregion
        #endregion
    }
}
