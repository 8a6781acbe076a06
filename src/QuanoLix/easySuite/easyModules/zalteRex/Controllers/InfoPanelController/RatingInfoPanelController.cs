/*
 * Maintains ratings through the inherited current table. Add and Edit pass the caller's values
 * plus the time of the call to Ratings, while Delete removes whichever rating the inherited
 * current row holds. The constructor stores only the status bar and module.
 */
using System;
using System.Collections.Generic;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.zalteRex.Controllers.InfoPanelController
{
    public class RatingInfoPanelController : IInfoPanelController
    {
        // Variable
        private const string MODULENAME = "RatingInfoPanelController.cs";

        #region Constructors

        /// <summary>
        /// RatingInfoPanelController Constructor.
        /// </summary>
        public RatingInfoPanelController(SuiteStatusBar suitestatusbar, easyModule currentmodule)
            : base()
        {
            suiteStatusBar = suitestatusbar;
            currentModule = currentmodule;
        }

        #endregion

        #region Methods

        #region Edit

        #region Add

        /// <summary>
        /// Add Rating.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="description"></param>
        /// <param name="imageFileName"></param>
        /// <param name="embeddedImage"></param>
        /// <returns></returns>
        public override bool Add(string name, string description, string imageFileName, string embeddedImage)
        {
            bool returnObj = false;

            //Initialize objects.
            Ratings ratings = new Ratings();

            // The time of this call is appended after the image values, so each added rating
            // carries when it was created here.
            returnObj = ratings.Add(currentDataTable, name, description, imageFileName, embeddedImage, System.DateTime.Now);

            ratings = null;

            return returnObj;
        }

        #endregion

        #region Edit

        /// <summary>
        /// Edit Rating.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <param name="description"></param>
        /// <param name="imageFileName"></param>
        /// <param name="embeddedImage"></param>
        /// <returns></returns>
        public override bool Edit(int id, string name, string description, string imageFileName, string embeddedImage)
        {
            bool returnObj = false;

            //Initialize objects.
            Ratings ratings = new Ratings();

            // Change gets the rating id to locate the row, then the same values as Add, with a
            // fresh time of this call.
            returnObj = ratings.Change(currentDataTable, id, name, description, imageFileName, embeddedImage, System.DateTime.Now);

            ratings = null;

            return returnObj;
        }

        #endregion

        #region Delete

        /// <summary>
        /// Delete Rating.
        /// </summary>
        /// <returns></returns>
        public override bool Delete()
        {
            bool returnObj = false;

            // Delete works on the selected row only; with none selected, it returns false and
            // leaves the table untouched.
            if (currentDataRow != null)
            {
                // Initialize objecs
                Ratings ratings = new Ratings();

                // The id cell is converted to text before parsing, so an empty (DBNull) or
                // non-numeric value throws FormatException rather than returning false.
                returnObj = ratings.Remove(currentDataTable, Convert.ToInt32(currentDataRow[ratings.FIELD_RATINGID].ToString()));

                ratings = null;
            }

            return returnObj;
        }

        #endregion

        #endregion

        #endregion
    }
}
