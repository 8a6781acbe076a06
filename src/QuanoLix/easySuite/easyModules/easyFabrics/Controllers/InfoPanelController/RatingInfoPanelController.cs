/*
 * Adds, changes and deletes ratings, each with a name, description and image, in the inherited
 * currentDataTable.
 */
using System;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;

using QuanoLix.easySuite.Views.StatusBarView;

using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.InfoPanelController
{
    public class RatingInfoPanelController : IInfoPanelController
    {
        const string MODULENAME = "RatingInfoPanelController.cs";

        public RatingInfoPanelController(SuiteStatusBar suitestatusbar, easyModule currentmodule)
        {
            suiteStatusBar = suitestatusbar;
            // No method in this class reads the stored module.
            currentModule = currentmodule;
        }

        public override bool Add(string name, string description, string imageFileName, string embeddedImage)
        {
            bool ret = false;

            Ratings ratings = new Ratings();
            // Add and Edit both stamp the row with DateTime.Now and pass the image as a file name
            // and an embedded string side by side.
            ret = ratings.Add(currentDataTable, name, description, imageFileName, embeddedImage, DateTime.Now);
            ratings = null;

            return ret;
        }

        public override bool Edit(int id, string name, string description, string imageFileName, string embeddedImage)
        {
            bool ret = false;

            Ratings ratings = new Ratings();
            ret = ratings.Change(currentDataTable, id, name, description, imageFileName, embeddedImage, DateTime.Now);
            ratings = null;

            return ret;
        }

        public override bool Delete()
        {
            bool ret = false;

            // Delete acts on the selected row: with none it returns false; otherwise the rating ID
            // is read from currentDataRow and removed from currentDataTable.
            if (currentDataRow != null)
            {
                Ratings ratings = new Ratings();
                ret = ratings.Remove(currentDataTable, Convert.ToInt32(currentDataRow[ratings.FIELD_RATINGID].ToString()));
                ratings = null;
            }

            return ret;
        }
    }
}
