/*
 * Creates a rating add/edit controller by copying constructor arguments into state inherited from
 * IAddEditItemController; the class declares nothing but constructors and a name constant. Most
 * overloads store the module id in currentID, the mode resolved by GetMode, the parent form, and
 * whichever of the edited row, a parent ID and the owning module they receive. A separate pair
 * takes the rating's own values as strings and fills the rating fields instead of taking a row.
 * Overloads that take a name drop it, so each name variant stores the same fields as the matching
 * variant without a name. Fields not passed keep their defaults.
 */
using System.Data;
using System.Windows.Forms;



namespace QuanoLix.easySuite.easyModules.easyWebsites.Controllers.AddEditItemController
{
    /// <summary>
    /// Controller for adding or editing a rating; it only stores what the screen needs and relies
    /// on inherited loaders.
    /// </summary>
    public class RatingAddEditItemController: IAddEditItemController
    {
        #region Class Members
        /// <summary>
        /// Module name kept for error reporting in this file.
        /// </summary>
        const string MODULENAME = "RatingAddEditItemController.cs";
        #endregion

        #region Public Methods
        #region Constructors
        /// <summary>
        /// Row-based overload: currentDataRow holds the row, while parentID and currentModule keep
        /// their defaults because neither is passed.
        /// </summary>
        public RatingAddEditItemController(DataRow datarow, string mode, int currentmoduleid, Form mdiparent)
        {
            currentDataRow = datarow;
            currentID = currentmoduleid;
            currentMode = GetMode(mode);
            mdiParent = mdiparent;
        }
        public RatingAddEditItemController(DataRow datarow, string mode, int currentmoduleid, Form mdiparent, easyModule currentmodule)
        {
            currentDataRow = datarow;
            currentID = currentmoduleid;
            currentMode = GetMode(mode);
            mdiParent = mdiparent;
            currentModule = currentmodule;
        }
        /// <summary>
        /// parentID is set only by overloads that take a parentid argument; every other overload
        /// leaves it at its default.
        /// </summary>
        public RatingAddEditItemController(DataRow datarow, string mode, int currentmoduleid, int parentid, Form mdiparent)
        {
            currentDataRow = datarow;
            currentID = currentmoduleid;
            currentMode = GetMode(mode);
            parentID = parentid;
            mdiParent = mdiparent;
        }
        public RatingAddEditItemController(DataRow datarow, string mode, int currentmoduleid, int parentid, Form mdiparent, easyModule currentmodule)
        {
            currentDataRow = datarow;
            currentID = currentmoduleid;
            currentMode = GetMode(mode);
            parentID = parentid;
            mdiParent = mdiparent;
            currentModule = currentmodule;
        }
        /// <summary>
        /// Without a row, currentDataRow keeps its default, so only the module id, mode and form
        /// are stored here.
        /// </summary>
        public RatingAddEditItemController(string mode, int currentmoduleid, Form mdiparent)
        {
            currentID = currentmoduleid;
            currentMode = GetMode(mode);
            mdiParent = mdiparent;
        }
        public RatingAddEditItemController(string mode, int currentmoduleid, Form mdiparent, easyModule currentmodule)
        {
            currentID = currentmoduleid;
            currentMode = GetMode(mode);
            mdiParent = mdiparent;
            currentModule = currentmodule;
        }
        /// <summary>
        /// Stores the parent ID without a row; the name variant further down sets exactly these
        /// same four fields.
        /// </summary>
        public RatingAddEditItemController(string mode, int currentmoduleid, int parentid, Form mdiparent)
        {
            currentID = currentmoduleid;
            currentMode = GetMode(mode);
            parentID = parentid;
            mdiParent = mdiparent;
        }
        public RatingAddEditItemController(string mode, int currentmoduleid, int parentid, Form mdiparent, easyModule currentmodule)
        {
            currentID = currentmoduleid;
            currentMode = GetMode(mode);
            parentID = parentid;
            mdiParent = mdiparent;
            currentModule = currentmodule;
        }

        /// <summary>
        /// The name argument is accepted here but not stored, unlike the keyword controllers, which
        /// resolve it to an ID.
        /// </summary>
        public RatingAddEditItemController(string mode, int currentmoduleid, string name, Form mdiparent)
        {
            currentID = currentmoduleid;
            currentMode = GetMode(mode);
            mdiParent = mdiparent;
        }
        /// <summary>
        /// Sets the same fields as the four-argument overload taking a module, so the name has no
        /// effect on the result.
        /// </summary>
        public RatingAddEditItemController(string mode, int currentmoduleid, string name, Form mdiparent, easyModule currentmodule)
        {
            currentID = currentmoduleid;
            currentMode = GetMode(mode);
            mdiParent = mdiparent;
            currentModule = currentmodule;
        }        
        /// <summary>
        /// This overload fills the rating fields directly from strings and sets currentModuleID
        /// instead of currentID, so currentID keeps its default for screens built this way.
        /// </summary>
        public RatingAddEditItemController(string mode, int currentmoduleid, string ratingName, string ratingValue, string lastUpdated, string imageFileName, string embeddedImage, Form mdiparent)
        {
            // Rating values are stored exactly as passed, as strings; nothing is parsed or
            // validated, so null or empty values are kept as given.
            currentModuleID = currentmoduleid;
            currentRatingName = ratingName;
            currentRatingValue = ratingValue;
            currentLastUpdated = lastUpdated;
            // Both the image file name and the embedded image are stored; this constructor does
            // not choose between them.
            currentImageFileName = imageFileName;
            currentEmbeddedImage = embeddedImage;
            mdiParent = mdiparent;

            // Mode is resolved after the rating fields are copied; the order makes no difference
            // because GetMode only reads the mode string.
            currentMode = GetMode(mode);
            mdiParent = mdiparent;
        }
        /// <summary>
        /// Same as the overload above, also keeping the owning module.
        /// </summary>
        public RatingAddEditItemController(string mode, int currentmoduleid, string ratingName, string ratingValue, string lastUpdated, string imageFileName, string embeddedImage, Form mdiparent, easyModule currentmodule)
        {
            currentModuleID = currentmoduleid;
            currentRatingName = ratingName;
            currentRatingValue = ratingValue;
            currentLastUpdated = lastUpdated;
            currentImageFileName = imageFileName;
            currentEmbeddedImage = embeddedImage;
            mdiParent = mdiparent;

            currentMode = GetMode(mode);
            mdiParent = mdiparent;
            currentModule = currentmodule;
        }
        /// <summary>
        /// Takes a parent ID and a name; since the name is dropped, the stored state matches the
        /// four-argument parentid overload.
        /// </summary>
        public RatingAddEditItemController(string mode, int currentmoduleid, int parentid, string name, Form mdiparent)
        {
            currentID = currentmoduleid;
            currentMode = GetMode(mode);
            parentID = parentid;
            mdiParent = mdiparent;
        }
        /// <summary>
        /// As above, also storing currentModule, which matches the parentid overload that takes a
        /// module.
        /// </summary>
        public RatingAddEditItemController(string mode, int currentmoduleid, int parentid, string name, Form mdiparent, easyModule currentmodule)
        {
            currentID = currentmoduleid;
            currentMode = GetMode(mode);
            parentID = parentid;
            mdiParent = mdiparent;
            currentModule = currentmodule;
        }        
        #endregion
        #endregion
    }
}
