/*
 * Adds, edits and deletes rating rows in the inherited currentDataTable through the Ratings DAO.
 * Add and Edit pass the time of the call as a timestamp. Delete takes the rating ID from
 * currentDataRow rather than from a parameter. Every method returns the DAO's success flag, and
 * Delete returns false when no row is selected.
 */
using System;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.InfoPanelController
{
    public class RatingInfoPanelController : IInfoPanelController
    {
        private const string MODULENAME = "RatingInfoPanelController.cs";

        public RatingInfoPanelController(QuanoLix.easySuite.Views.StatusBarView.SuiteStatusBar suitestatusbar, easyModule currentmodule)
        {
            this.suiteStatusBar = suitestatusbar;
            this.currentModule = currentmodule;
        }


        #region System User Methods

        /// <summary>
        /// Add Rating to Embroidery Design
        /// </summary>
        /// <param name="name"></param> 
        /// <param name="description"></param> 
        /// <param name="imageFileName"></param> 
        /// <param name="embeddedImage"></param> 
        /// <returns></returns>
        public override bool Add(string name, string description, string imageFileName, string embeddedImage)
        {
            bool returnFlag = false;

            QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Ratings ratingsObject = new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Ratings();

            // DateTime.Now supplies local time, so the stored timestamp depends on the machine's
            // time zone.
            returnFlag = ratingsObject.Add(this.currentDataTable, name, description, imageFileName, embeddedImage, DateTime.Now);

            ratingsObject = null;

            return returnFlag;
        }

        /// <summary>
        /// Edit Rating
        /// </summary>
        /// <param name="id"></param> 
        /// <param name="name"></param> 
        /// <param name="description"></param> 
        /// <param name="imageFileName"></param> 
        /// <param name="embeddedImage"></param> 
        /// <returns></returns>
        public override bool Edit(int id, string name, string description, string imageFileName, string embeddedImage)
        {
            bool returnFlag = false;

            QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Ratings ratingsObject = new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Ratings();

            // The id parameter selects the row, and the remaining values and the new timestamp are
            // passed in the same order as in Add.
            returnFlag = ratingsObject.Change(this.currentDataTable, id, name, description, imageFileName, embeddedImage, DateTime.Now);

            ratingsObject = null;

            return returnFlag;
        }

        /// <summary>
        /// Delete Rating
        /// </summary> 
        /// <returns></returns>
        public override bool Delete()
        {
            bool returnFlag = false;

            // Without a selected row the DAO is not called and false is returned.
            if (this.currentDataRow != null)
            {

                QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Ratings ratingsObject = new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Ratings();

                // The rating ID is read from the row as text and converted. A DBNull value becomes
                // an empty string and throws a FormatException rather than giving false.
                returnFlag = ratingsObject.Remove(this.currentDataTable, Convert.ToInt32(this.currentDataRow[ratingsObject.FIELD_RATINGID].ToString()));

                ratingsObject = null;
            }

            return returnFlag;
        }

        #endregion        
    }
}
