/*
 * Adds, edits and removes projects by passing the inherited current table to a Projects instance
 * with the caller's values. None of these methods sets or saves that table, so it must be loaded
 * beforehand and saved elsewhere.
 */
using System.Collections.Generic;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.zalteRex.Controllers.InfoPanelController
{
    public class ProjectsInfoPanelController : IInfoPanelController
    {
        // Variable
        private const string MODULENAME = "ProjectsInfoPanelController.cs";

        #region Constructors

        /// <summary>
        /// ProjectsInfoPanelController Constructor.
        /// </summary>
        public ProjectsInfoPanelController(SuiteStatusBar suitestatusbar)
            : base()
        {
            suiteStatusBar = suitestatusbar;
        }
       
        #endregion

        #region Methods

        #region Edit

        #region Add

        /// <summary>
        /// Add Project.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="ratingID"></param>
        /// <param name="description"></param>
        /// <param name="imageFileName"></param>
        /// <param name="embeddedImage"></param>
        /// <returns></returns>
        public override bool Add(string name, string description, int ratingID, string imageFileName, string embeddedImage)
        {
            bool returnObj = false;

            //Initialize objects.
            Projects projects = new Projects();

            // The project goes in with its name, description, rating id and both image values, in
            // that order, and the data layer's result is returned unchanged.
            returnObj = projects.Add(currentDataTable, name, description, ratingID, imageFileName, embeddedImage);

            projects = null;

            return returnObj;
        }

        #endregion

        #region Edit

        /// <summary>
        /// Edit Project.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <param name="ratingID"></param>
        /// <param name="imageFileName"></param>
        /// <param name="embeddedImage"></param>
        /// <param name="description"></param>
        /// <returns></returns>
        public override bool Edit(int id, string name, int ratingID, string imageFileName, string embeddedImage, string description)
        {
            bool returnObj = false;

            //Initialize objects.
            Projects projects = new Projects();

            // Edit takes description as its last parameter, but Change receives it right after
            // name, so callers must follow this method's order, not the data layer's.
            returnObj = projects.Change(currentDataTable, id, name, description, ratingID, imageFileName, embeddedImage); ;

            projects = null;

            return returnObj;
        }

        #endregion

        #region Delete

        /// <summary>
        /// Delete Project.
        /// </summary>
        /// <returns></returns>
        public override bool Delete(int projectID)
        {
            bool returnObj = false;

            //Initialize objects.
            Projects projects = new Projects();

            // The project is removed by the id given, which may differ from any selected row.
            returnObj = projects.Remove(currentDataTable, projectID);

            projects = null;

            return returnObj;
        }

        #endregion

        #endregion

        #endregion
    }
}
