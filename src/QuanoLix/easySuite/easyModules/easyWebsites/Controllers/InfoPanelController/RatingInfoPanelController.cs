using System;

using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyWebsites.Controllers.InfoPanelController
{
    /// <summary>
    /// For use with the rating information panel
    /// </summary>
    public class RatingInfoPanelController : IInfoPanelController
    {
        private const string MODULENAME = "RatingInfoPanelController.cs";

        /// <summary>
        /// The constuctor for the items info panel - no id, no form parent
        /// </summary>
        public RatingInfoPanelController(SuiteStatusBar suitestatusbar
            , easyModule currentmodule)
        {
            this.suiteStatusBar = suitestatusbar;
            this.currentModule = currentmodule;
        }

        /// <summary>
        /// Add a new rating
        /// </summary>
        /// <param name="name">The name of the object</param>
        /// <param name="description">The description of the object</param>
        /// <param name="imageFileName">The description of the image file</param>
        /// <param name="embeddedImage">The base64 encoded image</param>
        /// <returns>true = object was added</returns>
        public override bool Add(string name, string description
            , string imageFileName, string embeddedImage)
        {
            // Stays false unless the Ratings data object reports success; this controller adds no
            // checks of its own.
            bool successFlag = false;
            Ratings _ratings = new Ratings();

            // The row is stamped with the local clock time at the moment of the call, not a value
            // passed in by the caller.
            successFlag = _ratings.Add(this.currentDataTable, name, description
                , imageFileName, embeddedImage, DateTime.Now);

            _ratings = null;
            return successFlag;
        }

        /// <summary>
        /// Edit a rating
        /// </summary>
        /// <param name="id">The unique ID of the object</param>
        /// <param name="name">The name of the object</param>
        /// <param name="description">The description of the object</param>
        /// <param name="imageFileName">The description of the image file</param>
        /// <param name="embeddedImage">The base64 encoded image</param>
        /// <returns>true if object was edited, false otherwise</returns>
        public override bool Edit(int id, string name, string description
            , string imageFileName, string embeddedImage)
        {
            bool successFlag = false;
            Ratings _ratings = new Ratings();

            // Changes are applied to the currently loaded table only; nothing here saves them,
            // unlike the website delete.
            successFlag = _ratings.Change(this.currentDataTable, id, name
                , description
                , imageFileName, embeddedImage, DateTime.Now);
            
            _ratings = null;
            return successFlag;
        }

        /// <summary>
        /// Delete the current object
        /// </summary>
        /// <returns>true if object was deleted, false otherwise</returns>
        public override bool Delete()
        {
            bool successFlag = false;

            // With no selected row there is nothing to delete, so the method returns false without
            // touching the table.
            if (currentDataRow != null)
            {
                Ratings _ratings = new Ratings();

                // The rating ID is read from the selected row as text and parsed, so a non-numeric
                // value throws a FormatException.
                successFlag = _ratings.Remove(this.currentDataTable
                    , Convert.ToInt32(currentDataRow[_ratings.FIELD_RATINGID].ToString()));

                _ratings = null;
            }

            return successFlag;

        }

    }

}
